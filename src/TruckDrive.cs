/*
 * Pushes the truck along its own heading on each physics step of the in-game step, ramping the
 * force up over the first two seconds and capping speed at vitesseZ. Update turns x distance
 * travelled into the running score. It ends the run through Deraillage when the truck rolls, or
 * through Failed within 3 units of EndPoint, and a collision with layer 12 also calls Deraillage.
 * Success, called by ColPad, grades stars from the Apache's yaw and the rounded score, switches
 * Config to the end step and joins the Apache to the truck with a FixedJoint. Once isFinnished is
 * set or the step changes, the per-frame logic stops.
 */
using UnityEngine;

public class TruckDrive : MonoBehaviour {
	/// <summary>
	/// RotateXwheel reads this value to spin the wheels, and it is negative while driving.
	/// </summary>
	public float forceZ;
    private float debutAcc;
	float initForceZ=-300;
    private Rigidbody thisRigidbody;
	Transform thisTransform;
	
	Vector3 finalEnd;
	Write myWrite;
	public bool isFinnished=false;
	/// <summary>
	/// Start resets this to the start height minus 0.2. Falling below it turns layer 12/23
	/// collisions back on.
	/// </summary>
	float hauteurTrack=2.0f;
	
	HeliFailed myHeliFailed;
	
	private CopterPhysique copterPhysique;
	private Rigidbody myHeli;
	WinLostGui myWinLostGui;
	float mytime;
	float vitesseZ=4.1f;

	float distanceInit;

	bool once;

	
	void Awake() 
	{
		copterPhysique = (CopterPhysique)GameObject.Find("Apache").GetComponent(typeof(CopterPhysique));
		myHeli = GameObject.Find("Apache").rigidbody;
		myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
		once = false;
	}
	
	
	void Start() {
			hauteurTrack=transform.position.y -0.2f;
	 	   debutAcc=0;
			thisRigidbody = rigidbody;
		thisTransform = transform;
		finalEnd=GameObject.Find("EndPoint").transform.position;
		Config.winScore = "0";
		mytime=0;
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myHeliFailed=(HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));	
		
		
		// The yaw is set to 90 before the start x is recorded, so the force below pushes along +x
		// and the score grows.
		transform.eulerAngles=new Vector3(0,90,0);
		distanceInit=thisTransform.position.x;

	}
	
	
	
	void FixedUpdate() {	
		
		
		if (isFinnished || Config.Step!=Config.stepInGame)
			return;
		
		
				
		// debutAcc grows by the fixed step, and the force is -300 times debutAcc divided by 2.
		// After 1 s the force is -150, and from 2 s on it is the full -300.
		if (debutAcc<2)
		{
			debutAcc+=Time.fixedDeltaTime;
			forceZ=initForceZ*debutAcc/2;

		}
		else
		{
			forceZ=initForceZ;

		}
		
		// At yaw 90 with forceZ -300, the force works out to (300, 0, about 0).
		thisRigidbody.AddForce(new Vector3(-forceZ*Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad), 0,-forceZ*Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad)));
		
		// Any speed above 4.1 is scaled back to 4.1 and keeps its direction.
		if (rigidbody.velocity.magnitude > vitesseZ)
			rigidbody.velocity = rigidbody.velocity.normalized *vitesseZ;
		
		if (thisTransform.position.y<hauteurTrack)
		{
      		Physics.IgnoreLayerCollision(12,23,false);
      		if (Config.DEBUG) Utils.Log("Collision MAP ADDED");
	    	
		}
		
	}
	void Update () {
		
		
		if (isFinnished || Config.Step!=Config.stepInGame)
			return;
		
		if (!once)
		{	
		   once=true;
		   audio.Play();
		}
		
		// The score is the x distance divided by 8, so 20 units gives "2.5".
		mytime=(thisTransform.position.x-distanceInit)/8;
		Config.winScore =mytime.ToString("F1");
				
		// A roll between 80 and 280 degrees means the truck has tipped past 80 degrees either way.
		// The return skips the end-point check.
		if ((thisTransform.localEulerAngles.z<280 && thisTransform.localEulerAngles.z>80) )
		{
			Deraillage();
			return;
		}
		

		if (Vector3.Distance(finalEnd,thisTransform.position)<3)
			Failed();
	}
	
	
	void OnCollisionEnter(Collision check)
	{
		
		if (isFinnished || Config.Step!=Config.stepInGame)
			return;
		
		
		
 		if (check.gameObject.layer==12)
	    {
	       
		   if (!isFinnished)
		   {
				forceZ=0;
				Deraillage();
		   }
	   
		
	   		
	    }
	    else if (check.gameObject.layer==8)
	    {
			// Setting the constraints to 0 frees every position and rotation axis.
			thisRigidbody.constraints=0;	
	    }
	    
	}

	
	
	public void Success()
	{
        
		forceZ=0;
		thisRigidbody.drag=0.4f;
      	Physics.IgnoreLayerCollision(12,23,false);
      	if (Config.DEBUG) Utils.Log("Collision MAP ADDED");

		float myHeliAngle = myHeli.transform.eulerAngles.y;
		// Rounds to one decimal, so 2.46 becomes 2.5 before it is graded and shown.
		float mytimeround= Mathf.Round(mytime*10)/10;
		
		// A yaw strictly between 190 and 350 earns 3 stars and more drag, and otherwise the
		// rounded time is compared with star2.
		if (myHeliAngle > 190 && myHeliAngle < 350)
		{
			Config.winNbStar=3;
			thisRigidbody.drag=1f;
		}
		else
		{
			if (mytimeround <= Config.currentMISSION.star2)
				Config.winNbStar=2;
			else
			{		
				Config.winNbStar=1;
			}
		}
			
		Config.winScore=mytimeround.ToString("F1");
		
       	Config.Step=Config.stepFin;
		
		copterPhysique.Reset(false);
		FixedJoint fJ=myHeli.gameObject.AddComponent<FixedJoint>();
		fJ.connectedBody=thisRigidbody;
		
		myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore,true);
    
		
	}
	
	void Deraillage()
	{
		Physics.IgnoreLayerCollision(12,23,false);
		if (Config.DEBUG)
			Utils.Log("Collision MAP ADDED");
		
        isFinnished=true;
         myWrite.hasFailedExplication=true;
        
		myWrite.failedExplication="Road accident ...";
		myHeliFailed.failedFin(3);   		
	}
	
	/// <summary>
	/// Zeroes the force and marks the run over. Unlike Deraillage, it leaves the layer collisions
	/// as they are.
	/// </summary>
	void Failed()
	{
		forceZ=0;
		isFinnished=true;
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="End of the road ...";
		myHeliFailed.failedFin(3);
		
	}
	
}
