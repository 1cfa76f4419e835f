/*
 * Drives a boat forward on each physics step of the in-game step and turns its z distance
 * travelled into a running score. The run ends through Success, which ColPadBoat calls when a
 * landing collider touches its pad, or through Failed when the boat comes within 3 units of
 * EndPoint. Success grades stars from the Apache's yaw and the rounded score, switches Config to
 * the end step and joins the Apache to the boat. References are cached in Awake and Start, so both
 * must run before Update or Success.
 */
using UnityEngine;

public class BoatDrive : MonoBehaviour {
	
	private CopterPhysique copterPhysique;
	private Rigidbody myHeli;
	WinLostGui myWinLostGui;
	float mytime;
	private Rigidbody thisRigidbody;
	public bool isFinnished=false;
	Vector3 finalEnd;
	Write myWrite;
	Transform thisTransform;
    PhysiqueBoat myBoat;
	HeliFailed myHeliFailed;
	float distanceInit;
	/// <summary>
	/// Lets the sound play only once for each Start.
	/// </summary>
	bool once=true;

	void Awake() 
	{
		copterPhysique = (CopterPhysique)GameObject.Find("Apache").GetComponent(typeof(CopterPhysique));
		myHeli = GameObject.Find("Apache").rigidbody;
		myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
	}
	
	
	void Start() {
				
		thisTransform = transform;
		thisRigidbody = rigidbody;
		finalEnd=GameObject.Find("EndPoint").transform.position;
	    myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myBoat=(PhysiqueBoat)GameObject.Find("Boat").GetComponent(typeof(PhysiqueBoat));
		myHeliFailed=(HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));	
		Config.winScore = "0";
		distanceInit = thisTransform.position.z;
		mytime=0;
		once=true;

	}
	
	
	void Update () {
		
		// This check sits before the in-game guard, so the sound starts as soon as the rotation
		// step begins.
		if (Config.Step==Config.stepRotationHeli && once)
		{	
		   once=false;
		   audio.Play();
		}
		
		if (isFinnished || Config.Step!=Config.stepInGame)
			return;
		
		// The score is the absolute z distance from the start divided by 6.5, so moving 13 units
		// gives "2.0".
		mytime=Mathf.Abs((thisTransform.position.z- distanceInit)/6.5f);
		Config.winScore =mytime.ToString("F1");
		
		// Failed sets isFinnished, so this check fires only once.
		if (Vector3.Distance(finalEnd,thisTransform.position)<3)
			Failed();


		
	}
	
	void FixedUpdate()
	{
		if (isFinnished || Config.Step!=Config.stepInGame)
			return;
			
			// The forward force is set again on every fixed step, and Success and Failed set it to
			// zero.
			myBoat.setForce(0,1);			
	}
	
	
	public void Success()
	{
		
		myBoat.setForce(0,0);
      
        float myHeliAngle = myHeli.transform.eulerAngles.y;
        // Rounds to one decimal so the grade matches the shown score: 2.46 becomes 24.6, then 25,
        // then 2.5.
        float mytimeround= Mathf.Round(mytime*10)/10;
		
		// A yaw below 80 or above 280 lies within 80 degrees of zero, allowing for wrap at 360,
		// and earns 3 stars whatever the time.
		if (myHeliAngle < 80 || myHeliAngle > 280)
			Config.winNbStar=3;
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
		// The joint makes the Apache's rigidbody move with the boat after the win.
		FixedJoint fJ=myHeli.gameObject.AddComponent<FixedJoint>();
		fJ.connectedBody=thisRigidbody;
		
		myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore,true);
    
	}
	
	void Failed()
	{
		isFinnished=true;
		myBoat.setForce(0,0);
		
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="End of the swimming pool ...";
		myHeliFailed.failedFin(3);
		
	}
	
	
}
