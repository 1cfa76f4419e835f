/*
 * Runs the searchlight mission. A battery timer advances only while the light is on and play is
 * active, lowering the score from 3 to 2, then 1, then 0 at 17, 30 and 50 seconds of lit time. At
 * 0 the light dies and the mission is lost a second later. Entering this object's trigger during
 * play wins instead, with stars rated from the remaining score. OnOff, called by
 * PlayerMove.SearchLight, toggles the light and so pauses or resumes the timer.
 */
using UnityEngine;

public class SearchLightMain : MonoBehaviour {

	private bool isLightOn=true;
    private float mytime;
    private WinLostGui myWinLostGui;
    private PlayerMove playerMove;
    private bool isFinnished;
    private ManageGUI myGui;
    private Light myLigh;
    private Renderer mySearchLight;
    //Indiacteur refresh complet
    private bool once1;
    private bool once2;
    private bool once3;
    private Write myWrite;
    private HeliFailed myHeliFailed;

    //Audio
    private AudioSource thisAudio;
    public AudioClip audioBattery;
    public AudioClip audioLighton;

	// Use this for initialization
	void Start () {

        thisAudio = audio;

        once1 = true;
        once2 = true;
        once3 = true;
		isLightOn=true;
		Config.currentScore = 3;

		mytime = 0;
		isFinnished = false;
		myWinLostGui = (WinLostGui) GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));

		playerMove = (PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));

		myLigh = GameObject.Find("Spotlight22").light;
		mySearchLight = GameObject.Find("Searchlight").renderer;

        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myHeliFailed = (HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));

	}
	
	// Update is called once per frame
	void Update () {

        if ((Config.Step == Config.stepInGame) || (Config.Step == Config.stepInGameButNotReady))
        {
            if (!isFinnished && isLightOn)
            {
                mytime += Time.deltaTime;

                // The stages are tested from the highest threshold down with else-if, so at most
                // one fires per frame, and each once flag keeps its stage from repeating. Example:
                // at 18 s of lit time only the 17 s stage has fired, and the score is 2.
                if (once1 && (mytime > 50f))
                {
                    once1 = false;
                    Config.currentScore = 0;
                   
                    myGui.RefreshBatteryLightTexture(0);
                    thisAudio.PlayOneShot(audioBattery);

	                Invoke("Loose",1);
	                
	                // Setting isFinnished stops the timer and blocks both OnOff and a later win.
	                isFinnished = true;

	                myLigh.enabled = false;

	                mySearchLight.material.color = new Color(0.1f,0.1f,0.1f);
                }
				else if (once2 && (mytime > 30f))
                {
                    once2 = false;
                    Config.currentScore = 1;
                    thisAudio.PlayOneShot(audioBattery);
                    myGui.RefreshBatteryLightTexture(1);
                }
				else if (once3 && (mytime > 17f))
                {
                    once3 = false;
                    Config.currentScore = 2;
					thisAudio.PlayOneShot(audioBattery);
                    myGui.RefreshBatteryLightTexture(2);
                }
            }
        }
	}

	/// <summary>
	/// A score at or above star3 gives 3 stars, a score equal to star2 gives 2, and any other score
	/// gives 1. Success follows 2.2 s later so the message can show first.
	/// </summary>
	void setWin()
	{
		isFinnished = true;

		if (Config.currentScore >= Config.currentMISSION.star3)
		{
			Config.winNbStar = 3;
		}
		else if (Config.currentScore == Config.currentMISSION.star2)
		{
			Config.winNbStar = 2;
		}
		else
		{    
			Config.winNbStar = 1;
		}

		Config.winScore = Config.currentScore.ToString();

        myWrite.ecrire("You have found your keys !", "", 6f, 1, -1);

		Invoke("Success",2.2f);
    }

    /// <summary>
    /// Ends the mission: sets the step to stepFin, zeroes all helicopter controls and shows the
    /// result box.
    /// </summary>
    void Success()
    {
        Config.Step = Config.stepFin; 
        playerMove.AllStop();
        myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore, false);
    }
	
	/// <summary>
	/// Any collider can trigger the win, but only during stepInGame and only before the battery has
	/// run out.
	/// </summary>
	void OnTriggerEnter(Collider check)
	{
		if (Config.Step != Config.stepInGame)
        {
            return;
        }

        if (isFinnished)
        {
            return;
        }

        setWin();
	}

    public void OnOff()
    {
        if (isFinnished)
        {
            return;
        }

		thisAudio.PlayOneShot(audioLighton);
        isLightOn = !isLightOn;
        myGui.RefreshLightTexture(isLightOn);

		myLigh.enabled = isLightOn;
        if (isLightOn)
        {
			mySearchLight.material.color = Color.white;
		}
		else{
			mySearchLight.material.color = new Color(0.1f,0.1f,0.1f);
		}
    }

    /// <summary>
    /// The failure text is set on Write before HeliFailed.failedFin runs.
    /// </summary>
    private void Loose()
    {
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "Searchlight has no battery anymore...";
        myHeliFailed.failedFin(3);
    }
}
