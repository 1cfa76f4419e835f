/*
 * Simulates the AI helicopter's arcade flight. Forces set through setForce are integrated into
 * speeds, which are clamped and bled toward zero. FixedUpdateMe turns forward and strafe speed
 * into world velocity along the heading. UpdateMe applies yaw or a scripted U-turn and eases the
 * visible model toward the tilt goals from setGoalRotZ and setGoalRotY. Falled hands the body to
 * Unity physics, after which collisions and triggers play the crash, or the splash and score
 * reset.
 */
using UnityEngine;
[RequireComponent (typeof (Rigidbody))]

public class AiPhysique : MonoBehaviour
{
	public float ratioSpeed = 1f;
	public float MAXPSEED_ALTITUDE = 7.7f;

	public float MAXPSEED_ROTATION = 49f;

	public float MAXPSEED_TRANSLATION = 8.8f;

	public float MAXPSEED_STRAFE = 7.2f;

	public float ATTENUATION_TRANSLATION = 6.25f;

	public float ATTENUATION_ALTITUDE = 5.8f;

	public float ATTENUATION_ROTATION = 35f;

	public float ATTENUATION_ROTATION0 = 20f;

	public float ACCELERATION_TRANSLATION = 25f;

	public float ACCELERATION_ALTITUDE = 15f;

	public float ACCELERATION_ROTATION = 139f;

	public float MAX_ROTATION_Z = 14f;

	public float MAX_ROTATION_Y = 13f;

	public float MAX_ACCROTATION_HELIZ = 20f;

	public float MAX_ACCROTATION_HELIY = 15f;

	public bool isActive = true;

	private Rigidbody thisRigidbody;

	private Transform thisTransform;

	public float forceX;

	public float forceY;

	public float forceZ;

	public float forceXZ;

	public float vitesseX;

	public float vitesseY;

	public float vitesseZ;

	public float vitesseXZ;

	private Vector3 moveVel;

	private Transform modelHeli;

	private float delatTime;

	public int makeDemiTour;

	private float rotHeliZ;

	private float rotHeliY;

	private float goalRotHeliZ;

	private float goalRotHeliY;

	private bool isFalling;

	public bool isDead;

	public AudioClip falledSound;

	public AudioClip crashSound;

	public Transform heliSplash;

	public bool killWater;

	private float demiTourCount;

	private int demiTourOnce;

	private float lastDemiTourAngle;

	private Vector3 tmpPos;

	private void Start()
	{
		isFalling = false;
		isDead = false;
		killWater = false;
		isActive = true;
		thisRigidbody = rigidbody;
		thisTransform = transform;
		modelHeli = GameObject.Find("AIModele").transform;
		// Scaling happens once per instance. Example: translation top speed 8.8 × 1.02 × 1 ≈ 8.98,
		// and altitude acceleration 15 × 0.7 = 10.5.
		MAXPSEED_TRANSLATION *= Config.accPatch1;
		MAXPSEED_ALTITUDE *= ratioSpeed;
		MAXPSEED_ROTATION *= ratioSpeed;
		MAXPSEED_TRANSLATION *= ratioSpeed;
		MAXPSEED_STRAFE *= ratioSpeed;
		ACCELERATION_ALTITUDE = ACCELERATION_ALTITUDE * 0.7f;
		ACCELERATION_ROTATION = ACCELERATION_ROTATION * 0.9f;
		ACCELERATION_TRANSLATION = ACCELERATION_TRANSLATION * 0.9f;
	}

	public void FixedUpdateMe()
	{
		// During a fall, drag eases from 5 toward 1 at 3 per second. This sits before the isActive
		// check, so it still runs after Falled.
		if (isFalling && thisRigidbody.drag > 1f)
		{
			thisRigidbody.drag -= 3f * Time.fixedDeltaTime;
		}

		if (!isActive)
		{
			return;
		}

		delatTime = Time.fixedDeltaTime;
		moveVel.x = 0f;
		moveVel.y = 0f;
		moveVel.z = 0f;
		// Each axis adds force·dt, clamps to its top speed, then bleeds ATTENUATION·dt toward
		// zero. Example: forward input 1 gives a 0.7 × 22.5 = 15.75 gain minus a 6.25 loss,
		// netting 9.5 per second, so top speed takes about 0.95 s.
		vitesseY += forceY * delatTime;
		if (vitesseY > MAXPSEED_ALTITUDE)
		{
			vitesseY = MAXPSEED_ALTITUDE;
		}

		if (vitesseY < -MAXPSEED_ALTITUDE)
		{
			vitesseY = -MAXPSEED_ALTITUDE;
		}

		if (vitesseY != 0f)
		{
			vitesseY = attenuation(vitesseY, ATTENUATION_ALTITUDE * delatTime);
		}

		moveVel.y = vitesseY;
		vitesseZ += forceZ * delatTime;
		if (vitesseZ > MAXPSEED_TRANSLATION)
		{
			vitesseZ = MAXPSEED_TRANSLATION;
		}

		if (vitesseZ < -MAXPSEED_TRANSLATION)
		{
			vitesseZ = -MAXPSEED_TRANSLATION;
		}

		if (vitesseZ != 0f)
		{
			vitesseZ = attenuation(vitesseZ, ATTENUATION_TRANSLATION * delatTime);
		}

		// Forward speed points along the heading (sin, cos) and strafe along the right-hand vector
		// (cos, -sin). Their sum replaces the rigidbody velocity each step.
		moveVel.x = vitesseZ * Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		moveVel.z = vitesseZ * Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		vitesseXZ += forceXZ * delatTime;
		if (vitesseXZ > MAXPSEED_STRAFE)
		{
			vitesseXZ = MAXPSEED_STRAFE;
		}

		if (vitesseXZ < -MAXPSEED_STRAFE)
		{
			vitesseXZ = -MAXPSEED_STRAFE;
		}

		if (vitesseXZ != 0f)
		{
			vitesseXZ = attenuation(vitesseXZ, ATTENUATION_TRANSLATION * delatTime);
		}

		moveVel.x += vitesseXZ * Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		moveVel.z += -vitesseXZ * Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		thisRigidbody.velocity = moveVel;
	}

