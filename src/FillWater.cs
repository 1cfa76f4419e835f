/*
 * Runs the water bucket for three mission types. It fills while inside a layer-4 trigger and
 * drains while dropping, and about ten times a second it scans the fires or candles below it.
 * Start gathers the targets from "AllFire" by mission type and sets the starting score, 100 for
 * the train mission, where it then decays. Update keeps the water effect under the bucket and
 * resets every target's highlight. It then raycasts down on layer 18 to highlight, and when
 * dropping also hit, the target beneath, and redraws the gauge. For candles, OneMore leads to
 * Success two seconds after the last one goes out.
 */
using UnityEngine;




public class FillWater : MonoBehaviour

{

	public float CONTENANCE = 5;



	public bool filling;

	public bool vidanging;

	float currentFill;

	float totalUse;



	GUITexture guiJaugeWater;

	GUITexture guiFillJauge;



	ManageGUI myGui;

	/// <summary>
	/// Only bit 18 is set, so the downward raycast sees colliders on layer 18 alone.
	/// </summary>
	int layerMaskGun = (((1 << 18)));



	Transform watterEffect;

	Transform thisTransform;



	float coef = 1;

	float freqHz;

	float initMinEmmision = 150;



	bool isItTheEnd;

	AudioSource thisAudio;



	Clignote myWarn;



	Write myWrite;

	public bool isFinnished;



	/// <summary>
	/// Holds FireWater or CandleWater components depending on the mission type. Each foreach casts
	/// to one of them, so a loop must match what Start stored.
	/// </summary>
	Object[] allChildren;



	public RobotAnim myRobot;



	bool isTrainCanadair;

	WinLostGui myWinLostGui;

	PlayerMove playerMove;



	void Awake ()

