/*
 * Drives a single bird that flees from the helicopter along a chain of BirdChck checkpoints and
 * ends the mission when it lands on a finishing one. FixedUpdate runs a state machine in AnimStep:
 * 0 idles and decides when to leave, 1 hops on the ground, and 2 flies, with takeoff, cruise and
 * landing sub-phases held in IdleStep. Leaving is triggered by the helicopter coming near or by a
 * collision flagged in OnCollisionEnter. The route branch comes from a saved counter, so
 * successive finished runs cycle through three routes.
 */
using UnityEngine;

public class BirdMain : MonoBehaviour {

	private float myCount;

	private int AnimStep;

	private Animation myAnim;

	private Transform myHeli;

	private Transform thisTransform;

	private int IdleStep;
	private Param2Point myParam2Point;

	private Vector3 currentGoal;
	public Transform firstCHECK;
	

	private BirdChck currentCheckpoint;

	private Vector3 tmpAngle;
	private Vector3 moveVel;
	private bool hauteurOK;
	public float vitesseZ=0;


	private float Distance=100;

	private int currentWay=0;

	private bool lastHop=true;

	private bool rocketHit=false;

	private int currentWayTotal;

	private WinLostGui myWinLostGui;
	private Write myWrite;

	private PlayerMove playerMove;


	//Sound
	private bool once;
	public AudioClip[] birdSound;
	public AudioClip flySound;
	private AudioSource thisAudio;

