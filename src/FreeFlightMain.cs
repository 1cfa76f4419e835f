/*
 * Times the in-game step and turns that time into a star grade and a score string when missionOK
 * is called.
 */
using UnityEngine;
//AfterBegin()
//FreeFlight2[Mission]
public class FreeFlightMain : MonoBehaviour
{
	private float mytime;

	void Start()
	{
		mytime = 0;
	}
	
	void Update()
	{
		if (Config.Step == Config.stepInGame) mytime += Time.deltaTime;
	}

	public void missionOK()
	{
		// Rounds to tenths: 12.34 becomes 12.3, which gives 2 stars when star3 is 10 and star2 is
		// 40.
		float leTEMPS = Mathf.Round(mytime *10)/10;
		if (leTEMPS <= Config.currentMISSION.star3)
			Config.winNbStar = 3;
		else if (leTEMPS <= Config.currentMISSION.star2)
			Config.winNbStar = 2;
		else Config.winNbStar = 1;
		
		Config.winScore = leTEMPS.ToString("F1");
	}
}
