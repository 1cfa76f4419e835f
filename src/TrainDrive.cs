/*
 * Drives a rail vehicle through the ordered waypoints under the object "Parcours". Each physics
 * step pushes the rigidbody along its negative forward heading, ramps the force up over the first
 * 2 s, caps speed at vitesseZ, and turns at forceAngle degrees per second when the current
 * waypoint's TrainInit.Direction is 2 or 3. Coming within 1 unit of a waypoint moves to the next
 * one; passing the last reports success or derailment to TrainMain. Rolling past 45 degrees or
 * hitting layer 12 also derails it.
 */
using UnityEngine;

public class TrainDrive : MonoBehaviour {

    private int Step = 1;

    private Transform[] allPos;
    private Transform currentPos;

    private Transform thisTransform;
    private Rigidbody thisRigidbody;

    private int currentDirection = 1;

    private Vector3 tmpAngle;

    private float initForceZ = 300;
    private float forceZ;
    public float vitesseZ = 4;

    public float forceAngle = 30;

	private TrainMain myMainTrain;

	public bool isFinnished;

	public float WaitStart;

    private float debutAcc;

    private bool inverseContrainMove;

    public Transform heliSplash;
    private bool oneSplash;
    private Vector3 pos;

    private float hauteurTrack = 2f;
	// Use this for initialization
	void Start () {
        // Once the vehicle sinks 0.2 below its start height, FixedUpdate re-enables collision
        // between layer 23 and layers 12 and 4, and does so every step it stays below.
        hauteurTrack = transform.position.y - 0.2f;

		// Only an exact FreezePositionZ start swaps which axis is frozen on straight stretches
		// later.
		if (rigidbody.constraints == RigidbodyConstraints.FreezePositionZ)
        {
			inverseContrainMove = true;
		}
        
        debutAcc = 0;
        
		// GetComponentsInChildren includes the Parcours transform itself at index 0, which is why
		// Step starts at 1.
		allPos = GameObject.Find("Parcours").GetComponentsInChildren<Transform>();
		
		myMainTrain = (TrainMain) GameObject.Find("AllTrain").GetComponent(typeof(TrainMain));

        Step = 1;
		currentPos = allPos[Step];
		
        // Every waypoint needs a TrainInit component. Direction 1 is straight, 2 turns toward
        // lower yaw, and 3 toward higher yaw.
        currentDirection = ((TrainInit)currentPos.GetComponent(typeof(TrainInit))).Direction;

        thisTransform = transform; //optimisation
        thisRigidbody = rigidbody; //optimisation

		tmpAngle = new Vector3(0,0,0);
	}
	
