/*
 * Keeps a boat rigidbody afloat and drives it from control input. FixedUpdate always applies
 * buoyancy at four hull points. If isActive, it then turns forces set by setForce into a clamped
 * forward speed along the heading and a yaw rate, and slides the engine pitch toward the throttle.
 * Update tilts the visible model toward goal angles while the boat is controlled and keeps the
 * splash effect behind the hull. Collisions are counted at most once every 3 seconds.
 */
using UnityEngine;

public class PhysiqueBoat : MonoBehaviour
{
	
	/// <summary>
	/// Scales the vertical velocity subtracted from buoyancy, damping bobbing.
	/// </summary>
	private float bounceDamp = 0.05f;
	private Waves myWatter;
	/// <summary>
	/// Local height of the four float points.
	/// </summary>
	private float height = 0.43f;
	public float forceZ =0;
	public float forceY =0;
	
	
	/// <summary>
	/// For each axis, acceleration per unit of input, maximum speed, and decay per second when
	/// there is no input.
	/// </summary>
	public float ACCELERATION_Z = 10;
	public float MAX_VITESSE_Z = 5;
	public float ATTENUATION_VITESSE_Z = 5;
	public float vitesseZ = 0;
	public float ACCELERATION_Y = 10;
	public float MAX_VITESSE_Y =5;
	public float ATTENUATION_VITESSE_Y = 5;
	public float vitesseY = 0;
	
	public float MAX_ROTATION_Z = 14.0f; //degree
	public float MAX_ROTATION_Y = 13.0f; //degree
	private float forceZone = 0;
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	private Vector3 moveVel;
	/// <summary>
	/// Maximum tilt change per second for the model, in degrees.
	/// </summary>
	public  float MAX_ACCROTATION_HELIZ = 20.0f; //degre
	public  float MAX_ACCROTATION_HELIY = 15.0f;
	private Transform modelBoat;
	private float rotHeliZ = 0;
	private float rotHeliY = 0;
	private float goalRotHeliZ = 0;
	private float goalRotHeliY = 0;
	/// <summary>
	/// The gentle-sway branch of rotateHeliZ and rotateHeliY runs only while this is true.
	/// </summary>
	private bool isStable = false;
	private Transform watterEffect;
	private bool lastLowFps;
	private int Colision = 0;
	private float sinceLastCol;
	private AudioSource myBoatAudio;
	private bool onceStable = false;
	private float countStableX = 0;
	private float altitudeStable = 0;
	private float initposStableX = 0;
	private int sens = 0;
	public bool isActive =true;
	private bool onceStableZ = false;
	private float countStableZ = 0;
	private float altitudeStableZ = 0;
	private float initposStableZ = 0;
	private int sensZ = -1;

	// Use this for initialization
	void Start ()
	{
		isActive = true;
		moveVel = new Vector3(0,0,0);
		thisRigidbody = rigidbody;
		thisTransform = transform;
		myWatter = (Waves)GameObject.Find("PiscineWater").GetComponent(typeof(Waves));
		modelBoat = GameObject.Find("BoatModele").transform;
		watterEffect = GameObject.Find("BoatSplash").transform;
		lastLowFps = Config.LOW_FPS;
		Colision = 0;
		myBoatAudio =audio;
		// Splash particles are off in low-frame-rate mode.
		if (lastLowFps)watterEffect.particleEmitter.emit = false;
		
	}
	
