/*
 * Turns AI steering commands into AiPhysique inputs. Each command scales its input by coefForce
 * and sets one axis force, plus a goal tilt for the model where one applies. Update advances
 * rotation and the machine gun every frame, while FixedUpdate advances velocity.
 */
using UnityEngine;

[RequireComponent(typeof(AiPhysique))]
public class AiMove : MonoBehaviour
{
	private AiPhysique aiPhysique;

	private AudioSource thisAudio;

	public float coefForce = 0.7f;

	private RotateY rotatePale1;

	private RotateZ rotatePale2;

	private float rotYPadValue;

	private float rotYAccValue;

	private float timeBTWfireRocket;

	public bool fireGun;

	private AiMachinegun aiMachineGun;

	public Rocket myRocket;

	private Transform myRocketDepart;

	private void Start()
	{
		thisAudio = audio;
		aiPhysique = (AiPhysique)gameObject.GetComponent(typeof(AiPhysique));
		aiMachineGun = (AiMachinegun)gameObject.GetComponent(typeof(AiMachinegun));
		rotatePale1 = (RotateY)GameObject.Find("ai_pale1").GetComponent(typeof(RotateY));
		rotatePale2 = (RotateZ)GameObject.Find("ai_pale2").GetComponent(typeof(RotateZ));
		// The rocket muzzle that FireRocket spawns from is looked up only in battle missions.
		if (Config.currentMISSION.Type == Config.typeBattle)
		{
			myRocketDepart = GameObject.Find("ai_departRocket").transform;
		}
	}

	private void Update()
	{
		aiPhysique.UpdateMe();
		if (fireGun)
		{
			aiMachineGun.UpdateMe();
		}
	}

	private void FixedUpdate()
	{
		aiPhysique.FixedUpdateMe();
	}

	public void Altitude(float force)
	{
		aiPhysique.setForce(2, force * coefForce);
		// Example: force 1 raises the rotor sound pitch to 1.5, and -1 lowers it to 0.5.
		thisAudio.pitch = force / 2f + 1f;
		rotatePale1.setSpeed(force);
		rotatePale2.setSpeed(force);
	}

	public void Strafe(float force)
	{
		aiPhysique.setForce(4, force * coefForce);
		// Strafe sets the bank only while the last turn input is small. Tourner sets it unless the
		// strafe input is large and the turn moderate. Example: strafe 0.8 with turn 0.5 makes
		// neither call change the bank.
		if (Mathf.Abs(rotYPadValue) < 0.4f)
		{
			aiPhysique.setGoalRotY(force * coefForce);
		}

		rotYAccValue = force;
	}

	public void Avancer(float force)
	{
		aiPhysique.setForce(3, force * coefForce);
		// Forward input also pitches the model: 1 × 0.7 × 25 = 17.5 is clamped to MAX_ROTATION_Z.
		aiPhysique.setGoalRotZ(force * coefForce);
	}

	public void Tourner(float force)
	{
		aiPhysique.setForce(1, force * coefForce);
		rotYPadValue = force;
		if (Mathf.Abs(rotYAccValue) < 0.4f || Mathf.Abs(rotYPadValue) > 0.6f)
		{
			aiPhysique.setGoalRotY(force * coefForce);
		}
	}

	public void Uturn(int sens)
	{
		aiPhysique.fctMakeDemiTour(sens);
	}

	public void AllStop()
	{
		aiPhysique.setForce(1, 0f);
		aiPhysique.setForce(2, 0f);
		aiPhysique.setForce(3, 0f);
		aiPhysique.setForce(4, 0f);
		aiPhysique.setGoalRotY(0f);
		aiPhysique.setGoalRotZ(0f);
	}

	public void Falled()
	{
		aiPhysique.Falled();
		rotatePale1.renderer.enabled = false;
	}

	public void FireRocket()
	{
		// At most one rocket fires every 0.5 seconds, and calls inside that window are dropped.
		if (Time.time - timeBTWfireRocket > 0.5f)
		{
			Instantiate(myRocket, myRocketDepart.position, Quaternion.Euler(new Vector3(0f, transform.eulerAngles.y, 0f)));
			timeBTWfireRocket = Time.time;
		}
	}

	public void FireMachineGun(bool go)
	{
		fireGun = go;
	}
}
