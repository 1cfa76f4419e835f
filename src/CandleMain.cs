/*
 * Times a candle mission and decides when every candle is out. Start resets the shared Config
 * score fields, caches the pad warning, the message writer and all CandleOne components under
 * "Mission", and disables itself for the typeCanadairIn mission so Update stops timing there.
 * While in game, Update adds elapsed seconds to a timer and publishes them as winScore. Each
 * CandleOne calls OneMore when it goes out, and the last one stops the timer, raises the pad
 * warning and message and, for candle missions, picks a star count from the time.
 */
using UnityEngine;




public class CandleMain : MonoBehaviour

{

	public bool isFinished;



	Clignote myWarn;

	Write myWrite;



	CandleOne[] allChildren;



	/// <summary>
	/// Seconds spent in game before the last candle went out; it stops growing once isFinished is
	/// set.
	/// </summary>
	float mytime;



	void Start ()

	{

		Config.winScore="0";



	Config.currentScore=0;

		isFinished=false;



		mytime=0;



		myWarn = (Clignote)GameObject.Find("PadFin").GetComponent(typeof(Clignote));

		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

		allChildren = GameObject.Find("Mission").GetComponentsInChildren<CandleOne>();



		if(Config.currentMISSION.Type==Config.typeCanadairIn)

		{

			enabled=false;

		}



	}

	



	void Update ()

	{

		if(Config.Step == Config.stepInGame&&!isFinished)

		{

			mytime+=Time.deltaTime;

			Config.winScore=mytime.ToString("F1");

		}

	}



	public void OneMore()

	{

		bool Finnish = true;

		

		Config.currentScore++;



		// A single lit candle is enough to keep the mission running, so the scan stops at the
		// first one.
		foreach (CandleOne child in allChildren)

		{

			if (!child.isEstinguish)

			{

				Finnish = false;

				break;

			}

		}



		if (Finnish)

		{

			isFinished = true;

			myWarn.setWarning ();

			myWrite.ecrire ("The Candles are extinguished !", "Go to the red Pad", 6, 1, -1);



			if(Config.currentMISSION.Type==Config.typeCandle)

			{

				// The time is rounded to one decimal, e.g. 12.34 gives 123.4, then 123, then 12.3.
				// A lower time is better, so the star3 threshold is checked first.
				float fileScore = Mathf.Round (mytime * 10) / 10;

				

				if (fileScore <= Config.currentMISSION.star3)

				{

					Config.winNbStar = 3;

				}

				else if (fileScore <= Config.currentMISSION.star2)

				{

					Config.winNbStar = 2;

				}

				else

				{

					Config.winNbStar = 1;

				}

				

			Config.winScore = fileScore.ToString ("F1");

			}



		}

	}

}
