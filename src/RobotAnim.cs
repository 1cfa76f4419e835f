/*
 * Drives a rescue robot through a state machine in FixedUpdate keyed on Step. State 0 plays an
 * alert clip once, then repeats it three times, first after 5 seconds and then every 6.
 * FillWater's call to walkAnim enters state 5, which after 1.5 seconds writes a message and
 * switches to state 1. State 1 turns and accelerates the robot along the "ParcoursRescue"
 * waypoints. Reaching the last waypoint sets idle state 2 and reports success. State 4 counts 1.5
 * seconds and then calls youFailed, which passes the failure to HeliFailed.
 */
using UnityEngine;




public class RobotAnim : MonoBehaviour

{

	Transform thisTransform;

	

	public AudioClip robot1;

	public AudioClip robot2;

	

	AudioSource myAudio;



	Animation myAnim;

	

	public bool isRogDoll;

	float time;



	/// <summary>
	/// Full walking speed, in units per second.
	/// </summary>
	float initVitesseZ = 3f;

	public float vitesseZ;



	/// <summary>
	/// Turn rate, in degrees per second.
	/// </summary>
	public float forceAngle = 30f;



	Vector3 robotGoal;

	Transform[] allPos;

	Param2Point myParam2Point;



	int Step;



	int StepParcours = 1;



	Vector3 tmpAngle;



	Clignote myWarn;



	Write myWrite;



	/// <summary>
	/// This timer has three uses: a countdown to the next alert in state 0, the start delay in
	/// state 5, and the speed ramp in state 1.
	/// </summary>
	float debutAcc = 6;

	HeliFailed myHeliFailed;



	bool once;

	int countAlertSound;

	// Use this for initialization

	void Start ()

	{

		myAudio = audio;

		once=false;

		countAlertSound=0;

		Step = 0;

		debutAcc = 5;

		// All waypoints

		allPos = GameObject.Find ("ParcoursRescue").GetComponentsInChildren<Transform> ();

		myWarn = (Clignote)GameObject.Find ("PadFin").GetComponent (typeof(Clignote));

		myWrite = (Write)GameObject.Find ("Main Camera").GetComponent (typeof(Write));

		myHeliFailed = (HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));

		myParam2Point = new Param2Point ();

	

		myAnim = animation;

		thisTransform = transform;

		animation.wrapMode = WrapMode.Loop;

		



		StepParcours = 1;



		// GetComponentsInChildren includes the parent's own transform at index 0, so the first
		// waypoint is index 1.
		robotGoal = allPos [StepParcours].position;

	}

	



	void FixedUpdate ()

	{

		

		switch (Step)

		{

		case 0 :



				if(Config.Step==Config.stepInGame || Config.Step==Config.stepInGameButNotReady)

				{

					if(!once)

					{

						// With a panLevel of 0 the first alert plays as 2D sound, heard at full
						// volume anywhere. The repeats use 1, which makes them positional.
						myAudio.panLevel = 0;



						myAudio.clip=robot1;

						myAudio.Play();	

						once=true;

						

					}

					else

					{

						if(countAlertSound<3)

						{

						debutAcc-=Time.fixedDeltaTime;

						

						if(debutAcc<0)

						{

							countAlertSound++;

							debutAcc=6;



							myAudio.panLevel=1;

							myAudio.clip=robot1;

							myAudio.Play();

						}

						}

					}



					

				}

			

			break;

	

		case 1 :

			goAtGoal();

			break;

			

		case 2 :



				break;



		case 4 :

			

			time += Time.fixedDeltaTime;

			if(time>1.5f)

				youFailed();

			

			break;



		case 5 :

			

			debutAcc += Time.fixedDeltaTime;



			if(debutAcc>1.5f)

			{

				myWrite.ecrire("Robot is going to", "the rescue zone", 6, 1, -1);

				Step = 1;

				// debutAcc is reset to 0 so goAtGoal ramps the speed up from zero.
				debutAcc = 0;

				myAnim.CrossFade("walk");

				myAudio.panLevel = 0;



				myAudio.clip=robot2;

				myAudio.Play();

			}



			break;

		}



	}



	void goAtGoal ()

	{

		myParam2Point.calculParam (thisTransform.position, robotGoal, thisTransform.eulerAngles.y);



		tmpAngle = thisTransform.eulerAngles;



		// The robot turns at the fixed rate in the direction given by the sign of angleXZ, rather
		// than snapping to face the goal.
		if(myParam2Point.angleXZ<0)

		{

			tmpAngle.y = thisTransform.eulerAngles.y - forceAngle * Time.fixedDeltaTime;

		}

		else

		{

			tmpAngle.y = thisTransform.eulerAngles.y + forceAngle * Time.fixedDeltaTime;

		}

		thisTransform.eulerAngles = tmpAngle;



		// debutAcc grows 2 per second, so speed rises linearly from 0 to 3 in about half a second,
		// e.g. 0.5 gives 1.5.
		if(debutAcc<1)

		{

			debutAcc += Time.fixedDeltaTime*2;

			vitesseZ = initVitesseZ * debutAcc / 1f;

		}

		else

		{

			vitesseZ = initVitesseZ;

		}



		Vector3 tmpPos = thisTransform.position;

		// The robot moves along its yaw with sin on x and cos on z, so a yaw of 0 heads to +z and
		// 90 heads to +x.
		tmpPos.x += vitesseZ * Time.fixedDeltaTime * Mathf.Sin (thisTransform.eulerAngles.y * Mathf.Deg2Rad);

		tmpPos.z += vitesseZ * Time.fixedDeltaTime * Mathf.Cos (thisTransform.eulerAngles.y * Mathf.Deg2Rad);

		thisTransform.position = tmpPos;



		// Within 2 units the next waypoint is taken. After the last one, idleAnim sets Step to 2,
		// which stops the walking.
		if (Vector3.Distance (thisTransform.position, robotGoal) < 2)

		{

			StepParcours++;



			if (StepParcours < allPos.Length)

			{

				robotGoal = allPos [StepParcours].position;

			}

			else

			{

				idleAnim ();

			}

		}

	}



	void youFailed ()

	{

		Step = 3;



		myWrite.hasFailedExplication=true;

		myWrite.failedExplication="You have hit the Robot";

		myHeliFailed.failedFin(3);

	}



	void youSuccess ()

	{

		myWrite.ecrire ("Robot is safe !", "Go to the red Pad", 6, 1, -1);

		myWarn.setWarning ();

		myAudio.panLevel = 0;



		myAudio.clip=robot2;

		myAudio.Play();

	}



	void setRogDoll(bool isrog)

	{

		isRogDoll=isrog;

		// Enabling the ragdoll makes every child rigidbody non-kinematic with a drag of 1, and
		// disabling it makes them kinematic again.
		foreach(Rigidbody rbChild in GetComponentsInChildren(typeof(Rigidbody)))

		{

			rbChild.isKinematic=!isrog;

			if(isrog){rbChild.drag=1;}

			

		}



	}



	public void walkAnim ()

	{

		// debutAcc is reset so the 1.5-second delay of state 5 counts from this call.
		Step = 5;

		debutAcc = 0;

	}



	void idleAnim ()

	{



		Step = 2;

		myAnim.CrossFade ("idle");



		youSuccess ();

	}

}
