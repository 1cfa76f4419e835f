/*
 * Runs an in-game tutorial as a step-by-step state machine driven from Update. Each step shows a
 * prompt through Write and pulses the colour of one on-screen control, then completes when the
 * player has done the action and has spent at least TIMETOTRY seconds on the step. The action is
 * read from the copter physics, camera, player or Config fields. StartMe must run first to find
 * the scene components; after that, pressTutoButton toggles between Launch, which hides the
 * controls and starts at step 0, and Stop, which restores them and disables the component.
 */
using UnityEngine;

public class Tuto : MonoBehaviour {
	
	private ManageGUI myGui;
	private CopterPhysique myCopterPhysique;
	private CameraMove myCameraMove;
	private PlayerMove myPlayerMove;
	private Write myWrite;
	/// <summary>
	/// -1 means no active step: the switch in Update has no case for it, so nothing runs until
	/// Launch sets 0, and Stop puts it back to -1.
	/// </summary>
	private int Step = -1;
	private bool isTuto = false;
	/// <summary>
	/// Countdown in seconds; while it is positive, Update only decrements it, which holds the
	/// "Bravo !" message between steps.
	/// </summary>
	private float wait2sec = 0;
	/// <summary>
	/// Makes each step's setup block run only on its first frame; every step sets it back to false
	/// when advancing so the next step gets its own setup.
	/// </summary>
	private bool once = false;
	/// <summary>
	/// Minimum seconds per step: an action done at 1 second still completes the step only once
	/// try2sec passes 4.
	/// </summary>
	private float TIMETOTRY=4;
	/// <summary>
	/// try2sec is the time spent in the current step and also the phase of the colour pulse;
	/// try3sec is the animation angle used only in step 5.
	/// </summary>
	private float try2sec=0;
	private float try3sec=0;

	public Texture2D pad0;
	public Texture2D pad1;
	public Texture2D pad2;
	public Texture2D centerTxt;
	public Texture2D acc0;
	public Texture2D acc1;
	public Texture2D main;

	/// <summary>
	/// Written by step 5 and read by OnGUI.
	/// </summary>
	private bool showMain=false;
	private float alphaMain=0;
	private bool actionOK=false;
	private Rect myRect;
	private AudioSource musicFond;
	
	/// <summary>
	/// Side labels for the prompts, swapped when Config.leftHand is set.
	/// </summary>
	private string droite = "";
	private string gauche = "";
	
	/// <summary>
	/// Finds the GUI, camera, music, copter and text components by object name and disables this
	/// component, so Update stays idle until Launch; Launch and Stop dereference these references,
	/// so this must be called first.
	/// </summary>
	public void StartMe()
	{
		Step = -1;
		wait2sec = 0;
		once = false;
		isTuto = false;
		try2sec = 0;
		myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		musicFond = (AudioSource)GameObject.Find("Main Camera").GetComponent(typeof(AudioSource));
		myCopterPhysique = (CopterPhysique)GameObject.Find("Apache").GetComponent(typeof(CopterPhysique));
		myPlayerMove = (PlayerMove)GameObject.Find("Apache").GetComponent(typeof(PlayerMove));
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		enabled = false;	
		
		if(!Config.leftHand)
		{	droite="right";	gauche="left"; }
		else
		{	droite="left";	gauche="right"; }		
	}
	