	void FixedUpdate()
	{
		
		// Buoyancy runs before the isActive check, so an inactive boat still floats.
		maintenirAFlot();
		
		if (!isActive)return;
		
		
		// With input 1, forceZ is 10. At a 0.02 s step, speed rises by 0.2 per step and reaches
		// the cap of 5 after 25 steps.
		vitesseZ += forceZ * Time.fixedDeltaTime;
		
		if (vitesseZ > MAX_VITESSE_Z)
			vitesseZ = MAX_VITESSE_Z;
		
		if (vitesseZ < -MAX_VITESSE_Z)
			vitesseZ = -MAX_VITESSE_Z;
		
		// Decay applies only without input: at 5 per second, full speed drops to 0 in 1 second.
		if (vitesseZ != 0 && forceZ == 0)
		{
			vitesseZ = attenuation(vitesseZ, ATTENUATION_VITESSE_Z * Time.deltaTime);
		}
		
		// Target pitch is 0.9 plus half the throttle. The current pitch moves 0.2 per second
		// toward it and never goes below 0.8. Full throttle gives 1.4, reached from 0.9 in 2.5
		// seconds.
		float goalPitch = 0.9f + 0.5f*forceZone;
		float currentPitch = myBoatAudio.pitch;
		if ( (goalPitch-currentPitch)>0.01f) currentPitch+=Time.fixedDeltaTime*0.2f;
		else if ((goalPitch-currentPitch)<-0.01f) currentPitch-=Time.fixedDeltaTime*0.2f;
		else currentPitch = goalPitch;
		
		
		if (currentPitch<0.8f) currentPitch = 0.8f;
		
		 myBoatAudio.pitch = currentPitch;
		
		
		moveVel = thisRigidbody.velocity;
		
		// All velocity, vertical included, is replaced each step, so only the heading-based
		// horizontal speed is kept.
		moveVel.x = 0;
		moveVel.y = 0;
		moveVel.z = 0;
		
		// Velocity follows the yaw: 0° moves along +z and 90° along +x.
		moveVel.x = vitesseZ*Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z = vitesseZ*Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		
		thisRigidbody.velocity = moveVel;
		
		
		
		
		vitesseY += forceY * Time.fixedDeltaTime;
		
		if (vitesseY > MAX_VITESSE_Y)
			vitesseY = MAX_VITESSE_Y;
		
		if (vitesseY < -MAX_VITESSE_Y)
			vitesseY = -MAX_VITESSE_Y;
		
		if (vitesseY != 0 && forceY == 0)
		{
			vitesseY = attenuation(vitesseY, ATTENUATION_VITESSE_Y * Time.deltaTime);
		}
		
		
		moveVel = thisRigidbody.angularVelocity;
		
		moveVel.x = 0;
		moveVel.y = 0;
		moveVel.z = 0;

		
		// The yaw rate is steering speed times forward speed, so a stopped boat cannot turn, and
		// reversing flips the turn.
		moveVel.y = vitesseY*vitesseZ;
		
		thisRigidbody.angularVelocity = moveVel;
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		
		if (!isActive)return;
		
		
		if (Config.currentMISSION.currentVehicleControl==1){
			
			//rotation avant / arrière
			Vector3 newRotBoat = modelBoat.eulerAngles;
			// Both angles are negated when applied to the model.
			newRotBoat.x = - rotateHeliZ(Time.deltaTime);
			
			
			//rotation gauche / droite
			newRotBoat.z = - rotateHeliY(Time.deltaTime);
			
			modelBoat.eulerAngles = newRotBoat;
		}
		
		// Splash goes 3 units behind the hull and 0.12 above the water level, ignoring hull
		// bobbing.
		Vector3 watterEffectPosition =thisTransform.TransformPoint(new Vector3(0,0,-3));
		watterEffectPosition.y=myWatter.levelWatter+0.12f;
		watterEffect.position=watterEffectPosition;
		
		// Reacts to LOW_FPS changes at run time.
		if (lastLowFps != Config.LOW_FPS)
		{
			lastLowFps = Config.LOW_FPS;
			watterEffect.particleEmitter.emit = !lastLowFps;
		}

		
		
		
	}
	
	/// <summary>
	/// Axis 0 sets throttle, tilt goal and engine-pitch input. Any other value sets steering and
	/// roll goal.
	/// </summary>
	public void setForce(int xy, float force)
	{
		if (xy == 0)
		{
			forceZ = force*ACCELERATION_Z;
			goalRotHeliZ = force*MAX_ROTATION_Z;
			forceZone = force;
		}
		else
		{
			forceY = force*ACCELERATION_Y;
			goalRotHeliY = force*MAX_ROTATION_Y;
		}
	}

	
	/// <summary>
	/// Moves the speed toward zero by the given amount without crossing it. For example, 0.03 with
	/// an amount of 0.1 gives 0.
	/// </summary>
	private float attenuation(float vitesse, float attenuation)
	{
		if (vitesse > 0)
		{
			float tmpResult = vitesse - attenuation;
			if (tmpResult <= 0)return 0;
			return tmpResult;
		}
		
		float tmpResult2 = vitesse + attenuation;
		if (tmpResult2 >= 0)return 0;
		
		return tmpResult2;
	}
	
	
	void OnCollisionEnter (Collision check){

		// Ignores contacts within 3 seconds of the last one counted, and anything tagged
		// DockerCan.
		if (Time.time - sinceLastCol>3){
			
			if (Config.currentMISSION.currentVehicleControl==1){
				
				if (! check.gameObject.CompareTag("DockerCan") ){
					Colision++;
					sinceLastCol = Time.time;
					Config.winScore = "YES";
					modelBoat.audio.Play();

				}
				
			}
		}
	}
	
