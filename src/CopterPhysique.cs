/*
 * Flies the helicopter by setting its rigidbody velocity directly on each call of FixedUpdateMe.
 * Velocity comes from four forces given through setForce: yaw, altitude, forward and strafe. Each
 * force becomes a speed that is clamped and then decays linearly toward zero. UpdateMe, which must
 * also be called from outside, turns the body for yaw or a U-turn and eases the visual model's
 * tilt toward the goals set by setGoalRotZ and setGoalRotY. Flight runs only while Atterissage is
 * 0 and gravity is off. Reset sets Atterissage to 1, and so does a slow, near-flat touchdown on
 * layer 12. Water, layer 19 and HeliFailedFall hand the body to gravity and report to HeliFailed.
 */
using UnityEngine; 


public class CopterPhysique : MonoBehaviour {

	private const float MAXPSEED_ROTATION = 49;
	private const float ATTENUATION_TRANSLATION = 6;
	private const float ATTENUATION_ALTITUDE = 5.8f;
	/// <summary>
	/// Dead band on yaw input: a force of magnitude 20 or less counts as no input.
	/// </summary>
	private const float ATTENUATION_ROTATION0 = 20;

	private const float ACCELERATION_ROTATION = 139;
	public float MAXPSEED_ALTITUDE = 7.7f;
	public float MAXPSEED_TRANSLATION = 8.8f;
	public float MAXPSEED_STRAFE = 7.2f;
	/// <summary>
	/// Yaw deceleration, in degrees per second squared, applied once input stops.
	/// </summary>
	public float ATTENUATION_ROTATION = 35;
	public float ACCELERATION_TRANSLATION = 25;
	public float ACCELERATION_ALTITUDE = 15;
	public float MAX_ROTATION_Z = 14;
	public float MAX_ROTATION_Y = 13;
	public float MAX_ACCROTATION_HELIZ = 20;
	public float MAX_ACCROTATION_HELIY = 15;


	
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	private Transform modelHeli;
	
	//Force en négative = sens horaire (vu de dessus)
	private float forceX;	//Rotation sur axe Y
	private float forceY;	//Altitude
	private float forceZ;	//Translation
	private float forceXZ;	//Strafe à gauche/droite
	
	/// <summary>
	/// Yaw speed in degrees per second, since UpdateMe rotates by deltaTime times this value.
	/// </summary>
	public float vitesseX;
	public float vitesseY;
	public float vitesseZ;
	public float vitesseXZ;
	
	private Vector3 moveVel = new Vector3();
	private float delatTime;
	
	/// <summary>
	/// Hover state: once speeds are low, countStable drives a small vertical bob.
	/// </summary>
	private bool isStable = false;
	private float countStable = 0;
	
	/// <summary>
	/// Sign of the bob, opposite to the last vertical direction of travel.
	/// </summary>
	private int sensStable = 1;
	
	/// <summary>
	/// Landed flag. At 1, movement and yaw control stop.
	/// </summary>
	public int Atterissage = 1; //0 no, 1 yes
	/// <summary>
	/// Set to 1 on touchdown and cleared when contact with layer 12 ends, so the helicopter cannot
	/// land again while still touching.
	/// </summary>
	private int stepAtterissage = 0;
	
	public int makeDemiTour = 0;
	
	private float rotHeliZ = 0;
	private float rotHeliY = 0;
	private float goalRotHeliZ;
	private float goalRotHeliY;
	
	private HeliFailed myHeliFailed;

	private bool isDemolitionMission = false;
	private bool isAccMission = false;

	/// <summary>
	/// Counts ground hits in demolition missions, at most one every 3 s.
	/// </summary>
	public int colMap = 0;

	private float sinceLastCol = 0;

	void Start () {
		
		isDemolitionMission = false;
		isAccMission = false;
		if (Config.currentMISSION.Type == Config.typeDemolition) {
			isDemolitionMission = true;
		}
		if (Config.currentMISSION.Type == Config.typeTetris) {
			isAccMission = true;
		}
		
		colMap = 0;
		thisRigidbody = rigidbody;
		thisTransform = transform;
		modelHeli = GameObject.Find("ApacheModele").transform;
		myHeliFailed = (HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));
		
		
	

		
		// Forward top speed is scaled by 2% at start, for example 8.8 becomes 8.976.
		MAXPSEED_TRANSLATION *=1.02f;
		
