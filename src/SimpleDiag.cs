/*
 * Draws a full-screen modal dialog chosen by showSimpleDiag, where 0 shows nothing. Dialogs 1 and
 * 4 say a mission is locked. Dialog 3 describes the control scheme in Config.Pad and has a
 * left-handed toggle. Dialog 2 is a mission briefing with title, picture, earned stars, star goals
 * and a Go button. Menu selects the dialog through showDialog and currentMission, and the buttons
 * call back into Menu. Start must run first, since it loads the skin, stars and scaled paddings,
 * and every frame that draws a dialog consumes the current event so GUI behind it ignores clicks.
 */
using UnityEngine;

public class SimpleDiag : MonoBehaviour {
	
	private GUISkin guiskin;
	private Menu myMenu;
	
	/// <summary>
	/// Computed once in Start from the Config ratios, so they keep the values read at that time.
	/// </summary>
	private float padY_14;
	private float padX_10;
	private float padX_14;
	
	/// <summary>
	/// Selects the dialog OnGUI draws. A value outside 0 to 4 draws only the background but still
	/// consumes events.
	/// </summary>
	private int showSimpleDiag;
	
	/// <summary>
	/// Full-screen texture drawn behind every dialog.
	/// </summary>
	public Texture2D fond;
	private Texture2D starOn;
	private Texture2D starOff;
	
	/// <summary>
	/// Frame texture drawn over the mission picture in dialog 2.
	/// </summary>
	public Texture2D selectTxt;
	
	/// <summary>
	/// Index into Config.AllMissions for dialog 2; it is shown to the player as currentMission+1.
	/// </summary>
	public int currentMission;
	
	private AudioSource audioClic;
	
	/// <summary>
	/// Stays null when the plugin object is absent, and OnGUI checks for that before reading
	/// showDialog.
	/// </summary>
	private BatchModule myBatch;
	
	void Start()
	{
		showSimpleDiag = 0;
		if(GameObject.Find("BatchUnityPlugin")!=null){
			myBatch = (BatchModule) GameObject.Find("BatchUnityPlugin").GetComponent(typeof(BatchModule));
		}
		
		guiskin = (GUISkin)Resources.Load("MainGui");
		// The object named Camera must carry a Menu, whose retourSimpleDiag and launchMission
		// handle the buttons.
		myMenu = (Menu)GameObject.Find("Camera").GetComponent(typeof(Menu));
		
		padY_14 = 14*Config.HeightRealRatio;
		padX_10 = 10*Config.WidthRatio;
		padX_14 = 14*Config.WidthRatio;
		
		starOn = (Texture2D)Resources.Load("img/staron");
		starOff = (Texture2D)Resources.Load("img/staroff");
		
		// Click sound played when the left-hand toggle changes.
		audioClic = GameObject.Find("ClicButton").audio;
	}
	
	/// <summary>
	/// Takes effect at the next OnGUI; passing 0 hides the dialog.
	/// </summary>
	public void showDialog(int laquelle){
		
		showSimpleDiag = laquelle;
	}
	
	/// <summary>
	/// Returns the selected dialog number; non-zero means a dialog is open.
	/// </summary>
	public int getShowDialog(){
		return showSimpleDiag;
	}

