/*
 * Shows the end-of-mission panel. ShowResultBox stops vehicle and enemy sounds, stores the best
 * star count and the low-FPS flag in PlayerPrefs, hides the controls and sets stepDraw to 1.
 * Update then advances stepDraw: at 1 it fades the background music over waitCONSTANT seconds, at
 * 2 it slides the panel up from the bottom edge, and at 3 it grows the earned stars one by one on
 * a win. OnGUI draws nothing before step 2, then lays out the panel, star rows, score and the
 * restart or menu buttons from currentY.
 */
using UnityEngine;

public class WinLostGui : MonoBehaviour {

    GUISkin guiskin;
    /// <summary>
    /// 0 idle, 1 music fade, 2 panel sliding, 3 panel in place.
    /// </summary>
    int stepDraw;
    bool isWin;
    /// <summary>
    /// Index of the star currently growing; stars before it are drawn at full size.
    /// </summary>
    int currentShowStar = 0;
    int numberOfStar = 0;
    GameObject allControl;
    GameObject padControl;
    public Texture boxCompleteBackground;
    public Texture starTextureOn;
    public Texture starTextureOff;
    /// <summary>
    /// Top edge of the panel. It starts at Screen.height and moves up to minYWin or minYFail.
    /// </summary>
    float currentY;
    /// <summary>
    /// SmoothDamp velocity for currentY; velocity2 and velocity3 serve the two blade speeds.
    /// </summary>
    float velocity = 0f;
    float velocity2 = 0f;
    float velocity3 = 0f;

    int winSize = 280;

    /// <summary>
    /// Growth of the current star, from 0 to 2. A star's size is 50 times this, so 2 equals the 100
    /// used for finished stars.
    /// </summary>
    float scale = 0;

    public AudioClip audioStar;
    public AudioClip audioLandOff;
    public AudioClip audioSuccess;
    public AudioClip audioFailed;

    bool audioOnce;
    float wait2Sec = 0f;

    string myScore = string.Empty;

    GameObject myHeli;
    RotateY rotatePale1;
    RotateZ rotatePale2;

    AudioSource audioClic;
    AudioSource audioFond;

    Write myWrite;

    /// <summary>
    /// Seconds taken to fade the background music before the panel moves.
    /// </summary>
    float waitCONSTANT;

    float minYFail, minYWin;

    int sizeTitre;

    bool stopPaleSound;

	// Use this for initialization
    void Awake()
    {
        guiskin = (GUISkin)Resources.Load("MainGui");
		allControl = GameObject.Find("AllControls");
		padControl = GameObject.Find("PadControls");
		audioFond = GameObject.Find("Main Camera").audio;
		myHeli = GameObject.Find("Apache");
		rotatePale1 = (RotateY)GameObject.Find("modele_pale1").GetComponent(typeof(RotateY));
		rotatePale2 = (RotateZ)GameObject.Find("modele_pale2").GetComponent(typeof(RotateZ));
        stepDraw = 0;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
    }

    void Start()
    {
        audioClic = GameObject.Find("ClicButton").audio;
        enabled = false;
    }

    public void ShowResultBox(bool win, int star, string score, bool tStopPaleSound)
    {
        enabled = true;
        stopPaleSound = tStopPaleSound;


        //On stop le son du bateau et du vehicule
        if (Config.currentMISSION.controlBoat || Config.currentMISSION.Type == Config.typeLandBoat)
        {
            // Boat and vehicle loops stop on every result, win or lose.
            GameObject.Find("Boat").audio.Stop();
        }

        if (Config.currentMISSION.Type == Config.typeCarSave)
        {
            GameObject.Find("Rebel").audio.Stop();
        }

        if (win)
        {
            myScore = score;
            //On enregitre les resultat dans player Prefs
            int actuelTotalstar = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id.ToString(), 0);
            if (star > actuelTotalstar)
            {
                PlayerPrefs.SetInt("mission_" + Config.currentMISSION.Id.ToString(), star);

            }
			
			// The land-off clip plays when the rotors spin down, the success clip otherwise.
			if(stopPaleSound)	base.audio.PlayOneShot(audioLandOff);
			
			else base.audio.PlayOneShot(audioSuccess);
			
        }


