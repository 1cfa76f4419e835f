/*
 * Runs the card-pile missions. Start sizes the per-pile flag arrays from the mission's opt1. Once
 * per second, Update checks every CartePillier's tilt to decide which piles are fully down. When
 * all piles are down it lights the end pad and grades stars, by rockets fired or, for the other
 * mission type, by the copter's colMap. CarteCol writes ballTouchPile and calls Failed, which does
 * nothing in demolition missions.
 */
using UnityEngine;

public class CarteMain : MonoBehaviour
{
	private CartePillier[] allChildren;
	private Clignote myWarn;
	private Write myWrite;
	private float freqF5 = 0f;
	/// <summary>
	/// isPileFall stays set once true, curPileFall is rebuilt on each check and ballTouchPile is
	/// written by CarteCol. All three are indexed by CartePillier.numPile, which must stay below
	/// opt1.
	/// </summary>
	public bool[] isPileFall;
	private bool[] curPileFall;
	public bool[] ballTouchPile;
	private int i=0;
	private int nbPile=2;
	private int curNbPile=0;
	private PlayerMove playerMove;
	public bool isFinished;
	private HeliFailed myHeliFailed;
	private AudioSource thisAudio;
	/// <summary>
	/// Seconds since the last fall sound, capped near 0.25, so cards toppling together play one
	/// sound.
	/// </summary>
	private float timeBTW2Plop = 0f;
	private CopterPhysique myCopter;
	
	void Start ()
	{
		timeBTW2Plop = 0f;
		thisAudio = audio;
		isFinished = false;
		nbPile = Mathf.FloorToInt (Config.currentMISSION.opt1);
		curNbPile = 0;
		Config.winScore = "0";
		Config.currentScore = 0f;
		isPileFall = new bool[nbPile];
		curPileFall = new bool[nbPile];
		ballTouchPile = new bool[nbPile];
		for (i=0; i<nbPile; i=i+1) {
			isPileFall[i] = false;
		}
		for (i=0; i<nbPile; i=i+1) {
			ballTouchPile[i] = false;
		}
		myWarn = (Clignote) GameObject.Find ("PadFin").GetComponent (typeof(Clignote));
		myWrite = (Write) GameObject.Find ("Main Camera").GetComponent (typeof(Write));
		playerMove = (PlayerMove) GameObject.Find ("Apache").GetComponent (typeof(PlayerMove));
		myCopter = (CopterPhysique) GameObject.Find ("Apache").GetComponent (typeof(CopterPhysique));
		allChildren = GameObject.Find ("Mission").GetComponentsInChildren<CartePillier> ();
		myHeliFailed = (HeliFailed) GameObject.Find ("HeliFailed").GetComponent (typeof(HeliFailed));
		freqF5 = 0f;
	}

	void Update ()
	{
		if (Config.Step != Config.stepInGame || isFinished) {
			return;
		}

		if (timeBTW2Plop < 0.25f) {
			timeBTW2Plop += Time.deltaTime;
		}

		if (Config.currentMISSION.Type == Config.typeCarte) { // MISSION 8
			Config.winScore = playerMove.nbRocket.ToString ();
		} else { // MISSION 9
			Config.winScore = myCopter.colMap.ToString ();
		}

		freqF5 += Time.deltaTime;
		if (freqF5 > 1f) {
			freqF5 = 0f;
			// Each check assumes every pile has fallen, then clears the flag for any pile that
			// still has a standing card. Cards already marked fallen and piles already counted are
			// skipped.
			for (i = 0; i < nbPile; i=i+1) {
				curPileFall[i] = true;
			}
			for (i=0; i<allChildren.Length; i=i+1) {
				CartePillier tmpCarte = allChildren[i];
				if (!tmpCarte.alreadyFall) {
					if (!isPileFall[tmpCarte.numPile]) {
						if (!isFall(tmpCarte)) {
							curPileFall[tmpCarte.numPile] = false;
						}
					}
				}
			}
			for (i = 0; i < nbPile; i=i+1) {
				if (!isPileFall[i] && curPileFall[i]) {
					isPileFall[i] = true;
					curNbPile += 1;
					Config.currentScore = curNbPile;
					if (curNbPile >= nbPile) {
						isFinished = true;
						myWarn.setWarning ();
						myWrite.ecrire ("All Decks are fallen", "Go landing !", 6f, 1);
						float nb;
						if (Config.currentMISSION.Type == Config.typeCarte) {
							nb = playerMove.nbRocket;
						} else {
							nb = myCopter.colMap;
						}
						// Lower is better: with star3 = 2 and star2 = 4, a count of 3 gives 2
						// stars.
						if (nb <= Config.currentMISSION.star3) {
							Config.winNbStar = 3;
						} else if (nb <= Config.currentMISSION.star2) {
							Config.winNbStar = 2;
						} else {
							Config.winNbStar = 1;
						}
						Config.winScore = nb.ToString();
					}
				}
			}
		}
	}

	private bool isFall (CartePillier tmpCarte)
	{
		// A card counts as fallen when its local x or z angle is more than 20 degrees from upright
		// either way, as Unity reports angles from 0 to 360: 30 or 330 qualify, 10 or 350 do not.
		// The mark stays set, so the card is never tested again.
		if ((tmpCarte.transform.localEulerAngles.x > 20f && tmpCarte.transform.localEulerAngles.x < 340f) || (tmpCarte.transform.localEulerAngles.z > 20f && tmpCarte.transform.localEulerAngles.z < 340f)) {
			tmpCarte.alreadyFall = true;
			if (timeBTW2Plop >= 0.25f) {
				thisAudio.Play ();
				timeBTW2Plop = 0f;
			}
			return true;
		}
		return false;
	}

	public void Failed ()
	{
		if (Config.currentMISSION.Type == Config.typeDemolition) { // MISSION 9
			return;
		}
		isFinished = true;
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication="Don't touch the Decks with the copter";
		myHeliFailed.failedFin (3);
	}
}