	public void UpdateMe()
	{
		if (!isActive)
		{
			return;
		}

		if (makeDemiTour == 0)
		{
			// Yaw is integrated per frame here, unlike the fixed-step axes.
			vitesseX += forceX * Time.deltaTime;
			if (vitesseX > MAXPSEED_ROTATION)
			{
				vitesseX = MAXPSEED_ROTATION;
			}

			if (vitesseX < -MAXPSEED_ROTATION)
			{
				vitesseX = -MAXPSEED_ROTATION;
			}

			if (vitesseX != 0f)
			{
				vitesseX = attenuation(vitesseX, ATTENUATION_ROTATION * Time.deltaTime);
			}

			thisTransform.Rotate(new Vector3(0f, Time.deltaTime * vitesseX, 0f));
		}
		else
		{
			if (demiTourOnce == 0)
			{
				demiTourOnce = 1;
				lastDemiTourAngle = 0f;
			}

			// The U-turn eases in and out: angle = 90·(1 − cos count)·sens, with count rising 114
			// per second. It ends at count 165 (about 1.45 s), where the angle is about 176.9. The
			// rest is handed over as a 30·sens yaw speed that bleeds off. Only the change since
			// the last frame is rotated.
			demiTourCount += 114f * Time.deltaTime;
			float demiTourAngle = 90f * (Mathf.Cos(demiTourCount * Mathf.Deg2Rad - Mathf.PI) + 1f) * makeDemiTour;
			if (demiTourCount >= 165f)
			{
				forceX = 0f;
				vitesseX = 30 * makeDemiTour;
				makeDemiTour = 0;
			}
			else if (demiTourCount > 100f)
			{
				// Late in the turn the bank goal is released so the model levels out.
				goalRotHeliY = 0f;
			}

			thisTransform.Rotate(new Vector3(0f, demiTourAngle - lastDemiTourAngle, 0f));
			lastDemiTourAngle = demiTourAngle;
		}

		Vector3 eulerAngles = modelHeli.eulerAngles;
		eulerAngles.x = rotateHeliZ(Time.deltaTime);
		eulerAngles.z = -rotateHeliY(Time.deltaTime);
		modelHeli.eulerAngles = eulerAngles;
	}

	private float rotateHeliZ(float delatTime)
	{
		float gap = Mathf.Abs(goalRotHeliZ - rotHeliZ);
		float maxStep = MAX_ACCROTATION_HELIZ * delatTime;
		// Step is 1.5 × gap × dt, capped at MAX_ACCROTATION_HELIZ × dt. Example: gap 14 at dt 0.02
		// gives 0.42, capped to 0.4. No step is taken past ±MAX_ROTATION_Z on the goal's side.
		float step = gap * delatTime * 60f / 40f;
		if (step > maxStep)
		{
			step = maxStep;
		}

		if (rotHeliZ < goalRotHeliZ && rotHeliZ < MAX_ROTATION_Z)
		{
			rotHeliZ += step;
		}
		else if (rotHeliZ > goalRotHeliZ && rotHeliZ > -MAX_ROTATION_Z)
		{
			rotHeliZ -= step;
		}

		return rotHeliZ;
	}

	private float rotateHeliY(float delatTime)
	{
		float gap = Mathf.Abs(goalRotHeliY - rotHeliY);
		float maxStep = MAX_ACCROTATION_HELIY * delatTime;
		float step = gap * delatTime * 60f / 40f;
		if (step > maxStep)
		{
			step = maxStep;
		}

		if (rotHeliY < goalRotHeliY && rotHeliY < MAX_ROTATION_Y)
		{
			rotHeliY += step;
		}
		else if (rotHeliY > goalRotHeliY && rotHeliY > -MAX_ROTATION_Y)
		{
			rotHeliY -= step;
		}

		return rotHeliY;
	}