        int lowFPSOn = 0;
        if (Config.LOW_FPS)
            lowFPSOn = 1;

        // The low-FPS setting is saved on each result, whatever the outcome.
        PlayerPrefs.SetInt("lowfps", lowFPSOn);


        //Son du rotor
        if (stopPaleSound)
        {
            // The rotor sound, and the AI sound for the three listed mission types, stop only when
            // stopPaleSound is set.
            myHeli.audio.Stop();

            //On stop le son des ennemis
            if (Config.currentMISSION.Type == Config.typeFollowMe || Config.currentMISSION.Type == Config.typeFollowShoot || Config.currentMISSION.Type == Config.typeBattle)
            {
                GameObject.Find("AI").audio.Stop();
            }

        }




        stepDraw = 1;
        isWin = win;
        // The win panel stops higher, at 480 - 280 = 200 scaled rows against 380 for a fail, so it
        // is taller and fits the star rows.
        minYFail = 380f * Config.HeightRealRatio;
        minYWin = (480 - winSize) * Config.HeightRealRatio;
        currentShowStar = 0;
        
		sizeTitre = Mathf.RoundToInt(12f*Config.WidthRatio);

		
        scale = 0f;
        numberOfStar = star;

        // Controls are hidden and Config.showGUI is cleared, so the in-game controls are not shown
        // under the panel.
        allControl.SetActive(false);
        if (Config.Pad != 0)
            padControl.SetActive(false);
        Config.showGUI = false;
        // The panel starts just off the bottom edge.
        currentY = Screen.height;
        audioOnce = false;
        wait2Sec = 0f;