	private void maintenirAFlot()
	{
		// Float points form a rectangle: ±1.5 across, and 6 forward to 2 back.
		Vector3 p1 = transform.position + transform.TransformDirection(new Vector3(1.5F, height, 6F));
		Vector3 p2 = transform.position + transform.TransformDirection(new Vector3(1.5F, height, -2F));
		Vector3 p3 = transform.position + transform.TransformDirection(new Vector3(-1.5F, height, 6F));
		Vector3 p4 = transform.position + transform.TransformDirection(new Vector3(-1.5F, height, -2F));
		
		Debug.DrawLine(p1,p2);
		Debug.DrawLine(p3,p4);
		Debug.DrawLine(p1,p3);
		Debug.DrawLine(p2,p4);
		// Adds a ±0.05 ripple on a period of about 3.1 seconds.
		float waveHeight = myWatter.levelWatter + (Mathf.Sin(Time.time*2) *0.05F);
		
		// Buoyancy is 1 minus the height above the wave. A point at wave level lifts a full body
		// weight, a point 0.5 below lifts 1.5, and a point 1 or more above lifts nothing.
		float force1 = 1.0F - (p1.y - waveHeight);
		float force2 = 1.0F - (p2.y - waveHeight);
		float force3 = 1.0F - (p3.y - waveHeight);
		float force4 = 1.0F - (p4.y - waveHeight);
		
		if (force1 > 0.0F)
		{
			Vector3 dir = -Physics.gravity * rigidbody.mass * (force1 - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition(dir, p1);
		}
		
		if (force2 > 0.0F)
		{
			Vector3 dir = -Physics.gravity * rigidbody.mass * (force2 - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition(dir, p2);
		}
		
		if (force3 > 0.0F)
		{
			Vector3 dir = -Physics.gravity * rigidbody.mass * (force3 - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition(dir, p3);
		}
		
		if (force4 > 0.0F)
		{
			Vector3 dir = -Physics.gravity * rigidbody.mass * (force4 - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition(dir, p4);
		}
	
	}
	
	/// <summary>
	/// Step is proportional to the remaining gap, gap·dt·1.5, capped at MAX_ACCROTATION_HELIZ·dt.
	/// With a gap of 14 and dt of 0.02, that is 0.42, capped to 0.4. The angle stops moving past
	/// ±MAX_ROTATION_Z.
	/// </summary>
	private float rotateHeliZ(float delatTime)
	{
		float gap = Mathf.Abs(goalRotHeliZ - rotHeliZ);
		
		float acceMax = MAX_ACCROTATION_HELIZ*delatTime;
		float step = gap*delatTime*60.0f/40.0f;
		
	
		
		
		if (step > acceMax)step = acceMax;
		
		// Near the goal while stable, the angle sways in a random direction (Random.Range(0,2)
		// gives 0 or 1). The sway is 0 to 2.48 degrees, around a base that drifts to zero at 3
		// degrees per second.
		if (isStable && gap<5.0f)
		{
			if (!onceStable)
			{
				step = 0;
				onceStable = true;
				countStableX = 0;
				sens = Random.Range(0,2);
				if (sens == 0)sens = -1;
				initposStableX = rotHeliZ;
				
			}
			
			if (initposStableX > 0) initposStableX -= 0.1f*delatTime*30f;
			if (initposStableX < 0) initposStableX += 0.1f*delatTime*30f;
			
			countStableX +=delatTime;
			altitudeStable = 0.62f*(1-Mathf.Cos(countStableX*3.3f)+(1-Mathf.Cos(countStableX*3.3f*1.4f)));
			rotHeliZ=initposStableX+ altitudeStable*sens;
			return rotHeliZ;
		}
		else
		{
			if (onceStable)
			{
				onceStable = false;
			}
			
		}
		
		
		
		
		if (rotHeliZ < goalRotHeliZ  && rotHeliZ < MAX_ROTATION_Z   )rotHeliZ+=step ;
		else if (rotHeliZ > goalRotHeliZ  && rotHeliZ > -MAX_ROTATION_Z   )rotHeliZ-=step ;
		
		
		return rotHeliZ;
	}
	/// <summary>
	/// Same scheme as rotateHeliZ for roll, with sway from 0 to 1.6 degrees and its own state.
	/// </summary>
	private float rotateHeliY(float delatTime)
	{
		float gap = Mathf.Abs(goalRotHeliY - rotHeliY);
		
		
		float acceMax = MAX_ACCROTATION_HELIY*delatTime;
		
		float step = gap*delatTime*60.0f/40.0f;
		
		if (step > acceMax)step = acceMax;
		
		if (isStable && gap<5.0f)
		{
			if (!onceStableZ)
			{
				step = 0;
				onceStableZ = true;
				countStableZ = 0;
				sensZ = Random.Range(0,2);
				if (sensZ == 0)sensZ = -1;
				initposStableZ = rotHeliY;
				
			}
			
			if (initposStableZ > 0) initposStableZ -= 0.1f*delatTime*30f;
			if (initposStableZ < 0) initposStableZ += 0.1f*delatTime*30f;
			
			countStableZ +=delatTime;
			altitudeStableZ = 0.4f*(1-Mathf.Cos(countStableZ*2.7f)+(1-Mathf.Cos(countStableZ*2.7f*1.7f)));
			rotHeliY=initposStableZ+ altitudeStableZ*sensZ;
			return rotHeliY;
		}
		else
		{
			if (onceStableZ)
			{
				onceStableZ = false;
			}
			
		}
		
		
		if (rotHeliY < goalRotHeliY  && rotHeliY < MAX_ROTATION_Y   )rotHeliY+=step ;
		else if (rotHeliY > goalRotHeliY  && rotHeliY > -MAX_ROTATION_Y   )rotHeliY-=step ;
		
		return rotHeliY;
	}
}
