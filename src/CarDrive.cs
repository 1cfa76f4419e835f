/*
 * Drives a car that moves forward on its own. FixedUpdate gives front-wheel torque up to a speed
 * cap, and Update spins the wheel meshes, turns time driven into a score and shapes the engine
 * pitch. Trigger callbacks handle a Finish zone, which adds lift and extra torque, and a layer-4
 * edge, which loses the run unless the CanMagnet component reports a connection. setAttach stops
 * the motor and restores the layer collisions switched off in Start. setWin grades stars and shows
 * the result box 2 s later through Success.
 */
using UnityEngine;

public class CarDrive : MonoBehaviour
{
	private Rigidbody thisRigidbody;

	public WheelCollider RF;
	public WheelCollider RB;
	public WheelCollider LF;
	public WheelCollider LB;

	public Transform RFt;
	public Transform RBt;
	public Transform LFt;
	public Transform LBt;

	public float maxTorque = 50f;
	public float maxSteer = 10f;
	public float maxVitesse = 5f;

	/// <summary>
	/// True while inside a Finish-tagged trigger; FixedUpdate then lifts the car and replaces the
	/// speed cap with an rpm cap.
	/// </summary>
	private bool AllegeVoiture = false;
	/// <summary>
	/// Set once by setAttach and never cleared here; from then on FixedUpdate only brakes airborne
	/// wheels and the score stops growing.
	/// </summary>
	private bool isAttach = false;
	private HeliFailed myHeliFailed;
	private Write myWrite;
	/// <summary>
	/// Set when the car reaches an edge without the magnet connected; it stops Update and all later
	/// triggers.
	/// </summary>
	private bool Finnished = false;
	private Clignote myContainerEnd;

	public AudioClip audioStart;
	public AudioClip audioIdle;

	private AudioSource thisAudio;
	private CanMagnet myMagnet;
	private float currentPitch = 0.9f;
	private float myCount = 0f;
	private WinLostGui myWinLostGui;
	private PlayerMove playerMove;
	/// <summary>
	/// Time accumulated before the first simulated gear shift, or while attached; a shift needs
	/// more than 1.1 s here.
	/// </summary>
	private float mytimeGear = 0f;
	/// <summary>
	/// Number of simulated gear shifts, at most 3; after the first, pitch glides instead of
	/// tracking rpm directly.
	/// </summary>
	private int mycountGear = 0;
	private bool onceStart = false;
	/// <summary>
	/// Allows the one-time 0.2 pitch bump after attaching.
	/// </summary>
	private bool onceAttach = true;
	private bool engineIdle = false;
	private bool engineStop = false;

	void Start ()
	{
		onceAttach = true;
		currentPitch = 0.9f;
		mytimeGear = 0f;
		mycountGear = 0;
		Config.currentScore2 = 0f;
		myCount = 0f;
		onceStart = false;
		Finnished = false;
		AllegeVoiture = false;
		engineIdle = false;
		engineStop = false;
		isAttach = false;

		thisAudio = GetComponent<AudioSource>();
		thisRigidbody = GetComponent<Rigidbody>();

		Vector3 myCenter = thisRigidbody.centerOfMass;
		// Lowering the centre of mass by 0.33 units makes the car harder to tip over.
		myCenter.y -= 0.33f;
		thisRigidbody.centerOfMass = myCenter;

		// Layer 23 starts out ignoring these three layers; setAttach or a layer-8 collision turns
		// them back on.
		Physics.IgnoreLayerCollision(12, 23, true); // Vehicule / Enable_Collision
		Physics.IgnoreLayerCollision(4, 23, true); // Collision Bords / Enable_Collision
		Physics.IgnoreLayerCollision(13, 23, true); // Pilier / Enable_Collision

		myHeliFailed = (HeliFailed) GameObject.Find ("HeliFailed").GetComponent (typeof(HeliFailed));
		myWrite = (Write) GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		myContainerEnd = (Clignote) GameObject.Find ("PlatformEnd").GetComponent (typeof(Clignote));
		myContainerEnd.setWarning (false);
		myMagnet = (CanMagnet) this.gameObject.GetComponent (typeof(CanMagnet));
		myWinLostGui = (WinLostGui) GameObject.Find ("WinLostBox").GetComponent (typeof(WinLostGui));
		playerMove = (PlayerMove) GameObject.Find ("Apache").GetComponent (typeof(PlayerMove));
	}

