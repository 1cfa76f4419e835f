/*
 * Makes the AI helicopter chase and shoot the player. setMode draws one of seven movement patterns
 * and a weapon mode. fire, called repeatedly, turns them into yaw, altitude, forward and strafe
 * commands on myBattle.aiMove. Each command starts only when that axis force is zero and stops
 * once the remaining gap fits inside the braking distance. StopFire reports that a mode-2 rocket
 * has left.
 */
using UnityEngine;

public class AiFire : MonoBehaviour
{
	private const float minDistance = 1f;

	private const float minAngle = 2f;

	private const float timeMaxGaucheDroiteRapide = 1.2f;

	private const float distanceMaxHautBasRapide = 3f;

	private int modeWeapon;

	private float timeCountRocket;

	private float timeLaunchRocket;

	private float distanceAltitudeForDcc;

	private float distanceRotationForDcc;

	private float distanceTransForDcc;

	private int gauchedroiteStrafe;

	private int gauchedroiteRapide;

	private float countTimeGaucheDroiteRapide;

	private int hautbasAltitude;

	private int hautbasRapide;

	private bool stableY;

	public bool StopFire;

	/// <summary>
	/// A value of -1 means forward distance is not controlled, and fire then treats the gap as
	/// zero. It stays -1 until setMode runs.
	/// </summary>
	private float distanceMaxAvance = -1f;

	public int setMode(Battle myBattle)
	{
		timeCountRocket = 0f;
		// Modes 0 and 2 strafe in a random direction, 1 holds still, 3 alternates sides quickly, 4
		// oscillates in altitude and 5 does both. Modes 0 to 5 keep a stand-off of nbRandom(20) +
		// 7, while mode 6 uses 0 to close right in.
		int modeRandom = Utils.nbRandom(7);
		if (modeRandom == 0)
		{
			distanceMaxAvance = Utils.nbRandom(20) + 7;
			gauchedroiteStrafe = Utils.nbRandomSens();
			gauchedroiteRapide = 0;
			hautbasRapide = 0;
		}
		else if (modeRandom == 1)
		{
			distanceMaxAvance = Utils.nbRandom(20) + 7;
			gauchedroiteStrafe = 0;
			gauchedroiteRapide = 0;
			hautbasRapide = 0;
		}
		else if (modeRandom == 2)
		{
			distanceMaxAvance = Utils.nbRandom(20) + 7;
			gauchedroiteStrafe = Utils.nbRandomSens();
			gauchedroiteRapide = 0;
			hautbasRapide = 0;
		}
		else if (modeRandom == 3)
		{
			distanceMaxAvance = Utils.nbRandom(20) + 7;
			gauchedroiteStrafe = 0;
			gauchedroiteRapide = 1;
			hautbasRapide = 0;
		}
		else if (modeRandom == 4)
		{
			distanceMaxAvance = Utils.nbRandom(20) + 7;
			gauchedroiteStrafe = 0;
			gauchedroiteRapide = 0;
			hautbasRapide = 1;
		}
		else if (modeRandom == 5)
		{
			distanceMaxAvance = Utils.nbRandom(20) + 7;
			gauchedroiteStrafe = 0;
			gauchedroiteRapide = 1;
			hautbasRapide = 1;
		}
		else if (modeRandom == 6)
		{
			distanceMaxAvance = 0f;
			gauchedroiteStrafe = 0;
			gauchedroiteRapide = 0;
			hautbasRapide = 0;
		}

		// If a climb or dive is already under way, stableY stays false, so the altitude
		// oscillation waits until that move has braked.
		if (myBattle.aiPhysique.forceY != 0f)
		{
			stableY = false;
		}
		else
		{
			stableY = true;
		}

		StopFire = false;
		modeWeapon = 0;
		if (myBattle.currentNbRocket < myBattle.nbRocket)
		{
			// Draws below 9 give the machine gun only, 10 to 14 give mode 1, and any other draw
			// gives mode 2. The rocket delay is nbRandom(timeMaxFIRE - 2) + 1 seconds.
			int weaponRandom = Utils.nbRandom(18);
			if (weaponRandom >= 0 && weaponRandom < 9)
			{
				modeWeapon = 0;
			}
			else if (weaponRandom >= 10 && weaponRandom < 15)
			{
				modeWeapon = 1;
				timeLaunchRocket = Utils.nbRandom(myBattle.timeMaxFIRE - 2) + 1;
			}
			else
			{
				modeWeapon = 2;
				timeLaunchRocket = Utils.nbRandom(myBattle.timeMaxFIRE - 2) + 1;
			}
		}

		return modeWeapon;
	}

