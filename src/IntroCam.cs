/*
 * Flies the camera through a scripted intro before play starts. It runs while Config.Step is
 * stepIntro and ends by setting stepRotationHeli. The children of the "IntroCam" object are
 * waypoints, and each carries an IntroCamInit that sets the speed, the pause, the caption and the
 * angle mode of the leg leaving it. Position and rotation follow one shared phase, delta, which
 * eases each leg with a cosine. The last leg ends at a point computed behind the helicopter or
 * boat. A touch or click skips the intro, and once the step changes the script switches to looping
 * music and disables itself.
 */
using UnityEngine;

public class IntroCam : MonoBehaviour {
	
	private Transform thisTransform;
	private float delta;
	private int currentStep;
	private Vector3 currentPos;
	private Vector3 currentVue;
	private Vector3 endVue;
	private bool once;
	private bool once2;
	private Transform[] allPos;
	private IntroCamInit tmpCamInit;
	private float delat2;
	private Transform target;
	private Vector3 lastPos;
	public AudioClip airMove;
	public AudioClip musicFond;
	private AudioSource myAudio;
	private Write myWrite;
	private float wait2sec;
	private Vector3 direction;
	private float waitXsec=0.5f;
	
	// Use this for initialization
	void Start () {
	
		thisTransform=transform;
		// Each leg runs delta from -PI to 0. With the default Speed of 1.2, a leg takes PI/1.2,
		// about 2.6 seconds.
		delta=-Mathf.PI;
		currentStep=1;
 		once=false;
		once2=false;
		delat2=0;
		wait2sec=0;
		myAudio=audio;
		
		GameObject allPosObj=GameObject.Find("IntroCam");
		if(allPosObj==null)
		{
			this.enabled=false;
			// Without waypoints there is no intro, so the game goes straight to the helicopter
			// rotation step.
			Config.Step=Config.stepRotationHeli;
			return;
		}
		
		// GetComponentsInChildren also returns the root's own Transform at index 0, so the
		// waypoints start at index 1 and currentStep starts at 1.
		allPos=allPosObj.GetComponentsInChildren<Transform>();
		
		Vector3 objOrigine;
		
		if(Config.currentMISSION.currentVehicleControl==0)
		{
			// Builds a back-and-up vector from the camera angle. For example, at 45 degrees tan
			// gives 1, so (0,1,-1) normalizes to about (0,0.71,-0.71): up and behind.
			objOrigine=new Vector3(0,Mathf.Tan(Config.currentMISSION.AngleCam*Mathf.PI/180.0f),-1);
		}
		else
		{
			objOrigine=new Vector3(0,Mathf.Tan(Config.BOATangle*Mathf.PI/180.0f),-1);
		}
		
		objOrigine.Normalize();
		
		if(Config.currentMISSION.currentVehicleControl==1)
		{
			target=GameObject.Find("Boat").transform;
		}
		else
		{
			target=GameObject.Find("Apache").transform;
		}
		
		myWrite=(Write)gameObject.GetComponent(typeof(Write));
		
		Vector3 eularTMPInitCam=Config.currentMISSION.initCam;
		// The yaw adds the vehicle's own heading, so the final camera offset turns with the
		// vehicle.
		Quaternion tmpRot=Quaternion.Euler(0+eularTMPInitCam.x, target.eulerAngles.y+eularTMPInitCam.y, 0+eularTMPInitCam.z);
		
		direction=tmpRot*objOrigine;
		
		if(allPos.Length>1)
		{
			currentPos=allPos[1].position;
			currentVue=allPos[1].eulerAngles;
			
			thisTransform.position=currentPos;
			thisTransform.eulerAngles=currentVue;
		}
	}
	