	void Update()
	{
		// attend qu'une proposition est validee pour updater
		if(Config.Step!=Config.stepInGame && Config.Step!=Config.stepInGameButNotReady)
			return;
		
		if(wait2sec>0)
		{
			wait2sec-=Time.deltaTime;
		}
		else
		{
			// Steps 0 to 8 each run setup once, pulse a control, latch actionOK when a condition
			// holds, and advance after the minimum time.
			switch(Step)
			{
			case 0:			
				if(once==false)
				{
					once=true;
					myGui.guiLeftPad.enabled=true;
					myGui.padLeftPad.setActive(true);
					if(Config.Pad==2)
						myGui.guiLeftPad.texture=pad1;
					myWrite.ecrire(gauche+" pad","to get some altitude",300,1,-1);
					try2sec=0;
					actionOK=false;
				}
				
				changeColorSize(myGui.guiLeftPad, try2sec, false);
				try2sec+= Time.deltaTime;				
				// Once vertical speed exceeds 4 in either direction, actionOK stays true even if
				// the copter slows again.
				if(Mathf.Abs(myCopterPhysique.vitesseY)>4)
					actionOK=true;
				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					if(Config.Pad==2)
						myGui.guiLeftPad.texture=pad0;
					
					resetColorSize(myGui.guiLeftPad, false);
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			// What turns the copter depends on Config.Pad: 2 reuses the left pad with another
			// texture, 1 enables the right pad, and any other value only shows the tilt prompt
			// while still pulsing the right pad.
			case 1:			
				if(once==false)
				{
					once=true;					
					if(Config.Pad==2)
					{
						myGui.guiLeftPad.texture=pad2;
						myWrite.ecrire(gauche+" pad","to turn Left/Right",300,1,-1);
					}
					else if(Config.Pad==1)
					{
						myGui.guiRightPad.enabled=true;
						myGui.padRightPad.setActive(true);
						myGui.guiRightPad.texture=pad2;
						myWrite.ecrire(droite+" pad","to turn Left/Right",300,1,-1);					
					}
					else
					{
						myWrite.ecrire("tilt your phone","to turn Left/Right",300,1,-1);	
					}
					try2sec=0;
					actionOK=false;
				}
				
				if(Config.Pad==2)
					changeColorSize(myGui.guiLeftPad, try2sec, false);
				else changeColorSize(myGui.guiRightPad, try2sec, false);
				try2sec+=Time.deltaTime;				
				if(Mathf.Abs(myCopterPhysique.vitesseX)>25)
					actionOK=true;
				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					if(Config.Pad==2)
					{
						myGui.guiLeftPad.texture=pad0;
						resetColorSize(myGui.guiLeftPad, false);
					}
					else
					{
						myGui.guiRightPad.texture=pad0;
						resetColorSize(myGui.guiRightPad, false);
					}
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			// The right pad is enabled here only for Pad 2, because for Pad 1 it was already
			// enabled in step 1.
			case 2:			
				if(once==false)
				{	once=true;				
					if(Config.Pad==2)
					{
						myGui.guiRightPad.enabled=true;
						myGui.padRightPad.setActive(true);
					}
					
					myGui.guiRightPad.texture=pad1;
					if(Config.Pad!=0)
						myWrite.ecrire(droite+" pad","to Go Forward/Backward", 300,1,-1);
					else myWrite.ecrire("tilt your phone","to Go Forward/Backward",300,1,-1);					
					
					try2sec=0;
					actionOK=false;
				}
				changeColorSize(myGui.guiRightPad, try2sec, false);
				try2sec+=Time.deltaTime;
				if(Mathf.Abs(myCopterPhysique.vitesseZ)>5)
					actionOK=true;
				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					resetColorSize(myGui.guiRightPad, false);
					myGui.guiRightPad.texture=pad0;					
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;	
			// With Pad 2 the right pad teaches strafing; otherwise the left pad shows acc1 during
			// the step and gets acc0 back on success.
			case 3:			
				if(once==false)
				{
					once=true;
					if(Config.Pad==2)
					{
						myGui.guiRightPad.texture=pad2;
						myWrite.ecrire(droite+" Pad to strafe",string.Empty,300,1,-1);
					}
					else
					{
						myGui.guiLeftPad.texture=acc1;
						myWrite.ecrire(gauche+" Pad to strafe",string.Empty,300,1,-1);
					}
					try2sec=0;
					actionOK=false;
				}				
				if(Config.Pad==2)
					changeColorSize(myGui.guiRightPad, try2sec, false);
				else changeColorSize(myGui.guiLeftPad, try2sec, false);
				try2sec+=Time.deltaTime;
				if(Mathf.Abs(myCopterPhysique.vitesseXZ)>3.5)
					actionOK=true;
				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					if(Config.Pad==2)
						resetColorSize(myGui.guiRightPad, false);
					else resetColorSize(myGui.guiLeftPad, false);
					if(Config.Pad==2)
						myGui.guiRightPad.texture=pad0;
					else myGui.guiLeftPad.texture=acc0;
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			// The centre pad pulses in alpha mode, and the step completes once the camera's
			// rotateView is non-zero.
			case 4:			
				if(once==false)
				{					
					once=true;
					myGui.guiCenterPad.enabled=true;
					myGui.padCenterPad.setActive(true);
					myGui.guiCenterPad.texture=centerTxt;
					myWrite.ecrire("Middle of the screen","to admire the view",300,1,-1);
					try2sec=0;
					actionOK=false;
				}				
				
				changeColorSize(myGui.guiCenterPad, try2sec, true);
				try2sec+=Time.deltaTime;				
				if(myCameraMove.rotateView!=Vector3.zero)
					actionOK=true;				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					resetColorSize(myGui.guiCenterPad, true);
					myGui.guiCenterPad.texture=null;					
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			// The main texture's animation angle starts at PI and advances 3 radians a second.
			// Past 2*PI it wraps to PI-2, which hides the texture for 2/3 second. For example, at
			// PI+0.5 alpha is 0.5 and the x offset is cos(PI+0.5)*120 scaled units, about 105 left
			// of centre.
			case 5:			
				if(once==false)
				{
					once=true;
					myWrite.ecrire("Middle of the screen","to make a u turn",300,1,-1);
					try2sec=0;
					try3sec=Mathf.PI;
					actionOK=false;
					showMain=true;
					// Starts 120 scaled units left of centre at half screen height; only x changes
					// afterwards.
					myRect = new Rect(Screen.width/2f-120*Config.WidthRatio,
								Screen.height/2f, 35*Config.WidthRatio, 48.125f*Config.HeightRealRatio);
				}			
				try2sec+=Time.deltaTime;	
				try3sec+=Time.deltaTime * 3;
				if(try3sec>Mathf.PI*2)
					try3sec=Mathf.PI-2;
				if(try3sec<Mathf.PI)
					showMain=false;
				else
				{
					// Alpha rises from 0 to 1 over the first radian after PI, holds at 1, and
					// falls back to 0 over the last radian before 2*PI.
					if(try3sec<Mathf.PI+1)
						alphaMain=try3sec-Mathf.PI;
					else
					{
						if(try3sec>Mathf.PI*2-1)
							alphaMain=Mathf.PI*2-try3sec;
						else alphaMain=1;
					}
					showMain=true;
					// As the angle runs from PI to 2*PI, the cosine runs from -1 to 1, so the
					// texture slides from left of centre to right of centre.
					myRect.x=Screen.width/2f+120*Config.WidthRatio*Mathf.Cos(try3sec);
				}				
				if(myCopterPhysique.makeDemiTour!=0)
					actionOK=true;				
				if(actionOK && try2sec>TIMETOTRY)
				{
					showMain=false;
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			case 6: 		
				if(once==false)
				{					
					once=true;
					myGui.guiFire.enabled=true;
					myGui.buttonFire.setActive(true);
					myWrite.ecrire("rocket and machine gun",string.Empty,300,1,-1);
					try2sec=0;
					actionOK=false;
				}			
				changeColorSize(myGui.guiFire, try2sec, false);
				try2sec+=Time.deltaTime;			
				// Launch zeroes both counters, so both fields must become non-zero during this
				// step.
				if(myPlayerMove.nbMit!=0 && myPlayerMove.nbRocket!=0)
					actionOK=true;				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3.5f,0,0);
					audio.Play();
					resetColorSize(myGui.guiFire, false);
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			// The Canadair control is hidden while the camera button is taught; step 8 and Stop
			// show it again.
			case 7: 		
				if(once==false)
				{					
					once=true;
					myGui.guiCamera.enabled=true;
					myGui.buttonCamera.setActive(true);
					myGui.buttonCanadair.setActive(false);
					myGui.guiCanadair.enabled=false;					
					myWrite.ecrire("3 Camera view","Normal, Static and Cockpit view",300,1,-1);
					try2sec=0;
					actionOK=false;
				}			
				changeColorSize(myGui.guiCamera, try2sec, false);
				try2sec+=Time.deltaTime;			
				
				if(Config.isCockpit!=0)
					actionOK=true;				
				if(actionOK && try2sec>TIMETOTRY)
				{
					myWrite.ecrire("Bravo !",string.Empty,3f,0,0);
					audio.Play();
					resetColorSize(myGui.guiCamera, false);
					myGui.guiCamera.enabled=false;
					wait2sec=3.5f;
					Step++;
					once=false;
				}
				break;
			// Final step: the end message lasts 4 seconds and Stop runs once 4.2 seconds have
			// passed.
			case 8:
				if(once==false)
				{					
					once=true;
					myGui.guiCamera.enabled=false;
					myGui.guiPause.enabled=false;
					myGui.buttonCamera.setActive(false);
					myGui.buttonPause.setActive(false);
					
					myGui.buttonCanadair.setActive(true);
					myGui.guiCanadair.enabled=true;
					myWrite.ecrire("End of Tutorial",string.Empty,4f,0,1);
					try2sec=0;
				}
				try2sec+=Time.deltaTime;
				if(try2sec>4.2)
				{
					Stop();
				}
				break;
			}
		}		
	}
	
