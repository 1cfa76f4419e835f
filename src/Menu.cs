/*
 * Runs the title scene's immediate-mode UI as a state machine on stepDraw. OnGUI draws one screen
 * for each value and its buttons change the value, while Update handles the back key and moves the
 * timed states forward. Picking a mission goes through launchMission and then launchMission2,
 * which starts an async scene load with activation held back. Update moves that from loading (2)
 * to ready (3), and the Go button, or no-ads mode, lets the scene activate. Ad, purchase, plugin
 * and sharing objects are found by name or instantiated from Resources, and the first Start press
 * of a run sends a stat request whose reply can replace the promo text, link and icon.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using ChartboostSDK;

/// <summary>
/// Must sit on an object with an AudioSource, because OnEnable, the loading branch and the Mute
/// Music toggle drive its audio property. Every object named in Start and Awake must exist in the
/// scene: GameObject.Find returns null otherwise, and the GetComponent calls on it throw.
/// </summary>
public class Menu : MonoBehaviour {

	/// <summary>
	/// Root objects of the five screens. selectActiveMenu turns one on and the others off.
	/// </summary>
	private GameObject Menu1;
	private GameObject Select;
	private GameObject Option;
	private GameObject Loading;
	private GameObject Credit;

	/// <summary>
	/// Stays null when Config.NOADS is set, so every use outside DrawAdmob checks for null first.
	/// </summary>
	private AdmobController admobController = null;// on mettra cette variable a jour avec l'instance de admob
	/// <summary>
	/// Stays null until the price button in the buy dialog is pressed. The buy dialog and the
	/// Android back handler check it before reading haveToRestart or Msg.
	/// </summary>
	private Iap myIap=null;

	private GUISkin guiskin;
	/// <summary>
	/// Besides the states listed here, -1 is the quit dialog, 8 the part-2 screen, 10 the promo
	/// dialog and 999 a mission whose load has been released. OnGUI draws nothing for 999.
	/// </summary>
	private int stepDraw=0; // 0=menu 1=select 2=loading 3=loadingMaison 4=option 5=credits 6=Chart 7=buygame
	private GUITexture guiBackgroundMenu;
	private GUITexture guiBackgroundSelect;

	/// <summary>
	/// Seconds counter shared by two states. Loading (2) needs more than 4 s before it can switch
	/// to 3, and state 6 returns to select after 1 s. It is reset to 0 on each of these transitions
	/// and in Reset.
	/// </summary>
	private float wait2Sec = 0; // pour la boite interstitielle
	/// <summary>
	/// Static so the async operation stays reachable. launchMission2 sets it, and it is set back to
	/// null right after its activation is allowed.
	/// </summary>
	public static AsyncOperation loadingLevel = null;
	private AudioSource audioClic;
	
	private float padY_14;
	private float padX_10;
	/// <summary>
	/// Computed by setRate just before the quit dialog opens. It decides whether RATE is drawn and
	/// where YES sits.
	/// </summary>
	private bool showRate = false;
	
	/// <summary>
	/// Found in Start. showButton is switched on in select and off in the main menu and while
	/// loading.
	/// </summary>
	private RetourButton myRetourBT;
	private SimpleDiag mySimpleDiag;

	// gestion admob
	private bool showAdmobNow = false; // variable de synchronisation show d'admob

	/// <summary>
	/// Becomes true once YES has been pressed in the quit dialog. From then on YES is drawn in red
	/// with its pressed background.
	/// </summary>
	private bool showRedTxt = false;

	private Texture2D starOn;
	private Texture2D starOff;

	// Batch
	private bool showBuyBT=false;
	/// <summary>
	/// Assigned in Awake, so it is ready before the first Update. Its showDialog flag takes
	/// priority over all other back-key handling.
	/// </summary>
	private BatchModule myBatch = null;

	// Public-----------------------------------------------------
	public Texture2D PancarteHeli;
	public Texture2D selectTxt;
	public Texture2D barreTxt;

	/// <summary>
	/// Read from the ad controller in DrawAdmob. When true, the loading screen draws a red title
	/// line instead of drawLoadingBox.
	/// </summary>
	private bool isAdMini = false;

	/// <summary>
	/// Runs after Awake and OnEnable. The scene objects must be found before Reset, because Reset
	/// uses myRetourBT, the screen roots and mySimpleDiag.
	/// </summary>
	void Start () {
		
		Utils.rendererEnable (GameObject.Find ("m1out"), false);
		guiskin = (GUISkin)Resources.Load("MainGui");
		guiBackgroundMenu = (GUITexture)GameObject.Find("Background0").GetComponent(typeof(GUITexture));
		// Both backgrounds are stretched to the full screen in pixels, and selectActiveBg keeps
		// only one of them enabled.
		guiBackgroundMenu.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		guiBackgroundSelect = (GUITexture)GameObject.Find("Background1").GetComponent(typeof(GUITexture));
		guiBackgroundSelect.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		myRetourBT = (RetourButton)GameObject.Find("Retourbt").GetComponent(typeof(RetourButton));
		mySimpleDiag = (SimpleDiag)GameObject.Find("SimpleDiag").GetComponent(typeof(SimpleDiag));
		showRedTxt=false;

		
		// Cleared before DrawAdmob, so in a no-ads run the controller stays null and the null
		// checks skip every ad call.
		admobController = null;
		myIap = null;
		showBuyBT = false;
		
		Menu1 = GameObject.Find("Menu1");
		Select = GameObject.Find("Select");
		Option = GameObject.Find("Option");
		Loading = GameObject.Find("Loading");
		Credit = GameObject.Find("Credit");
		
		starOn=(Texture2D)Resources.Load("img/staron");		
		starOff=(Texture2D)Resources.Load("img/staroff");		

		
		//////////// APPELS FONCTIONS UTIL
		
		Reset();
		
		// AudioListener.pause is global. It is cleared here unless the player chose to mute
		// everything, in which case it is left as it is.
		if(!Config.muteAll){
			AudioListener.pause = false;
		}
		
		audioClic = GameObject.Find("ClicButton").audio;		
		padY_14 = 14*Config.HeightRealRatio; // Dimension 1/2 ecart haut
		padX_10 = 10*Config.WidthRatio; // Dimension 1/2 ecart droite-Gauche
		
		// init AppLift : http://www.tapfortap.com/document/app-lift-adk-for-unity3d
		if(Application.platform == RuntimePlatform.Android && !Config.NOADS){
			// AppBrain is only set up on Android with ads on. The quit dialog's YES uses it under
			// the same condition.
			AppLift.AppBrain.Init();
		}
		
		// Ad setup comes after Reset because LoadAndDisplayInt may replace the state Reset chose
		// with 6 when it shows an interstitial.
		if(!Config.NOADS){
			DrawAdmob();
		}
	}
	
	/// <summary>
	/// Finds the plugin and ad-network objects by name, or instantiates them when absent. The new
	/// objects get fixed names so later Find calls, including the one in LoadAndDisplayInt, match
	/// them and no duplicate is made.
	/// </summary>
	void Awake () {
		
		if (GameObject.Find ("BatchUnityPlugin") == null) {
			GameObject instance = Instantiate(Resources.Load("BatchUnityPlugin")) as GameObject;
			instance.name="BatchUnityPlugin";
			myBatch = (BatchModule)instance.GetComponent(typeof(BatchModule));
		} else {
			myBatch = (BatchModule)GameObject.Find("BatchUnityPlugin").GetComponent(typeof(BatchModule));
		}
		// init Chartboost
		if( GameObject.Find("Chartboost") == null ){
			GameObject objChartboos = Instantiate(Resources.Load("Chartboost")) as GameObject;
			objChartboos.name="Chartboost";
		}
	}
	
	void Update () {

		// controleur ANDROID UNIQUEMENT, GERE TOUS LES ECRANS QUAND MEME !!!!
		if(Application.platform == RuntimePlatform.Android){
			// Ignored on Android while a Chartboost impression is visible.
			if( Input.GetButtonDown("Back") && !Chartboost.isImpressionVisible() ){
				// Checks run in priority order: an open plugin dialog, then the main menu, a
				// purchase that needs a restart, an open select dialog, any other screen that is
				// not loading, and finally loading.
				if(myBatch!=null && myBatch.showDialog){
					
					myBatch.showDialog = false;
					// The isLoadingLevel guard keeps a second load of the menu scene from starting
					// while one is already running.
					if(!Application.isLoadingLevel){
						Application.LoadLevel("menu");
					}
					
				}else if(stepDraw==0){
					
					// Decides before the quit dialog (-1) opens whether it offers RATE.
					setRate();
					
					audioClic.Play();
					stepDraw=-1;
					
				}else if(stepDraw==7 && myIap!=null && myIap.haveToRestart){
					Application.LoadLevel("menu");
				}else if(stepDraw==1 && mySimpleDiag.getShowDialog()!=0){
					retourSimpleDiag();
				}else if(stepDraw!=2 && stepDraw!=3){
					Reset();
					audioClic.Play();
				}else if(stepDraw==3 || stepDraw==2){ // on appui back et on a ni fermÃ© admob nois chargÃ© la mission
					// Cancelling a load: activation of the held operation is allowed and the
					// static reference dropped, the ad is hidden, and the menu scene is loaded
					// again.
					loadingLevel.allowSceneActivation = true;
					loadingLevel = null;
					if(admobController!=null){
						admobController.hideAd();
					}
					Application.LoadLevel("Menu"); // CA TUE TOUT YOUPI LE LEVELMANAGER FAIT RIEN !!!!! PAS OUF
				}
			}
		}else if( Input.GetKeyDown(KeyCode.Escape) ){
			if(myBatch!=null && myBatch.showDialog){
				
				myBatch.showDialog = false;
				if(!Application.isLoadingLevel){
					Application.LoadLevel("menu");
				}
				
			}else if(stepDraw==0){
				
				setRate();

				audioClic.Play();
				stepDraw=-1;
				
			}else if(stepDraw==1 && mySimpleDiag.getShowDialog()!=0){
				retourSimpleDiag();
			}else if(stepDraw!=2 && stepDraw!=3){
				Reset();
				audioClic.Play();
			}else if(stepDraw==3 || stepDraw==2){ // on appui back et on a ni fermÃ© admob nois chargÃ© la mission
				loadingLevel.allowSceneActivation = true;
				loadingLevel = null;
				if(admobController!=null){
					admobController.hideAd();
				}
				Application.LoadLevel("Menu"); // CA TUE TOUT YOUPI LE LEVELMANAGER FAIT RIEN !!!!! PAS OUF
			}
		}
		
		
		
		
		// chargement en cours
		if(stepDraw==2){
			wait2Sec = wait2Sec + Time.deltaTime;
			if( wait2Sec>4.0 || Config.NOADS ){ // waitSec ou admob Non activÃ©
				if(loadingLevel!=null && loadingLevel.progress > 0.8f){
					stepDraw=3; // etape Loading Maison
					wait2Sec = 0;
				}
			}
		}else if(stepDraw==6){ // interstitielle corona
			wait2Sec = wait2Sec + Time.deltaTime;
			if( wait2Sec>1.0 ){
				stepDraw=1;
				wait2Sec = 0;
			}			
		}
	}
	/// <summary>
	/// Adds up the stored star counts of four specific missions. RATE is offered when the total
	/// reaches 3 and already_rate is still 0. Example: 1+1+1+0 = 3 offers it, and so does a single
	/// mission with 3 stars while the other three have 0.
	/// </summary>
	void setRate(){
		// on demande un rate pour sortie ?
		showRate = false;
		int done0 = PlayerPrefs.GetInt("mission_113", 0);
		int done1 = PlayerPrefs.GetInt("mission_101", 0);
		int done2 = PlayerPrefs.GetInt("mission_118", 0);
		int done3 = PlayerPrefs.GetInt("mission_107", 0);
		int already = PlayerPrefs.GetInt("already_rate",0);
		if(already==0 && (done0+done1+done2+done3)>=3){
			showRate=true;
		}
	}
	/// <summary>
	/// Resumes the music at Config.AudioTime, the position the loading screen saved, unless music
	/// is muted. It then subscribes the Chartboost callbacks to the static events, and OnDisable
	/// removes them again.
	/// </summary>
	void OnEnable () {
		audio.time = Config.AudioTime;
		if( !audio.isPlaying && !Config.muteMusic ){
			audio.Play ();
		}
			
		// Registra chartboost
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		// Lets interstitials be requested in the first session and lets the SDK cache ads by
		// itself.
		Chartboost.setShouldRequestInterstitialsInFirstSession(true);
		Chartboost.setAutoCacheAds(true);
	}
	
	
	/// <summary>
	/// Must remove exactly the handlers OnEnable added, or the static events keep references to
	/// this component.
	/// </summary>
	void OnDisable () {

		// Registra chartboost
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		
	}
	
	/// <summary>
	/// When called during state 6, ends the interstitial wait at once and returns to the select
	/// screen.
	/// </summary>
	void OnApplicationFocus () {
		if(stepDraw==6){ // si on a mis pause pendant les interstitielles LOADING
			stepDraw = 1;
			wait2Sec = 0;
		}
	}
	
	
	// fonction de debug des chartboost
	void didFailToLoadInterstitial( CBLocation location, CBImpressionError error ){
		if(Config.DEBUG){
			Debug.Log( string.Format( "didFailToLoadInterstitial: {0} at location {1}", error, location ) );
		}
	}


	void didDismissInterstitial( CBLocation location ){
		if(Config.DEBUG){
			Debug.Log( "didDismissInterstitial: " + location );
		}
	}


	void didCloseInterstitial( CBLocation location ){
		if(Config.DEBUG){
			Debug.Log( "didCloseInterstitial: " + location );
		}
	}


	void didClickInterstitial( CBLocation location ){
		if(Config.DEBUG){
			Debug.Log( "didClickInterstitial: " + location );
		}
	}


	void didCacheInterstitial( CBLocation location ){
		if(Config.DEBUG){
			Debug.Log( "didCacheInterstitial: " + location );
		}
	}


	/// <summary>
	/// Returning true lets every interstitial Chartboost asks about be displayed.
	/// </summary>
	bool shouldDisplayInterstitial( CBLocation location ){
		if(Config.DEBUG){
			Debug.Log( "shouldDisplayInterstitial: " + location );
		}
		return true;
	}


	void didDisplayInterstitial( CBLocation location ){
		if(Config.DEBUG){
			Debug.Log( "didDisplayInterstitial: " + location );
		}
	}

	/// <summary>
	/// Stores the chosen mission in Config for the game scene, then delays the real load by 0.4 s
	/// via Invoke. Example: index 0 gives nbMISSION 1, the number shown to the player.
	/// </summary>
	public void launchMission (int idMission) {
	
		audioClic.Play();
		// An index past the end of the list only logs (in debug) and returns, without changing any
		// state.
		if(idMission>=Config.AllMissions.Count){
			if(Config.DEBUG){	
				Utils.Log("Erreur, mission non trouvÃ©e");
			}
			return;
		}
		
		Config.currentMISSION = Config.AllMissions[idMission];
		Config.nbMISSION = idMission+1; // juste variable pour l'affichage en jeu uniquement
		Config.showIntro = true;
		
		Invoke("launchMission2",0.4f); // petite tempo pour laisser le "click" jouer un peu
		
	}
	// on attend la fin du clic pour charger la mission
	public void launchMission2 () {
		mySimpleDiag.showDialog(0);
		myRetourBT.showButton = false;
		selectActiveMenu("Loading");
		loadingLevel = Application.LoadLevelAsync(Config.currentMISSION.Scene);
		loadingLevel.allowSceneActivation = false;
		// showAdmobLaunch, called 0.1 s later, only sets a flag. The loading branch of OnGUI calls
		// showAd the next time it runs.
		Invoke("showAdmobLaunch",0.1f);
		stepDraw =2; // debut de la boucle de l'admob
	}
	
	void showAdmobLaunch () {// on a un temps mort, on place admob en animation à ce moment la !
		showAdmobNow = true;
	}
	
	
	/// <summary>
	/// Draws one screen per call, chosen by stepDraw, and most branches return once they have
	/// drawn. Font sizes and offsets are set again every frame from the Config ratios, because the
	/// skin's styles are shared and other branches change them.
	/// </summary>
	void OnGUI () {
		
		GUI.skin = guiskin;
		GUI.depth = 2;
		// While a Chartboost ad is showing, every control drawn this frame is disabled.
		GUI.enabled = !Chartboost.isImpressionVisible() ;
		
		// The current promo icon is written into the style every frame, so an icon downloaded by
		// WaitForGetRequestImage shows up without a reload.
		GUI.skin.GetStyle("helipubBT").normal.background = Config.pub_image;
		GUI.skin.GetStyle("helipubBT").active.background = Config.pub_image;
		
		
		// Main menu. The three left buttons stack upward from the bottom edge with padY_14 between
		// them. Example at ratio 1: Option spans y = H-82.75 to H-14, and Contact's top is
		// H-14-68.75-14-53.125 = H-149.875.
		if(stepDraw==0){
			float wBT = 111.875f*Config.WidthRatio;
			float hBT = 68.75f*Config.HeightRealRatio;
			if (GUI.Button(new Rect( padX_10*3, Screen.height-padY_14-hBT, wBT, hBT), "", "OptionBT" )) {
				stepDraw=4;
				selectActiveMenu("Option");
				audioClic.Play();
			}
			
			float wBT2 = 101.25f*Config.WidthRatio;
			float hBT2 = 53.125f*Config.HeightRealRatio;
			if (GUI.Button(new Rect( padX_10*2, Screen.height-padY_14-hBT-padY_14-hBT2, wBT2, hBT2), "", "ContactBT" )) {
				Application.OpenURL("mailto:support@studio.example?subject=Helidroid%203%20part2%20:%20&body=");
				audioClic.Play();
			}
			
			float wBT3 = 93.75f*Config.WidthRatio;
			float hBT3 = 42.5f*Config.HeightRealRatio;
			if (GUI.Button(new Rect( padX_10, Screen.height-padY_14-hBT-padY_14-hBT2-padY_14-hBT3, wBT3, hBT3), "", "CreditBT" )) {
				stepDraw=5;
				selectActiveMenu("Credit");
				audioClic.Play();
			}
			
			
			// Small buttons are placed right to left along the bottom: Facebook, then Twitter,
			// then Buy. Their positions are fixed, so a hidden button leaves its slot empty.
			float wBTsmall = 87.5f*Config.WidthRatio;
			float hBTsmall = 44.375f*Config.HeightRealRatio;
			if (GUI.Button(new Rect(  Screen.width - (padX_10*2) - wBTsmall, Screen.height-hBTsmall-7*Config.HeightRealRatio, wBTsmall, hBTsmall), "", "FacebookBT" )) {
				launchFacebook();
			}
			// Because the flag comes before GUI.Button in the &&, the button is not drawn at all
			// in Amazon builds, rather than drawn without an action.
			if(!Config.AMAZON && GUI.Button(new Rect( Screen.width - padX_10 - wBTsmall - (padX_10*3) - wBTsmall, Screen.height-hBTsmall-7*Config.HeightRealRatio, wBTsmall, hBTsmall), "", "TwitterBT" )) {
				launchTwitter();
			}
			// Hidden in Amazon and no-ads builds. Opening the dialog sets showBuyBT so the price
			// button appears.
			if(!Config.AMAZON && !Config.NOADS && GUI.Button(new Rect( Screen.width - padX_10 - wBTsmall - (padX_10*3) - wBTsmall - (padX_10*2) - wBTsmall, Screen.height-hBTsmall-7*Config.HeightRealRatio, wBTsmall, hBTsmall), "", "BuyBT" )) {
				stepDraw=7;
				audioClic.Play();
				showBuyBT=true;
			}
				
			// bouton Start
			float wBTStart = 150*Config.WidthRatio;
			float hBTStart = 71.25f*Config.HeightRealRatio;
			float x = Screen.width/2 - wBTStart/2 +(6*Config.WidthRatio);
			float y = Screen.height/2 - hBTStart/2 + (10*Config.HeightRealRatio);
			if (GUI.Button(new Rect(x, y, wBTStart, hBTStart), "", "Play2BT" )) {
				
				stepDraw=1;
				selectActiveMenu("Select");
				audioClic.Play();
				
				if(!Config.StatOnce){
					SendStat();
				}
				
			}
			
			// bouton PART 2
			float wBT5 = 106.25f*Config.WidthRatio;
			float hBT5 = 50.625f*Config.HeightRealRatio;
			x = x + (160*Config.WidthRatio);
			y = y + (58*Config.HeightRealRatio);
			if (GUI.Button(new Rect(x, y, wBT5, hBT5), "", "PlayBT" )) {
				// State 8 only swaps the background. Menu1 stays active underneath.
				stepDraw=8;
				selectActiveBg(1);
				audioClic.Play();
				
			}
			
			// drawTexture idÃ©o Helidroid3
			float wPanc = 75*Config.WidthRatio;
			float hPanc = wPanc*1.1f;
			GUI.DrawTexture (new Rect(Screen.width-hPanc, 0.0f, hPanc, hPanc ), PancarteHeli);
			// bouton droite haut
			if (GUI.Button(new Rect( Screen.width-wPanc-3*Config.WidthRatio, 2*Config.HeightRealRatio, wPanc, wPanc), "", "helipubBT" )) {
				stepDraw = 10; // dialog PUB
				audioClic.Play();
			}
			return;
		}
		
		// Promo dialog. Its texts come from Config.pub_line1 to pub_line3 and both the icon and
		// Yes open Config.pub_url. LoadPubIcon may replace all of these values.
		if(stepDraw==10){ // PUB
			float simpleWidth = 380*Config.WidthRatio;
			float simpleHeight = 244*Config.HeightRealRatio; 
			float simpleLeft = Screen.width/2 - simpleWidth/2;
			float simpleTop = Screen.height/2 - simpleHeight/2;
			float wBT = 115*Config.WidthRatio;
			float hBT = 56.25f*Config.HeightRealRatio;
			
			GUI.Box(new Rect(simpleLeft, simpleTop, simpleWidth, simpleHeight ), "");
			
			int fontSize = Mathf.RoundToInt(24*Config.WidthRatio);
			GUI.skin.GetStyle("CreditTitre").fontSize = fontSize;
			GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(20*Config.WidthRatio);
			GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(4*Config.HeightRatio);
			
			GUI.Label(new Rect(0, simpleTop+20*Config.HeightRealRatio, Screen.width, fontSize), Config.pub_line1, "CreditTitre");

			float wBT2 = 90*Config.WidthRatio;
			float x = simpleLeft + 44*Config.WidthRatio;
			float y =  simpleTop + 64*Config.HeightRealRatio; 
			if (GUI.Button(new Rect(x, y, wBT2, wBT2), "", "helipubBT" )) {
				Application.OpenURL(Config.pub_url);
			}
			
			fontSize = Mathf.RoundToInt(12*Config.WidthRatio);
			GUI.skin.GetStyle("CreditTitre").fontSize = fontSize;
			// CreditTitre's text colour is saved and restored around the white labels because the
			// style is shared with the other dialogs.
			Color currTextColor = GUI.skin.GetStyle("CreditTitre").normal.textColor;
			GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
			
			GUI.Label(new Rect(x+wBT2+34*Config.WidthRatio, y+19*Config.HeightRealRatio, 160*Config.WidthRatio, fontSize), Config.pub_line1, "CreditTitre");
			GUI.Label(new Rect(x+wBT2+34*Config.WidthRatio, y+38*Config.HeightRealRatio, 160*Config.WidthRatio, fontSize), Config.pub_line2, "CreditTitre");
			GUI.Label(new Rect(x+wBT2+34*Config.WidthRatio, y+57*Config.HeightRealRatio, 160*Config.WidthRatio, fontSize), Config.pub_line3, "CreditTitre");
			
			GUI.skin.GetStyle("CreditTitre").normal.textColor = currTextColor;
			
			float x2 = Screen.width / 2 - wBT/2;
			if (GUI.Button(new Rect(x2, y+wBT2+14*Config.HeightRealRatio, wBT, hBT ), "Yes", "LongBT" )){
				Application.OpenURL(Config.pub_url);
			}
			
			float wRetour = 75*Config.WidthRatio;
			float hRetour = 56.25f*Config.HeightRealRatio;
			if (GUI.Button(new Rect( simpleLeft+simpleWidth - padX_10/2 - wRetour, simpleTop+simpleHeight - padY_14/2 - hRetour , wRetour, hRetour), "", "RetourBT" )) {
				stepDraw=0;
				audioClic.Play();
			}
			
			return;
		}

		// Purchase dialog. Pressing the price button hides it and starts the purchase on an Iap
		// object, which is found by name or instantiated. From then on the object's Msg, or a
		// default line, is shown in the button's place.
		if(stepDraw==7){ // BUY

			float simpleWidth = 380*Config.WidthRatio;
			float simpleHeight = 230*Config.HeightRealRatio; 
			float simpleLeft = Screen.width/2 - simpleWidth/2;
			float simpleTop = Screen.height/2 - simpleHeight/2;
			float wBT = 118.75f*Config.WidthRatio;
			float hBT = 56.25f*Config.HeightRealRatio;

			GUI.Box(new Rect(simpleLeft, simpleTop, simpleWidth, simpleHeight ), "");
			
			int fontSize = Mathf.RoundToInt(24*Config.WidthRatio);
			GUI.skin.GetStyle("CreditTitre").fontSize = fontSize;
			GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(20*Config.WidthRatio);
			GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(4*Config.HeightRatio);
			Color currTextColor = GUI.skin.GetStyle("CreditTitre").normal.textColor;
			
			GUI.Label(new Rect(0, simpleTop+30*Config.HeightRealRatio, Screen.width, fontSize), "Remove Ads", "CreditTitre");
			
			GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
			fontSize = Mathf.RoundToInt(16*Config.WidthRatio);
			GUI.skin.GetStyle("CreditTitre").fontSize = fontSize;
			GUI.Label(new Rect(0, simpleTop+80*Config.HeightRealRatio, Screen.width, fontSize), "and support the developer !", "CreditTitre");
			GUI.skin.GetStyle("CreditTitre").normal.textColor=currTextColor;
			
			if(showBuyBT){
				if (GUI.Button(new Rect(Screen.width / 2 - wBT/2, simpleTop+120*Config.HeightRealRatio, wBT, hBT ), "$0.99", "LongBT" )) {
				showBuyBT=false;
				// Achat IN_APP VIA OPENIAB
				if (GameObject.Find ("Iap")) {
					myIap = (Iap)GameObject.Find ("Iap").GetComponent(typeof(Iap));
				} else {
					GameObject objIap = Instantiate(Resources.Load("Iap")) as GameObject;
					objIap.name="Iap";
					myIap = (Iap)objIap.GetComponent(typeof(Iap));
				}
				myIap.Launch();
			}
			}else if(myIap!=null){
				String strA = "Try to restore purchase...";
				if(myIap.Msg!=String.Empty){
					strA = myIap.Msg;
				}
				GUI.Label(new Rect(0, simpleTop+140*Config.HeightRealRatio, Screen.width, fontSize), strA , "CreditTitre");
			}
			
			float wRetour = 75*Config.WidthRatio;
			float hRetour = 56.25f*Config.HeightRealRatio;
			// Returns to the main menu, and reloads the menu scene when the purchase asked for a
			// restart.
			if (GUI.Button(new Rect( simpleLeft+simpleWidth - padX_10/2 - wRetour, simpleTop+simpleHeight - padY_14/2 - hRetour , wRetour, hRetour), "", "RetourBT" )) {
				stepDraw=0;
				audioClic.Play();
				if(myIap!=null && myIap.haveToRestart){
					Application.LoadLevel("menu");
				}
			}
		}
		
		// Quit dialog, opened by the back key on the main menu.
		if(stepDraw==-1){ // quitter
			
			float simpleWidth = 380*Config.WidthRatio;
			float simpleHeight = 250*Config.HeightRealRatio; 
			float simpleLeft = Screen.width/2 - simpleWidth/2;
			float simpleTop = Screen.height/2 - simpleHeight/2;
			float wBT = 115*Config.WidthRatio;
			float hBT = 56.25f*Config.HeightRealRatio;
			
			float topLine2 = 70;
			
			GUI.Box(new Rect(simpleLeft, simpleTop, simpleWidth, simpleHeight ), "");
			
			int fontSize = Mathf.RoundToInt(24*Config.WidthRatio);
			GUI.skin.GetStyle("CreditTitre").fontSize = fontSize;
			GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(20*Config.WidthRatio);
			GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(4*Config.HeightRatio);
			GUI.Label(new Rect(0, simpleTop+20*Config.HeightRealRatio, Screen.width, fontSize), "Do you want to QUIT ?", "CreditTitre");
			
			// With RATE shown, YES and RATE sit 70 units left and right of the centre. Otherwise
			// YES is centred.
			float leftBT = Screen.width / 2 - 70*Config.WidthRatio - wBT/2;
			if(!showRate){
				leftBT = Screen.width / 2 - wBT/2;
			}
			// The LongBT background is saved so the red, pressed look given to YES can be undone
			// right after that button is drawn, which leaves RATE untouched.
			Texture2D currBackground = GUI.skin.GetStyle("LongBT").normal.background;
			
			if(showRedTxt){
				GUI.skin.GetStyle("LongBT").normal.textColor = new Color(0.93333334f, 0.18039216f, 0.18039216f);
				GUI.skin.GetStyle("LongBT").normal.background = GUI.skin.GetStyle("LongBT").active.background;
			}

			if (GUI.Button(new Rect(leftBT, simpleTop+topLine2*Config.HeightRealRatio, wBT, hBT ), "YES", "LongBT" )) {

				// On Android with ads, YES asks AppBrain to maybe show an interstitial and does
				// not call Application.Quit in this branch. Everywhere else the app quits.
				if(Application.platform == RuntimePlatform.Android && !Config.NOADS){
					showRedTxt=true;
					AppLift.AppBrain.GetAds().MaybeShowInterstitial(true);
				}else{
					showRedTxt=true;
					Application.Quit();
				}
			}
			if(showRedTxt){
				GUI.skin.GetStyle("LongBT").normal.textColor = Color.white;
				GUI.skin.GetStyle("LongBT").normal.background = currBackground;
			}
			
			
			if(showRate){
				if (GUI.Button(new Rect( Screen.width / 2 + 70*Config.WidthRatio - wBT/2, simpleTop+topLine2*Config.HeightRealRatio, wBT, hBT ), "RATE", "LongBT" )) {
					// Writing already_rate makes setRate stop offering RATE from now on.
					PlayerPrefs.SetInt("already_rate", 1);
					// The store link depends on the Amazon build flag.
					if(!Config.AMAZON){
						Application.OpenURL("market://details?id=com.example.helidroid3b"); // direct vers le market
					}else{
						Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.example.helidroid3b"); // direct vers l'appstore
					}
				}
			}
			
			float wRetour = 75*Config.WidthRatio;
			float hRetour = 56.25f*Config.HeightRealRatio;
			if (GUI.Button(new Rect( simpleLeft+simpleWidth - padX_10/2 - wRetour, simpleTop+simpleHeight - padY_14/2 - hRetour , wRetour, hRetour), "", "RetourBT" )) {
				stepDraw=0;
				audioClic.Play();
			}
			
			// bouton de pub a gauche
			
			if(!Config.AMAZON){
				
				float wPubHole = 90*Config.WidthRatio;
				float xPubHole = simpleLeft + 34*Config.WidthRatio;
				float yPubHole = simpleTop + simpleHeight - wPubHole-(10*Config.HeightRealRatio);
				if (GUI.Button(new Rect(xPubHole, yPubHole, wPubHole, wPubHole), "", "helipubBT" )) {
					Application.OpenURL(Config.pub_url);
				}
				
				fontSize = Mathf.RoundToInt(12*Config.WidthRatio);
				GUI.skin.GetStyle("CreditTitre").fontSize = fontSize;
				Color currTextColor = GUI.skin.GetStyle("CreditTitre").normal.textColor;
				GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
				
				
				GUI.Label(new Rect(xPubHole+wPubHole+5*Config.WidthRatio, yPubHole+31*Config.HeightRealRatio, 160*Config.WidthRatio, fontSize), Config.pub_line1, "CreditTitre");
				GUI.Label(new Rect(xPubHole+wPubHole+5*Config.WidthRatio, yPubHole+49*Config.HeightRealRatio, 160*Config.WidthRatio, fontSize), Config.pub_line3, "CreditTitre");
				
				GUI.skin.GetStyle("CreditTitre").normal.textColor = currTextColor;
			
			}

			return;
			
		}
		
		// Mission select. The back button shows only while no simple dialog is open.
		if(stepDraw==1){

			if(mySimpleDiag.getShowDialog()==0){
				myRetourBT.showButton = true;
			}else{
				myRetourBT.showButton = false;
			}
			
			// Selection Mission Liste
			int nbLine=3;
			int nbCol = 6;
			
			Rect missionsSize = new Rect(Screen.width /2 - (708.75f*Config.WidthRatio) /2 +4*Config.WidthRatio, 56.25f*Config.HeightRealRatio, 708.75f*Config.WidthRatio, 353.75f*Config.HeightRealRatio);
			float missWidth = 110*Config.WidthRatio;
			float missHeigth = 110*Config.HeightRealRatio;
			// The space left over after the cells is split evenly into nbCol+1 and nbLine+1 gaps.
			// Example at ratio 1: (708.75 − 6×110)/7 ≈ 6.96 across and (353.75 − 3×110)/4 ≈ 5.94
			// down.
			float espaceX = (missionsSize.width - (nbCol * missWidth)) / (nbCol + 1);
			float espaceY = (missionsSize.height - (nbLine * missHeigth)) / (nbLine + 1);
			
			int nbMission = 0;
			// Collects each mission's star count while the grid is drawn. Cells are visited in
			// index order, so the unlock check can read the four missions before the current one
			// from the same pass.
			int[] arrayDone = new int[Config.AllMissions.Count];
			
			for(int il=0;il<nbLine;il++){
				for(int ic=0;ic<nbCol;ic++){
					nbMission = ic + nbCol*il;
					
					if(nbMission>=Config.AllMissions.Count){ // fin atteinte
						// break only leaves the column loop. Later rows break at once too, because
						// their indices are even larger.
						break;
					}
					
					Rect box = new Rect(missionsSize.x + espaceX + ic*(espaceX+missWidth), missionsSize.y + espaceY + il*(espaceY+missHeigth), missWidth, missHeigth);
					Rect boxMiss = new Rect(box.x+3.125f*Config.WidthRatio, box.y+31.25f*Config.HeightRealRatio, 105*Config.WidthRatio, 74.375f*Config.HeightRealRatio);
					float wStar = 23.125f*Config.WidthRatio;
					float hStar = 23.125f*Config.HeightRealRatio;
					float diffh = 0;
					// Keeps the stars square. When the height ratio makes them taller than wide,
					// the height is cut to the width and the star moves down by half the
					// difference. Example: w=20, h=25 gives diffh=2 and h=20.
					if(wStar<hStar){
						diffh = Mathf.Floor((hStar-wStar)/2);
						hStar = wStar;
					}
					Rect boxStar1 = new Rect(box.x+33.125f*Config.WidthRatio, box.y+4.375f*Config.HeightRealRatio+diffh, wStar, hStar);
					Rect boxStar2 = new Rect(box.x+57.5f*Config.WidthRatio, box.y+4.375f*Config.HeightRealRatio+diffh, wStar, hStar);
					Rect boxStar3 = new Rect(box.x+81.875f*Config.WidthRatio, box.y+4.375f*Config.HeightRealRatio+diffh, wStar, hStar);
					
					int fontSize = Mathf.RoundToInt(15*Config.WidthRatio);
					GUI.skin.GetStyle("SelectLabel").fontSize = fontSize;
					Rect boxNumMiss = new Rect(box.x+2.5f*Config.WidthRatio, box.y+5*Config.HeightRealRatio, 27.5f*Config.WidthRatio, 25.625f*Config.HeightRealRatio);
					
					
					
					
					bool notLock = true;
					// From index 5 on, and outside debug, a mission opens only when at least one
					// of the four missions before it has a star. Example: index 7 opens when any
					// of indices 3 to 6 has one.
					if(nbMission>=5&& !Config.DEBUG){
						// mission v2 : les six dernieres missions s'affichent sans les voir au prealable
						// mais il faut au moins avoir gagné une de ces missions à chaque premiere mission de VOL
						// exemple pour un vol : 110 111 112 113(complete) 114 115 116 117 118 (118 se débloque)
						notLock = false;
						for(int il0=1;il0<=4;il0++){
							int done0 = arrayDone[nbMission-il0];
							if(done0>=1){
								notLock = true;
							}
						}
					}

					// Index 17 shows the bonus image and is forced locked until
					// Config.showSecretMission is set. Once it is set, the real image is drawn
					// while notLock still follows the star rule.
					if(nbMission==17){
						if(!Config.showSecretMission && !Config.DEBUG){
							GUI.DrawTexture (boxMiss, (Texture2D)Resources.Load("mission/bonus" ));
							notLock = false;
						}else{
							GUI.DrawTexture (boxMiss, (Texture2D)Resources.Load("mission/m"+Config.AllMissions[nbMission].Id) );
						}
					}else if(notLock){
						GUI.DrawTexture (boxMiss, (Texture2D)Resources.Load("mission/m"+Config.AllMissions[nbMission].Id) );
					}else{
						GUI.DrawTexture (boxMiss, (Texture2D)Resources.Load("mission/lock" ));
					}
					
					// Dialog codes sent to SimpleDiag: 2 for the chosen mission (currentMission
					// must be set first), 4 for the bonus that has to be bought, and 1 for a
					// locked mission.
					if (GUI.Button(box,"","SelectBox")) {
						audioClic.Play();
						if(notLock){
							mySimpleDiag.currentMission = nbMission;
							mySimpleDiag.showDialog(2); // intro-outro-start
						}else if(nbMission==17 && !Config.showSecretMission){
							mySimpleDiag.showDialog(4); // need to buy
							
						}else{
							mySimpleDiag.showDialog(1); // locked misssion
						}
					}
					
					// Stars are read from the PlayerPrefs key mission_<Id>. The thresholds >0, >1
					// and >2 light one, two or three stars. Example: a stored 2 lights the first
					// two and leaves the third off.
					int mydone = PlayerPrefs.GetInt("mission_"+Config.AllMissions[nbMission].Id, 0);	
					arrayDone[nbMission] = mydone;
					if(mydone>0){
						GUI.DrawTexture (boxStar1,starOn);
					}else{
						GUI.DrawTexture (boxStar1,starOff);
					}
					if(mydone>1){
						GUI.DrawTexture (boxStar2, starOn);
					}else{
						GUI.DrawTexture (boxStar2, starOff);
					}
					if(mydone>2){
						GUI.DrawTexture (boxStar3, starOn);
					}else{
						GUI.DrawTexture (boxStar3, starOff);
					}
					
					// The number shown is 1-based.
					GUI.Label (boxNumMiss, (nbMission+1).ToString(), "SelectLabel");	
					
				}
			}
			
			// sons et pads
			int fontSizeControl = Mathf.RoundToInt(19*Config.WidthRatio);
			GUI.skin.GetStyle("LoadingLB").fontSize = fontSizeControl;
			float wTog = 81.25f*Config.WidthRatio;
			float hTog = 56.25f*Config.HeightRealRatio;
			float interTog = 12.5f*Config.WidthRatio;
			Vector2 textSize = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent("Choose your Control : "));
			// Centres the label and the three toggles, with their gaps, inside 90% of the screen
			// width.
			float xstart = (Screen.width*0.9f - (textSize.x + interTog + wTog + interTog + interTog + wTog + interTog + interTog + wTog) )/2;
			Utils.drawOutline("LoadingLB","Choose your Control :",new Rect(xstart,Screen.height-(14*Config.HeightRealRatio)-textSize.y, textSize.x, textSize.y)
			                  , GUI.skin.GetStyle("LoadingLB").normal.textColor,new Color(1,1,1),2, false );	
			
			bool padtrue;
			
			// Only switching on a toggle that is not selected counts. Clicking the selected one
			// returns false and is ignored, so one mode always stays selected. Each change opens
			// dialog 3.
			padtrue = GUI.Toggle (new Rect (xstart+textSize.x + interTog, Screen.height-(3*Config.HeightRealRatio)-hTog,  wTog, hTog), Config.Pad==1?true:false , string.Empty, "TogglePad");	
			if(padtrue && Config.Pad!=1){
				audioClic.Play();
				Config.Pad=1;
				PlayerPrefs.SetInt("pad",1);
				if(Config.DEBUG){
					Debug.Log ("Config.Pad=1");
				}
				mySimpleDiag.showDialog(3);
			}
			padtrue = GUI.Toggle (new Rect (xstart+textSize.x + interTog + wTog + interTog + interTog, Screen.height-(3*Config.HeightRealRatio)-hTog,  wTog, hTog), Config.Pad==0?true:false , string.Empty, "ToggleGyro");	
			if(padtrue && Config.Pad!=0){
				audioClic.Play();
				Config.Pad=0;
				PlayerPrefs.SetInt("pad",0);
				if(Config.DEBUG){
					Debug.Log ("Config.Pad=0");
				}
				mySimpleDiag.showDialog(3);
			}
			padtrue = GUI.Toggle (new Rect (xstart+textSize.x + interTog + wTog + interTog + interTog + interTog + interTog + wTog, Screen.height-(3*Config.HeightRealRatio)-hTog,  wTog, hTog), Config.Pad==2?true:false , string.Empty, "TogglePad2");	
			if(padtrue && Config.Pad!=2){
				audioClic.Play();
				Config.Pad=2;
				PlayerPrefs.SetInt("pad",2);
				if(Config.DEBUG){
					Debug.Log ("Config.Pad=2");
				}
				mySimpleDiag.showDialog(3);				
			}	
			return;
		}

		// Only a waiting message is drawn here. Update's timer or a focus change moves on to
		// select.
		if(stepDraw==6){ // chart en cours (interstitielle chartboost)
			
			GUI.skin.GetStyle("LoadingLB").fontSize =  Mathf.RoundToInt(18*Config.WidthRatio);
			String strLoad = "LOADING interstitiel, PLEASE WAIT...";
			Vector2 textSizeLoad2 = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent(strLoad));
			Utils.drawOutline("LoadingLB",strLoad,new Rect(Screen.width/2-textSizeLoad2.x/2,Screen.height/2-textSizeLoad2.y/2,textSizeLoad2.x , textSizeLoad2.y), GUI.skin.GetStyle("LoadingLB").normal.textColor,new Color(1,1,1),2, false );
			
		}

		// Part-2 screen. The banner and the icon both open the store page chosen by the Amazon
		// flag, and back restores the menu root and background.
		if(stepDraw==8){ // Part 2
			GUI.skin.GetStyle("LoadingLB").fontSize =  Mathf.RoundToInt(18*Config.WidthRatio);
			String strLoad = "helidroid 3  -  PART 1  :  GET 18 free Levels";
			Vector2 textSizeLoad2 = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent(strLoad));
			Utils.drawOutline("LoadingLB",strLoad,new Rect(Screen.width/2-textSizeLoad2.x/2, 70*Config.HeightRealRatio,textSizeLoad2.x , textSizeLoad2.y), GUI.skin.GetStyle("LoadingLB").normal.textColor,new Color(0,0,0),2, false );
		
			// The block is 660 units wide and centred. The banner starts 181.25 units from its
			// left edge, which leaves 21.25 after the 160-wide icon.
			float total = 500*Config.WidthRatio + 160*Config.WidthRatio;
			float startleft = (Screen.width-total)/2;
			if (GUI.Button(new Rect(startleft+(181.25f*Config.WidthRatio), 125*Config.HeightRealRatio, 500*Config.WidthRatio, 250*Config.HeightRealRatio), "", "Helipart11" ) || 
			    GUI.Button(new Rect(startleft, 162.5f*Config.HeightRealRatio, 160*Config.WidthRatio, 160*Config.WidthRatio), "", "Helipart12" )) {
				if(!Config.AMAZON){
					Application.OpenURL("market://details?id=com.example.helidroid3"); // direct vers le market
				}else{
					Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.example.helidroid3_pro"); // direct vers le market
				}
			}
			
			float wRetour = 90.625f*Config.WidthRatio;
			float hRetour = 81.25f*Config.HeightRealRatio;
			if (GUI.Button(new Rect(Screen.width - padX_10 - wRetour, Screen.height - padY_14 - hRetour, wRetour, hRetour), "", "RetourBT" )) {
				stepDraw=0;
				selectActiveMenu("Menu");
				audioClic.Play();
			}
			return;
		}
		
		// Options. Each toggle's result is compared with the Config flag to detect a change, and
		// on a change both Config and the matching PlayerPrefs key are written, so they stay
		// equal.
		if(stepDraw==4){ // option		
			
			int fontSize = Mathf.RoundToInt(19*Config.WidthRatio);
			GUI.skin.GetStyle("OptionToggle").fontSize = fontSize;
			GUI.skin.GetStyle("OptionToggle").overflow.right = Mathf.RoundToInt(-333.125f*Config.WidthRatio);

			float wCheckBox = 375*Config.WidthRatio;
			float hCheckBox = 31.25f*Config.HeightRealRatio;

			float topCheckBox = 93.75f*Config.HeightRealRatio;
			float leftCheckBox = (Screen.width-wCheckBox)/2;
			leftCheckBox = leftCheckBox + (50*Config.WidthRatio);

			bool boolCheck;
			
			// Rows are 2×hCheckBox apart, so row n sits at topCheckBox + 2n×hCheckBox.
			boolCheck = GUI.Toggle (new Rect (leftCheckBox, topCheckBox+(hCheckBox+hCheckBox)*(0), wCheckBox,  hCheckBox), Config.forceLOWFPS , "Increase FPS", "OptionToggle");	
			if(boolCheck!=Config.forceLOWFPS){
				Config.forceLOWFPS=boolCheck;
				audioClic.Play();
				// Increase FPS also sets Config.LOW_FPS to the same value.
				if(boolCheck){
					PlayerPrefs.SetInt("forcelowfps",1);
					Config.LOW_FPS = true;
				}else{
					PlayerPrefs.SetInt("forcelowfps",0);
					Config.LOW_FPS = false;
				}
				if(Config.DEBUG){
					Debug.Log ("Config.forceLOWFPS = "+boolCheck);
				}
			}
			boolCheck = GUI.Toggle (new Rect (leftCheckBox, topCheckBox+(hCheckBox+hCheckBox)*(1), wCheckBox,  hCheckBox), Config.leftHand , "Left-Handed Mode", "OptionToggle");	
			if(boolCheck!=Config.leftHand){
				Config.leftHand=boolCheck;
				audioClic.Play();
				if(boolCheck){
					PlayerPrefs.SetInt("lefthand",1);
				}else{
					PlayerPrefs.SetInt("lefthand",0);
				}
				if(Config.DEBUG){
					Debug.Log ("Config.leftHand = "+boolCheck);
				}
			}			
			boolCheck = GUI.Toggle (new Rect (leftCheckBox, topCheckBox+(hCheckBox+hCheckBox)*(2), wCheckBox,  hCheckBox), Config.muteAll , "Mute All Sounds", "OptionToggle");	
			if(boolCheck!=Config.muteAll){
				Config.muteAll=boolCheck;
				audioClic.Play();
				// Mute All pauses the global AudioListener. OnApplicationPause sets it again when
				// the app resumes.
				if(boolCheck){
					PlayerPrefs.SetInt("muteall",1);	
					AudioListener.pause = true;
				}else{
					PlayerPrefs.SetInt("muteall",0);
					AudioListener.pause = false;
				}
				if(Config.DEBUG){
					Debug.Log ("Config.muteAll = "+boolCheck);
				}
			}
			
			boolCheck = GUI.Toggle (new Rect (leftCheckBox, topCheckBox+(hCheckBox+hCheckBox)*(3), wCheckBox,  hCheckBox), Config.muteMusic , "Mute Music", "OptionToggle");	
			if(boolCheck!=Config.muteMusic){
				Config.muteMusic=boolCheck;
				audioClic.Play();
				// Mute Music only stops this menu's AudioSource. OnEnable checks muteMusic before
				// it plays.
				if(boolCheck){
					PlayerPrefs.SetInt("mutemusic",1);	
					audio.Stop();
				}else{
					PlayerPrefs.SetInt("mutemusic",0);
					audio.Play();
				}
				if(Config.DEBUG){
					Debug.Log ("Config.muteMusic = "+boolCheck);
				}
			}
			
			boolCheck = GUI.Toggle (new Rect (leftCheckBox, topCheckBox+(hCheckBox+hCheckBox)*(4), wCheckBox,  hCheckBox), Config.skipIntro , "Skip Instructions", "OptionToggle");	
			if(boolCheck!=Config.skipIntro){
				Config.skipIntro=boolCheck;
				audioClic.Play();
				if(boolCheck){
					PlayerPrefs.SetInt("skipintro",1);
				}else{
					PlayerPrefs.SetInt("skipintro",0);
				}
				if(Config.DEBUG){
					Debug.Log ("Config.skipIntro = "+boolCheck);
				}
			}
			
			
			// retour
			float wRetour = 90.625f*Config.WidthRatio;
			float hRetour = 81.25f*Config.HeightRealRatio;
			if (GUI.Button(new Rect(Screen.width - padX_10 - wRetour, Screen.height - padY_14 - hRetour, wRetour, hRetour), "", "RetourBT" )) {
				stepDraw=0;
				selectActiveMenu("Menu");
				audioClic.Play();
			}
			return;
		}
		
		// The credits screen only draws its back button. The credit content comes from the Credit
		// root object.
		if(stepDraw==5){ // credit	
		
			// retour
			float wRetour = 90.625f*Config.WidthRatio;
			float hRetour = 81.25f*Config.HeightRealRatio;
			if (GUI.Button(new Rect(Screen.width - padX_10 - wRetour, Screen.height - padY_14 - hRetour, wRetour, hRetour), "", "RetourBT" )) {
				stepDraw=0;
				selectActiveMenu("Menu");
				audioClic.Play();
			}
			return;
		}
		
		// Loading (2) and ready (3) share this drawing. The music position is saved so OnEnable
		// can resume from it, and the ad is shown on the one frame its flag is set.
		if(stepDraw==2 || stepDraw==3){ // loading et buffer en cours
			
			// on arrete la musique pour lerp la volume si on y revient
			if (audio.isPlaying) {
				Config.AudioTime = audio.time;
			}
			audio.Stop();
						
			// on doit montrer admob
			if(showAdmobNow){
				if(admobController!=null){
					admobController.showAd();
				}
				showAdmobNow = false;
			}
			
			float wBT = 93.75f*Config.WidthRatio;
			float hBT = 93.75f*Config.WidthRatio;
			float xPadBT = 37.5f*Config.WidthRatio;
			float yPadBT = 65.625f*Config.HeightRealRatio;
			float xPadBT2 = 37.5f*Config.WidthRatio;
			float yPadBT2 = 37.5f*Config.HeightRealRatio;
			
			// Mission details are drawn only with ads on. With no ads, LOADING is centred and
			// state 3 launches at once.
			if(!Config.NOADS){
				// texte details mission
				String strM = "Mission "+Config.nbMISSION+"  : "+Config.currentMISSION.line1;
				String strO = "Objective : "+Config.currentMISSION.line2;
				int fontSize = Mathf.RoundToInt(18*Config.WidthRatio);
				GUI.skin.GetStyle("LoadingLB").fontSize = fontSize;
				Vector2 textSize = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent(strO));
				float startX = (Screen.width - textSize.x - 93.75f*Config.WidthRatio)/2; // on compense le bouton launch a gauche de 93), on centre sur l'admob
				Utils.drawOutline("LoadingLB",strO,new Rect(startX,Screen.height-(8*Config.HeightRealRatio)-textSize.y, textSize.x, textSize.y), Color.white,Color.black,1, false );

				// Small ad layouts get a red title line at the top of the screen. Larger ones get
				// the full mission card placed above the Go button.
				if(isAdMini){ // small screen
					fontSize = Mathf.RoundToInt(28*Config.WidthRatio);
					GUI.skin.GetStyle("GameLabel").fontSize = fontSize;
					GUI.skin.GetStyle("GameLabel").normal.textColor = new Color(0.9019608f, 0.18039216f, 0.18039216f);
					GUI.Label (new Rect(0, 10*Config.HeightRealRatio, Screen.width, fontSize), strM, "GameLabel");
				}else{ // high screen
					drawLoadingBox(Screen.height - hBT - yPadBT2);
				}
			}
			
			GUI.skin.GetStyle("GoBT").fontSize = Mathf.RoundToInt(25*Config.WidthRatio);
			if(stepDraw==2){
				
				// texte Loading
				GUI.skin.GetStyle("LoadingLB").fontSize = Mathf.RoundToInt(19*Config.WidthRatio);
				Vector2 textSizeLoad = GUI.skin.GetStyle("LoadingLB").CalcSize(new GUIContent("LOADING..."));
				if(!Config.NOADS){
					Utils.drawOutline("LoadingLB","LOADING...",new Rect(Screen.width-textSizeLoad.x-xPadBT,Screen.height-textSizeLoad.y-yPadBT, textSizeLoad.x, textSizeLoad.y)
					                  , Color.red,new Color(1,1,1),2, false );
				}else{
					Utils.drawOutline("LoadingLB","LOADING...",new Rect( Screen.width/2-textSizeLoad.x/2, Screen.height/2-textSizeLoad.y/2 , textSizeLoad.x, textSizeLoad.y)
					                  , Color.red,new Color(1,1,1),2, false );
				}
				
				
				float wRetour = 81.25f*Config.WidthRatio;
				float hRetour = 58.75f*Config.HeightRealRatio;
				// Back while loading does the same as the back key: it releases the held load,
				// hides the ad and reloads the menu scene.
				Rect boxRetour = new Rect(Screen.width - padX_10*3 - wRetour, Screen.height - 0*Config.HeightRealRatio - hRetour , wRetour, hRetour);
				if (GUI.Button(boxRetour, "", "RetourBT" )) {
					loadingLevel.allowSceneActivation = true;
					loadingLevel = null;
					hideAdmob();

					Application.LoadLevel("Menu");
				}
				
			}else if(stepDraw==3){ // affichage Lancement Mission
				
				// With NOADS the condition is true without drawing Go, so the mission activates on
				// the first frame of state 3. State 999 then matches no branch, which leaves the
				// screen empty until the scene switches.
				if(Config.NOADS || // on bypass si ADmob est Supprim4
				   GUI.Button(new Rect(Screen.width - wBT - xPadBT2, Screen.height - hBT - yPadBT2, wBT, hBT ), "", "GoBT" )) {
					stepDraw=999;
					hideAdmob();
					loadingLevel.allowSceneActivation = true;
					loadingLevel = null;
				}
			}
			return;
		}
		
	}
	
	/// <summary>
	/// Goes back to mission select when Config.comeFromOpengl is set and to the main menu
	/// otherwise. The flag is then cleared, so the next Reset always lands on the main menu. It
	/// also clears the ad flag and the timer and closes any dialog.
	/// </summary>
	void Reset(){
		if(Config.comeFromOpengl){
			stepDraw = 1; // bypass menu car vient du l'ecran de jeu suite Pause
			myRetourBT.showButton = true;
			selectActiveMenu("Select");
		}else{
			stepDraw = 0;
			myRetourBT.showButton = false;
			selectActiveMenu("Menu");
		}
		
		Config.comeFromOpengl = false;
		showAdmobNow=false;
		wait2Sec=0;
		mySimpleDiag.showDialog(0);	
	}
	
	/// <summary>
	/// Activates the root named by strMenu, with Menu mapping to Menu1, and deactivates the other
	/// four. A match also picks the background, 0 for Menu and 1 for the rest. An unknown name
	/// leaves all five inactive and the background unchanged.
	/// </summary>
	void selectActiveMenu(String strMenu){
		if(strMenu.Equals("Menu")){ 
			Menu1.SetActive(true);
			selectActiveBg(0);
		}else{
			Menu1.SetActive(false);
		}
		if(strMenu.Equals("Select")){ 
			Select.SetActive(true);
			selectActiveBg(1);
		}else{
			Select.SetActive(false);
		}
		if(strMenu.Equals("Option")){ 
			Option.SetActive(true);
			selectActiveBg(1);
		}else{
			Option.SetActive(false);
		}
		if(strMenu.Equals("Credit")){ 
			Credit.SetActive(true);
			selectActiveBg(1);
		}else{
			Credit.SetActive(false);
		}
		if(strMenu.Equals("Loading")){ 
			Loading.SetActive(true);
			selectActiveBg(1);
		}else{
			Loading.SetActive(false);
		}
	}
	void selectActiveBg(int numBg){
		if(numBg == 0){ 
			guiBackgroundMenu.enabled=true;
			guiBackgroundSelect.enabled=false;
		}else{
			guiBackgroundMenu.enabled=false;
			guiBackgroundSelect.enabled=true;
		}
	}
	
	
	/// <summary>
	/// Public way back to the main menu. Unlike Reset, it leaves the dialog and the back button's
	/// visibility unchanged.
	/// </summary>
	public void retourBT () {
		stepDraw = 0;
		selectActiveMenu("Menu");
		audioClic.Play();
	}
	/// <summary>
	/// Closes the simple dialog without changing the screen.
	/// </summary>
	public void retourSimpleDiag () {
		mySimpleDiag.showDialog(0);
		audioClic.Play();
	}
	
	/// <summary>
	/// Null-safe wrappers, since the controller is null in no-ads runs.
	/// </summary>
	private void hideAdmob () {
		if(admobController!=null){
			admobController.hideAd();
		}
	}
	private void showAdmob () {
		if(admobController!=null){
			admobController.showAd();
		}
	}
		
	/// <summary>
	/// An existing Admob object means the interstitial rotation runs now. A new object is
	/// initialised and starts loading an interstitial, and nothing is shown on this first visit.
	/// isAdMini is read in both cases.
	/// </summary>
	private void DrawAdmob() {
		// le prefab doit Ãªtre chargÃ©
		if(GameObject.Find("Admob") ){ // on vient de reset le jeu via menu et pause
			admobController = (AdmobController)GameObject.Find("Admob").GetComponent(typeof(AdmobController));	
			LoadAndDisplayInt( );
			
		}else{
			// On clone le prefab, c'est cool on ecrase les variables
			GameObject objAdmob = Instantiate(Resources.Load("Admob")) as GameObject;
			
			objAdmob.name="Admob";
			admobController = (AdmobController)objAdmob.GetComponent(typeof(AdmobController));			
			admobController.initInterstitial();
			admobController.loadInterstitial();
		}
		
		isAdMini = admobController.isAdMini();
	}
	
	/// <summary>
	/// Chartboost is used when PubProvider is 1 and its object exists, and AdMob otherwise. Both
	/// show an interstitial when nbMissionJouer % 3 == 1 and one is ready, and cache one otherwise.
	/// The counter goes up on every visit except a due visit with no ad ready, so the show is
	/// retried next time. Example: 0→1 (cache), 1→2 (shown), 2→3, 3→4, 4→5 (shown).
	/// </summary>
	private void LoadAndDisplayInt () {
		// 3 missions sur deux affiche l'interstitielle
		// il faut toujours que Ã§a charge pour Ã©viter d'avoir un blanc à la premiere mission du save du savefile !

		if(Config.PubProvider==1 && GameObject.Find("Chartboost")){
			if(Config.DEBUG){
				Debug.Log ("Chartboos Provider");
			}
			if(Config.nbMissionJouer%3==1){
				if(Config.DEBUG){
					Debug.Log ("want show");
				}
				if(Chartboost.hasInterstitial( CBLocation.Default )){
					Chartboost.showInterstitial( CBLocation.Default );
					Config.nbMissionJouer++;
					// State 6 shows the waiting notice, and Update returns to select after 1 s.
					stepDraw = 6;	
					wait2Sec = 0;			
				}else{
					Chartboost.cacheInterstitial( CBLocation.Default );
				}				
			}else{
				if( !Chartboost.hasInterstitial( CBLocation.Default ) ){
					Chartboost.cacheInterstitial( CBLocation.Default );
				}
				Config.nbMissionJouer++;
			}
			
		}else if(admobController!=null){
			if(Config.DEBUG){
				Debug.Log ("Admob Provider");
			}
			if(Config.nbMissionJouer%3==1){
				if(admobController.isInterstitielLoaded()){
					Config.nbMissionJouer++;
					stepDraw = 6;	
					wait2Sec = 0;
					// After the interstitial is shown, ReloadIntAdmob requests a new one 1 s
					// later.
					admobController.showInterstitial();
					// on reload un nouveau
					Invoke("ReloadIntAdmob",1f);
				}else{
					admobController.loadInterstitial();
				}				
			}else{
				if(!admobController.isInterstitielLoaded()){
					admobController.loadInterstitial();
				}
				Config.nbMissionJouer++;
			}	
		}
	}	
	
	private void ReloadIntAdmob () {
		if(admobController!=null){
			admobController.loadInterstitial();
		}
	}
	/// <summary>
	/// StatOnce lives in static Config, so this runs once per app run. On the very first launch,
	/// tracked by the firstlaunch pref, it sends a new-install request and afterwards a visit
	/// request. Both replies feed LoadPubIcon.
	/// </summary>
	private void SendStat () {
		
		Config.StatOnce = true;
		int launch = PlayerPrefs.GetInt("firstlaunch",0);
		if(launch==0){
			PlayerPrefs.SetInt("firstlaunch",1);
			String strLink = "http://www.studio.example/heli/version.php?do=new&type=heli3b";
			WWW www = new WWW(strLink);
			StartCoroutine(WaitForGetRequest(www,0));
		}else{
			String strLink = "http://www.studio.example/heli/version.php?do=visit&type=heli3b";
			WWW www = new WWW(strLink);
			StartCoroutine(WaitForGetRequest(www,1));
		}
	}
	/// <summary>
	/// Waits for the request to finish; type only chooses the debug message. On success the body
	/// goes to LoadPubIcon, and errors are only logged.
	/// </summary>
	private IEnumerator WaitForGetRequest(WWW www,int type)
	{
		yield return www; 
		
		// check for errors
		if (www.error == null)
		{
			if(Config.DEBUG){
				if(type==0){
					Debug.Log("Stat Ok : FirstLaunch");
				}
				if(type==1){
					Debug.Log("Stat Ok : ReLaunch");
				}
			}
			LoadPubIcon(www.text);
		}
		else {
			if(Config.DEBUG){
				Debug.Log("Stat Error : "+www.error);
			}
		}    
	}
	
	/// <summary>
	/// Expects exactly seven newline-separated lines: provider, promo version, three text lines,
	/// link URL and icon URL. Any other count is ignored. The first two lines must parse as
	/// integers, because Int32.Parse throws otherwise.
	/// </summary>
	private void LoadPubIcon (string response) {

		if(response.Length>0){
			string[] lines = response.Split('\n');
			if(lines.Length==7){
				
				int newPubVer = Int32.Parse(lines[1]);
				int newPubProvider = Int32.Parse(lines[0]);
				
				// A provider change is saved at once, and LoadAndDisplayInt reads it on the next
				// menu visit.
				if(newPubProvider!=Config.PubProvider){
					Config.PubProvider = newPubProvider;
					PlayerPrefs.SetInt("pubprovider",newPubProvider);
					PlayerPrefs.Save();
				}
				
				// A new promo version stores the texts and link in both PlayerPrefs and Config and
				// downloads the icon. An unchanged non-zero version only downloads again when
				// CheckFileOnDisk returns false. A version of 0 that was already stored as 0 does
				// nothing.
				if(PlayerPrefs.GetInt("pub_version",0)!=newPubVer){
					if(Config.DEBUG){
						Debug.Log("Pub New Version");
					}
					//verrifier si version different, si non on recupere celle en local
					PlayerPrefs.SetInt("pub_version",newPubVer);

					//sauvegarder les variables en local ainsi que la derniere version d'image icon
					PlayerPrefs.SetString("pub_line1",lines[2]);
					Config.pub_line1 = lines[2];
					PlayerPrefs.SetString("pub_line2",lines[3]);
					Config.pub_line2 = lines[3];
					PlayerPrefs.SetString("pub_line3",lines[4]);
					Config.pub_line3 = lines[4];
					PlayerPrefs.SetString("pub_url",lines[5]);
					Config.pub_url = lines[5];
					DownloadImage(lines[6],newPubVer);
					PlayerPrefs.Save();
				}else if(newPubVer!=0){
					// récuperer l'image dans la mémoire devrait etre deja fait dans le config.cs
					// mais on teste quand meme parce fois ca deconne
					bool fileExists = Utils.CheckFileOnDisk(newPubVer);
					if(!fileExists){
						DownloadImage(lines[6],newPubVer);	
					}
				}
				
				
			}
		}
		
	}
	
	/// <summary>
	/// Starts the icon download. The version number goes into the saved file's name.
	/// </summary>
	private void DownloadImage (string url, int versionname) {
		String strLink = url;
		WWW www = new WWW(strLink);
		StartCoroutine(WaitForGetRequestImage(www,versionname));
	}
	/// <summary>
	/// On success, saves the icon as a PNG under persistentDataPath with the version in its name
	/// and uses it from the next frame. On error, falls back to the bundled img/pubicon texture.
	/// </summary>
	private IEnumerator WaitForGetRequestImage(WWW www,int versionname)
	{
		yield return www; 
		
		// check for errors
		if (www.error == null)
		{			
			File.WriteAllBytes(Application.persistentDataPath+"/hoverdroid_"+versionname+".png", www.texture.EncodeToPNG() );
			Config.pub_image = www.texture;
		}
		else {
			Config.pub_image = (Texture2D)Resources.Load("img/pubicon");
		}    
	}
	
	/// <summary>
	/// On resume, AudioListener.pause is set again when everything is muted. Pause and resume are
	/// also passed on to the ad controller when one exists.
	/// </summary>
	void OnApplicationPause(bool isPause) {	
		if(!isPause){
			if(Config.muteAll){
				AudioListener.pause = true;
			}
		}
		
		if( isPause && admobController!=null ){
			admobController.pauseAd();
		}
		if( !isPause && admobController!=null ){
			admobController.resumeAd();	
		}
	}
	
	// fonction de Partage
	void launchFacebook(){
		Application.OpenURL("https://www.facebook.com/ExampleStudio");
	}	
	/// <summary>
	/// Reuses the Twitter object if it exists. Otherwise it is instantiated from Resources under
	/// that name so later calls find it, and both paths post the same text.
	/// </summary>
	void launchTwitter() {
		String strText = "New Free Android Game : #Helidroid 3b : 3D RC Helicopter - http://bit.ly/helidroid3b";
		if( GameObject.Find("Twitter") ){
			TwitterController twitterController = (TwitterController)GameObject.Find("Twitter").GetComponent(typeof(TwitterController));
			twitterController.postFeed(strText);
			
		}else{
			GameObject objTwitter = Instantiate(Resources.Load("Twitter")) as GameObject;
			objTwitter.name="Twitter";
			TwitterController twitterController = (TwitterController)objTwitter.GetComponent(typeof(TwitterController));
			twitterController.postFeed(strText);
		}
	}
	
	// Box Loading
	private void drawLoadingBox (float topButtonGo) {
		
		float boxWidthMission = 300*Config.WidthRatio;
		float boxHeightMission = 260*Config.HeightRealRatio;
		float boxLeftMission = Screen.width-boxWidthMission;
		// Example at ratio 1: the caller passes H − 93.75 − 37.5 = H − 131.25, so the card's top
		// is H − 131.25 − 260 − 30 = H − 421.25.
		float boxTopMission = topButtonGo - boxHeightMission - 30*Config.HeightRealRatio;
		
		

		float wBarre = 5*Config.WidthRatio;
		float hBarre = Screen.height*0.7f;
		Rect barreRect = new Rect(boxLeftMission, Screen.height/2-hBarre/2, wBarre, hBarre);
		GUI.DrawTexture (barreRect ,barreTxt);

		// texte nom mission
		int fontSize = Mathf.RoundToInt(18*Config.WidthRatio);
		GUI.skin.GetStyle("MissionLabel2").fontSize = fontSize;
		Vector2 textSizeMission = GUI.skin.GetStyle("MissionLabel2").CalcSize(new GUIContent(Config.currentMISSION.line1));
		GUI.Label (new Rect(boxLeftMission+boxWidthMission/2-textSizeMission.x/2, boxTopMission+ (0*Config.HeightRealRatio), textSizeMission.x, textSizeMission.y), Config.currentMISSION.line1, "MissionLabel2");

		float wVol = 102.5f*Config.WidthRatio;
		float hVol = 93.75f*Config.HeightRealRatio;
		Rect boxTestLoad = new Rect(boxLeftMission+boxWidthMission/2-wVol/2, boxTopMission + textSizeMission.y + (10*Config.HeightRealRatio), wVol, hVol);
		Rect boxMissionNow = new Rect(boxTestLoad.x+(2.5f*Config.WidthRatio), boxTestLoad.y+ (26.25f*Config.HeightRealRatio), 97.5f*Config.WidthRatio, 63.75f*Config.HeightRealRatio);
		float wStar = 18.75f*Config.WidthRatio;
		float hStar = 17.5f*Config.HeightRealRatio;
		float diffh = 0;
		if(wStar<hStar){
			diffh = Mathf.Floor((hStar-wStar)/2);
			hStar = wStar;
		}
		Rect boxStar1 = new Rect(boxTestLoad.x+33.125f*Config.WidthRatio, boxTestLoad.y+4.375f*Config.HeightRealRatio+diffh, wStar, hStar);
		Rect boxStar2 = new Rect(boxTestLoad.x+53.75f*Config.WidthRatio, boxTestLoad.y+4.375f*Config.HeightRealRatio+diffh, wStar, hStar);
		Rect boxStar3 = new Rect(boxTestLoad.x+74.375f*Config.WidthRatio, boxTestLoad.y+4.375f*Config.HeightRealRatio+diffh, wStar, hStar);
		
		fontSize = Mathf.RoundToInt(13*Config.WidthRatio);
		GUI.skin.GetStyle("SelectLabel").fontSize = fontSize;
		Rect boxNumMiss = new Rect(boxTestLoad.x+1.25f*Config.WidthRatio, boxTestLoad.y+1.25f*Config.HeightRealRatio, 25*Config.WidthRatio, 25*Config.HeightRealRatio);
		
		// The thumbnail is drawn first and the frame texture over it, with the stars and number on
		// top.
		GUI.DrawTexture (boxMissionNow, (Texture2D)Resources.Load("mission/m"+Config.currentMISSION.Id) );
		GUI.DrawTexture (boxTestLoad,selectTxt);
		
		// Uses the same thresholds as the select grid: >0, >1 and >2 light one, two or three
		// stars.
		int mydone = PlayerPrefs.GetInt("mission_"+Config.currentMISSION.Id, 0);
		if(mydone>0){
			GUI.DrawTexture (boxStar1,starOn);
		}else{
			GUI.DrawTexture (boxStar1,starOff);
		}
		if(mydone>1){
			GUI.DrawTexture (boxStar2, starOn);
		}else{
			GUI.DrawTexture (boxStar2, starOff);
		}
		if(mydone>2){
			GUI.DrawTexture (boxStar3, starOn);
		}else{
			GUI.DrawTexture (boxStar3, starOff);
		}
		
		GUI.Label (boxNumMiss, Config.nbMISSION.ToString(), "SelectLabel");	

		GUI.skin.GetStyle("GameLabelWin").fontSize = fontSize;
		GUI.skin.GetStyle("GameLabelWin").alignment = TextAnchor.LowerLeft;
		
		// The rows are centred on a width measured from a sample label: findLigne = text width +
		// 2×3 + 60 units.
		Vector2 textSetTopStar = GUI.skin.GetStyle("GameLabelWin").CalcSize(new GUIContent(": Achieve the Mission       ... "));
		float widthstar = 3*Config.WidthRatio;
		float findLigne = textSetTopStar.x + widthstar*2+ 60*Config.WidthRatio;
		Rect boxLigne1 = new Rect(boxLeftMission+boxWidthMission/2-findLigne/2, boxTestLoad.y+boxTestLoad.height + 10*Config.HeightRealRatio, 20*Config.WidthRatio,20*Config.HeightRatio);
		GUI.DrawTexture (boxLigne1, starOn);
		boxLigne1.x+= boxLigne1.width+3;
		GUI.DrawTexture (boxLigne1, starOn);
		boxLigne1.x+= boxLigne1.width+3;
		GUI.DrawTexture (boxLigne1, starOn);
		boxLigne1.x+= boxLigne1.width+5*Config.WidthRatio;
		// Type checks run in order and the first match wins, so a checkpoint mission with both
		// opt1 and opt2 set shows the opt1 text. The default line joins starmsg, starsigne, star3
		// and starunite.
		if(Config.currentMISSION.Type==Config.typeTruck || Config.currentMISSION.Type==Config.typeLandBoat){
			GUI.Label (boxLigne1, ": Landing Backwards", "GameLabelWin");		
		}else if( Config.currentMISSION.Type==Config.typeTrainSave  && Config.currentMISSION.opt3==1 ){ // machinegun
			GUI.Label (boxLigne1, ": Don't use MachineGun", "GameLabelWin");	
		}else if( Config.currentMISSION.Type==Config.typeCheckPoint  && Config.currentMISSION.opt1!=0 ){ // ring mixte
			GUI.Label (boxLigne1, ": Use all 3Stars Rings", "GameLabelWin");	
		}else if( Config.currentMISSION.Type==Config.typeCarSave ){ // fast And Furious
			GUI.Label (boxLigne1, ": Grab the car in the Air", "GameLabelWin");	
		}else if( Config.currentMISSION.Type==Config.typeCheckPoint  && Config.currentMISSION.opt2!=0 ){ // ring sniper
			GUI.Label (boxLigne1, ": Don't touch Rings", "GameLabelWin");	
		}else if(Config.currentMISSION.Type==Config.typeBirdExt){ // ROCKET
			GUI.Label (boxLigne1, ": Use Rocket to frighten", "GameLabelWin");		
		}else if(Config.currentMISSION.Type==Config.typeFollowShoot){ // ROCKET + STORM MISSION 5
			if(Config.currentMISSION.opt3==0){
				GUI.Label (boxLigne1, ": Don't use Rockets", "GameLabelWin");		
			}else{
				GUI.Label (boxLigne1, ": Killed in swimming pool", "GameLabelWin");		
			}
		}else if(Config.currentMISSION.Type==Config.typeBattle && Config.currentMISSION.opt3==0){ // OVER DRIVING : ROCKETLESS
			GUI.Label (boxLigne1, ": Don't use Rockets", "GameLabelWin");		
		}else if(Config.currentMISSION.Type==Config.typeDockerBoat){ // TUTO ROCKET
			GUI.Label (boxLigne1, ": No Collision+3 RightSide", "GameLabelWin");
		}else if(Config.currentMISSION.Type==Config.typeBoatAI){ // STOP FLIT SECRET
			GUI.Label (boxLigne1, ": No Collision+3 Stars Way", "GameLabelWin");
		}else{
			GUI.Label (boxLigne1, ": "+Config.currentMISSION.starmsg+" "+Config.currentMISSION.starsigne+" "+Config.currentMISSION.star3+" "+Config.currentMISSION.starunite, "GameLabelWin");
		}
		
		// The second row starts one star slot to the right, so at ratio 1 its two stars end where
		// the first row's three stars end. The third row shifts by two slots.
		boxLigne1.y+= 24*Config.HeightRealRatio;
		boxLigne1.x = boxLeftMission+boxWidthMission/2-findLigne/2;
		boxLigne1.x+= boxLigne1.width+widthstar;
		GUI.DrawTexture (boxLigne1, starOn);	
		boxLigne1.x+= boxLigne1.width+3;
		GUI.DrawTexture (boxLigne1, starOn);	
		boxLigne1.x+= boxLigne1.width+5*Config.WidthRatio;
		if(Config.currentMISSION.Type==Config.typeDockerBoat){ // TUTO ROCKET
			GUI.Label (boxLigne1, ": No Collision+1 RightSide", "GameLabelWin");		
		}else if(Config.currentMISSION.Type==Config.typeBoatAI){
			GUI.Label (boxLigne1, ": No Collision+2 Stars Way", "GameLabelWin");		
		}else{
			GUI.Label (boxLigne1, ": "+Config.currentMISSION.starmsg+" "+Config.currentMISSION.starsigne+" "+Config.currentMISSION.star2+" "+Config.currentMISSION.starunite, "GameLabelWin");
		}
		
		boxLigne1.y+= 24*Config.HeightRealRatio;
		boxLigne1.x = boxLeftMission+boxWidthMission/2-findLigne/2;
		boxLigne1.x+= boxLigne1.width+widthstar;
		boxLigne1.x+= boxLigne1.width+widthstar;
		GUI.DrawTexture (boxLigne1, starOn);	
		boxLigne1.x+= boxLigne1.width+5*Config.WidthRatio;
		// The one-star row states plain completion, except for typeBirdInt.
		if(Config.currentMISSION.Type==Config.typeBirdInt){
			GUI.Label (boxLigne1, ": Bird number   1", "GameLabelWin");		
		}else{
			GUI.Label (boxLigne1, ": Achieve the Mission", "GameLabelWin");
		}

		
		fontSize = Mathf.RoundToInt(13*Config.WidthRatio);

		GUI.skin.GetStyle("GameLabelLoading").padding.top = Mathf.RoundToInt(4*Config.HeightRatio);
		GUI.skin.GetStyle("GameLabelLoading").fontSize = fontSize;
		// The hint lines introCam1 to introCam3 start 32 units below the last criteria row and are
		// spaced 18 apart.
		Rect boxHintText = new Rect(boxLeftMission, boxLigne1.y + 32*Config.HeightRealRatio, boxWidthMission, 16*Config.HeightRatio);
		GUI.Label (boxHintText,Config.currentMISSION.introCam1, "GameLabelLoading");
		
		boxHintText.y += 18*Config.HeightRealRatio;
		GUI.Label(boxHintText,Config.currentMISSION.introCam2, "GameLabelLoading");
		
		boxHintText.y += 18*Config.HeightRealRatio;
		GUI.Label (boxHintText,Config.currentMISSION.introCam3, "GameLabelLoading");
	}
}
