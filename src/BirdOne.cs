/*
 * Drives one of the birds counted by BirdExt. It idles until the helicopter comes within 7 units
 * or a layer 9 collision is flagged, then flies to firstCHECK and reports its departure through
 * OneMore. Once out and landed, the helicopter coming within 8 units again sends it to
 * verylastCHECK. The flight code follows the fly state of BirdMain, with climb and turn rates
 * taken from HauteurY and RotateY.
 */
using UnityEngine;

public class BirdOne : MonoBehaviour {


	public float HauteurY=4;
	public float RotateY=40;
	

	public bool isOut=false;

	public bool rocketHit=false;
	
	//animStep
	private int AnimStep;
	
	private float myCount;


	//BirdIDle
	private int IdleStep;


	private Vector3 currentGoal;
	public float vitesseZ=0;
	private Param2Point myParam2Point;

	private Vector3 tmpAngle;
	private Vector3 moveVel;
	private bool hauteurOK;




	//Sound
	public AudioClip[] birdSound;
	public AudioClip flySound;


	private float myCounter;

	/*Birds*/
	public int ID;
	public Transform firstCHECK;

	public Transform verylastCHECK;

	private BirdExt myMission;

	private AudioSource thisAudio;
	private float defaultPanLevel;
	private Transform thisTransform;
	private Animation myAnim;
	private Transform myHeli;
	
	void Start () {
		AnimStep=0;
		// ID staggers the birds by offsetting the idle timer, the call timer and the idle1 start
		// time. ID 0's call counter starts at 2 and ID 2's at 6, so their first calls come about 4
		// seconds apart.
		myCount=ID;

		myCounter=(ID+1)*2;

		hauteurOK=false;
		IdleStep=0;


		thisAudio=audio;

		isOut=false;
		rocketHit=false;

		myMission=(BirdExt)GameObject.Find("Mission").GetComponent(typeof(BirdExt));

		thisTransform=transform;

		myAnim = animation;
		myHeli = GameObject.Find("Apache").transform;
		myParam2Point=new Param2Point();

		animation["idle1"].time=ID;
		myAnim.Play("idle1");

		defaultPanLevel=thisAudio.panLevel;

	}