	void LateUpdate () {
		
		// Runs once after the intro ends, whether it ended by skip or by finishing. Disabling the
		// script stops this switch to background music from repeating.
		if(!(Config.Step==Config.stepIntro))
		{
			myAudio.clip=musicFond;
			myAudio.loop=true;
			myAudio.volume=0.7f;
			myAudio.pitch=1;
   			if(!Config.muteMusic && Config.currentMISSION.Type!=Config.typeTetris)
			{
   				myAudio.PlayDelayed(1.5f);
			}
			this.enabled=false;
			return;
		}
		
		if(wait2sec<0.5f)
		{
			wait2sec+=Time.deltaTime;
		}
		
		// Taps in the first 0.5 seconds are ignored, so the touch that opened the level does not
		// skip the intro.
		if((Input.touchCount>0) || (Input.GetMouseButton(0)))
		{
			if(wait2sec>=0.5f)
			{
				myWrite.Clear();
				Config.Step=Config.stepRotationHeli;
				return;
			}
		}
		
		// Holds the camera still between legs. The pause starts at 0.5 seconds and afterwards
		// takes the Wait of the leg just finished.
		if(waitXsec>0)
		{
			delat2+=Time.deltaTime;
			if(delat2>=waitXsec)
			{
				delat2=0;
				waitXsec=0;
			}
			else
			{
				return;
			}
		}
		
		if(currentStep<(allPos.Length-1))
		{
			if(delta<=0)
			{			
				
				// Runs on the first frame of a leg. tmpCamInit must be set here before Speed and
				// Wait are read further down.
				if(!once)
				{
					once=true;
					
					tmpCamInit=(IntroCamInit)allPos[currentStep].GetComponent(typeof(IntroCamInit));
					endVue=Utils.normalizeAngle(allPos[currentStep].eulerAngles,allPos[currentStep+1].eulerAngles,tmpCamInit.shortAngle);
					
					// The pitch rises 0.1 per leg, so leg 1 plays at 0.4 and leg 3 at 0.6.
					myAudio.pitch=0.4f+((currentStep-1)*0.1f);
					myAudio.clip=airMove;
					myAudio.volume=1.0f;
					myAudio.PlayDelayed(0.5f);
				}
				
				// The caption appears in the last quarter of the phase. At -PI/4 the camera has
				// covered about 85% of the leg.
				if(!once2 && delta>=-Mathf.PI/4.0f)
				{
					once2=true;
					myWrite.ecrire(tmpCamInit.Write, string.Empty, tmpCamInit.WriteSec, 0, 0);
				}
				
				interpolationVectorPos(allPos[currentStep].position,allPos[currentStep+1].position, delta);
				interpolationVectorVue(allPos[currentStep].eulerAngles , endVue, delta);
				
			}
			else
			{				
				// Once delta passes 0, the camera snaps to the next waypoint and the flags are
				// reset so the next leg reloads its settings and sound.
				delta=-Mathf.PI;
				once=false;
				once2=false;
				currentStep++;
				currentPos=allPos[currentStep].position;
				currentVue=allPos[currentStep].eulerAngles;
				waitXsec=tmpCamInit.Wait;
			}			
			
			delta+=Time.deltaTime*tmpCamInit.Speed;
			thisTransform.position=currentPos;
			thisTransform.eulerAngles=currentVue;
			
		}
		else
		{		
			if(delta<=0)
			{			
				if(!once)
				{
					once=true;
					
					myAudio.pitch=0.4f+((currentStep-1)*0.1f);
					myAudio.clip=airMove;
					myAudio.volume=1.0f;
					if(Config.currentMISSION.Type!=Config.typeDemolition)
					{
						myAudio.PlayDelayed(0.5f);
					}
					
					tmpCamInit=(IntroCamInit)allPos[currentStep].GetComponent(typeof(IntroCamInit));

					Vector3 posTarget=target.position;
					
					if(Config.currentMISSION.TargetCam!=0 && Config.currentMISSION.currentVehicleControl==0)
					{
						posTarget.y=posTarget.y-Config.currentMISSION.TargetCam;
					}
					
					if(Config.currentMISSION.currentVehicleControl==1)
					{
						lastPos=posTarget+(direction)*Config.BOATdistance;
					}
					else
					{
						lastPos=posTarget+(direction)*Config.currentMISSION.DistanceCam;
					}
					
					if(Config.currentMISSION.Type==Config.typeDemolition)
					{
						lastPos=new Vector3(-66.50198f,16.71162f,91.42216f);
					}
					
					// Moves waypoint 1 onto the final point and aims it at the vehicle, so its
					// eulerAngles give the final rotation. The opening waypoint is reused for
					// this.
					allPos[1].position=lastPos;
					allPos[1].LookAt(posTarget);
					
					endVue=Utils.normalizeAngle(allPos[currentStep].eulerAngles,allPos[1].eulerAngles,tmpCamInit.shortAngle);

				}
				
				if(!once2 && delta>=-Mathf.PI/4.0f)
				{
					once2=true;
					if(Config.currentMISSION.TargetCam!=0 && Config.currentMISSION.currentVehicleControl==0)
					{
						myWrite.ecrire(tmpCamInit.Write, string.Empty, tmpCamInit.WriteSec, 2, 0);
					}
					else
					{
						myWrite.ecrire(tmpCamInit.Write, string.Empty, tmpCamInit.WriteSec, 0, 0);
					}
				}
				
				interpolationVectorPos(allPos[currentStep].position,lastPos, delta);
				interpolationVectorVue(allPos[currentStep].eulerAngles, endVue, delta);
				
				thisTransform.eulerAngles=currentVue;
				thisTransform.position=currentPos;
				
				delta+=Time.deltaTime*tmpCamInit.Speed;
				
			}
			else
			{				
				// Only the step changes here. The next LateUpdate enters the branch at the top,
				// which starts the music and disables the script.
				Config.Step=Config.stepRotationHeli;
				delta=-Mathf.PI;
				once=false;
				once2=false;
				wait2sec=0;
			}
		}
	}
	
	/// <summary>
	/// Eases by (cos(delta)+1)/2. This gives 0 at -PI, which is start; 0.5 at -PI/2; and 1 at 0,
	/// which is end.
	/// </summary>
	void interpolationVectorPos(Vector3 start, Vector3 end, float dt)
	{
		currentPos.x=start.x+(end.x-start.x)*(Mathf.Cos(delta)+1)/2;
		currentPos.y=start.y+(end.y-start.y)*(Mathf.Cos(delta)+1)/2;
		currentPos.z=start.z+(end.z-start.z)*(Mathf.Cos(delta)+1)/2;
	}
	
	void interpolationVectorVue(Vector3 start, Vector3 end, float dt)
	{
		currentVue.x=start.x+(end.x-start.x)*(Mathf.Cos(delta)+1)/2;
		currentVue.y=start.y+(end.y-start.y)*(Mathf.Cos(delta)+1)/2;
		currentVue.z=start.z+(end.z-start.z)*(Mathf.Cos(delta)+1)/2;
	}
}
