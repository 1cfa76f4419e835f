/*
 * Times a mission in which several birds must be chased off, and grades it when the last one
 * leaves. Update adds frame time to a timer while the game is in the in-game step and mirrors it
 * into Config.winScore. Each BirdOne calls OneMore once as it leaves.
 */
using UnityEngine;
public class BirdExt : MonoBehaviour {
	private Write myWrite;
	private Clignote myWarn;
	

	public bool isFinished;

	private float mytime;

	/*Birds*/
	private BirdOne[] allChildren;

	void Start () {
		Config.winScore="0";
		Config.currentScore=0;
		isFinished=false;
		myWarn=(Clignote)GameObject.Find("PadFin").GetComponent(typeof(Clignote));
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

		//Number of birds
		allChildren= GameObject.Find("Mission").GetComponentsInChildren<BirdOne>();
	}

	void Update () {
		if(Config.Step==Config.stepInGame && !isFinished)
		{
			mytime+=Time.deltaTime;
			Config.winScore=mytime.ToString("F1");
		}
	}

	public void OneMore()
	{
		bool hideAllBird=true;
		bool noRocketHit=true;
		Config.currentScore++;

		// The scan stops at the first bird that is not yet out, so grading only happens once every
		// bird's isOut is set.
		foreach (BirdOne child in allChildren) {
			if(!child.isOut)
			{
				hideAllBird=false;
				break;
			}

			if(!child.rocketHit)
				noRocketHit=false;
				
		}

		if(hideAllBird)
		{
			isFinished=true;
			myWarn.setWarning();
			myWrite.ecrire("The Birds have leave","your propertie !",8.0f,1,-1);
			// Rounds to one decimal before the star2 comparison: 12.34 seconds becomes 123.4,
			// rounds to 123, then 12.3.
			float tt=Mathf.Round(mytime*10)/10;

			if(noRocketHit)
				Config.winNbStar=3;
			else if( tt <= Config.currentMISSION.star2 )
			{
				Config.winNbStar=2;
			}
			else
			{
				Config.winNbStar=1;
			}

			Config.winScore=tt.ToString("F1");
		}
	}
}