	void FixedUpdate()
	{
		if ((isFinnished)||(Config.Step != Config.stepInGame)) {
			return;
		}
		
		// Update counts WaitStart down and clamps it to exactly 0, which releases this check.
		if(WaitStart != 0) {
			return;
		}

        if (debutAcc < 2f)
        {
            debutAcc += Time.fixedDeltaTime;
            // forceZ = 300 * t / 3, so it is 100 at 1 s and 200 just before 2 s; from then on it
            // is the full 300.
            forceZ = initForceZ * debutAcc / 3;
        }
        else
        {
            forceZ = initForceZ;
        }

        // Force along the negative forward direction in world yaw: at a yaw of 0 it pushes toward
        // -Z, at 90 toward -X.
        thisRigidbody.AddForce(new Vector3(-forceZ * Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad), 0, -forceZ * Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad)));

		
		
        if (rigidbody.velocity.magnitude > vitesseZ)
        {
            rigidbody.velocity = rigidbody.velocity.normalized * vitesseZ;
		}

        // Example: at 30 degrees per second and a 0.02 s step, the yaw changes 0.6 degrees per
        // step. tmpAngle keeps X and Z at 0, so each write also zeroes pitch and roll.
        if (currentDirection == 2)
		{
            tmpAngle.y = thisTransform.eulerAngles.y - forceAngle * Time.fixedDeltaTime;
            thisTransform.eulerAngles = tmpAngle;
		}
		else if (currentDirection == 3)
		{
            tmpAngle.y = thisTransform.eulerAngles.y + forceAngle * Time.fixedDeltaTime;
            thisTransform.eulerAngles = tmpAngle;
		}


        if (Vector3.Distance(currentPos.position, thisTransform.position) < 1)
        {
			Step++;
			if (Step < allPos.Length)
			{
				currentPos = allPos[Step];
				currentDirection = ((TrainInit)currentPos.GetComponent(typeof(TrainInit))).Direction;

                // On a straight waypoint the heading snaps to InitAngle and one position axis is
                // frozen to hold the track. At 0 or 180 X is frozen, or Z when inverseContrainMove
                // is set; other angles take the opposite axis.
                if (currentDirection == 1)
				{
					tmpAngle.y = ((TrainInit)currentPos.GetComponent(typeof(TrainInit))).InitAngle;
					thisTransform.localEulerAngles = tmpAngle;

					if ((tmpAngle.y ==0)||(tmpAngle.y ==180))
					{
						if (inverseContrainMove)
							thisRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
						else
							thisRigidbody.constraints = RigidbodyConstraints.FreezePositionX;
							
					}
					else {
						if (inverseContrainMove)
							thisRigidbody.constraints = RigidbodyConstraints.FreezePositionX;
						else
							thisRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
					}
				}
				else {
					// Turning segments release every constraint so the heading can change.
					rigidbody.constraints = RigidbodyConstraints.None;
				}

			}
			else {
                //FIN du parcours
				rigidbody.constraints = RigidbodyConstraints.None;

				//Stop Laveuse de voiture
                if (Config.currentMISSION.Type == Config.typeCanadairTrain)
                {
                    // In CanadairTrain missions, reaching the end before the bucket's FillWater is
                    // finished counts as a derailment.
                    if (!((FillWater)GameObject.Find("Bucket").GetComponent(typeof(FillWater))).isFinnished)
                    {
                        myMainTrain.Deraillage(false);
                    }
                    else
                    {
                        myMainTrain.Success();
                    }
                }
                else
                {
                    myMainTrain.Success();
                }
			}
		}

        if (thisTransform.position.y < hauteurTrack)
        {
            Physics.IgnoreLayerCollision(12, 23, false);
            Physics.IgnoreLayerCollision(4, 23, false);
            if (Config.DEBUG) { Utils.Log("Collision MAP ADDED"); }
        }
	}
	
	void Update()
	{
		if ((isFinnished)||(Config.Step != Config.stepInGame)) {
			return;
		}
		
		if(WaitStart >0) {
			WaitStart -= Time.deltaTime;
			if(WaitStart <= 0) {
				WaitStart = 0;
			}
		}
		
		//clampé l'angle à droite à gauche
        
        if (thisTransform.localEulerAngles.z > 45)
        {
            // A roll between 45 and 315 degrees derails. Below 180 it calls Deraillage(false);
            // from 180 up it calls Deraillage(true).
            if (thisTransform.localEulerAngles.z < 315)
            {
				if ((thisTransform.localEulerAngles.z < 180))
				{
					myMainTrain.Deraillage(false);
				}
				else
				{
					myMainTrain.Deraillage(true);
				}

			}
		}
	}

    /// <summary>
    /// Hitting layer 12 derails unless the run is finished. Contact with layer 8 or 22 drops every
    /// movement constraint.
    /// </summary>
    void OnCollisionEnter(Collision check)
    {
        if (check.gameObject.layer == 12)
        {
            if (!isFinnished)
            {
                myMainTrain.Deraillage(false);
            }
        }

        //Sur les roues on bouge plus...
        if ((check.gameObject.layer == 8) || (check.gameObject.layer == 22))
        {
            thisRigidbody.constraints = RigidbodyConstraints.None;
        }
    }

    void OnCollisionStay(Collision check)
    {
        if ((check.gameObject.layer == 8) || (check.gameObject.layer == 22))
        {
            thisRigidbody.constraints = RigidbodyConstraints.None;

            if (!isFinnished)
            {
                // Adds 5 points per second of contact with layer 8 or 22, since it is scaled by
                // the physics step.
                Config.currentScore += 5f * Time.fixedDeltaTime;
            }
        }
    }

    /// <summary>
    /// Same splash behaviour as CibleInit, but placed at the vehicle's own position instead of one
    /// unit ahead.
    /// </summary>
    void OnTriggerEnter(Collider check)
    {
        if ((check.gameObject.layer == 4) && (heliSplash != null) && !oneSplash)
        {
            oneSplash = true;

            pos = transform.position;
            pos.y = -2;

            Invoke("inWatter", 0.1f);
        }
    }

    private void inWatter()
    {
        rigidbody.drag = 10;
        rigidbody.angularDrag = 7;

        Instantiate(heliSplash, pos, Quaternion.identity);
    }
}
