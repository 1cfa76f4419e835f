/*
 * Acts as a start or finish gate, chosen by isStart, and reacts to layer-8 colliders. The start
 * gate sets opt1 to 1 and plays the intro audio once; the finish gate resets opt1 to 0 and calls
 * TetrisMain.setWin once.
 */
using UnityEngine;

public class TetrisStart : MonoBehaviour {

    public bool isStart;

	private TetrisMain myTetris;

	private bool once1,once2;

    private AudioSource myIntroAudio;

	// Use this for initialization
	void Start () {

		once1=false;
		once2=false;

		myTetris = (TetrisMain) GameObject.Find("Mission").GetComponent(typeof(TetrisMain));

        myIntroAudio = GameObject.Find("Main Camera").audio;
	}
	
	void OnTriggerEnter(Collider check)
	{
		if (check.gameObject.layer == 8)
		{
			if (isStart && !once1)
			{
				once1=true;
				Config.currentMISSION.opt1 = 1;
                myIntroAudio.loop = false;
				myIntroAudio.Play();
			}
			if (!isStart && !once2)
			{
				once2=true;
				Config.currentMISSION.opt1 = 0;
				myTetris.setWin();
			}
		}
	}
}
