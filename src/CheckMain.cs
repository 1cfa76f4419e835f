/*
 * Runs a checkpoint race. The CheckWarn children are activated one at a time, in
 * GetComponentsInChildren order, and each calls validCheckPoint when passed, while Update times
 * the run into Config.winScore. After the last checkpoint it lights the end pad and grades stars
 * by one of three rules chosen from the mission's opt1 and opt2. Collided counts hits reported by
 * CheckCollision.
 */
using UnityEngine;

public class CheckMain : MonoBehaviour
{
	private CheckWarn[] allPos;
	private int currentCheck;
	private Clignote myWarn;
	private float mytime = 0f;
	private Write myWrite;
	private bool isFinnished = false;
	public int count3Star = 0;

	void Start ()
	{
		count3Star = 0;
		currentCheck = 0;
		isFinnished = false;
		mytime = 0f;

		Config.winScore = "0";
		Config.currentScore = 0f;

		allPos = GameObject.Find ("Mission").GetComponentsInChildren<CheckWarn> ();
		myWarn = (Clignote) GameObject.Find ("PadFin").GetComponent (typeof(Clignote));
		myWrite = (Write) GameObject.Find ("Main Camera").GetComponent (typeof(Write));

		// Needs at least one CheckWarn under Mission; an empty array throws here.
		allPos [0].startClignote ();
		if (allPos[0].have3StarEquivalent != null) {
			allPos [0].have3StarEquivalent.startClignote ();
		}
	}

	void Update ()
	{
		if (Config.Step != Config.stepInGame || isFinnished) {
			return;
		}
		mytime += Time.deltaTime;
		Config.winScore = mytime.ToString("F1");
	}

	public void validCheckPoint ()
	{
		allPos [currentCheck].stopClignote ();
		if (allPos[currentCheck].have3StarEquivalent != null) {
			allPos [currentCheck].have3StarEquivalent.stopClignote ();
		}
		// In missions without collision counting, currentScore shows how many 3-star variants were
		// taken.
		if (Config.currentMISSION.opt2 == 0f) {
			Config.currentScore = count3Star;
		}
		currentCheck++;
		if (currentCheck < allPos.Length) {
			allPos [currentCheck].startClignote ();
			if (allPos[currentCheck].have3StarEquivalent != null) {
				allPos [currentCheck].have3StarEquivalent.startClignote ();
			}
		} else {
			myWarn.setWarning ();
			isFinnished = true;
			myWrite.ecrire ("Good Work !", "Go to the red Pad", 6f, 1);
			// Time is rounded to a tenth: 12.34 s becomes 12.3.
			float realtime = Mathf.Round (mytime * 10f) / 10f;

			// BALLON
			if (Config.currentMISSION.opt1 != 0f) {
				// 3 stars here need at least opt1 of the 3-star variants and a time within star2;
				// star3 is not used in this branch.
				if (count3Star >= Config.currentMISSION.opt1 && realtime <= Config.currentMISSION.star2) {
					Config.winNbStar = 3;
				} else if (realtime <= Config.currentMISSION.star2) {
					Config.winNbStar = 2;
				} else {
					Config.winNbStar = 1;
				}
			}
			// COLLISION
			else if (Config.currentMISSION.opt2 != 0f) {
				// A run counts as clean only if Collided was never called.
				if (Config.currentScore == 0f && realtime <= Config.currentMISSION.star2) {
					Config.winNbStar = 3;
				} else if (realtime <= Config.currentMISSION.star2) {
					Config.winNbStar = 2;
				} else {
					Config.winNbStar = 1;
				}
			}
			// NORMAL
			else if (realtime <= Config.currentMISSION.star3) {
				Config.winNbStar = 3;
			} else if (realtime <= Config.currentMISSION.star2) {
				Config.winNbStar = 2;
			} else {
				Config.winNbStar = 1;
			}

			Config.winScore = realtime.ToString("F1");
		}
	}

	public void Collided ()
	{
		Config.currentScore += 1f;
	}
}
