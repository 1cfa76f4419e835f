/*
 * Runs the pause panel. askForPause freezes time and audio, hides the in-game controls and starts
 * the panel sliding in from the left. Called again while the panel is shown, it starts the slide
 * out, and Update restores controls, time, audio and the saved step once the panel is fully
 * hidden. Status holds the state: 0 hidden, 1 sliding in, 2 shown, 3 sliding out. The component
 * stays disabled while hidden, so Update and OnGUI run only during a pause.
 */
using UnityEngine;

public class PauseGui : MonoBehaviour {


    private float tailleX;
    private float tailleY;
    GUISkin guiskin;

    public Texture boxBg;
    int Status = 0;
    float maxRight;
    float velocity;
    GameObject allControl;
    GameObject padControl;
    float lastTimeInterval;
    Write myWrite;
    InputGyro myGyro;

    void Awake()
    {
        guiskin = (GUISkin)Resources.Load("MainGui");

        Status = 0;
        allControl = GameObject.Find("AllControls");
        padControl = GameObject.Find("PadControls");
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        	myGyro = (InputGyro)GameObject.Find("Apache").GetComponent(typeof(InputGyro));
    }

	// Use this for initialization
	void Start () {
        tailleY = 200f * Config.HeightRatio;
        tailleX = 114f * Config.WidthRatio;
        // The panel starts fully off the left edge; maxRight is its x.
        maxRight = -tailleX;
        enabled = false;

	}
	
    void OnGUI()
    {
        if (Status == 0)
            return;

        GUI.skin = guiskin;
        GUI.depth = 0;

        GUI.DrawTexture(new Rect(maxRight, Screen.height / 2f - tailleY / 2f, tailleX, tailleY), boxBg);

        float bWidth = 72f * Config.HeightRatio;
        float bHeight = 72f * Config.HeightRatio;
        // This button is drawn only during a pause, so pressing it while Config.Step is stepPause
        // starts the slide out.
        if (GUI.Button(new Rect(20f * Config.WidthRatio, 6f * Config.HeightRatio, bWidth, bHeight), string.Empty, "PauseBT"))
        {
            askForPause();
        }

        if (GUI.Button(new Rect(maxRight+20f * Config.WidthRatio, (Screen.height / 2) - bHeight-10 * Config.HeightRatio, bWidth, bHeight), string.Empty, "RestartBT"))
        {
            // Time scale is restored before loading, since it is global and the new scene would
            // otherwise start with time stopped.
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
        }

        if (GUI.Button(new Rect(maxRight+20f * Config.WidthRatio, (Screen.height / 2) + 10f * Config.HeightRatio, bWidth, bHeight), string.Empty, "MenuBT"))
        {
            Time.timeScale = 1;
            Application.LoadLevel("menu");
        }

        // The gyro reset button appears only when Config.Pad is 0, the same case in which the pad
        // controls are never toggled.
        if (Config.Pad == 0)
        {

            int labelSize = Mathf.RoundToInt(12f * Config.WidthRatio);
            GUI.skin.GetStyle("LongBT").fontSize = labelSize;

            float bWidth2 = 106.25f*Config.WidthRatio;
            float bHeight2 = 50f*Config.HeightRatio;
				
			if (GUI.Button(new Rect(maxRight +5f * Config.WidthRatio, Screen.height -bHeight2 -10f * Config.HeightRatio, bWidth2, bHeight2), "Reset Gyro", "LongBT"))
			{
				myGyro.ResetRoll();
                askForPause();
			}

        }

    }


	// Update is called once per frame
	void Update () {
        if (Status == 0)
            return;

        if (Status == 1)
        {
            // Moves by the frame interval captured before time stopped, because Time.deltaTime is
            // scaled by timeScale and reads zero while paused; e.g. 0.016 s moves 16 pixels per
            // frame.
            maxRight += 1000f * lastTimeInterval;
            if (maxRight > 0)
            {
                maxRight = 0;
                Status = 2;
            }
        }

        if (Status == 3)
        {
            maxRight -= 1000f * lastTimeInterval;
            if (maxRight <= -tailleX)
            {
                maxRight = -tailleX;
                Status = 0;
                allControl.SetActive(true);
                if(Config.Pad != 0)
                    padControl.SetActive(true);
                Config.showGUI = true;
                Time.timeScale = 1;
                if (!Config.muteAll)
                    AudioListener.pause = false;
                // A pause taken during stepIntro resumes at stepRotationHeli.
                Config.Step = Config.LastStep;
                if (Config.Step == Config.stepIntro)
                    Config.Step = Config.stepRotationHeli;
                myWrite.clearPause();
                enabled = false;
            }
        }
	}

    public void askForPause()
    {
        if (Config.Step != Config.stepPause && Config.Step != Config.stepFin) //Can't generate pause during fail or complete state
        {
            Config.LastStep = Config.Step;
            Config.Step = Config.stepPause;
            Status = 1;
            enabled = true;
            // Captured before timeScale is set to zero, so the slide animation gets a non-zero
            // step.
            lastTimeInterval = Time.deltaTime;
            allControl.SetActive(false);
            Config.showGUI = false;
            myWrite.ecrirePause();
            if (Config.Pad != 0)
                padControl.SetActive(false);
            Time.timeScale = 0;
            AudioListener.pause = true;
        }
        else if (Status != 0)
        {
            // Only a shown or moving panel can start closing. A hidden one ignores the call while
            // the game is already paused or finished.
            Status = 3;
        }
    }
	
}