	void OnGUI() {
		
		// Nothing is drawn and no event is consumed when no dialog is selected or the Batch plugin
		// shows its own dialog.
		if((showSimpleDiag == 0) || ((myBatch != null) && myBatch.showDialog))
			return ;
		
		GUI.skin = guiskin;
	
		GUI.depth = 1;
		
		// Covers the whole screen, behind the dialog box.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fond);
		
		switch(showSimpleDiag){
			
			//Pas encore dispo
			case 1 : 
				// Size scales with the screen. With WidthRatio 2 on a 1280-wide screen, dWidth is
				// 760 and dX is 640-380 = 260, which centres the box.
				float dWidth, dHeight;
				dWidth = 380*Config.WidthRatio;
				dHeight = 210*Config.HeightRealRatio;
				
				float dX, dY;
				dX = Screen.width/2f - dWidth/2;
				dY = Screen.height/2f - dHeight/2;
				
				//FOND
				GUI.Box(new Rect(dX,dY, dWidth, dHeight), "");
				
				//CORPS
				
				int newFontSize = Mathf.RoundToInt(22*Config.WidthRatio);
				// CreditTitre belongs to the shared skin, so font size and colour changes persist.
				// The colour is saved here and restored after the white line.
				GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
				Color normal_old = GUI.skin.GetStyle("CreditTitre").normal.textColor;
				
				// Each label spans the full screen width, so the style's alignment decides
				// horizontal placement.
				GUI.Label(new Rect(0,dY+30*Config.HeightRealRatio,Screen.width, newFontSize),"You cannot start", "CreditTitre");
				
				GUI.Label(new Rect(0,dY+66*Config.HeightRealRatio,Screen.width, newFontSize),"this mission", "CreditTitre");
				
				GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
				
				GUI.Label(new Rect(0,dY+110*Config.HeightRealRatio,Screen.width, newFontSize),"for the moment", "CreditTitre");
				
				GUI.skin.GetStyle("CreditTitre").normal.textColor = normal_old;
				
				//OK
				float buWidth, buHeight;
				buWidth = 75*Config.WidthRatio;
				buHeight = 50*Config.HeightRealRatio;
				
				// The OK button sits in the box's bottom-right corner, inset by half of each
				// padding.
				if (GUI.Button(new Rect(dX+dWidth-padX_10/2-buWidth, dY+dHeight-padY_14/2-buHeight, buWidth, buHeight),"", "RetourBT")){
					
					myMenu.retourSimpleDiag();
				}
				
			break;
			
			case 4 : 
				// Same layout as dialog 1 but 70 base units wider, for longer text.
				float myWidth, myHeight;
				myWidth = 450*Config.WidthRatio;
				myHeight = 210*Config.HeightRealRatio;
				
				float myX, myY;
				myX = Screen.width/2f - myWidth/2;
				myY = Screen.height/2f - myHeight/2;
				
				//FOND
				GUI.Box(new Rect(myX,myY, myWidth, myHeight), "");
				
				//CORPS
				
				int myFontSize = Mathf.RoundToInt(22*Config.WidthRatio);
				GUI.skin.GetStyle("CreditTitre").fontSize = myFontSize;
				
				Color myNormal_old = GUI.skin.GetStyle("CreditTitre").normal.textColor;
				
				GUI.Label(new Rect(0,myY+30*Config.HeightRealRatio,Screen.width, myFontSize),"Find the outside secret coin", "CreditTitre");
				
				GUI.Label(new Rect(0,myY+66*Config.HeightRealRatio,Screen.width, myFontSize),"in the tutorial's mission", "CreditTitre");
				
				GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
				
				GUI.Label(new Rect(0,myY+110*Config.HeightRealRatio,Screen.width, myFontSize),"to unlock this mission", "CreditTitre");
				
				GUI.skin.GetStyle("CreditTitre").normal.textColor = myNormal_old;
				
				//OK
				buWidth = 75*Config.WidthRatio;
				buHeight = 50*Config.HeightRealRatio;
				
				// buWidth and buHeight are declared in case 1; switch sections share one scope, so
				// they are reused here after being reassigned.
				if (GUI.Button(new Rect(myX+myWidth-padX_10/2-buWidth, myY+myHeight-padY_14/2-buHeight, buWidth, buHeight),"", "RetourBT")){
					
					myMenu.retourSimpleDiag();
				}
				
			break;
			//TILT CONTROL
			case 3 : 
				// dWidth, dHeight, dX, dY and newFontSize also come from case 1's declarations and
				// are reassigned before use.
				dWidth = 380*Config.WidthRatio;
				dHeight = 210*Config.HeightRealRatio;
				
				dX = Screen.width/2f - dWidth/2;
				dY = Screen.height/2f - dHeight/2;
				
				//FOND
				GUI.Box(new Rect(dX,dY, dWidth, dHeight), "");
				
				//CORPS
				if(Config.Pad == 0){
					
					Color save_normal = GUI.skin.GetStyle("CreditTitre").normal.textColor;
					
					newFontSize = Mathf.RoundToInt(22*Config.WidthRatio);
					GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
					GUI.Label(new Rect(0,dY+26*Config.HeightRealRatio,Screen.width, newFontSize),"Tilt Control", "CreditTitre");
				
					GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
					
					newFontSize = Mathf.RoundToInt(16*Config.WidthRatio);
					GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
					GUI.Label(new Rect(0,dY+75*Config.HeightRealRatio,Screen.width, newFontSize),"Use gyro sensor to", "CreditTitre");
					
					GUI.Label(new Rect(0,dY+100*Config.HeightRealRatio,Screen.width, newFontSize),"control the copter", "CreditTitre");
				
					GUI.Label(new Rect(0,dY+125*Config.HeightRealRatio,Screen.width, newFontSize),"It is a bit difficult !!", "CreditTitre");
					
					GUI.skin.GetStyle("CreditTitre").normal.textColor = save_normal;
				}
				else if(Config.Pad == 1){
					
					Color save_normal = GUI.skin.GetStyle("CreditTitre").normal.textColor;
					
					newFontSize = Mathf.RoundToInt(22*Config.WidthRatio);
					GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
					GUI.Label(new Rect(0,dY+26*Config.HeightRealRatio,Screen.width, newFontSize),"Easy Control", "CreditTitre");
				
					GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
					
					newFontSize = Mathf.RoundToInt(16*Config.WidthRatio);
					GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
					GUI.Label(new Rect(0,dY+75*Config.HeightRealRatio,Screen.width, newFontSize),"Classic Helidroid Joystick,", "CreditTitre");
					
					GUI.Label(new Rect(0,dY+100*Config.HeightRealRatio,Screen.width, newFontSize),"used by very small RC-copters,", "CreditTitre");
				
					GUI.Label(new Rect(0,dY+125*Config.HeightRealRatio,Screen.width, newFontSize),"like Picooz (Mode 4)", "CreditTitre");
					
					GUI.skin.GetStyle("CreditTitre").normal.textColor = save_normal;
				}else{
					
					Color save_normal = GUI.skin.GetStyle("CreditTitre").normal.textColor;
					
					newFontSize = Mathf.RoundToInt(22*Config.WidthRatio);
					GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
					GUI.Label(new Rect(0,dY+26*Config.HeightRealRatio,Screen.width, newFontSize),"Real Control", "CreditTitre");
				
					GUI.skin.GetStyle("CreditTitre").normal.textColor = Color.white;
					
					newFontSize = Mathf.RoundToInt(16*Config.WidthRatio);
					GUI.skin.GetStyle("CreditTitre").fontSize = newFontSize;
				
					GUI.Label(new Rect(0,dY+75*Config.HeightRealRatio,Screen.width, newFontSize),"Real RC-copter's control", "CreditTitre");
					
					GUI.Label(new Rect(0,dY+100*Config.HeightRealRatio,Screen.width, newFontSize),"used in video games like", "CreditTitre");
				
					GUI.Label(new Rect(0,dY+125*Config.HeightRealRatio,Screen.width, newFontSize),"BattleField (Mode 2-3)", "CreditTitre");
					
					GUI.skin.GetStyle("CreditTitre").normal.textColor = save_normal;
				}
				
				//TOGGLE left/right
				
				int newFontSize2 = Mathf.RoundToInt(15*Config.WidthRatio);
				// OptionToggle is shared skin state, so its size, overflow and colour are set each
				// frame before drawing.
				GUI.skin.GetStyle("OptionToggle").fontSize = newFontSize2;
				GUI.skin.GetStyle("OptionToggle").overflow.right = Mathf.RoundToInt(-239.375f*Config.WidthRatio);
				GUI.skin.GetStyle("OptionToggle").normal.textColor = Color.black;
				
				float togWidth, togHeight;
				togWidth = 281.25f * Config.WidthRatio;
				togHeight = 31.25f*Config.HeightRealRatio;
				
				// The toggle sits at the bottom-left, padY_14 above the box bottom. It returns the
				// new state, which is compared with Config.leftHand to detect a click.
				bool currentLeftHand = GUI.Toggle(new Rect(dX+padX_10,dY+dHeight-togHeight-padY_14,togWidth,togHeight),Config.leftHand, "Left-Handed Mode", "OptionToggle");
				
				// The sound and the write happen only on a change, so once per click rather than
				// every frame. The state is stored under "lefthand" as 1 or 0.
				if(currentLeftHand != Config.leftHand){
					
					Config.leftHand = currentLeftHand;
					
					audioClic.Play();
					
					if(currentLeftHand == true){
						PlayerPrefs.SetInt("lefthand", 1);
					}else{
						PlayerPrefs.SetInt("lefthand", 0);
					}
					
					if(Config.DEBUG)
						Debug.Log("Config.leftHand = "+currentLeftHand);
					
				}
				
				GUI.skin.GetStyle("OptionToggle").normal.textColor = Color.black;
				
				
				//OK
				buWidth = 81.25f*Config.WidthRatio;
				buHeight = 50*Config.HeightRealRatio;
				
				// LongBT is also restyled by dialog 2, so each case sets its font and padding
				// before drawing.
				GUI.skin.GetStyle("LongBT").fontSize = Mathf.RoundToInt(18*Config.WidthRatio);
				GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(3*Config.HeightRatio);
				
				// This OK button is inset by half of padX_14, not padX_10 as in dialogs 1 and 4.
				if (GUI.Button(new Rect(dX+dWidth-padX_14/2-buWidth, dY+dHeight-padY_14/2-buHeight, buWidth, buHeight),"OK", "LongBT")){
					
					myMenu.retourSimpleDiag();
				}
				
				
			break;
			
			case 2 :
				
				// Largest box, sized for the title, picture, goal list and two buttons.
				dWidth = 440*Config.WidthRatio;
				dHeight = 295*Config.HeightRealRatio;
				
				dX = Screen.width/2f - dWidth/2;
				dY = Screen.height/2f - dHeight/2;
				
				//FOND
				GUI.Box(new Rect(dX,dY, dWidth, dHeight), "");
					
				//CORPS
				
				newFontSize = Mathf.RoundToInt(27*Config.WidthRatio);
				GUI.skin.GetStyle("MissionLabel").fontSize = newFontSize;
				
				// currentMission must index a mission in Config.AllMissions, or the lookup fails.
				GUI.Label(new Rect(dX,dY+20*Config.HeightRealRatio,dWidth,newFontSize),Config.AllMissions[currentMission].line1, "MissionLabel");
				
				//PHOTO
				float sizeW, sizeH, startX, startY;
				sizeW = 110*Config.WidthRatio;
				sizeH = 110*Config.HeightRealRatio;
				startX = dX+20*Config.WidthRatio;
				startY = dY+65*Config.HeightRealRatio;
				
				Rect recs = new Rect(startX,startY,sizeW, sizeH);
				
				// The picture sits inside the frame, 3.125 in and 31.25 down, under the star row.
				Rect textRects = new Rect(recs.x+3.125f*Config.WidthRatio, recs.y+31.25f*Config.HeightRealRatio, 105*Config.WidthRatio,74.375f*Config.HeightRealRatio);
				
				float starSizeW, starSizeH;
				starSizeW = 23.125f*Config.WidthRatio;
				starSizeH = 23.125f*Config.HeightRealRatio;
				float diff = 0;
				
				//Le cas où les étoiles sont pas carrées
				if(starSizeW < starSizeH){
					
					diff = Mathf.Floor((starSizeH - starSizeW)/2);
					starSizeH = starSizeW;
				}
				
				// Three stars 24.375 scaled units apart across the top of the frame.
				Rect starRect1 = new Rect(recs.x+33.125f*Config.WidthRatio, recs.y+4.375f*Config.HeightRealRatio+diff, starSizeW, starSizeH);
				Rect starRect2 = new Rect(recs.x+57.5f*Config.WidthRatio, recs.y+4.375f*Config.HeightRealRatio+diff, starSizeW, starSizeH);
				Rect starRect3 = new Rect(recs.x+81.875f*Config.WidthRatio, recs.y+4.375f*Config.HeightRealRatio+diff, starSizeW, starSizeH);
				
				//Label
				newFontSize = Mathf.RoundToInt(15*Config.WidthRatio);
				GUI.skin.GetStyle("SelectLabel").fontSize = newFontSize;
				
				// Small box at the frame's top-left that holds the 1-based mission number.
				Rect radioSelectHeroRect = new Rect(recs.x+2.5f*Config.WidthRatio,recs.y+5*Config.HeightRealRatio,27.5f*Config.WidthRatio,25.625f*Config.HeightRealRatio);
	
				// Loaded from Resources by mission Id on every frame and drawn before the frame
				// texture, so the frame is drawn over it.
				GUI.DrawTexture(textRects, (Texture2D)Resources.Load("mission/m"+Config.AllMissions[currentMission].Id));
				
				GUI.DrawTexture(recs,selectTxt);
				
				// Saved star count, 0 if none is stored. Star n is lit when the count exceeds n-1,
				// so a count of 2 lights the first two stars.
				int mStars = PlayerPrefs.GetInt("mission_"+Config.AllMissions[currentMission].Id, 0);
				
				if(mStars >0){
					GUI.DrawTexture(starRect1, starOn);
				}else{
					GUI.DrawTexture(starRect1, starOff);
				}
				
				if(mStars >1){
					GUI.DrawTexture(starRect2, starOn);
				}else{
					GUI.DrawTexture(starRect2, starOff);
				}
				
				if(mStars >2){
					GUI.DrawTexture(starRect3, starOn);
				}else{
					GUI.DrawTexture(starRect3, starOff);
				}
				
				GUI.Label(radioSelectHeroRect, (currentMission+1).ToString(), "SelectLabel");
				
				GUI.skin.GetStyle("GameLabel3").fontSize = Mathf.RoundToInt(14f*Config.WidthRatio);
				
				// The measured size lets the second line be centred horizontally, 15 scaled units
				// under the frame.
				Vector2 textSize = GUI.skin.GetStyle("GameLabel3").CalcSize(new GUIContent(Config.AllMissions[currentMission].line2));
				
				Rect line2Rect = new Rect(Screen.width/2f-textSize.x/2, recs.y+recs.height+15*Config.HeightRealRatio, textSize.x, textSize.y);
				
				GUI.Label(line2Rect, Config.AllMissions[currentMission].line2, "GameLabel3");
				
				
			////MISSIONS STARS DETAILS
				
				newFontSize = Mathf.RoundToInt(12*Config.WidthRatio);
				// The goal list to the right of the frame has three rows showing 3, 2 and 1 stars,
				// each followed by its condition text.
				GUI.skin.GetStyle("GameLabelWin").fontSize = newFontSize;
				GUI.skin.GetStyle("GameLabelWin").alignment = TextAnchor.MiddleLeft;
				
				float margeH1 = 3*Config.WidthRatio;
				
				Rect starRect = new Rect(recs.x + recs.width + 15*Config.WidthRatio,recs.y+16*Config.HeightRealRatio, 20* Config.WidthRatio,20*Config.HeightRatio);
				
				GUI.DrawTexture(starRect, starOn);
				
				// Stars in a row are 3 unscaled pixels apart. The label reuses starRect, starting
				// 5 scaled units after the last star.
				starRect.x += starRect.width + 3f;
				
				GUI.DrawTexture(starRect, starOn);
				
				starRect.x += starRect.width + 3f;
				
				GUI.DrawTexture(starRect, starOn);
				
				starRect.x += starRect.width + 5*Config.WidthRatio;
				
				// Conditions are tested in order and the first match wins. A checkpoint mission
				// with both opt1 and opt2 non-zero shows the three-star-rings text, not "Don't
				// touch Rings". Unmatched types build the text from starmsg, starsigne, star3 and
				// starunite.
				if(Config.AllMissions[currentMission].Type == Config.typeTruck || Config.AllMissions[currentMission].Type == Config.typeLandBoat)
					GUI.Label(starRect, ": Landing Backwards", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeTrainSave && Config.AllMissions[currentMission].opt3 == 1)
					GUI.Label(starRect, ": Don't use MachineGun", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeCheckPoint && Config.AllMissions[currentMission].opt1 != 0)
					GUI.Label(starRect, ": Use all 3Stars Rings", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeCarSave)
					GUI.Label(starRect, ": Grab the car in the Air", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeCheckPoint && Config.AllMissions[currentMission].opt2 != 0)
					GUI.Label(starRect, ": Don't touch Rings", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeBirdExt)
					GUI.Label(starRect, ": Use Rocket to frighten", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeFollowShoot){
					// For follow-shoot missions, opt3 0 asks for no rockets and any other value
					// gives the swimming-pool goal.
					if(Config.AllMissions[currentMission].opt3 == 0)
						GUI.Label(starRect, ": Don't use Rockets", "GameLabelWin");
					else
						GUI.Label(starRect, ": Killed in swimming pool", "GameLabelWin");
				}
				else if(Config.AllMissions[currentMission].Type == Config.typeBattle && Config.AllMissions[currentMission].opt3 == 0)
					GUI.Label(starRect, ": Don't use Rockets", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeDockerBoat)
					GUI.Label(starRect, ": No Collision + 3 RightSide", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeBoatAI)
					GUI.Label(starRect, ": No Collision + 3 Stars Way", "GameLabelWin");
				else
					GUI.Label(starRect, ": "+Config.AllMissions[currentMission].starmsg+" "+Config.AllMissions[currentMission].starsigne+" "+Config.AllMissions[currentMission].star3+" "+Config.AllMissions[currentMission].starunite, "GameLabelWin");
				
				// The next row is 24 scaled units lower. Its x is reset and then moved one star
				// width plus margeH1, so the two stars fall roughly under the last two of the row
				// above.
				starRect.y+=24*Config.HeightRealRatio;
				starRect.x = recs.x + recs.width + 15*Config.WidthRatio;
				
				starRect.x += starRect.width + margeH1;
				GUI.DrawTexture(starRect, starOn);
				
				starRect.x += starRect.width + 3f;
				
				GUI.DrawTexture(starRect, starOn);
				
				starRect.x += starRect.width + 5*Config.WidthRatio;
				
				// Only the two boat types have special two-star text; the rest use star2 with the
				// same message parts.
				if(Config.AllMissions[currentMission].Type == Config.typeDockerBoat)
					GUI.Label(starRect, ": No Collision + 1 RightSide", "GameLabelWin");
				else if(Config.AllMissions[currentMission].Type == Config.typeBoatAI)
					GUI.Label(starRect, ": No Collision + 2 Stars Way", "GameLabelWin");
				else
					GUI.Label(starRect, ": "+Config.AllMissions[currentMission].starmsg+" "+Config.AllMissions[currentMission].starsigne+" "+Config.AllMissions[currentMission].star2+" "+Config.AllMissions[currentMission].starunite, "GameLabelWin");
				
				starRect.y+=24*Config.HeightRealRatio;
				starRect.x = recs.x + recs.width + 15*Config.WidthRatio;
				
				// Shifted two places so the single star lines up near the third column.
				starRect.x += starRect.width + margeH1;
				starRect.x += starRect.width + margeH1;
				GUI.DrawTexture(starRect, starOn);
				
				starRect.x += starRect.width + 5*Config.WidthRatio;
				
				// Bird-int missions show a fixed bird-number goal; all others only require
				// finishing the mission.
				if(Config.AllMissions[currentMission].Type == Config.typeBirdInt)
					GUI.Label(starRect, ": Bird number   1", "GameLabelWin");
				else
					GUI.Label(starRect, ": Achieve the Mission", "GameLabelWin");
				
				
				//PLAY
				
				newFontSize = Mathf.RoundToInt(20*Config.WidthRatio);
				GUI.skin.GetStyle("LongBT").fontSize = newFontSize;
				GUI.skin.GetStyle("LongBT").padding.top = Mathf.RoundToInt(4*Config.HeightRatio);
				
				buWidth = 125*Config.WidthRatio;
				buHeight = 56.25f*Config.HeightRealRatio;
				
				// Go is centred horizontally, padY_14 above the box bottom, and starts the mission
				// at currentMission through Menu.
				if (GUI.Button(new Rect(Screen.width/2f-buWidth/2, dY+dHeight-buHeight-padY_14, buWidth, buHeight),"Go !", "LongBT")){
					
					myMenu.launchMission(currentMission);
				}
				
				//OK
				buWidth = 75*Config.WidthRatio;
				buHeight = 50*Config.HeightRealRatio;
				
				// Here the close button uses the full padY_14, so its bottom edge matches the Go
				// button's.
				if (GUI.Button(new Rect(dX+dWidth-padX_10/2-buWidth, dY+dHeight-padY_14-buHeight, buWidth, buHeight),"", "RetourBT")){
				
					myMenu.retourSimpleDiag();
				}
			break;
			
		}
			
		//annule tous les clics responses par cliic
		Event.current.Use();
	}
}