	/// <summary>
	/// Draws with alphaMain as GUI.color only while step 5 has showMain set.
	/// </summary>
	void OnGUI () {
		if(showMain)
		{
			GUI.color=new Color(1,1,1,alphaMain);
			GUI.DrawTexture(myRect, main);
		}
	}
	
	/// <summary>
	/// isTuto records whether the tutorial is running, so the same button starts or stops it.
	/// </summary>
	public void pressTutoButton()
	{
		if(isTuto==false)
		{
			isTuto=true;
			Launch();
		}
		else
		{
			isTuto=false;
			Stop();
		}
	}
	
	/// <summary>
	/// Pauses the background music, clears both weapon counters, resets copter forces and hides
	/// every control so each step can reveal its own. The 3.7-second wait lets the 3.5-second title
	/// finish before step 0 starts.
	/// </summary>
	void Launch()
	{
		enabled=true;
		musicFond.Pause();
		audio.Play();
		myPlayerMove.nbRocket=0;
		myPlayerMove.nbMit=0;
		myGui.guiLeftPad.enabled=false;
		myGui.guiCenterPad.enabled=false;
		myGui.guiRightPad.enabled=false;
		myGui.guiCamera.enabled=false;
		myGui.guiFire.enabled=false;
		myGui.guiPause.enabled=false;
		
		myGui.padLeftPad.setActive(false);
		myGui.padCenterPad.setActive(false);
		myGui.padRightPad.setActive(false);
		myGui.buttonCamera.setActive(false);
		myGui.buttonFire.setActive(false);
		myGui.buttonPause.setActive(false);
		myCopterPhysique.ResetForce();
		
		myGui.RefreshTutoTexture (true);
		myWrite.ecrire("TUTORIAL",string.Empty,3.5f,0,0);
		Step=0;
		wait2sec=3.7f;
	}
	
