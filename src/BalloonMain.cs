/*
 * Tracks a balloon-popping mission. Start resets the shared score, and Update mirrors the
 * helicopter's rocket count into Config.winScore while the game runs. OneMore counts each popped
 * balloon. When that count reaches the mission's opt1 target, it stops updating, lights the end
 * pad and grades stars by rockets used. Failed ends the run through HeliFailed instead.
 */
using UnityEngine;

public class BalloonMain : MonoBehaviour
{
	private Clignote myWarn;
	private Write myWrite;
	public bool isFinished;
	private HeliFailed myHeliFailed;
	private PlayerMove playerMove;

	void Start ()
	{
		isFinished = false;
		Config.winScore = "0";
		Config.currentScore = 0f;
		myWarn = (Clignote) GameObject.Find ("PadFin").GetComponent (typeof(Clignote));
		myWrite = (Write) GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		playerMove = (PlayerMove) GameObject.Find ("Apache").GetComponent (typeof(PlayerMove));
		myHeliFailed = (HeliFailed) GameObject.Find ("HeliFailed").GetComponent (typeof(HeliFailed));
	}

	void Update ()
	{
		if (Config.Step != Config.stepInGame || isFinished) {
			return;
		}
		Config.winScore = playerMove.nbRocket.ToString ();
	}

	public void OneMore ()
	{
		bool arrives = false;

		Config.currentScore += 1;
		if (Config.currentScore >= Config.currentMISSION.opt1) {
			arrives = true;
		}
		if (arrives) {
			isFinished = true;
			myWarn.setWarning ();
			myWrite.ecrire ("All Balloons are exploded !", "Go to the red Pad", 6f, 1);
			float nb = playerMove.nbRocket;
			// Fewer rockets is better: with star3 = 5 and star2 = 8, 5 rockets give 3 stars, 7
			// give 2 and 9 give 1.
			if (nb <= Config.currentMISSION.star3) {
				Config.winNbStar = 3;
			} else if (nb <= Config.currentMISSION.star2) {
				Config.winNbStar = 2;
			} else {
				Config.winNbStar = 1;
			}
			Config.winScore = playerMove.nbRocket.ToString ();
		}
	}

	public void Failed()
	{
		isFinished = true;
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication="Don't touch the Balloon with the copter";
		myHeliFailed.failedFin (3);
	}
}