	/// <summary>
	/// Unlike in BirdMain, movement does not check Config.Step. Only the idle calls wait for the
	/// in-game step.
	/// </summary>
	void FixedUpdate () {
		switch(AnimStep)
		{
		//Idle
		case 0:
			
			myCounter+=Time.fixedDeltaTime;
			myCount+=Time.fixedDeltaTime;
			
			
			//Single Sound
			if(Config.Step==Config.stepInGame && myCounter>6)
			{
				// Resetting to -2 leaves 8 seconds between later calls.
				myCounter=-2;
				if(thisAudio.isPlaying)
				{
					thisAudio.Stop();
				}

				thisAudio.panLevel=defaultPanLevel;
				
				thisAudio.clip=birdSound[Utils.nbRandom(birdSound.Length)];
				thisAudio.Play();
			}
			//Random Idle
			
			if(IdleStep==0 && myCount>6.1f)
			{
				//Random idle2 or idle3
				IdleStep=1;
				myCount=0;
				
				if(Utils.nbRandom(2)==0)
				{
					myAnim.CrossFade("idle2");
				}
				else
				{
					myAnim.CrossFade("idle3");
				}
			}
			else if(IdleStep==1 && myCount>0.5f)
			{
				IdleStep=0;
				myCount=0;
				myAnim.CrossFade("idle1");
			}
			

			float Distance=Vector3.Distance( myHeli.position , thisTransform.position );

			if(!isOut)
			{
				// Leaving is one-shot: isOut is set and OneMore is called once per bird. The break
				// skips the second-leg check in the same step.
				if(Distance<7 || rocketHit)
				{
					currentGoal=firstCHECK.position;
					hauteurOK=false;
					
					myAnim.CrossFade("goToFly");
					AnimStep=2;
					myCount=0;
					IdleStep=0;
					myCounter=0;

					//Sound
					if(thisAudio.isPlaying)
					{
						thisAudio.Stop();
					}

					thisAudio.panLevel=0.5f;
					
					thisAudio.clip=flySound;
					thisAudio.Play();

					isOut=true;

					//Mission
					myMission.OneMore();
					break;
				}
			}

			// Second leg: any idle step with the helicopter within 8 units sends a bird that is
			// already out toward verylastCHECK.
			if(isOut && Distance <8)
			{
				currentGoal=verylastCHECK.position;
				hauteurOK=false;
				
				myAnim.CrossFade("goToFly");
				AnimStep=2;
				myCount=0;
				IdleStep=0;
				myCounter=0;

	
				if(thisAudio.isPlaying)
				{
					thisAudio.Stop();
				}

				thisAudio.panLevel=0.5f;
				
				thisAudio.clip=flySound;
				thisAudio.Play();
			}

			break;
		//Fly!
		case 2:
			// Takeoff ramps speed from 0 to 20 over 0.6 s. Landing starts within 6 horizontal
			// units of the goal and ends within 1, using distanceXZ from the previous step.
			if(IdleStep==0)
			{
				myCount+=Time.fixedDeltaTime;
				if(myCount>0.6f)
				{
					IdleStep=1;
					myAnim.CrossFade("fly");
					vitesseZ=20;
				}
				else
				{
					vitesseZ=20*myCount/0.6f;
				}
			}
			else if(IdleStep==1 && myParam2Point.distanceXZ < 6)
			{
				IdleStep=2;
				myCount=0;
				myAnim.CrossFade("landing");
				vitesseZ =20;
			}
			else if(IdleStep==2 && myParam2Point.distanceXZ < 1)
			{
				tmpAngle=thisTransform.eulerAngles;
				tmpAngle.z=0;
				thisTransform.eulerAngles=tmpAngle;

				AnimStep=0;
				IdleStep=0;
				myCount=0;
				myAnim.CrossFade("idle1");
				break;
			}
			
			myParam2Point.calculParam(thisTransform.position,currentGoal,thisTransform.eulerAngles.y);
			tmpAngle=thisTransform.eulerAngles;
			
			//Rotate
			if(myParam2Point.angleXZ<0)
			{
				//Rotation Y
				
				tmpAngle.y=thisTransform.eulerAngles.y-RotateY*Time.fixedDeltaTime;
				
				// Roll moves 70 degrees per second toward the steering angle until it is within 10
				// degrees, then snaps to it, limited to 0..30.
				if(Mathf.Abs(tmpAngle.z+myParam2Point.angleXZ)>10)
				{
					tmpAngle.z+=70*Time.fixedDeltaTime;
				}
				else
				{
					tmpAngle.z=Mathf.Clamp(-myParam2Point.angleXZ,0,30);
				}
			}
			else
			{
				//Rotation Y
				tmpAngle.y=thisTransform.eulerAngles.y+RotateY*Time.fixedDeltaTime;
				
				if(Mathf.Abs(tmpAngle.z+myParam2Point.angleXZ)>10)
				{
					tmpAngle.z-=70*Time.fixedDeltaTime;
				}
				
				tmpAngle.z=Mathf.Clamp(-myParam2Point.angleXZ,-30,0);
			}
			
			thisTransform.eulerAngles=tmpAngle;
			
			
			//Speed Forward
			moveVel=thisTransform.position;
			
			moveVel.x+=vitesseZ*Time.fixedDeltaTime*Mathf.Sin((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
			moveVel.z+=vitesseZ*Time.fixedDeltaTime*Mathf.Cos((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
			
			
			// Climbs at 3 units/s during takeoff, then approaches the goal height at HauteurY per
			// second and clamps on overshoot.
			if(IdleStep==0)
			{
				moveVel.y+=3*Time.fixedDeltaTime;
			}
			else if(!hauteurOK)
			{
				if(moveVel.y<currentGoal.y)
				{
					moveVel.y+=HauteurY*Time.fixedDeltaTime;
					if(moveVel.y>currentGoal.y)
					{
						hauteurOK=true;
						moveVel.y=currentGoal.y;
					}
				}
				else if(moveVel.y>currentGoal.y)
				{
					moveVel.y-=HauteurY*Time.fixedDeltaTime;
					if(moveVel.y<currentGoal.y)
					{
						hauteurOK=true;
						moveVel.y=currentGoal.y;
					}
				}
			}
			
			thisTransform.position=moveVel;
			
			break;
		}


	}
	
	void OnCollisionEnter (Collision check)
	{
		// Only a layer 9 collision during idle sets rocketHit, which starts the first leg on the
		// next idle step.
		if(AnimStep==0 && check.gameObject.layer==9)
		{
			rocketHit=true;
		}
	}
}