	/// <summary>
	/// Restores the colours, visibility and textures of all controls and returns Step, once and
	/// wait2sec to idle values, so a later Launch starts clean; try3sec needs no reset because step
	/// 5 sets it itself.
	/// </summary>
	void Stop()
	{
		isTuto=false;
		showMain=false;
		myWrite.Clear();
		musicFond.Play();
		resetColorSize(myGui.guiLeftPad, false);
		resetColorSize(myGui.guiCenterPad, true);
		resetColorSize(myGui.guiRightPad, false);
		resetColorSize(myGui.guiCamera, false);
		resetColorSize(myGui.guiFire, false);
		resetColorSize(myGui.guiPause, false);
		
		myGui.guiLeftPad.enabled=true;
		myGui.guiCenterPad.enabled=true;
		myGui.guiRightPad.enabled=true;
		myGui.guiCamera.enabled=true;
		myGui.guiFire.enabled=true;
		myGui.guiPause.enabled=true;
		
		myGui.padLeftPad.setActive(true);
		myGui.padCenterPad.setActive(true);
		myGui.padRightPad.setActive(true);
		myGui.buttonCamera.setActive(true);
		myGui.buttonFire.setActive(true);
		myGui.buttonPause.setActive(true);
		
		myGui.guiRightPad.texture=pad0;
		myGui.guiCenterPad.texture=null;
		// The left pad texture is restored by Pad type, the same way step 3 swaps it.
		if(Config.Pad==2)
			myGui.guiLeftPad.texture=pad0;
		else myGui.guiLeftPad.texture=acc0;
		
		myGui.buttonCanadair.setActive(true);
		myGui.guiCanadair.enabled=true;
		
		myGui.RefreshTutoTexture(false);
		enabled=false;
		Step=-1;
		once=false;
		wait2sec=0;
	}

	/// <summary>
	/// Pulses with sin(time*3), a period of about 2.1 seconds. Normal mode varies the grey level
	/// between 0.35 and 0.65; alpha mode keeps grey 0.5 and varies alpha between 0.03 and 0.17.
	/// </summary>
	void changeColorSize(GUITexture txt, float time, bool alpha)
	{
		if(!alpha)
		{
			float col = 0.5f+Mathf.Sin(time*3)*.15f;
			txt.color = new Color(col,col,col);
		}
		else
		{
			float col = 0.1f+Mathf.Sin(time*3)*.07f;
			txt.color = new Color(.5f,.5f,.5f,col);
		}
	}
	
	/// <summary>
	/// Non-alpha mode gives the left and right pads a partly transparent grey and other controls an
	/// opaque grey; alpha mode makes the texture fully transparent.
	/// </summary>
	void resetColorSize(GUITexture txt, bool alpha)
	{
		if(!alpha)
		{
			if(txt==myGui.guiLeftPad ||  txt==myGui.guiRightPad)
				txt.color = new Color(0.5f, 0.5f, 0.5f, 0.3137255f);
			else
				txt.color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			txt.color = new Color(.5f,.5f,.5f,0);
		}
	}
}
