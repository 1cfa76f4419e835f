/*
 * Runs one-time app setup in Awake, guarded by the static Config.isInitailzed flag, so later
 * scenes that contain StartUp skip it. It sizes the screen from pixels and DPI, derives scaling
 * ratios between the real screen and the Fictif virtual screen, picks the starting mission, and
 * copies saved PlayerPrefs options into Config. On every Awake it also makes sure one copy of two
 * prefabs exists, looked up by name. The promo image comes either from bundled resources or from a
 * versioned PNG on disk, loaded by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class StartUp : MonoBehaviour {

	public int idMission = 1;  
	
	void Awake () {


		if (!Config.isInitailzed) { 

			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			QualitySettings.SetQualityLevel(2,true);
			Application.targetFrameRate = 60;

			// Taking the longer side as width makes the result independent of orientation: a
			// 720x1280 portrait screen gives width 1280 and height 720.
			int screenWidth = Mathf.Max(Screen.width,Screen.height) ;
			int screenHeight = Mathf.Min(Screen.width,Screen.height) ;

			if (Application.platform == RuntimePlatform.WindowsEditor) {
				Config.screenDPI = 149f;
			}  else {
				Config.screenDPI = Screen.dpi;

			}

			// The DPI check prevents a division by zero. For example, 1280 px at 320 dpi gives 4.0
			// inches, which sets MiniTablette. Screens from 700 to 1279 px set none of the three
			// flags.
			if (screenWidth >= 1280 && Config.screenDPI != 0) { // equivalent HD

				float screenSize = screenWidth / Config.screenDPI;
				if (screenSize > 5.5f) {
					Config.Tablette = true;
				} else if (screenSize >= 4.0f) {
					Config.MiniTablette = true;
				}

			} else if (screenWidth < 700) {
				Config.Mini = true;
			}

			if (Config.DEBUG) Utils.Log("Mini : " + Config.Mini + " - Tablette : " + Config.Tablette + " - MiniTablette : " + Config.MiniTablette);


			// We choose the ratio wich will fit
			float ratio = (float)screenWidth / screenHeight;
			// Above this ratio, FictifHeight is kept and the virtual width grows to match.
			// Otherwise FictifWidth is kept and the virtual height is adjusted, so the virtual
			// screen always has the real aspect ratio.
			if (ratio > 1.82f ) {
				Config.FictifWidth  = Config.FictifHeight * screenWidth / screenHeight ;
			} else {
				Config.FictifHeight = Config.FictifWidth * screenHeight / screenWidth;

			}

			// These ratios convert virtual units to real pixels on each axis.
			Config.WidthRatio 	= screenWidth / Config.FictifWidth;
			Config.HeightRatio 	= screenHeight / Config.FictifHeight;
			Config.HeightRealRatio = screenHeight / 480f;

			InitMissions.setAllMissions();
			
			// This runs only when no mission was already chosen. If no mission has this Id,
			// currentMISSION stays null. nbMISSION is the mission's 1-based position in
			// AllMissions.
			if (Config.currentMISSION == null){
				for(int i = 0 ; i < Config.AllMissions.Count; i ++){
					if (Config.AllMissions[i].Id == idMission){
						Config.currentMISSION = Config.AllMissions[i];
						Config.nbMISSION = i +1;
						break;
					}
				}
			}
			
		// Load options
			int hpLowFps = PlayerPrefs.GetInt("lowfps", 0);
			if (hpLowFps == 0) {
				Config.LOW_FPS = false;
			} else {
				Config.LOW_FPS = true;
			}

			int hpNoads = PlayerPrefs.GetInt("mission1", 0);
			if (hpNoads == 0) {
				Config.NOADS = false;
			} else {
				Config.NOADS = true;
			} 

			int hpLeftHand = PlayerPrefs.GetInt("lefthand", 0);
			if (hpLeftHand == 0) {
				Config.leftHand = false;
			} else {
				Config.leftHand = true;
			} 

			int hpPad = PlayerPrefs.GetInt("pad", 1);
			Config.Pad = hpPad;


			int hpMuteAll = PlayerPrefs.GetInt("muteall", 0);
			if (hpMuteAll == 0) {
				Config.muteAll = false;
				AudioListener.pause = false;
			} else {
				Config.muteAll = true;
				AudioListener.pause = true;
			} 
			
			int hpMuteMusic = PlayerPrefs.GetInt("mutemusic", 0);
			if (hpMuteMusic == 0) {
				Config.muteMusic = false;
			} else {
				Config.muteMusic = true;
			} 

			// This is read after "lowfps", so a set force flag overrides LOW_FPS to true whatever
			// the earlier value was.
			int hpForceLOW_FPS = PlayerPrefs.GetInt("forcelowfps", 0);
			if (hpForceLOW_FPS == 0) {
				Config.forceLOWFPS = false;
			} else {
				Config.forceLOWFPS = true;
				Config.LOW_FPS = true;
			} 

			int hpSkipIntro = PlayerPrefs.GetInt("skipintro", 0);
			if (hpSkipIntro == 0) {
				Config.skipIntro = false;
			} else {
				Config.skipIntro = true;
			} 


			int hpshowSecretMission = PlayerPrefs.GetInt("showSecretMission", 0);
			if (hpshowSecretMission == 0) {
				Config.showSecretMission = false;
			} else {
				Config.showSecretMission = true;
			} 

			LoadPub(PlayerPrefs.GetInt("pub_version",0));

			Config.isInitailzed = true;

		}



		if (Config.DEBUG) Debug.Log("LOW FPS : " + Config.LOW_FPS );


		// For performance, we instanciate this One time
		if (!GameObject.Find("m1out")){
			GameObject m1out  = Instantiate(Resources.Load("m1out")) as GameObject;
			m1out.name = "m1out";
		}
		if (!GameObject.Find("ClicButton")){
			GameObject ClicButton  = Instantiate(Resources.Load("ClicButton")) as GameObject;
			ClicButton.name = "ClicButton";
		}
	}
	


	private void LoadPub(int pubversion){
		Config.PubProvider =  PlayerPrefs.GetInt("pubprovider",0);
		Config.pub_line1 =  PlayerPrefs.GetString("pub_line1","Get Hoverdroid 3D");
		Config.pub_line2 =  PlayerPrefs.GetString("pub_line2","-- RC hovercraft game --");
		Config.pub_line3 =  PlayerPrefs.GetString("pub_line3","for free");
		Config.pub_url   =  PlayerPrefs.GetString("pub_url","market://details?id=com.example.hoverdroid");
		// Version 0 means no downloaded image, so the bundled icon is used. A missing disk file
		// also falls back to it.
		if (pubversion == 0) {
			Config.pub_image = (Texture2D)Resources.Load("img/pubicon");
		}else if (Utils.CheckFileOnDisk(pubversion)){
			GetFileOnDisk(pubversion);
		}else{
			Config.pub_image = (Texture2D)Resources.Load("img/pubicon");
		}
	}
	
	/// <summary>
	/// The load is asynchronous, so pub_image keeps its previous value until the coroutine
	/// finishes.
	/// </summary>
	private void GetFileOnDisk(int versionpub){
		WWW www;
		string path;
		
		path = "file://" + Application.persistentDataPath + "/hoverdroid_" + versionpub.ToString() +".png";
		www = new WWW(path);

		StartCoroutine(WaitForGetRequestImage(www));

		}
	private IEnumerator WaitForGetRequestImage(WWW www){
		// Wait for the load to complete
		yield return www;
		// A failed file read falls back to the bundled icon, so pub_image ends up set in either
		// case.
		if (www.error == null) {
			Config.pub_image = www.texture; 
		}else{
			Config.pub_image = (Texture2D)Resources.Load("img/pubicon");
		}
	}
	
	
	
	
}
