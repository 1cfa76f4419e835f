/*
 * Sets up the player's vehicle for a mission and drives it each frame. Awake resets global state
 * and picks the start step, intro or rotation, before any Start runs. Start wires input by
 * platform and hides the controls. Update waits for the intro to end, plays the take-off or rotor
 * sound, then after two seconds shows the controls and sets stepInGameButNotReady. Each frame it
 * routes the platform's input and back or escape actions, then calls PlayerMove's UpdateMe and
 * FixedUpdateMe.
 */
using UnityEngine;

public class MonHeli : MonoBehaviour {
	
	private InputClavier inClavier;
	private InputTactil inTactil;
	private PlayerMove playerMove;
	public AudioClip takeOff;
	public AudioClip paleFond;
	private GameObject allControl;
	private GameObject padControl;
	private PauseGui pauseMenu;
	private float wait2sec;
	private bool mustWait;
	private bool once;
	
	void Awake()
	{
		
		if(Config.currentMISSION.Type==Config.typeDockerBoat)
			{
				// Set in Awake so that later Start methods, such as IntroCam's, already see boat
				// control.
				Config.currentMISSION.currentVehicleControl=1;
			}
		
		if(Config.showIntro && !Config.skipIntro)
		{
			Config.Step=Config.stepIntro;
		}
		else
		{
			Config.Step=Config.stepRotationHeli;
		}
						
		// Clears the flag so the intro plays only once; a reload of the level starts at the
		// rotation step.
		Config.showIntro=false;
		Config.winNbStar=0;
		Config.winScore=string.Empty;
		Config.comeFromOpengl=true;
		
		if(!Config.muteAll)
		{
			AudioListener.pause=false;
		}
		
	}
	
	// Use this for initialization
	void Start () {
		
		audio.volume=0.6f;
		
		once=false;
		if(Config.currentMISSION.showExt && !Config.LOW_FPS)
		{
			Utils.rendererEnable(GameObject.Find("m1out"),true);
		}
		else
		{
			Utils.rendererEnable(GameObject.Find("m1out"),false);
		}
		
		if(Config.currentMISSION.Type==Config.typeSearchLight)
		{
			QualitySettings.pixelLightCount=1;
		}
		else
		{
			QualitySettings.pixelLightCount=0;
		}
		
		if(Config.DEBUG)
		{
			Utils.Log("PixelLight nb : " + QualitySettings.pixelLightCount);
		}
		
		pauseMenu=(PauseGui)GameObject.Find("PauseMenu").GetComponent(typeof(PauseGui));
		playerMove=(PlayerMove)gameObject.GetComponent(typeof(PlayerMove));
		
		// Android uses touch input and other platforms use the keyboard. Only the chosen component
		// is started and updated.
		if(Application.platform==RuntimePlatform.Android)
		{
			inTactil=(InputTactil)gameObject.GetComponent(typeof(InputTactil));
			inTactil.StartMe();
		}
		else
		{
			inClavier=(InputClavier)gameObject.GetComponent(typeof(InputClavier));
			inClavier.StartMe();
		}
		
		playerMove.StartMe();
		
		if(Config.currentMISSION.TypeSB==Config.typeSBRocketMitTuto)
		{
			Tuto tmpTuto=(Tuto)GameObject.Find("Tuto").GetComponent(typeof(Tuto));
			tmpTuto.StartMe();
		}
		
		allControl=GameObject.Find("AllControls");
		padControl=GameObject.Find("PadControls");
		
		// Controls stay hidden until Update reveals them two seconds after the intro.
		allControl.SetActive(false);
		padControl.SetActive(false);
		Config.showGUI=false;
		
		wait2sec=0;
		mustWait=true;
		
		if(Config.currentMISSION.Type==Config.typeDemolition)
		{
			// Starting at 3 exceeds the 2-second threshold on the first counted frame, so the
			// demolition mission shows its controls at once.
			wait2sec=3;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(mustWait && Config.Step!=Config.stepIntro)
		{
			// The once flag starts the take-off or rotor sound a single time when the intro ends.
			if(!once)
			{
				if(Config.currentMISSION.takeOff)
				{
					audio.clip=takeOff;
					audio.pitch=1;
					audio.loop=false;
					if(audio.enabled)
					{
						audio.Play();
					}
				}
				else
				{
					audio.volume=0.5f;
					audio.loop=true;
					audio.clip=paleFond;
						audio.Play();
				}
				once=true;
			}
			
			wait2sec+=Time.deltaTime;
			if(wait2sec>2.0f)
			{
				allControl.SetActive(true);
				if(Config.Pad!=0)
				{
					padControl.SetActive(true);
				}
				Config.showGUI=true;
				
				// After the take-off clip, switches to the looping rotor sound.
				if(Config.currentMISSION.takeOff)
				{
					audio.Stop();
					audio.volume=0.5f;
					audio.loop=true;
					audio.clip=paleFond;
					if(audio.enabled)
					{
						audio.Play();
					}
				}
				Config.Step=Config.stepInGameButNotReady;
				Config.LastStep=Config.Step;
				
				mustWait=false;
       		 }
			
		}
		
		if(Application.platform==RuntimePlatform.Android)
		{
			inTactil.UpdateMe(playerMove);
			if(Input.GetButtonDown("Back"))
			{
				// While the intro runs, back skips it and clears its caption. On the end screen it
				// returns to the menu. Otherwise it asks to pause.
				if(Config.Step==Config.stepIntro)
				{
					Config.Step=Config.stepRotationHeli;
					Write tmpWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
					tmpWrite.Clear();
				}
				else if(Config.Step==Config.stepFin)
				{
					(GameObject.Find("ClicButton")).audio.Play();
					Application.LoadLevel("menu");
				}
				else
				{
					pauseMenu.askForPause();
				}
			}
		}
		else
		{
			inClavier.UpdateMe(playerMove);
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(Config.Step==Config.stepIntro)
				{
					Config.Step=Config.stepRotationHeli;
					Write tmpWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
					tmpWrite.Clear();
				}
				else if(Config.Step==Config.stepFin)
				{
					(GameObject.Find("ClicButton")).audio.Play();
					Application.LoadLevel("menu");
				}
				else
				{
					pauseMenu.askForPause();
				}
			}
		}
		
		playerMove.UpdateMe();
	}
	
	void FixedUpdate()
	{
		playerMove.FixedUpdateMe();
	}
	
	void OnApplicationPause(bool isPause)
	{
		// When the app is suspended mid-game it opens the pause menu. If it is already paused,
		// audio stays paused while the app resumes.
		if(isPause && Config.Step!=Config.stepPause)
		{
			pauseMenu.askForPause();
		}
		else if(Config.Step==Config.stepPause)
		{
			AudioListener.pause=true;
		}
		
	}
}