		Reset(true);
	}
	
	
	void OnTriggerEnter(Collider check){ //From trigger of HeliFailed
		
		if (check.gameObject.layer == 4 && Config.Step == Config.stepInGame ){
			
			thisRigidbody.useGravity = true;
			thisRigidbody.drag = 13;
			thisRigidbody.angularDrag = 5;
			thisRigidbody.freezeRotation = false;
			// In these mission types Reset also zeroes every speed and marks the helicopter as
			// landed. Reset(false) leaves the model's tilt as it is.
			if (Config.currentMISSION.Type == Config.typeCanadairIn || Config.currentMISSION.Type == Config.typeCarSave){
				Reset(false);
			}
			
			myHeliFailed.failedFin(1);
			
		}

		else if (check.gameObject.layer == 19 && Config.Step == Config.stepInGame ){
			
			thisRigidbody.useGravity = true;
			thisRigidbody.freezeRotation = false;
			thisRigidbody.drag = 10;
			thisRigidbody.angularDrag = 5;
			Reset(false);
			myHeliFailed.failedFin(2);
			
		}
		
	}
	
	
	void OnCollisionEnter(Collision check){
		
		if (check.gameObject.layer == 12 && stepAtterissage == 0 && Atterissage == 0){ 
			
			if (isDemolitionMission)
			{
				if (Time.time - sinceLastCol > 3)
				{
					colMap++;
					sinceLastCol = Time.time;
				}
				
			}


			// Landing needs forward and strafe speeds under 5, no climb, and at least one contact
			// normal pointing almost straight up.
			if ( isAlmostStop ()) {
				foreach (ContactPoint contact in check.contacts) {
					if (isHorizontale (contact.normal)) {
						Atterissage = 1;
						stepAtterissage = 1;
						Reset (true);
						// Made kinematic so it rests where it landed.
						thisRigidbody.isKinematic = true;
						break;
					}
				}
			}
			
		} else if (check.gameObject.layer == 22 ){ //dockermarge
			check.rigidbody.isKinematic = false;
		} else if (check.gameObject.layer == 13 && isAccMission && Config.currentMISSION.opt1 == 1 && Config.Step == Config.stepInGame){
			HeliFailedFall();
				
			return;
		}
	}
	
	public void HeliFailedFall(){
		thisRigidbody.useGravity = true;
		thisRigidbody.freezeRotation = false;
		thisRigidbody.drag = 3;
		thisRigidbody.angularDrag = 1;
		// A roll of 0 becomes -1, which sets the spin direction.
		int randTorque = Utils.nbRandom(2);
		if (randTorque == 0){
			randTorque = -1;
		}
		this.rigidbody.AddTorque(new Vector3(randTorque*200,0,randTorque*100));
		Reset(false);
		// Pushes up and forward in the helicopter's own frame as it starts to fall.
		thisRigidbody.AddRelativeForce(new Vector3(0,100,1000), ForceMode.Force);
		
		myHeliFailed.failedFin(2);
	}
	
	void OnCollisionStay(Collision check){
		
		if (check.gameObject.layer == 12 && stepAtterissage == 0 && Atterissage == 0){ 
			
			
			if ( isAlmostStop ()) {
				foreach (ContactPoint contact in check.contacts) {
					if (isHorizontale (contact.normal)) {
						Atterissage = 1;
						stepAtterissage = 1;
						Reset (true);
						thisRigidbody.isKinematic = true;
						break;
					}
				}
			}
			
		}
	}
	
	void OnCollisionExit(Collision check){
		
		
		if (check.gameObject.layer == 12){ //13 sol
			stepAtterissage = 0;
		}
		
	}
	
	
	/// <summary>
	/// Accepts normals within about 5% of straight up, for example (0.02, 0.99, 0.03).
	/// </summary>
	bool isHorizontale(Vector3 normal){
		
		if (normal.y > 0.95 && Mathf.Abs(normal.x) < 0.05 && Mathf.Abs(normal.z) < 0.05){
			return true;
		} else {
			return false;
		}
		
	}
	
	bool isAlmostStop(){
		
		if (Mathf.Abs(vitesseZ) < 5 && Mathf.Abs(vitesseXZ) < 5 && vitesseY <= 0){
			return true;
		} else {
			return false;
		}
		
	}
	
	public void FixedUpdateMe(){
		
		// Landed or falling: gravity is in control, so the velocity is left alone.
		if (Atterissage == 1 || thisRigidbody.useGravity){
			return;
		}
		delatTime = Time.fixedDeltaTime;
		moveVel.x = 0;
		moveVel.y = 0;
		moveVel.z = 0;
		
		// Example at full input with a 0.02 s step: forceY of 15 adds 0.3 per step and decay
		// removes 0.116, so speed grows by 0.184 per step until it reaches the 7.7 cap.
		vitesseY += forceY * delatTime; //vitesse Altitude
		
		if (vitesseY > MAXPSEED_ALTITUDE){
			vitesseY = MAXPSEED_ALTITUDE;
		}
		
		if (vitesseY < -MAXPSEED_ALTITUDE){
			vitesseY = -MAXPSEED_ALTITUDE;
		} 
		
		if (vitesseY < 0 && !isStable){
			sensStable = 1;
		} else if (vitesseY > 0 && !isStable){
			sensStable = -1;
		}
		
		if (vitesseY != 0){
			vitesseY = attenuation(vitesseY,ATTENUATION_ALTITUDE * delatTime);
		}
		
		moveVel.y = vitesseY;
		
		// Once vertical, forward and yaw speeds are all small, the hover bob 0.15·(sin 1.6t + sin
		// 2.72t) replaces vertical velocity, staying within ±0.3.
		if (Mathf.Abs(vitesseY) > 0.25 || Mathf.Abs(vitesseZ) > 3.25 || Mathf.Abs(vitesseX) > 2.25){
			isStable = false;
		} else if (Atterissage == 0) {
			if (!isStable){
				isStable = true;
				countStable = 0;
			}
			countStable+=delatTime;
			float decalVel =(0.15f * (Mathf.Sin(countStable*1.6f)+Mathf.Sin(countStable*1.6f*1.7f)));
			moveVel.y = decalVel * sensStable;
		}
		
		
		//Translation
		if (isAccMission){
			float tmpMaxVitesseZ = 1;
			if (Config.currentMISSION.opt1 == 1){
				forceZ = 26;
				tmpMaxVitesseZ = 1.8f;
			}
			
			vitesseZ += forceZ * delatTime;
			
			if (vitesseZ > MAXPSEED_TRANSLATION*tmpMaxVitesseZ){
				vitesseZ = MAXPSEED_TRANSLATION*tmpMaxVitesseZ;
			}
			
			if (vitesseZ < -MAXPSEED_TRANSLATION*tmpMaxVitesseZ){
				vitesseZ = -MAXPSEED_TRANSLATION*tmpMaxVitesseZ;
			}
			
			if (vitesseZ != 0){
				vitesseZ = attenuation(vitesseZ,ATTENUATION_TRANSLATION * delatTime);
			}
		} else {
			vitesseZ += forceZ * delatTime;
			
			if (vitesseZ > MAXPSEED_TRANSLATION){
				vitesseZ = MAXPSEED_TRANSLATION;
			}
			
			if (vitesseZ < -MAXPSEED_TRANSLATION){
				vitesseZ = -MAXPSEED_TRANSLATION;
			}
			
			if (vitesseZ != 0){
				vitesseZ = attenuation(vitesseZ,ATTENUATION_TRANSLATION * delatTime);
			}
		}
		// Forward speed is projected on the current heading: yaw 0 moves along +Z, yaw 90 along
		// +X.
		moveVel.x = vitesseZ * Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z = vitesseZ * Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		
		//Strafe
		vitesseXZ += forceXZ * delatTime;
		
		if (vitesseXZ > MAXPSEED_STRAFE){
			vitesseXZ = MAXPSEED_STRAFE;
		}
		if (vitesseXZ < -MAXPSEED_STRAFE){
			vitesseXZ = -MAXPSEED_STRAFE;
		}
		
		if (vitesseXZ != 0){
			vitesseXZ = attenuation(vitesseXZ,ATTENUATION_TRANSLATION * delatTime);
		}
		
		// Strafe runs perpendicular to the heading, so positive strafe at yaw 0 moves along +X.
		moveVel.x += vitesseXZ * Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z += -vitesseXZ * Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		
		
		// Setting velocity outright means any collision push is overwritten on the next step.
		thisRigidbody.velocity = moveVel;
		
	}
	
	public void UpdateMe(){
		
		// Even when landed, the model's tilt keeps easing back toward its goals unless gravity is
		// on.
		if (Atterissage == 1){
			
			if (!thisRigidbody.useGravity){
				Vector3 landedAngles = modelHeli.eulerAngles;
				landedAngles.x = rotateHeliZ(Time.deltaTime);
				landedAngles.z = -rotateHeliY(Time.deltaTime);
				modelHeli.eulerAngles = landedAngles; //cancel modele PI
			}
			return;
		}
		
		float nextAccHeli = forceX;
		int forceSensX = 0;
		bool isAlmostStop = false;
		
		if (makeDemiTour == 0){
		
			// At full input forceX is 139, and after the dead band 119. Acceleration is then
			// scaled by (1 − vitesseX/49) for positive input or (1 + vitesseX/49) for negative, so
			// yaw speed approaches ±49 without passing it.
			if (forceX != 0){ //Si le joueur donne une impultion
				nextAccHeli = forceX;
				if (forceX > 0){
					nextAccHeli = forceX - ATTENUATION_ROTATION0;
					if (nextAccHeli < 0){
						nextAccHeli = 0;
						isAlmostStop = true;
					}  else {																			//calcul attenuation
						nextAccHeli = -nextAccHeli/MAXPSEED_ROTATION*(vitesseX)+nextAccHeli;
					}
				} else {
					nextAccHeli = forceX + ATTENUATION_ROTATION0;
					if (nextAccHeli > 0){
						nextAccHeli = 0;
						isAlmostStop = true;
					} else {
						nextAccHeli = nextAccHeli/MAXPSEED_ROTATION*(vitesseX)+nextAccHeli;
					}
				}
			} else {
				isAlmostStop = true;
			}
			
			// Without input, yaw speed decays at 35 deg/s². forceSensX keeps the direction so that
			// overshooting past zero snaps the speed to 0.
			if (isAlmostStop){	//Si le joueur ne donne plus d'impultion ...
				if (vitesseX > 0){
					forceSensX = 1;
					nextAccHeli = -ATTENUATION_ROTATION;
					
				} else if (vitesseX < 0) {
					forceSensX = -1;
					nextAccHeli = ATTENUATION_ROTATION;
				}
			}
			
			vitesseX += (nextAccHeli) * Time.deltaTime;
			thisTransform.Rotate(new Vector3(0,Time.deltaTime*vitesseX,0));
			if (forceX == 0){
				if (forceSensX == 1 && vitesseX < 0){
					vitesseX = 0;
				} else if (forceSensX == -1 && vitesseX > 0){
					vitesseX = 0;
				}
			}
			
		} else {
			
			// U-turn: the counter grows by 114 per second and the angle is 90·(1 − cos
			// counter°)·direction, an eased turn. Each frame rotates only by the change since the
			// last frame.
			if (demiTourOnce == 0){
				demiTourOnce = 1;
				lastDemiTourAngle = 0;
			}
			demiTourCount += 114*Time.deltaTime;
			float demiAngle = 90*(Mathf.Cos(demiTourCount*Mathf.Deg2Rad-Mathf.PI)+1)*makeDemiTour;
			
			// At a counter of 165 the turn has reached about 177°, after about 1.45 s. Yaw speed
			// is left at 30 in the turn direction so the turn carries on smoothly.
			if (demiTourCount >= 165f || Atterissage == 1){ //Fin du demi tour !
				forceX = 0;
				
				vitesseX = 30*makeDemiTour;
				
				makeDemiTour = 0;
			} else if (demiTourCount > 100 ){
				goalRotHeliY = 0;
			}
			
			thisTransform.Rotate(new Vector3(0,demiAngle-lastDemiTourAngle,0));
			lastDemiTourAngle = demiAngle;
			
			
		}
		
		
		
		// Roll goes into the model's X angle and pitch, negated, into its Z angle.
		Vector3 modelAngles = modelHeli.eulerAngles;
		modelAngles.x = rotateHeliZ(Time.deltaTime);
		modelAngles.z = -rotateHeliY(Time.deltaTime);
		modelHeli.eulerAngles = modelAngles; //cancel modele PI
		
		
	}
	
	/// <summary>
	/// Eases roll toward its goal at 1.5 times the remaining gap per second, capped at
	/// MAX_ACCROTATION_HELIZ. For example, a gap of 10 with dt 0.02 gives 0.3, under the 0.4 cap.
	/// It stops pushing once past ±MAX_ROTATION_Z.
	/// </summary>
	private float rotateHeliZ(float delatTime){
		
		float diff = Mathf.Abs(goalRotHeliZ-rotHeliZ);
		float maxHeliPitchSpeed = MAX_ACCROTATION_HELIZ*delatTime;
		float speedTiltHelico = diff*delatTime*(60f/40f);
		if (speedTiltHelico > maxHeliPitchSpeed){
			speedTiltHelico = maxHeliPitchSpeed;
		}
		
		// With a pad, while hovering within 5° of the goal, a sway replaces the easing. The start
		// point drifts to 0 at 3 per second, plus 0.62·((1−cos 3.3t)+(1−cos 4.62t)), a value from
		// 0 to 2.48 with a random sign.
		if (Config.Pad != 0 && isStable && diff < 5){
			if (!onceStable){
				speedTiltHelico = 0;
				onceStable = true;
				countStableX = 0;
				sens = Random.Range(0,2);
				if (sens == 0){
					sens = -1;
				}
				initposStableX = rotHeliZ;
			}
			if (initposStableX > 0){
				initposStableX-= 0.1f*delatTime*30;
			}
			if (initposStableX < 0){
				initposStableX+= 0.1f*delatTime*30;
			}
			countStableX+= delatTime;
			altitudeStable = 0.62f*(1-Mathf.Cos(countStableX*3.3f)+(1-Mathf.Cos(countStableX*3.3f*1.4f)));
			rotHeliZ = initposStableX+altitudeStable*sens;
			return rotHeliZ;
		} else {
			if (onceStable){
				onceStable = false;
			}
		}
		
		if (rotHeliZ < goalRotHeliZ && rotHeliZ < MAX_ROTATION_Z){
			rotHeliZ+=speedTiltHelico;
		} else if (rotHeliZ > goalRotHeliZ && rotHeliZ > -MAX_ROTATION_Z){
			rotHeliZ-=speedTiltHelico;
		}

		return rotHeliZ;
	}
	
	private float rotateHeliY(float delatTime){
		
		float diff = Mathf.Abs(goalRotHeliY-rotHeliY);
		float maxHeliYawSpeed = MAX_ACCROTATION_HELIY*delatTime;
		float speedTiltHelico = diff*delatTime*(60f/40f);
		if (speedTiltHelico > maxHeliYawSpeed){
			speedTiltHelico = maxHeliYawSpeed;
		}
		
		// The same sway for pitch, from 0 to 1.6, which also needs strafe speed under 2.
		if (Config.Pad != 0 &&isStable && diff < 5 && Mathf.Abs(vitesseXZ) < 2){
			if (!onceStableZ){
				speedTiltHelico = 0;
				onceStableZ = true;
				countStableZ = 0;
				sensZ = Random.Range(0,2);
				if (sensZ == 0){
					sensZ = -1;
				}
				initposStableZ = rotHeliY;
			}
			if (initposStableZ > 0){
				initposStableZ-= 0.1f*delatTime*30;
			}
			if (initposStableZ < 0){
				initposStableZ+= 0.1f*delatTime*30;
			}
			countStableZ+= delatTime;
			altitudeStableZ = 0.4f*(1-Mathf.Cos(countStableZ*2.7f)+(1-Mathf.Cos(countStableZ*2.7f*1.7f)));
			rotHeliY = initposStableZ+altitudeStableZ*sensZ;
			return rotHeliY;
		} else {
			if (onceStableZ){
				onceStableZ = false;
			}
		}
		
		if (rotHeliY < goalRotHeliY && rotHeliY < MAX_ROTATION_Y){
			rotHeliY+=speedTiltHelico;
		} else if (rotHeliY > goalRotHeliY && rotHeliY > -MAX_ROTATION_Y){
			rotHeliY-=speedTiltHelico;
		}

		return rotHeliY;
	}
	
	/// <summary>
	/// Moves a speed toward zero by a fixed amount without crossing it. For example, 0.1 reduced by
	/// 0.12 gives 0.
	/// </summary>
	float attenuation(float vitesse, float attenuation){
		
		if (vitesse > 0){
			float vitesseNext = vitesse - attenuation;
			if (vitesseNext <= 0 ){
				return 0;
			} else {
				return vitesseNext;
			}
		} else {
			float vitesseNext = vitesse + attenuation;
			if (vitesseNext >= 0){
				return 0;
			} else {
				return vitesseNext;
			}
			
		}
		
	}
	
	/// <summary>
	/// Axis codes: 1 is yaw, 2 altitude, 3 forward, 4 strafe. Other codes are ignored.
	/// </summary>
	public void setForce(int xyz, float force){
		
		if (xyz == 2){
			forceY = force*ACCELERATION_ALTITUDE;
		} else if (xyz == 1){
			forceX = force*ACCELERATION_ROTATION;
		} else if (xyz == 3){
			forceZ = force*ACCELERATION_TRANSLATION;
		} else if (xyz == 4){ // Strafe
			forceXZ = force*ACCELERATION_TRANSLATION;
		}
		
	}
	
	/// <summary>
	/// A pad maps input to up to 22° with no dead zone. Other input ignores values under 0.2 and
	/// scales by 14. For example, a pad input of 1 gives 22, which is clamped to 14.
	/// </summary>
	public void setGoalRotZ(float tmproll){
		if (Config.Pad != 0) {
			goalRotHeliZ = tmproll*22;
		} else {
			if (Mathf.Abs(tmproll) < 0.2f ){
				tmproll = 0;
			}
			goalRotHeliZ = tmproll*14; //angle d'inclinaison max
		}
		if (goalRotHeliZ > MAX_ROTATION_Z){
			goalRotHeliZ = MAX_ROTATION_Z;
		} else if (goalRotHeliZ < -MAX_ROTATION_Z){
			goalRotHeliZ = -MAX_ROTATION_Z;
		}
	}
	
	public void setGoalRotY(float pitch){
		// During a U-turn input is ignored, though the clamp still applies to the U-turn goal.
		if (makeDemiTour == 0){
			goalRotHeliY = pitch*19;
		}
		if (goalRotHeliY > MAX_ROTATION_Y){
			goalRotHeliY = MAX_ROTATION_Y;
		} else if (goalRotHeliY < -MAX_ROTATION_Y){
			goalRotHeliY = -MAX_ROTATION_Y;
		}
	}

	
	/// <summary>
	/// Starts only while flying and not already turning; i gives the direction. The pitch goal of
	/// 30·i exceeds MAX_ROTATION_Y, so the model tilts until it reaches that limit.
	/// </summary>
	public void fctMakeDemiTour(int i){
		if (Atterissage == 0 && makeDemiTour == 0){
			makeDemiTour = i;
			goalRotHeliY = 30*makeDemiTour;
			demiTourCount = 0;
			demiTourOnce = 0;
		}
	}
	
	
	/// <summary>
	/// Clears every force, speed and goal and marks the helicopter as landed. With ForceRotation,
	/// the model's tilt is also zeroed at once instead of eased.
	/// </summary>
	public void Reset(bool ForceRotation){
		
		
		forceX = 0;
		forceY = 0;
		forceZ = 0;
		forceXZ = 0;
		
		vitesseX = 0;
		vitesseY = 0;
		vitesseZ = 0;
		vitesseXZ = 0;
		
		isStable = false;
		
		Atterissage = 1;
		sensStable = 1;
		
		makeDemiTour = 0;
		
		goalRotHeliZ = 0;
		goalRotHeliY = 0;
		
		if (!thisRigidbody.isKinematic){
			thisRigidbody.velocity = new Vector3(0,0,0);
		}
		

		if (ForceRotation){
			rotHeliZ = 0; 
			rotHeliY = 0;
			Vector3 modelAngles = modelHeli.localEulerAngles;
			modelAngles.z = 0;
			modelAngles.x = 0; 
			modelHeli.localEulerAngles = modelAngles;
		}
		
		
	}

	/// <summary>
	/// Clears inputs and goals but keeps current speeds, so the helicopter coasts to a stop through
	/// decay.
	/// </summary>
	public void ResetForce(){
		audio.pitch = 1;
		forceX = 0;
		forceY = 0;
		forceZ = 0;
		forceXZ = 0;
		goalRotHeliZ = 0;
		goalRotHeliY = 0;
	}

	/// <summary>
	/// Sway state for roll, kept between calls to rotateHeliZ.
	/// </summary>
	private bool onceStable = false;
	private float countStableX = 0;
	private float altitudeStable = 0;
	private float initposStableX = 0;
	private int sens = 1;
	
	private bool onceStableZ = false;
	private float countStableZ = 0;
	private float altitudeStableZ = 0;
	private float initposStableZ = 0;
	private int sensZ = -1;
	
	/// <summary>
	/// U-turn progress, the start flag, and the angle already applied.
	/// </summary>
	private float demiTourCount = 0;
	private int demiTourOnce = 0;
	private float lastDemiTourAngle = 0;

}