        if (win)
        {
            waitCONSTANT = 0.5f;
            myWrite.ecrire("Mission  Completed !", string.Empty, 300, 2, 1);
        }
        else
        {
            waitCONSTANT = 0.5f;
            myWrite.ecrire("Mission  Failed", string.Empty, 300, 2, 0);
            if (!stopPaleSound)
                base.audio.PlayOneShot(audioFailed);
        }


    }

    void OnGUI()
    {
        // Nothing is drawn during the music fade; from step 2 on, the panel is drawn at currentY.
        if (stepDraw == 0 || stepDraw == 1)
            return;


        GUI.skin = guiskin;
        // Star sizes and positions use this factor; e.g. HeightRealRatio 1.6 gives 1, so finished
        // stars are 100 pixels.
        float bonusScale2 = 0.625f * Config.HeightRealRatio;

        float bWidth = 72f * Config.HeightRealRatio;
        float bHeight = 72f * Config.HeightRealRatio;

        float halfWidth = 158f;

        // Two boat mission types get a wider panel, 348 instead of 316 scaled pixels.
        if (Config.currentMISSION.Type == Config.typeDockerBoat || Config.currentMISSION.Type == Config.typeBoatAI)
            halfWidth = 174f;

        // The panel runs from currentY down to the screen bottom, so it grows as it slides.
        Rect winRect = new Rect((Screen.width / 2f) - (halfWidth * Config.WidthRatio), currentY, 2f * halfWidth * Config.WidthRatio, Screen.height - currentY);

        if (isWin)
        {
            GUI.DrawTexture(winRect, boxCompleteBackground, ScaleMode.StretchToFill);

            Rect starRect = new Rect();

            // Three star slots are centred on the screen at offsets of -125, 0 and +125 times
            // bonusScale2.
            Vector2 vstarrect = new Vector2(((Screen.width) / 2) - (125f * bonusScale2), 320f * bonusScale2);

            // Loops only up to the growing star, so later stars appear one at a time. Each star is
            // lit if its index is below numberOfStar.
            for (int i = 0; i <= currentShowStar; i++)
            {
                if (i == currentShowStar)
                {
                    starRect.width = 50f * scale * bonusScale2;
                    starRect.height = 50f * scale * bonusScale2;
                }
                else if (i < currentShowStar)
                {
                    starRect.width = 100f * bonusScale2;
                    starRect.height = 100f * bonusScale2;
                }

                starRect.x = vstarrect.x - (starRect.width / 2f);
                starRect.y = vstarrect.y - (starRect.height / 2f);

                if (i < numberOfStar)
                    GUI.DrawTexture(starRect, starTextureOn);
                else
                    GUI.DrawTexture(starRect, starTextureOff);

                vstarrect.x += 125f * bonusScale2;
            }

            GUI.skin.GetStyle("GameLabelWin").fontSize = sizeTitre;
            GUI.skin.GetStyle("GameLabelWin").alignment = TextAnchor.MiddleLeft;

            // Width of the longest row label, used with three icon widths to centre all three rows
            // on one left edge.
            Vector2 s0 = GUI.skin.GetStyle("GameLabelWin").CalcSize(new GUIContent(": Achieve the Mission    "));

            float widthStar = 20f * Config.WidthRatio;
            float bonusStar = (3f) * Config.WidthRatio;
            float largeurIcone = (s0.x + bonusStar * 2f + widthStar * 3f);

            // Icons for the 3-star row start at the left edge, and the label follows 5 scaled
            // pixels after the last icon.
            Rect starRect2 = new Rect(Screen.width/2 - largeurIcone / 2f, winRect.y +(winSize*Config.HeightRealRatio)-(220*Config.HeightRealRatio), 20f * Config.WidthRatio, 20f * Config.HeightRatio);

            GUI.DrawTexture(starRect2, starTextureOn);
            starRect2.x += starRect2.width + 3;
            GUI.DrawTexture(starRect2, starTextureOn);
            starRect2.x += starRect2.width + 3;
            GUI.DrawTexture(starRect2, starTextureOn);


            starRect2.x += starRect2.width + 5f * Config.WidthRatio;

            // The first matching mission type picks the 3-star condition; other types fall back to
            // starmsg, starsigne, star3 and starunite.
            if (Config.currentMISSION.Type == Config.typeTruck || Config.currentMISSION.Type == Config.typeLandBoat)
            {
                GUI.Label(starRect2, ": Landing Backwards", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeTrainSave && Config.currentMISSION.opt3 == 1f)
            {
                GUI.Label(starRect2, ": Don't use MachineGun", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeCheckPoint && Config.currentMISSION.opt1 != 0f)
            {
                GUI.Label(starRect2, ": Use all 3Stars Rings", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeCarSave)
            {
                GUI.Label(starRect2, ": Grab the car in the Air", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeCheckPoint && Config.currentMISSION.opt2 != 0f)
            {
                GUI.Label(starRect2, ": Don't touch Rings", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeBirdExt)
            {
                GUI.Label(starRect2, ": Use Rocket to frighten", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeFollowShoot)
            {
                if (Config.currentMISSION.opt3 == 0f)
                    GUI.Label(starRect2, ": " + "Don't use Rockets", "GameLabelWin");
                else
                    GUI.Label(starRect2, ": " + "Killed in swimming pool", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeBattle && Config.currentMISSION.opt3 == 0)
            {
                GUI.Label(starRect2, ": " + "Don't use Rockets", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeDockerBoat)
            {
                GUI.Label(starRect2, ": No Collision + 3 RightSide", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeBoatAI)
            {
                GUI.Label(starRect2, ": No Collision + 3 Stars Way", "GameLabelWin");
            }
            else
            {
                GUI.Label(starRect2, ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne + " " + Config.currentMISSION.star3 + " " + Config.currentMISSION.starunite, "GameLabelWin");
            }

            starRect2.y += 24f * Config.HeightRealRatio;
			starRect2.x = Screen.width/2 - largeurIcone / 2f;
			
			
			      // The 2-star row skips one icon slot and the 1-star row skips two, so the icons
			      // roughly line up on the right, next to the labels.
			      starRect2.x += starRect2.width + bonusStar;


            GUI.DrawTexture(starRect2, starTextureOn);
            starRect2.x += starRect2.width + 3;
            GUI.DrawTexture(starRect2, starTextureOn);

            starRect2.x += starRect2.width + 5f * Config.WidthRatio;

            if (Config.currentMISSION.Type == Config.typeDockerBoat)
            {
                GUI.Label(starRect2, ": No Collision + 1 RightSide", "GameLabelWin");
            }
            else if (Config.currentMISSION.Type == Config.typeBoatAI)
            {
                GUI.Label(starRect2, ": No Collision + 2 Stars Way", "GameLabelWin");
            }
            else
            {
                GUI.Label(starRect2, ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne + " " + Config.currentMISSION.star2 + " " + Config.currentMISSION.starunite, "GameLabelWin");
            }

            starRect2.y += 24f * Config.HeightRealRatio;
			starRect2.x = Screen.width/2 - largeurIcone / 2f;
			      starRect2.x += starRect2.width +  bonusStar;
      
			starRect2.x += starRect2.width +  bonusStar;

            GUI.DrawTexture(starRect2, starTextureOn);

            starRect2.x += starRect2.width + 5f * Config.WidthRatio;

            if (Config.currentMISSION.Type == Config.typeBirdInt)
            {
                GUI.Label(starRect2, ": Bird number   1", "GameLabelWin");
            }

            else
            {

                GUI.Label(starRect2, ": Achieve the Mission", "GameLabelWin");
            }


            starRect2.y += 24f * Config.HeightRealRatio;

			
            starRect2.y += 10f * Config.HeightRealRatio;

            // The shared style was set to MiddleLeft above. It is switched here for the centred
            // score line and reset at the top of the next OnGUI.
            GUI.skin.GetStyle("GameLabelWin").alignment = TextAnchor.MiddleCenter;
            GUI.skin.GetStyle("GameLabelWin").fontSize = Mathf.RoundToInt(sizeTitre*1.3f);
            string extraTXT = "your ";
            if (Config.currentMISSION.Type == Config.typeCarSave)
                extraTXT = string.Empty;

            GUI.Label(new Rect(0f, starRect2.y, Screen.width, 20f), extraTXT + Config.currentMISSION.starmsg + " : " + myScore + " " + Config.currentMISSION.starunite, "GameLabelWin");

            float menuShift = 0f;
            // In the bird mission, when Config.winNbStar is not 3, a wider Continue button takes
            // the restart place and the menu button moves right by 100 scaled pixels.
            if (Config.currentMISSION.Type == Config.typeBirdInt && Config.winNbStar != 3)
            {
                menuShift = 100f * Config.WidthRatio;
                // Both Continue and restart reload the current scene.
                if (GUI.Button(new Rect((Screen.width / 2) - (bWidth * 2.2f) / 2f, winRect.y + (winSize*Config.HeightRealRatio) - bHeight - (15 * Config.HeightRealRatio), bWidth * 2.2f, bHeight), "Continue\nMission", "LongBT"))
                {
                    audioClic.Play();
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
            else if (GUI.Button(new Rect((Screen.width / 2) - (bWidth ) -  20f * Config.WidthRatio, winRect.y + (winSize*Config.HeightRealRatio) - bHeight - (15 * Config.HeightRealRatio), bWidth, bHeight), string.Empty, "RestartBT"))
            {
                audioClic.Play();
                Application.LoadLevel(Application.loadedLevel);
            }

            if (GUI.Button(new Rect((Screen.width / 2) + 20f * Config.WidthRatio + menuShift, winRect.y + (winSize*Config.HeightRealRatio) - bHeight - (15 * Config.HeightRealRatio), bWidth, bHeight), string.Empty, "MenuBT"))
            {
                audioClic.Play();
                Application.LoadLevel("menu");
            }

        }
        else
        {
            GUI.DrawTexture(winRect, boxCompleteBackground, ScaleMode.StretchToFill);


            // On a fail, only restart and menu buttons are shown, near the top of the panel.
            if (GUI.Button(new Rect((Screen.width / 2) - (bWidth ) -  20f * Config.WidthRatio, winRect.y + (15 * Config.HeightRealRatio), bWidth, bHeight), string.Empty, "RestartBT"))
            {
                audioClic.Play();
                Application.LoadLevel(Application.loadedLevel);
            }

            if (GUI.Button(new Rect((Screen.width / 2) + 20f * Config.WidthRatio, winRect.y + (15 * Config.HeightRealRatio), bWidth, bHeight), string.Empty, "MenuBT"))
            {
                audioClic.Play();
                Application.LoadLevel("menu");
            }

        }


    }



	public void Update () {
        if (stepDraw == 0)
            return;
			
 	   // When the rotors stop, both blade speeds ease toward 20 with a smoothing time of 1.8 s.
 	   // Otherwise the rotor sound fades by a third of full volume per second.
 	   if(stopPaleSound)	
		{
		 rotatePale1.setSpeedAbs(Mathf.SmoothDamp(rotatePale1.getSpeed(),20,ref velocity2,1.8f));
		 	rotatePale2.setSpeedAbs(Mathf.SmoothDamp(rotatePale2.getSpeed(),20,ref velocity3,1.8f));
		}
		else 
		{
			 float volume = myHeli.audio.volume-Time.deltaTime/3f;

        // The volume is lowered only while the new value stays above 0.1; e.g. starting from 1, it
        // stops after about 2.7 s.
        if(volume>0.1f) myHeli.audio.volume =  volume;
		
		}

        // Each star grows at 7 units per second, reaching 2 in about 0.29 s. The third star then
        // stays at 2.
        if (isWin && stepDraw == 3) //Draw the star
        {
            scale += Time.deltaTime * 7;
            if (scale > 2)
            {
                if (currentShowStar < 2)
                {
                    currentShowStar++;
                    scale = 0f;
                }
                else if (currentShowStar == 2)
                {
                    scale = 2f;
                }
            }

        }
        else
        {

            // Fades the music linearly; e.g. after 0.25 s of the 0.5 s wait, the volume is 0.5.
            if (stepDraw == 1)
            {
                wait2Sec += Time.deltaTime;

                if (audioFond.isPlaying)
                    audioFond.volume = 1f - (wait2Sec / waitCONSTANT);

                if (wait2Sec > waitCONSTANT)
                {
                    stepDraw = 2;
                    wait2Sec = 0f;
                    audioFond.Stop();
                }
                // Returning here means the slide starts on the frame after the fade ends.
                return;
            }
             if (stepDraw == 2 && !isWin)
            {
                // SmoothDamp only approaches its target, so aiming 20 pixels beyond minYFail makes
                // currentY actually cross it and end the slide.
                currentY = Mathf.SmoothDamp(currentY, minYFail - 20f, ref velocity, 0.8f);
                if (currentY <= minYFail)
                {
                    currentY = minYFail;
                    stepDraw = 3;
                }
            }
            else if (stepDraw == 2 && isWin)
            {
                // The same overshoot with 10 pixels. On arrival the star sound plays once and star
                // growth begins.
                currentY = Mathf.SmoothDamp(currentY, minYWin - 10f, ref velocity, 0.8f);
                if (currentY <= minYWin)
                {
                    currentY = minYWin;
                    stepDraw = 3;

                    if (!audioOnce && isWin)
                        base.audio.PlayOneShot(audioStar);

                    	audioOnce = true;

                }

            }


        }
   
    
	
	}
}