	{

		// These lookups run in Awake so they exist before Start computes coef from guiJaugeWater.
		guiFillJauge = (GUITexture)GameObject.Find("FillButton").GetComponent(typeof(GUITexture));

		guiJaugeWater = (GUITexture)GameObject.Find("JaugeWaterButton").GetComponent(typeof(GUITexture));

		myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));

		watterEffect = GameObject.Find("WaterFall1").transform;

		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));

	}



	void Start ()

	{

		if(Config.currentMISSION.Type!=Config.typeCanadairIn)

		myWarn = (Clignote)GameObject.Find("PadFin").GetComponent(typeof(Clignote));



		if (Config.currentMISSION.Type == Config.typeCanadair || Config.currentMISSION.Type==Config.typeCanadairTrain)

		{

			allChildren = GameObject.Find("AllFire").GetComponentsInChildren<FireWater> ();

		}

		else if (Config.currentMISSION.Type == Config.typeCanadairIn)

		{

			allChildren = GameObject.Find("AllFire").GetComponentsInChildren<CandleWater> ();

			myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));

			playerMove = (PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));

		}



		thisAudio = audio;

		thisAudio.volume = 0.8f;



		filling = false;



		currentFill = 0;

		totalUse = 0;

		// coef is gauge pixels per unit of water, e.g. a height of 112, a HeightRatio of 1 and a
		// CONTENANCE of 5 give (112 - 12) / 5 = 20 pixels per unit.
		coef = (guiJaugeWater.pixelInset.height - 12 * Config.HeightRatio) / CONTENANCE;



		thisTransform = transform;



		// Starting at 0.1 lets the first Update run a scan at once.
		freqHz = .1f;



		initMinEmmision = watterEffect.particleEmitter.minEmission;



		isFinnished = false;



		Config.winScore = "0";



		if(Config.currentMISSION.Type==Config.typeCanadairTrain)

		{

		isTrainCanadair = true;

		Config.currentScore = 100;

		}

		else

		{

		Config.currentScore = 0;

		}

	}



	void Update ()

	{

		Vector3 tpo = thisTransform.position;

		tpo.y -= 0.5f;

		watterEffect.position = tpo;



		if (isTrainCanadair)

		{

			if(Config.Step==Config.stepInGame && !isFinnished)

			{

				// The train score falls 4 per second from 100, reaching 0 after 25 seconds, where
				// it is clamped.
				Config.currentScore -= Time.deltaTime*4;

				if(Config.currentScore<0)

				{

					Config.currentScore=0;

				}

			}

		}



		freqHz += Time.deltaTime;



		// freqHz accumulates seconds and is reset on each scan, so scans run about every 0.1
		// seconds until the end step or the finish.
		if(freqHz>=.1 && Config.Step!=Config.stepFin && !isFinnished)

		{

			freqHz=0;



			switch (Config.currentMISSION.Type)

			{

			case Config.typeCanadair :





				isItTheEnd = true;

				foreach (FireWater child in allChildren)

				{

					if (child.Life > 0)

					{

						isItTheEnd = false;

					}



					// Every fire is unhighlighted before the raycast below re-highlights the one
					// underneath, so only the current target stays coloured.
					child.setOnFloor(false);

				}



				if (isItTheEnd)

				{

					isFinnished = true;



					// With opt1 at 0 the player is sent to the pad, otherwise the assigned myRobot
					// starts walking to the rescue zone.
					if(Config.currentMISSION.opt1==0)

					{

						myWrite.ecrire("Fire is extinguished !", "Go to the red Pad", 6, 1, -1);

						myWarn.setWarning();

					}

					else

					{

						myRobot.walkAnim();

					}

					



				}

				

				break;



			

			case Config.typeCanadairTrain :





				isItTheEnd = true;

				foreach (FireWater child in allChildren)

				{

					if (child.Life > 0)

					{

						isItTheEnd = false;

					}



					child.setOnFloor(false);

				}



				if (isItTheEnd)

				{

					isFinnished = true;

							myWrite.ecrire("Fire is extinguished !", "Go to the red Pad", 6, 1, -1);

						myWarn.setWarning();



					// Here a higher score is better, so it is floored and compared with >=, e.g.
					// 63.7 gives 63.
					float currentScore=Mathf.Floor(Config.currentScore);

					if (currentScore >= Config.currentMISSION.star3)

					{

						Config.winNbStar = 3;

					}

					else if (currentScore >= Config.currentMISSION.star2)

					{

						Config.winNbStar = 2;

					}

					else

					{

						Config.winNbStar = 1;

					}

					

				}

				

				break;

				

			case Config.typeCanadairIn :

				

				foreach (CandleWater child in allChildren)

				{

					child.setOnFloor(false);

				}



				break;

			}



			RaycastHit hit;

	

			if (Physics.Raycast(thisTransform.position, -Vector3.up, out hit, 20, layerMaskGun))

			{

				switch (Config.currentMISSION.Type)

				{

				case Config.typeCanadair :



					// The FireWater is read from the hit transform itself, from its children in
					// the train mission, and from its parent for candles.
					FireWater tmpFireWater = (FireWater)hit.transform.GetComponent(typeof(FireWater));

					if (vidanging)

					{

						tmpFireWater.isCollidedWater();

					}

					tmpFireWater.setOnFloor(true);

			



					break;



				case Config.typeCanadairTrain :



					tmpFireWater = (FireWater)hit.transform.GetComponentInChildren(typeof(FireWater));

					if (vidanging)

					{

						tmpFireWater.isCollidedWater();

					}

					tmpFireWater.setOnFloor(true);

			



					break;



				case Config.typeCanadairIn :

							CandleWater tmpCandleWater = (CandleWater)hit.transform.parent.GetComponent(typeof(CandleWater));

					if (vidanging)

					{

						tmpCandleWater.isCollidedWater();

					}

					tmpCandleWater.setOnFloor(true);

					

					break;

				}

			

			}



		}

		if(filling)

		{

			if (currentFill < CONTENANCE)

			{

				

				

				// Fill rises 1 unit per second, so an empty bucket of 5 fills in 5 seconds.
				currentFill += Time.deltaTime;

				

				Rect tmpPixelInset = guiFillJauge.pixelInset;

				tmpPixelInset.height = currentFill * coef;

				guiFillJauge.pixelInset = tmpPixelInset;

				

			}

			else

			{

				currentFill = CONTENANCE;

			}

		}

		if(vidanging)

		{

			if (currentFill > 0)

			{

				if(isTrainCanadair)

				{

				// The train bucket drains 1/5 per second, so 5 units last 25 seconds, and the
				// others drain 1/2 per second, lasting 10 seconds. totalUse grows 2 per second of
				// dropping in both cases.
				currentFill -= Time.deltaTime/5;

				}

				else

				{

				currentFill -= Time.deltaTime/2;

				}



				totalUse += Time.deltaTime*2;

				Config.winScore=totalUse.ToString("F1");



				Rect tmpPixelInset = guiFillJauge.pixelInset;

				tmpPixelInset.height = currentFill * coef;

				guiFillJauge.pixelInset = tmpPixelInset;

				// Above 1 unit the sound plays at full volume. At or below 1 unit, emission and
				// volume scale with the remaining fill, e.g. 0.4 gives 40% of initMinEmmision and
				// a volume of 0.4.
				if(currentFill>1){

				thisAudio.volume=1;

				}

				else

				{

				watterEffect.particleEmitter.minEmission = initMinEmmision * currentFill;

				watterEffect.particleEmitter.maxEmission = initMinEmmision * currentFill;

				if(currentFill>=0)

				thisAudio.volume=currentFill;

				}

			}
else
			{
// The last frame can push the fill below 0, so it is reset to 0 when dropping stops.
vidanging = false;
				currentFill = 0;
				watterEffect.particleEmitter.emit=false;
					thisAudio.Pause();
				myGui.RefreshCanadairTexture(filling, vidanging, currentFill);

				
			}
		}

	}



	void OnTriggerEnter (Collider check)

	{

		if (check.gameObject.layer == 4 && Config.Step==Config.stepInGame)

		{



			filling = true;



			// Entering the trigger while dropping toggles the drop off, so filling and dropping
			// never run together.
			if (vidanging)

			{

				Vidange ();

			}



			myGui.RefreshCanadairTexture (filling, vidanging, currentFill);



		}

	}
	
	void OnTriggerExit (Collider check)
	{
		if (check.gameObject.layer == 4 && Config.Step==Config.stepInGame)
		{
			filling = false;
			myGui.RefreshCanadairTexture (filling, vidanging, currentFill);
		}
	}

	/// <summary>
	/// Toggles dropping. Starting needs some water and no filling in progress, and it sets a fixed
	/// emission of 100 that Update lowers once the fill reaches 1 or less.
	/// </summary>
	public void Vidange ()
	{
		if(vidanging)
		{
				vidanging=false;
			thisAudio.Pause();
				myGui.RefreshCanadairTexture(filling, vidanging, currentFill);
				watterEffect.particleEmitter.emit=false;
		}
		else if(currentFill>0 && !filling)
		{
			vidanging=true;
			thisAudio.Play();
			myGui.RefreshCanadairTexture(filling, vidanging, currentFill);
			watterEffect.particleEmitter.emit=true;
			
			watterEffect.particleEmitter.minEmission = 100;
			watterEffect.particleEmitter.maxEmission = 100;
		}
				
	}

	public void missionOK()
	{
		// A lower totalUse is better, e.g. 7.26 gives 72.6, rounded to 73, then 7.3.
		float fileScore = Mathf.Round (totalUse * 10) / 10;
			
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

	public void OneMore()
	{
		bool Finnish = true;



		Config.currentScore++;

		// allChildren is cast to CandleWater, so this only works for the typeCanadairIn mission.
		foreach (CandleWater child in allChildren)

		{

			if (child.Life > 0)

			{

				Finnish = false;

				break;

			}

		}



		if (Finnish)

		{

			isFinnished = true;

			myWrite.ecrire ("The Candles are extinguished !", string.Empty, 6, 1, -1);

			// Success is invoked by name after 2 seconds, so the message shows before the result
			// box.
			Invoke ("Success", 2f);

		}
	}

	/// <summary>
	/// Ends the game step, stops the helicopter, scores the water used as missionOK does, and shows
	/// the result box as a win.
	/// </summary>
	void Success()
	{
		Config.Step = Config.stepFin;

		playerMove.AllStop();



		float fileScore = Mathf.Round (totalUse * 10) / 10;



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



		myWinLostGui.ShowResultBox (true, Config.winNbStar, Config.winScore, false);

	}
}
