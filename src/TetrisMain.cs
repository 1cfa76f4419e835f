/*
 * Keeps the star-collection score. Start resets it and opt1; getStar plays the sound and adds one;
 * setWin rates 1 to 3 stars against the star2 and star3 thresholds.
 */
using UnityEngine;

public class TetrisMain : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Config.currentMISSION.opt1 = 0;
		Config.currentScore = 0;
	}
	
	public void getStar(){

		audio.Play();
		Config.currentScore++;
	}
	
	public void setWin(){
			
		if (Config.currentScore >= Config.currentMISSION.star3)
		{
			Config.winNbStar = 3;
		}
		else if (Config.currentScore >= Config.currentMISSION.star2)
		{
			Config.winNbStar = 2;
		}
		else
		{    
			Config.winNbStar = 1;
		}

		Config.winScore = Config.winNbStar.ToString();
	}
}