	void FixedUpdate ()
	{
		if (Config.Step != Config.stepInGame) {
			return;
		}
		// Once attached the motor is off: a wheel off the ground gets 8 of brake torque, so it
		// stops spinning in the air, while grounded wheels roll freely.
		if (this.isAttach) {
			if (!this.RF.isGrounded) {
				this.RF.brakeTorque = 8f;
			} else {
				this.RF.brakeTorque = 0f;
			}
			if (!this.RB.isGrounded) {
				this.RB.brakeTorque = 8f;
			} else {
				this.RB.brakeTorque = 0f;
			}
			if (!this.LF.isGrounded) {
				this.LF.brakeTorque = 8f;
			} else {
				this.LF.brakeTorque = 0f;
			}
			if (!this.LB.isGrounded) {
				this.LB.brakeTorque = 8f;
			} else {
				this.LB.brakeTorque = 0f;
			}
			this.RF.motorTorque = 0f;
			this.LF.motorTorque = 0f;
			return;
		}
		if (this.AllegeVoiture) {
			// Inside the Finish zone a 250-unit upward force each physics step lightens the car,
			// and torque is cut once the right front wheel passes 350 rpm either way.
			base.rigidbody.AddForce (Vector3.up * 250f);
			if (Mathf.Abs (this.RF.rpm) > 350f) {
				this.RF.motorTorque = 0f;
				this.LF.motorTorque = 0f;
				return;
			}
			this.RF.motorTorque = this.maxTorque;
			this.LF.motorTorque = this.maxTorque;
			return;
		} else if (base.rigidbody.velocity.magnitude > this.maxVitesse) {
			this.RF.motorTorque = 0f;
			this.LF.motorTorque = 0f;
			return;
		} else {
			if (this.RF.isGrounded) {
				this.RF.motorTorque = this.maxTorque;
			} else {
				this.RF.motorTorque = 0f;
			}
			if (this.LF.isGrounded) {
				this.LF.motorTorque = this.maxTorque;
				return;
			}
			this.LF.motorTorque = 0f;
			return;
		}
	}

	private void playIdle ()
	{
		thisAudio.clip = audioIdle;
		thisAudio.loop = true;
		thisAudio.Play ();
	}

	void  Update ()
	{
		// The start sound plays once, at the heli rotation step; playIdle then switches to a
		// looping idle clip after 1.8 s.
		if (!onceStart && Config.Step == Config.stepRotationHeli) {
			onceStart = true;
			thisAudio.clip = audioStart;
			thisAudio.loop = false;
			thisAudio.Play ();
			Invoke ("playIdle", 1.8f);
		}
		if (Config.Step != Config.stepInGame || Finnished) {
			return;
		}
		// Degrees turned this frame are rpm / 60 revolutions per second times 360: 60 rpm at
		// deltaTime 0.02 gives 7.2 degrees. All four meshes use the right front wheel's rpm.
		float angularroulette = this.RF.rpm / 60f * 360f * Time.deltaTime;
		this.RFt.Rotate (angularroulette, 0f, 0f);
		this.RBt.Rotate (angularroulette, 0f, 0f);
		this.LFt.Rotate (angularroulette, 0f, 0f);
		this.LBt.Rotate (angularroulette, 0f, 0f);

		if (!isAttach) {
			// The score grows with the natural log of time driven and is rounded to a tenth: after
			// 9 s, ln(10) * 10 = 23.03 gives 23.0.
			myCount += Time.deltaTime;
			float finalScore = Mathf.Log (myCount + 1f) * 10f;
			float finalScore2 = Mathf.Round (finalScore * 10f) / 10f;
			Config.currentScore2 = finalScore2;
		}

		if (!engineIdle) {
			if (Mathf.Abs (this.RF.rpm) < 2f && isAttach) {
				engineIdle = true;
				thisAudio.pitch = 0.9f;
			} else {
				// Target pitch rises as rpm goes negative: rpm -277.2 gives 0.9 + 277.2 / 231 /
				// 1.2 = 1.9.
				float newPitch = 0.9f + (-this.RF.rpm / 231f / 1.2f);
				// After the first shift, pitch moves toward the target at 0.35 per second instead
				// of jumping to it.
				if (mycountGear > 0 && !isAttach) {
					if (currentPitch < newPitch) {
						currentPitch += Time.deltaTime * 0.35f;
					} else
						if (currentPitch > newPitch) {
						currentPitch -= Time.deltaTime * 0.35f;
					}
				} else {
					mytimeGear += Time.deltaTime;
					// When attached with a higher target, pitch gets a single 0.2 bump and does
					// not follow rpm.
					if (isAttach && currentPitch < newPitch) {
						if (onceAttach) {
							onceAttach = false;
							currentPitch += 0.2f;
						}
					} else {
						currentPitch = newPitch;
					}
				}
				// Simulated gear shift: once the timer passes 1.1 s, a pitch above 1.7 drops back
				// to 0.99, 0.98 and then 0.97 for shifts one to three. No shift happens while
				// attached or in the Finish zone.
				if (!isAttach && !AllegeVoiture && mytimeGear > 1.1f && currentPitch > 1.7f && mycountGear < 3) {
					mycountGear += 1;
					currentPitch = 1f - (mycountGear * 0.01f);
				}
				thisAudio.pitch = currentPitch;
			}
		} else if (engineStop && thisAudio.mute == false) {
			thisAudio.pitch -= Time.deltaTime;
			if (thisAudio.pitch < 0) {
				thisAudio.pitch = 0;
				thisAudio.mute = true;
			}
		}
	}