	private float myCounter;
	private float defaultPanLevel;
	// Use this for initialization
	void Start () {
		once=false;
		thisAudio=audio;
		myCounter=0;

		myWinLostGui=(WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
		playerMove=(PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

		currentWayTotal=PlayerPrefs.GetInt("birdway",0);

		// The route index cycles 0, 1, 2 over completed runs. A saved total of 7 gives route 1,
		// which is shown as "2" in winScore and is later worth 2 stars.
		currentWay=currentWayTotal%3;

		Config.winScore=(currentWay+1).ToString();

		thisTransform=transform;

		myAnim = animation;
		myHeli = GameObject.Find("Apache").transform;
		myAnim.Play("idle1");

		currentCheckpoint=null;

		myParam2Point=new Param2Point();
	
	}
	
	void FixedUpdate () {

		if(Config.Step!=Config.stepInGame && Config.Step!=Config.stepInGameButNotReady && Config.Step!=Config.stepRotationHeli)
			return;
		
		if(!once)
		{
			//Sound
			once=true;
			
			// Runs on the first active step only. It starts a random call with panLevel lowered to
			// 0.4 and keeps the clip's own pan level to restore when flying.
			thisAudio.clip=birdSound[Utils.nbRandom(birdSound.Length)];
			defaultPanLevel=thisAudio.panLevel;
			thisAudio.panLevel=0.4f;
			thisAudio.Play();
			
			
		}
		
		switch(AnimStep)
		{
		case 0:
			
			myCounter+=Time.fixedDeltaTime;
			myCount+=Time.fixedDeltaTime;

			if(myCounter>3)
			{
				// Restarting at -4 puts 7 seconds between later calls, against 3 before the first.
				myCounter=-4;
				if(thisAudio.isPlaying)
				{
					thisAudio.Stop();
				}

				thisAudio.panLevel=0.4f;
				
				thisAudio.clip=birdSound[Utils.nbRandom(birdSound.Length)];
				thisAudio.Play();
			}
			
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
			

			Distance=Vector3.Distance( myHeli.position , thisTransform.position );



			// The checkpoint changes on the first idle step, when the helicopter is closer than
			// the current checkpoint's distance, or after a flagged collision. The flag is cleared
			// here so it triggers once.
			if(currentCheckpoint == null || Distance<currentCheckpoint.distance || rocketHit)
			{
				rocketHit=false;

				if(currentCheckpoint == null)
				{
					currentGoal=firstCHECK.position;
					currentCheckpoint=(BirdChck)firstCHECK.GetComponent(typeof(BirdChck));
				}
				else if(currentCheckpoint.finishedPos != null)
				{
					currentGoal=currentCheckpoint.finishedPos.position;
					currentCheckpoint=(BirdChck)currentCheckpoint.finishedPos.GetComponent(typeof(BirdChck));
					myWrite.ecrire("Well played !","The bird is out !",8.0f,1,-1);
					
				}
				else
				{
					int i=0;
					if(currentCheckpoint.allDispoPos.Length>1)
						i=currentWay;

					currentGoal=currentCheckpoint.allDispoPos[i].position;
					currentCheckpoint=(BirdChck)currentCheckpoint.allDispoPos[i].GetComponent(typeof(BirdChck));
				}

				// Each checkpoint sets whether the rigidbody is kinematic, and so ignores forces,
				// while the bird travels to it.
				rigidbody.isKinematic=currentCheckpoint.isKine;


				hauteurOK=false;
				
				// A hop is used only when both the checkpoint just left and the new one are hop
				// points. lastHop starts true so the first leg can hop.
				if(lastHop && currentCheckpoint.isHop)
				{
					myAnim.CrossFade("hop");
					AnimStep=1;
					myCount=0;
					IdleStep=0;
					myCounter=0;
				}
				else
				{

					myAnim.CrossFade("goToFly");
					AnimStep=2;
					myCount=0;
					IdleStep=0;
					myCounter=0;
	

					if(thisAudio.isPlaying)
					{
						thisAudio.Stop();
					}

					thisAudio.panLevel=defaultPanLevel;
					
					thisAudio.clip=flySound;
					thisAudio.Play();
				}

				lastHop=currentCheckpoint.isHop;

			}

			break;
		
		
		//HOP!!!!!!!
		case 1:

			// Turns at a fixed 60 degrees per second toward the goal and walks forward at 3.5
			// units per second until maxDistance falls below 1.
			myParam2Point.calculParam(thisTransform.position,currentGoal,thisTransform.eulerAngles.y);
			tmpAngle=thisTransform.eulerAngles;

			if(myParam2Point.angleXZ<0)
			{
				tmpAngle.y=thisTransform.eulerAngles.y-60*Time.fixedDeltaTime;
			}
			else
			{
				tmpAngle.y=thisTransform.eulerAngles.y+60*Time.fixedDeltaTime;
			}
			
			thisTransform.eulerAngles=tmpAngle;

			//Speed Forward
			vitesseZ=3.5f;
			moveVel=thisTransform.position;
			
			moveVel.x+=vitesseZ*Time.fixedDeltaTime*Mathf.Sin((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
			moveVel.z+=vitesseZ*Time.fixedDeltaTime*Mathf.Cos((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
			
			thisTransform.position=moveVel;

			if(myParam2Point.maxDistance()<1)
			{
				AnimStep=0;
				IdleStep=0;
				myCount=0;
				myAnim.CrossFade("idle1");
			}
			break;
		//FLY
		case 2:
			// On takeoff, speed ramps linearly from 0 to 20 over 0.6 seconds, giving 10 at 0.3 s.
			// The fly animation then takes over at full speed.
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
				// Landing starts within 6 horizontal units. distanceXZ here still holds the
				// previous step's value, because calculParam runs after these checks.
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
				
				//Finish ??
				if(currentCheckpoint.isChckFinish)
				{
					//One more path finish
					currentWayTotal++;

					//Stars!
					Config.winNbStar=currentWay+1;
					
					
					//Save result
					PlayerPrefs.SetInt("birdway",currentWayTotal);
					PlayerPrefs.Save();
					
					//FinishMission!
					Config.Step=Config.stepFin;
					// Ends the mission: stops the player's weapons and movement and opens the
					// result box with the route-based stars and winScore.
					playerMove.fireGun=false;
					playerMove.fireRocket=false;
					playerMove.AllStop();
					myWinLostGui.ShowResultBox(true,Config.winNbStar,Config.winScore,false);
				}
				
				break;
			}

	
			myParam2Point.calculParam(thisTransform.position,currentGoal,thisTransform.eulerAngles.y);
			tmpAngle=thisTransform.eulerAngles;

			//Rotate
			if(myParam2Point.angleXZ<0)
			{
				//Rotation Y

				tmpAngle.y=thisTransform.eulerAngles.y-currentCheckpoint.rotateY*Time.fixedDeltaTime;

				// Roll moves 50 degrees per second while far from the steering angle. Within 10
				// degrees it snaps to the mirrored angle, limited to 0..30.
				if(Mathf.Abs(tmpAngle.z+myParam2Point.angleXZ)>10)
				{
					tmpAngle.z+=50*Time.fixedDeltaTime;
				}
				else
				{
					tmpAngle.z=Mathf.Clamp(-myParam2Point.angleXZ,0,30);
				}
			}
			else
			{
				//Rotation Y
				tmpAngle.y=thisTransform.eulerAngles.y+currentCheckpoint.rotateY*Time.fixedDeltaTime;

				if(Mathf.Abs(tmpAngle.z+myParam2Point.angleXZ)>10)
				{
					tmpAngle.z-=50*Time.fixedDeltaTime;
				}

				tmpAngle.z=Mathf.Clamp(-myParam2Point.angleXZ,-30,0);
			}

			thisTransform.eulerAngles=tmpAngle;


			//Speed Forward
			moveVel=thisTransform.position;
			
			moveVel.x+=vitesseZ*Time.fixedDeltaTime*Mathf.Sin((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
			moveVel.z+=vitesseZ*Time.fixedDeltaTime*Mathf.Cos((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
			


			// During takeoff the bird climbs at 3 units/s. Afterwards it moves toward the goal
			// height at the checkpoint's vitesseY and snaps to it on overshoot. hauteurOK then
			// stops vertical changes until the next checkpoint.
			if(IdleStep==0)
			{
				moveVel.y+=3*Time.fixedDeltaTime;
			}
			else if(!hauteurOK)
			{
				if(moveVel.y<currentGoal.y)
				{
					moveVel.y+=currentCheckpoint.vitesseY*Time.fixedDeltaTime;
					if(moveVel.y>currentGoal.y)
					{
						hauteurOK=true;
						moveVel.y=currentGoal.y;
					}
				}
				else if(moveVel.y>currentGoal.y)
				{
					moveVel.y-=currentCheckpoint.vitesseY*Time.fixedDeltaTime;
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
		// Only collisions during idle count. A layer 9 contact sets rocketHit, which the next idle
		// step consumes to move on.
		if(AnimStep==0 && check.gameObject.layer==9)
		{
			rocketHit=true;
		}
	}
}