	public void fire(Param2Point myParam2Point, bool haveCollided, Battle myBattle)
	{
		myParam2Point.distanceY = myParam2Point.distanceY;
		float avanceDelta;
		if (distanceMaxAvance != -1f)
		{
			// Example: 30 units away with a 10-unit stand-off gives +20, so sensAvance is 1 and
			// the AI pushes forward. At 5 units the gap is -5 and the AI backs off.
			avanceDelta = myParam2Point.distanceXZ - distanceMaxAvance;
		}
		else
		{
			avanceDelta = 0f;
		}

		int sensAvance;
		if (avanceDelta > 0f)
		{
			sensAvance = 1;
		}
		else
		{
			sensAvance = -1;
		}

		float altitudeDelta;
		if (hautbasRapide == 1)
		{
			// With oscillation on, the aim point sits 3 units above or below the target, as chosen
			// by hautbasAltitude.
			altitudeDelta = myParam2Point.distanceY - hautbasAltitude * distanceMaxHautBasRapide;
		}
		else
		{
			altitudeDelta = myParam2Point.distanceY;
		}

		// Braking distance v²/(2a) is computed as a·t²/2 with t = v/a, and squaring removes the
		// sign of v. Example: vitesseY 5.8 with ATTENUATION_ALTITUDE 5.8 gives t = 1 and 2.9
		// units.
		float timeToStop = myBattle.aiPhysique.vitesseX / myBattle.aiPhysique.ATTENUATION_ROTATION;
		distanceRotationForDcc = myBattle.aiPhysique.ATTENUATION_ROTATION * timeToStop * timeToStop / 2f;
		timeToStop = myBattle.aiPhysique.vitesseY / myBattle.aiPhysique.ATTENUATION_ALTITUDE;
		distanceAltitudeForDcc = myBattle.aiPhysique.ATTENUATION_ALTITUDE * timeToStop * timeToStop / 2f;
		timeToStop = myBattle.aiPhysique.vitesseZ / myBattle.aiPhysique.ATTENUATION_TRANSLATION;
		distanceTransForDcc = myBattle.aiPhysique.ATTENUATION_TRANSLATION * timeToStop * timeToStop / 2f;
		// Against a player moving faster than 4, the AI keeps turning while the angle exceeds 2
		// and ignores braking. Otherwise it stops turning once the angle fits in the rotation
		// braking distance.
		if (Mathf.Abs(myBattle.heliPhysique.vitesseXZ) > 4f)
		{
			if (Mathf.Abs(myParam2Point.angleXZ) > minAngle)
			{
				if (myBattle.aiPhysique.forceX == 0f)
				{
					myBattle.aiMove.Tourner(Mathf.Sign(myParam2Point.angleXZ) * 1f);
				}
			}
			else if (myBattle.aiPhysique.forceX != 0f)
			{
				myBattle.aiMove.Tourner(0f);
			}
		}
		else if (Mathf.Abs(myParam2Point.angleXZ) > distanceRotationForDcc && Mathf.Abs(myParam2Point.angleXZ) >= minAngle)
		{
			if (myBattle.aiPhysique.forceX == 0f)
			{
				myBattle.aiMove.Tourner(Mathf.Sign(myParam2Point.angleXZ) * 1f);
			}
		}
		else if (Mathf.Abs(myParam2Point.angleXZ) <= distanceRotationForDcc && myBattle.aiPhysique.forceX != 0f)
		{
			myBattle.aiMove.Tourner(0f);
		}

		if (Mathf.Abs(altitudeDelta) > distanceAltitudeForDcc && Mathf.Abs(altitudeDelta) >= minDistance)
		{
			if (myBattle.aiPhysique.forceY == 0f)
			{
				if (hautbasRapide == 1)
				{
					myBattle.aiMove.Altitude(Mathf.Sign(altitudeDelta) * 0.8f);
				}
				else
				{
					myBattle.aiMove.Altitude(Mathf.Sign(altitudeDelta) * 1f);
				}
			}
		}
		else if (Mathf.Abs(altitudeDelta) <= distanceAltitudeForDcc)
		{
			if (myBattle.aiPhysique.forceY != 0f)
			{
				myBattle.aiMove.Altitude(0f);
			}

			stableY = true;
		}

		// Forward motion is commanded only while the angle to the target is under 30.
		if (Mathf.Abs(myParam2Point.angleXZ) < 30f)
		{
			if (Mathf.Abs(avanceDelta) > distanceTransForDcc && Mathf.Abs(avanceDelta) >= minDistance)
			{
				if (myBattle.aiPhysique.forceZ == 0f)
				{
					myBattle.aiMove.Avancer(sensAvance);
				}
			}
			else if (Mathf.Abs(avanceDelta) <= distanceTransForDcc && myBattle.aiPhysique.forceZ != 0f)
			{
				myBattle.aiMove.Avancer(0f);
			}
		}

		if (haveCollided)
		{
			if (gauchedroiteStrafe == 1)
			{
				gauchedroiteStrafe = -1;
			}
			else if (gauchedroiteStrafe == -1)
			{
				gauchedroiteStrafe = 1;
			}

			sensAvance = -sensAvance;
		}

		// Rapid strafe flips side every 1.2 seconds at 0.8 strength.
		if (gauchedroiteRapide == 1)
		{
			countTimeGaucheDroiteRapide += Time.deltaTime;
			if (countTimeGaucheDroiteRapide > timeMaxGaucheDroiteRapide)
			{
				if (gauchedroiteStrafe == -1)
				{
					gauchedroiteStrafe = 1;
				}
				else
				{
					gauchedroiteStrafe = -1;
				}

				countTimeGaucheDroiteRapide = 0f;
			}

			myBattle.aiMove.Strafe(gauchedroiteStrafe * 0.8f);
		}
		else if (gauchedroiteStrafe != 0)
		{
			myBattle.aiMove.Strafe(gauchedroiteStrafe);
		}

		// Once the altitude gap has braked, the oscillation target moves to the opposite side.
		if (hautbasRapide == 1 && stableY)
		{
			stableY = false;
			if (hautbasAltitude == 1)
			{
				hautbasAltitude = -1;
			}
			else
			{
				hautbasAltitude = 1;
			}
		}

		// Mode 2 holds the machine gun and relies on its rocket.
		if (Utils.IsInRange(myParam2Point.angleXZ, 0f, myBattle.ANGLE_LOCK_FIRE) && modeWeapon != 2)
		{
			myBattle.aiMove.FireMachineGun(true);
		}
		else
		{
			myBattle.aiMove.FireMachineGun(false);
		}

		if (modeWeapon == 1 || modeWeapon == 2)
		{
			if (timeCountRocket < timeLaunchRocket)
			{
				timeCountRocket += Time.deltaTime;
			}
			else if (timeCountRocket < 1000f)
			{
				// In mode 2, StopFire is raised right after this launch.
				myBattle.aiMove.FireRocket();
				myBattle.currentNbRocket++;
				timeCountRocket = 1000f;
				if (modeWeapon == 2)
				{
					StopFire = true;
				}
			}
		}
	}
}