	void OnTriggerEnter (Collider check)
	{
		if (Config.Step != Config.stepInGame || Finnished) {
			return;
		}
		// Entering the Finish zone also re-enables collisions between layers 4 and 23.
		if (check.gameObject.CompareTag ("Finish")) {
			this.AllegeVoiture = true;
			Physics.IgnoreLayerCollision (4, 23, false); // Collision Bords / Enable_Collision
		} else {
			if (check.gameObject.layer == 4) {
				// Reaching a layer-4 trigger while the magnet is not connected loses the run: the
				// engine mutes and Loose reports failure 1 s later.
				if (!myMagnet.isConnect) {
					Finnished = true;
					thisAudio.mute = true;
					Invoke ("Loose", 1f);
				}
			}
		}
	}
	
	void OnTriggerExit (Collider check)
	{
		if (check.gameObject.CompareTag ("Finish")) {
			this.AllegeVoiture = false;
		}
	}

	public void setAttach ()
	{
		if (!isAttach) {
			this.RF.motorTorque = 0f;
			this.LF.motorTorque = 0f;
			myContainerEnd.setWarning (true);
			// The 3-star result is flagged through winScore only when all four wheels are off the
			// ground at the moment of attaching; setWin reads that flag.
			if (!this.RF.isGrounded && !this.RB.isGrounded && !this.LF.isGrounded && !this.LB.isGrounded) {
				Config.winScore = "YES";
			}
			isAttach = true;
			thisRigidbody.drag = 1f;
			thisRigidbody.angularDrag = 0.5f;
			Physics.IgnoreLayerCollision (12, 23, false); // Vehicule / Enable_Collision
			Physics.IgnoreLayerCollision (4, 23, false); // Collision Bords / Enable_Collision
			Physics.IgnoreLayerCollision (13, 23, false); // Pilier / Enable_Collision
			if (Config.DEBUG) {
				Utils.Log ("Collision MAP ADDED");
			}
		}
	}

	void OnCollisionEnter (Collision check)
	{
		if (isAttach || Config.Step != Config.stepInGame || Finnished) {
			return;
		}
		// Before attaching, a layer-8 collision also restores the map collisions.
		if (check.gameObject.layer == 8) {
			Physics.IgnoreLayerCollision (12, 23, false); // Vehicule / Enable_Collision
			Physics.IgnoreLayerCollision (4, 23, false); // Collision Bords / Enable_Collision
			Physics.IgnoreLayerCollision (13, 23, false); // Pilier / Enable_Collision
			if (Config.DEBUG) {
				Utils.Log ("Collision MAP ADDED");
			}
		}
	}

	private void Loose ()
	{
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication="The car is dead...";
		myHeliFailed.failedFin (3);
	}

	public void setWin ()
	{
		myContainerEnd.setWarning (false);
		engineStop = true;
		engineIdle = false;
		// Stars: 3 if the car was attached with all wheels airborne, 2 if the score reached star2,
		// else 1. For example, star2 = 20 with a score of 23.0 gives 2 stars.
		if (Config.winScore == "YES") {
			Config.winNbStar = 3;
		} else if (Config.currentScore2 >= Config.currentMISSION.star2) {
			Config.winNbStar = 2;
		} else {
			Config.winNbStar = 1;
		}
		Invoke ("Success", 2f);
	}

	private void Success ()
	{
		// Moving Config.Step to stepFin halts every per-frame method here, since each checks for
		// stepInGame.
		Config.Step = Config.stepFin;
		playerMove.AllStop ();
		myWinLostGui.ShowResultBox (true, Config.winNbStar, Config.currentScore2.ToString (), false);
	}
}