	/// <summary>
	/// Moves a speed toward zero by the given amount without crossing it, and zero returns zero.
	/// </summary>
	private float attenuation(float vitesse, float attenuation)
	{
		if (vitesse > 0f)
		{
			float reduced = vitesse - attenuation;
			if (reduced <= 0f)
			{
				return 0f;
			}

			return reduced;
		}
		else
		{
			float increased = vitesse + attenuation;
			if (increased >= 0f)
			{
				return 0f;
			}

			return increased;
		}
	}

	public void setForce(int xyz, float force)
	{
		// Axis codes are 1 yaw, 2 altitude, 3 forward and 4 strafe. Any other code is ignored.
		if (xyz == 2)
		{
			forceY = force * ACCELERATION_ALTITUDE;
		}

		if (xyz == 1)
		{
			forceX = force * ACCELERATION_ROTATION;
		}

		if (xyz == 3)
		{
			forceZ = force * ACCELERATION_TRANSLATION;
		}

		if (xyz == 4)
		{
			forceXZ = force * ACCELERATION_TRANSLATION;
		}
	}

	public void setGoalRotZ(float tmproll)
	{
		goalRotHeliZ = tmproll * 25f;
		if (goalRotHeliZ > MAX_ROTATION_Z)
		{
			goalRotHeliZ = MAX_ROTATION_Z;
		}
		else if (goalRotHeliZ < -MAX_ROTATION_Z)
		{
			goalRotHeliZ = -MAX_ROTATION_Z;
		}
	}

	public void setGoalRotY(float pitch)
	{
		// During a U-turn the goal keeps the value set by fctMakeDemiTour, though the clamp below
		// still applies to it.
		if (makeDemiTour == 0)
		{
			goalRotHeliY = pitch * 19f;
		}

		if (goalRotHeliY > MAX_ROTATION_Y)
		{
			goalRotHeliY = MAX_ROTATION_Y;
		}
		else if (goalRotHeliY < -MAX_ROTATION_Y)
		{
			goalRotHeliY = -MAX_ROTATION_Y;
		}
	}

	public void fctMakeDemiTour(int i)
	{
		// A request is ignored while a U-turn is running. The argument multiplies both the turn
		// angle and the bank goal.
		if (makeDemiTour == 0)
		{
			makeDemiTour = i;
			goalRotHeliY = 30 * makeDemiTour;
			demiTourCount = 0f;
			demiTourOnce = 0;
		}
	}

	public void Falled()
	{
		audio.clip = falledSound;
		audio.loop = true;
		audio.pitch = 1f;
		audio.Play();
		// Setting isActive to false stops both update methods from steering, so gravity, drag and
		// the random tumble impulse take over.
		isFalling = true;
		thisRigidbody.drag = 5f;
		isActive = false;
		thisRigidbody.useGravity = true;
		thisRigidbody.freezeRotation = false;
		int sensX = Utils.nbRandom(2);
		int sensY = Utils.nbRandom(2);
		int sensZ = Utils.nbRandom(2);
		if (sensX == 0)
		{
			sensX = -1;
		}

		if (sensY == 0)
		{
			sensY = -1;
		}

		if (sensZ == 0)
		{
			sensZ = -1;
		}

		thisRigidbody.AddRelativeTorque(new Vector3(1000 * sensX, 1000 * sensY, 100 * sensZ), ForceMode.Impulse);
	}

	private void OnCollisionEnter(Collision check)
	{
		// Contact with layer 12 during a fall plays the crash sound once, because isDead blocks
		// repeats.
		if (isFalling && check.gameObject.layer == 12 && !isDead)
		{
			isDead = true;
			audio.clip = crashSound;
			audio.loop = false;
			audio.pitch = 1f;
			audio.Play();
		}
	}

	private void OnTriggerEnter(Collider check)
	{
		// Entering a layer-4 trigger while falling zeroes currentScore2 and sets killWater. If a
		// splash prefab is set, Invoke spawns it 0.1 s later at height -2, finding inWatter by its
		// name.
		if (isFalling && check.gameObject.layer == 4 && !isDead)
		{
			Config.currentScore2 = 0f;
			killWater = true;
			isDead = true;
			if (heliSplash != null)
			{
				tmpPos = thisTransform.position;
				tmpPos.y = -2f;
				base.Invoke("inWatter", 0.1f);
			}
		}
	}

	private void inWatter()
	{
		audio.Stop();
		// High drag makes the wreck sink slowly after the splash.
		thisRigidbody.drag = 10f;
		thisRigidbody.angularDrag = 7f;
		Instantiate(heliSplash, tmpPos, Quaternion.identity);
	}
}
