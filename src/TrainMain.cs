/*
 * Runs a train mission: it caches both TrainDrive cars, plays a sound once the in-game step
 * begins, and copies the floored Config.currentScore into the shown score while running.
 * Deraillage stops both cars and arms a very short countdown. When the countdown expires, Update
 * marks the run failed with a message chosen by mission type, then places the main camera above
 * the train and points it at the train. Success stops the cars and, except for the canadair type,
 * flags the red pad and grades stars. Both methods turn collisions between layers 12/23 and 4/23
 * back on.
 */
using UnityEngine;

public class TrainMain : MonoBehaviour
{
	
	
	
	Clignote myWarn;
	Write myWrite;
	TrainDrive wagon1;
	TrainDrive wagon2;
	/// <summary>
	/// Once true, Update does nothing more.
	/// </summary>
	bool isFinnished;
	float wait2Fin;
	bool once;
	HeliFailed myHeliFailed;
	/// <summary>
	/// Holds the side passed to Deraillage, which picks one of two camera spots when the mission's
	/// opt1 is nonzero.
	/// </summary>
	bool sensCamera;
	PlayerMove playerMove;
	void Start()
	{
	 	isFinnished=false;
	 	once=false;
	 	Config.winScore = "0";
	 	Config.currentScore=0;
	 	myWarn=(Clignote)GameObject.Find("PadFin").GetComponent(typeof(Clignote));
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		wagon1=(TrainDrive)GameObject.Find("Train").GetComponent(typeof(TrainDrive));
		wagon2=(TrainDrive)GameObject.Find("Wagon1").GetComponent(typeof(TrainDrive));
		myHeliFailed=(HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));	
		playerMove=(PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));
	}
	
	void Update ()
	{
		if (isFinnished || Config.Step!=Config.stepInGame)
			return;
		
		if (!once)
		{	
		       once=true;
		       audio.Play();
		}
		
		// wait2Fin is positive only after Deraillage, and until then each frame just refreshes the
		// score.
		if (wait2Fin>0)
		{     
			wait2Fin-=Time.deltaTime;
			
			// Starting from 0.001, the countdown ends on the first frame whose deltaTime is at
			// least that long.
			if (wait2Fin<=0)
			{
				isFinnished=true;
				myWrite.hasFailedExplication=true;
				if (Config.currentMISSION.Type==Config.typeCanadairTrain)
				{
					myWrite.failedExplication="you didn't extinguished the fire";
				}
				else
				{
					myWrite.failedExplication="The train has derailed";
				}
				myHeliFailed.failedFin(3);
			    Transform myTransC=GameObject.Find("Main Camera").transform;
		        Transform myTransT=GameObject.Find("Train").transform;
		        // Both spots are 12 units up and 7 units out at yaw plus 45 degrees, differing
		        // only in the sign of x. At yaw 0 the offsets are (-4.95, 12, 4.95) and (4.95, 12,
		        // 4.95).
		        Vector3 target1=myTransT.position+ new Vector3(-7*Mathf.Cos((myTransT.eulerAngles.y+45)*Mathf.Deg2Rad),12,7*Mathf.Sin((myTransT.eulerAngles.y+45)*Mathf.Deg2Rad));
		        Vector3 target2=myTransT.position+ new Vector3(7*Mathf.Cos((myTransT.eulerAngles.y+45)*Mathf.Deg2Rad),12,7*Mathf.Sin((myTransT.eulerAngles.y+45)*Mathf.Deg2Rad));
		        if (Config.currentMISSION.opt1!=0 && sensCamera)
		        	myTransC.position=target2;
		        else
		        	myTransC.position=target1;
		        myTransC.LookAt(myTransT.position);
		        
			}
		}
		else
	 	      Config.winScore=Mathf.Floor(Config.currentScore).ToString();		 

	 
	}
	
	public void Deraillage (bool sensDeraillage)
	{
	    wagon1.isFinnished=true;
		wagon2.isFinnished=true;
		wait2Fin=0.001f;
        sensCamera=sensDeraillage;
      	// Passing false turns collisions between these layer pairs back on.
      	Physics.IgnoreLayerCollision(12,23,false);
      	Physics.IgnoreLayerCollision(4,23,false);
      	if (Config.DEBUG)			
	    	Utils.Log("Collision MAP ADDED");
	    	
	    
	}
	
	
	public void Success()
	{
		Physics.IgnoreLayerCollision(12,23,false);
		Physics.IgnoreLayerCollision(4,23,false);
		if (Config.DEBUG)			
	    	Utils.Log("Collision MAP ADDED");
    	isFinnished=true;
    	wagon1.isFinnished=true;
		wagon2.isFinnished=true;
		// Canadair missions stop here, so no red-pad message is shown and no stars are set.
		if (Config.currentMISSION.Type==Config.typeCanadairTrain)
			return;
		
		  myWarn.setWarning();
		    
		  myWrite.ecrire("The train is safe !","Go to the red pad", 6f, 1,-1);
		  
		  float myTime=Mathf.Floor(Config.currentScore);
		  
		  // When opt3 is 1, three stars require playerMove.nbMit to be zero. Otherwise the floored
		  // score is compared with star3 and then star2, so with star3 20 and star2 30, a score of
		  // 25.7 floors to 25 and earns 2 stars.
		  if (Config.currentMISSION.opt3==1)
		  {
				if (playerMove.nbMit==0)
		     	    Config.winNbStar=3;
		        else if (myTime <= Config.currentMISSION.star2)
				     Config.winNbStar=2;
		        else
				     Config.winNbStar=1;
		  }
		  else
		  {
		  	if (myTime<= Config.currentMISSION.star3)
		     	Config.winNbStar=3;
		    else if (myTime <= Config.currentMISSION.star2)
				Config.winNbStar=2;
		    else
				Config.winNbStar=1;
		  }
		    
	}
	
		
		
	
	
}
