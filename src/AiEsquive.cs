/*
 * Drives a dodge move for the AI helicopter. setMode picks a random climb-or-dive direction, a
 * random left-or-right direction and a weapon mode. go then pushes those same inputs into
 * myBattle.aiMove on every call. Call setMode before go, because only setMode resets the rocket
 * timer and sets the launch delay.
 */
using UnityEngine;

public class AiEsquive : MonoBehaviour
{
	private int hautbas;

	private int gauchedroite;

	private int recul;

	private int modeWeapon;

	private float timeCountRocket;

	private float timeLaunchRocket;

	public float go(Param2Point myParam2Point, bool haveCollided, Battle myBattle)
	{
		// A collision switches the forward input from backing off (-1, set in setMode) to moving
		// forward, and it stays that way until the next setMode.
		if (haveCollided)
		{
			this.recul = 1;
		}

		myBattle.aiMove.Avancer(this.recul);
		myBattle.aiMove.Altitude(this.hautbas);
		myBattle.aiMove.Strafe(this.gauchedroite);
		if (this.modeWeapon == 1 || this.modeWeapon == 2)
		{
			if (this.timeCountRocket < this.timeLaunchRocket)
			{
				this.timeCountRocket += Time.deltaTime;
			}
			else if (this.timeCountRocket < 1000f)
			{
				// Setting the timer to 1000 marks the rocket as fired, so each mode launches at
				// most one rocket.
				myBattle.aiMove.FireRocket();
				myBattle.currentNbRocket++;
				this.timeCountRocket = 1000f;
			}
		}

		return 0f;
	}

	public int setMode(Battle myBattle)
	{
		this.timeCountRocket = 0f;
		if (Utils.nbRandom(2) == 0)
		{
			this.hautbas = -1;
		}
		else
		{
			this.hautbas = 1;
		}

		if (Utils.nbRandom(2) == 0)
		{
			this.gauchedroite = -1;
		}
		else
		{
			this.gauchedroite = 1;
		}

		this.recul = -1;
		this.modeWeapon = 0;
		if (myBattle.currentNbRocket < myBattle.nbRocket)
		{
			int weaponRandom = Utils.nbRandom(18);
			if (weaponRandom >= 0 && weaponRandom < 10)
			{
				this.modeWeapon = 0;
			}
			else if (weaponRandom >= 10 && weaponRandom < 15)
			{
				this.modeWeapon = 1;
				this.timeLaunchRocket = Utils.nbRandom(30) / 10f;
			}
			else
			{
				this.modeWeapon = 2;
				this.timeLaunchRocket = Utils.nbRandom(30) / 10f;
			}
		}

		return this.modeWeapon;
	}
}
