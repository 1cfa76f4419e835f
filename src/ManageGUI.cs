/*
 * Lays out and drives the on-screen touch controls for the current mission. Awake loads only the
 * textures that the mission's TypeSB uses, sizes every control from Config's screen ratios and
 * device class, finds the scene objects by name, and places each GUITexture through its
 * pixelInset, mirroring the layout for left-handed play. It then hides the controls the mission
 * does not use and calls StartMe on each pad and button once that control has its final rectangle.
 * The public Refresh methods and ViseurSetTexture later swap textures from flags passed in by
 * callers, and they rely on Awake having loaded the set for the same TypeSB. SwitchVehicles moves
 * input between the plane controls and the boat pad.
 */
using UnityEngine;
using System;
using LitJson;
using System.Timers;
using System.Linq;

public class ManageGUI : MonoBehaviour
{
	
	/// <summary>
	/// Awake overwrites these public references with lookups by object name, so values assigned
	/// elsewhere before Awake do not survive. The boat pad pair is the exception: it is looked up
	/// only when the mission has controlBoat set.
	/// </summary>
	public GUITexture guiLeftPad;
	public GuiPad padLeftPad;
	public GUITexture guiCenterPad;
	public GuiPad padCenterPad;
	public GUITexture guiRightPad;
	public GuiPad padRightPad;
	public GUITexture guiBoatPad;
	public GuiPad padBoatPad;
	public GuiButton buttonCamera;
	public GUITexture guiCamera;
	public GuiButton buttonFire;
	public GUITexture guiFire;
	public GuiButton buttonPause;
	public GUITexture guiPause;
	public GuiButton buttonCanadair;
	public GUITexture guiCanadair;
	/// <summary>
	/// Awake looks these up only for some mission types. guiViseur and the life bars are found only
	/// for typeSBRocketMit, guiLight only for typeSBLight, and guiViseurRocket only for balloon
	/// missions; each stays null otherwise.
	/// </summary>
	private GUITexture guiJaugeWater;
	private GUITexture guiFillJauge;
	private GUITexture guiViseur;
	private GUITexture guiVieVide;
	private GUITexture guiVieBarre;
	private GUITexture guiVieBarre2;
	private GUITexture guiLight;
	private GUITexture guiViseurRocket;
	
	/// <summary>
	/// RefreshFireTexture picks one of these four from the rocket and gun flags. Awake loads them
	/// only for the rocket-mit and tutorial mission types.
	/// </summary>
	private Texture2D Fire0;
	private Texture2D Fire1;
	private Texture2D Fire2;
	private Texture2D Fire3;
	
	private Texture2D Canadair0;
	private Texture2D Canadair1;
	
	private Texture2D Viseur0;
	private Texture2D Viseur1;
	
	private Texture2D Mit0;
	private Texture2D Mit1;
	
	private Texture2D Rock0;
	private Texture2D Rock1;
	
	private Texture2D Dock0;
	private Texture2D Dock1;
	
	private Texture2D Treuil0;
	private Texture2D Treuil1;
	
	private Texture2D Tuto0;
	private Texture2D Tuto1;
	
	private Texture2D Light3;
	private Texture2D Light2;
	private Texture2D Light1;
	private Texture2D Light0;
	private Texture2D LightOn;
	private Texture2D LightOff;
	
	/// <summary>
	/// There are two placements for the shared guiCanadair texture in tutorial missions.
	/// RefreshTutoTexture moves the control between them.
	/// </summary>
	private Rect rectTuto0;
	private Rect rectTuto1;
	
	/// <summary>
	/// Added to the y of every control placed from the bottom of the screen. At 0 it shifts
	/// nothing, and any other value raises all of those controls by the same amount.
	/// </summary>
	private float rehausseControl = 0;
	
	/// <summary>
	/// Tracks whether the locked crosshair texture is showing, so ViseurSetTexture only assigns a
	/// texture when the lock state changes.
	/// </summary>
	private bool currentViseur;
	
	void Awake ()
	{
		// Starts in the unlocked state, so the first call with isLock true switches to Viseur1 and
		// the first call with false does nothing.
		currentViseur = false;
		//Loader

		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMit || Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto ){
			// Each TypeSB loads only its own texture pair or set. Fields for other mission types
			// stay null, so the Refresh method for another type must not be called in this
			// mission.
			Fire0 =(Texture2D) Resources.Load("img/fire4");
			Fire1 = (Texture2D) Resources.Load("img/fire3");
			Fire2 = (Texture2D) Resources.Load("img/fire2");
			Fire3 = (Texture2D) Resources.Load("img/fire1");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBCanadair){
			Canadair0 = (Texture2D) Resources.Load("img/canadair0");
			Canadair1 = (Texture2D) Resources.Load("img/canadair1");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMit){
			Viseur0 = (Texture2D) Resources.Load("img/viseur0");
			Viseur1 = (Texture2D) Resources.Load("img/viseur1");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBMittraillette){
			Mit0 = (Texture2D) Resources.Load("img/mit1");
			Mit1 = (Texture2D) Resources.Load("img/mit2");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocket){
			Rock0 = (Texture2D) Resources.Load("img/rock1");
			Rock1 = (Texture2D) Resources.Load("img/rock2");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBDocker){
			Dock0 = (Texture2D) Resources.Load("img/dock1");
			Dock1 = (Texture2D) Resources.Load("img/dock2");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBTreuil){
			Treuil0 = (Texture2D) Resources.Load("img/treuil0");
			Treuil1 = (Texture2D) Resources.Load("img/treuil1");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto){
			Tuto0 = (Texture2D) Resources.Load("img/tuto1");
			Tuto1 = (Texture2D) Resources.Load("img/tuto2");
		}
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBLight){
			Light3 = (Texture2D) Resources.Load("img/flashlight3");
			Light2 = (Texture2D) Resources.Load("img/flashlight2");
			Light1 = (Texture2D) Resources.Load("img/flashlight1");
			Light0 = (Texture2D) Resources.Load("img/flashlight0");
			
			LightOn = (Texture2D) Resources.Load("img/lightoff");
			LightOff = (Texture2D) Resources.Load("img/lighton");
			
		}

		//Configuration des cibles
		float width_pad = 208;
		float width_pad_h = 160;
		float height_pad = 260;
		float size_fire = 150;
		float height_fire = 70;
		float size_camera = 80;
		float size_canadair = 160;
		float height_canadair = 125;
		float size_jaugemax = 130;
		float height_jaugemax = 47;
		float size_jaugemax_h = 48;
		float offset_screen = 8;
		float offset_screen_h = 8;
		float offset_content = 16;
		float offset_content_h = 20;
		float offset_joystick = 32;
		float offset_joystick_h = 40;
		float offset_border_jauge = 18;
		float height_jauge = 150;
		float size_viseur = 32;
		float size_viseur_w = 323;
		float size_viseur_h = 16;
		float offset_border_viseur = 4;
		float offset_border_viseur_h = 2;
		
		float size_cible_x = 103;
		float size_cible_y = 127;
		
		float width_vie = 400;
		float height_fire_vie = 40;
		
		float offset_viseur_vie = 4;
		float offset_viseur_vie2 = 14;
		
		float width_vie_inside = 177;

		// Every base size below is multiplied by the screen ratios, with widths taking ratioW and
		// most heights taking ratioH. For example, with ratioW 1.5 the pad becomes 204*1.5 = 306
		// pixels wide. Jauge and canadair heights use ratioW, which keeps their shape the same
		// whatever the aspect ratio.
		float ratioW = Config.WidthRatio;
		float ratioH = Config.HeightRatio;

		// These assignments replace every default declared above, so those declared values are
		// never used for layout.
		width_pad = 204*ratioW;
		width_pad_h = 160*ratioW;
		height_pad = 260*ratioH;
		size_fire = 150*ratioW;
		height_fire = 70*ratioH;
		size_camera = 80*ratioW;
		size_canadair = 160*ratioW;
		height_canadair = 125*ratioH;
		size_jaugemax = 130*ratioW;
		height_jaugemax = 47*ratioH;
		size_jaugemax_h = 60*ratioW;
		offset_screen = 8*ratioW;
		offset_screen_h = 8*ratioH;
		offset_content = 16*ratioH;
		offset_content_h = 20*ratioH;
		offset_joystick = 32*ratioW;
		offset_joystick_h = 40*ratioW;
		offset_border_jauge = 18*ratioW;
		height_jauge = 150*ratioH;
		size_viseur = 32*ratioW;
		size_viseur_w = 323*ratioW;
		size_viseur_h = 16*ratioH;
		offset_border_viseur = 4*ratioW;
		offset_border_viseur_h = 2*ratioH;
		
		size_cible_x = 60*ratioW;
		size_cible_y = 74*ratioH;

		width_vie = 400*ratioW;
		height_fire_vie = 40*ratioH;
		
		offset_viseur_vie = 4*ratioW;
		offset_viseur_vie2 = 14*ratioH;
		
		width_vie_inside = 177*ratioW;
		
		// For tablets, ratioW and ratioH are recomputed from the screen DPI, and each size keeps
		// the smaller of its resolution-based and DPI-based values. For example, at 328 DPI the
		// ratio is 1.6*328/164 = 3.2, so width_pad = min(204*oldRatioW, 480). The DPI ratio stays
		// in ratioW and ratioH for all later uses in Awake.
		if (Config.Tablette) {
			ratioW = 1.6f*Config.screenDPI/164;
			ratioH = 1.6f*Config.screenDPI/164;

			width_pad = Mathf.Min(width_pad, 150*ratioW);
			width_pad_h = Mathf.Min(width_pad_h, 130*ratioW);
			height_pad = Mathf.Min(height_pad, 211*ratioH);
			size_fire = Mathf.Min(size_fire, 130*ratioW);
			height_fire = Mathf.Min(height_fire, 61*ratioH);
			size_camera = Mathf.Min(size_camera, 71*ratioW);
			size_canadair = Mathf.Min(size_canadair, 142*ratioW);
			height_canadair = Mathf.Min(height_canadair, 110*ratioW);
			size_jaugemax = Mathf.Min(size_jaugemax, 115*ratioW);
			height_jaugemax = Mathf.Min(height_jaugemax, 42*ratioW);
			size_jaugemax_h = Mathf.Min(size_jaugemax_h, 50*ratioW);
			offset_screen = Mathf.Min(offset_screen, 8*ratioW);
			offset_content = Mathf.Min(offset_content, 16*ratioH);
			offset_content_h = Mathf.Min(offset_content_h, 20*ratioH);
			offset_joystick = Mathf.Min(offset_joystick, 32*ratioW);
			offset_joystick_h = Mathf.Min(offset_joystick_h, 40*ratioW);
			offset_border_jauge = Mathf.Min(offset_border_jauge, 14*ratioW);
			height_jauge = Mathf.Min(height_jauge, 116*ratioH);
		}
		
		
		// Same clamp as the tablet block, but with a larger DPI divisor and the full base sizes.
		// If both flags are set, this block clamps the tablet results again with the new ratio.
		if (Config.MiniTablette) {
			ratioW = 1.6f*Config.screenDPI/306;
			ratioH = 1.6f*Config.screenDPI/306;

			width_pad = Mathf.Min(width_pad, 188*ratioW);
			width_pad_h = Mathf.Min(width_pad_h, 153*ratioW);
			height_pad = Mathf.Min(height_pad, 249*ratioH);
			size_fire = Mathf.Min(size_fire, 150*ratioW);
			height_fire = Mathf.Min(height_fire, 70*ratioH);
			size_camera = Mathf.Min(size_camera, 80*ratioW);
			size_canadair = Mathf.Min(size_canadair, 160*ratioW);
			height_canadair = Mathf.Min(height_canadair, 125*ratioW);
			size_jaugemax = Mathf.Min(size_jaugemax, 130*ratioW);
			height_jaugemax = Mathf.Min(height_jaugemax, 47*ratioW);
			size_jaugemax_h = Mathf.Min(size_jaugemax_h, 60*ratioW);
			offset_screen = Mathf.Min(offset_screen,8*ratioW);
			offset_screen_h = Mathf.Min(offset_screen_h, 8*ratioH);
			offset_content = Mathf.Min(offset_content, 16*ratioH);
			offset_content_h = Mathf.Min(offset_content_h, 20*ratioH);
			offset_joystick = Mathf.Min(offset_joystick, 32*ratioW);
			offset_joystick_h = Mathf.Min(offset_joystick_h, 40*ratioW);
			offset_border_jauge = Mathf.Min(offset_border_jauge, 18*ratioW);
			height_jauge = Mathf.Min(height_jauge, 150*ratioH);

		}
			
		// Mini assigns fixed sizes from whatever ratioW and ratioH hold at this point, which
		// replaces any Min clamps applied by the tablet blocks above.
		if (Config.Mini) {
			ratioW *= 1.0f;
			ratioH *= 1.0f;
			
			width_pad = 214*ratioW;
			width_pad_h = 176*ratioW;
			height_pad = 286*ratioH;
			size_fire = 165*ratioW;
			height_fire = 77*ratioH;
			size_camera = 80*ratioW;
			size_canadair = 160*ratioW;
			height_canadair = 125*ratioW;
			size_jaugemax = 130*ratioW;
			height_jaugemax = 47*ratioW;
			size_jaugemax_h = 58*ratioW;
			offset_screen = 8*ratioW;
			offset_content = 15*ratioH;
			offset_content_h = 18*ratioH;
			offset_joystick = 20*ratioW;
			offset_joystick_h = 38*ratioW;
			offset_border_jauge = 18*ratioW;
			height_jauge = 150*ratioH;
			
		}
			

		// Each control's GUITexture and its GuiPad or GuiButton sit on the same named GameObject,
		// which is why every name is looked up twice.
		guiLeftPad = (GUITexture)GameObject.Find("LeftPad").GetComponent(typeof(GUITexture));
		padLeftPad = (GuiPad) GameObject.Find("LeftPad").GetComponent (typeof(GuiPad));
		
		guiCenterPad = (GUITexture)GameObject.Find("CenterPad").GetComponent(typeof(GUITexture));
		padCenterPad = (GuiPad) GameObject.Find("CenterPad").GetComponent (typeof(GuiPad));

		guiRightPad = (GUITexture)GameObject.Find("RightPad").GetComponent(typeof(GUITexture));
		padRightPad = (GuiPad) GameObject.Find("RightPad").GetComponent (typeof(GuiPad));

		// The left and right pads get the same tint as the boat pad below.
		guiRightPad.color=new Color(0.5f, 0.5f, 0.5f, 0.3137255f);
		guiLeftPad.color=new Color(0.5f, 0.5f, 0.5f, 0.3137255f);
		
		
		// The boat pad exists only in boat missions. Every later use of guiBoatPad or padBoatPad
		// assumes this lookup ran.
		if (Config.currentMISSION.controlBoat == true) {
			guiBoatPad = (GUITexture)GameObject.Find ("BoatPad").GetComponent (typeof(GUITexture));
			guiBoatPad.color = new Color (0.5f, 0.5f, 0.5f, 0.3137255f);
			padBoatPad = (GuiPad)GameObject.Find ("BoatPad").GetComponent (typeof(GuiPad));
		}
		
		buttonCamera = (GuiButton) GameObject.Find("CameraButton").GetComponent (typeof(GuiButton));
		guiCamera = (GUITexture)GameObject.Find("CameraButton").GetComponent(typeof(GUITexture));
		
		buttonPause = (GuiButton) GameObject.Find("PauseButton").GetComponent (typeof(GuiButton));
		guiPause = (GUITexture)GameObject.Find("PauseButton").GetComponent(typeof(GUITexture));
		
		
		buttonFire = (GuiButton) GameObject.Find("FireButton").GetComponent (typeof(GuiButton));
		guiFire = (GUITexture)GameObject.Find("FireButton").GetComponent(typeof(GUITexture));
		
		buttonCanadair = (GuiButton) GameObject.Find("CanadairButton").GetComponent (typeof(GuiButton));
		guiCanadair = (GUITexture)GameObject.Find("CanadairButton").GetComponent(typeof(GUITexture));
		
		// The water gauge and its fill are looked up for every mission type, and Awake disables
		// them further down in every mission type except canadair.
		guiJaugeWater = (GUITexture)GameObject.Find("JaugeWaterButton").GetComponent(typeof(GUITexture));
		
		guiFillJauge = (GUITexture)GameObject.Find("FillButton").GetComponent(typeof(GUITexture));



		// typeBattle needs a second life bar, so VieBarre2 is looked up only for battle missions
		// of this type.
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMit){
			guiViseur = (GUITexture)GameObject.Find("Viseur").GetComponent(typeof(GUITexture));
			guiVieVide = (GUITexture)GameObject.Find("VieVide").GetComponent(typeof(GUITexture));
			guiVieBarre = (GUITexture)GameObject.Find("VieBarre").GetComponent(typeof(GUITexture));
			if(Config.currentMISSION.Type ==Config.typeBattle){
				guiVieBarre2 = (GUITexture)GameObject.Find("VieBarre2").GetComponent(typeof(GUITexture));
			}
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBLight){
			guiLight = (GUITexture)GameObject.Find("Flashlight").GetComponent(typeof(GUITexture));
		}else if(Config.currentMISSION.Type ==Config.typeBalloon){
			
			guiViseurRocket = (GUITexture)GameObject.Find("ViseurRocket").GetComponent(typeof(GUITexture));
			// Centres the balloon crosshair on screen and raises it by 20*ratioH. For example, on
			// a 1280x720 screen with a 60x74 target and ratio 1, the rectangle is (610, 343+20,
			// 60, 74).
			guiViseurRocket.pixelInset=new Rect(Screen.width/2 - size_cible_x/2, Screen.height/2 - size_cible_y/2 + 20*ratioH, size_cible_x, size_cible_y);
		}
		
		float leftPos;
		// In pad mode 2 the left pad reuses the right pad's texture and becomes the same square
		// joystick as the right pad. In the other modes it is a taller rectangle near the screen
		// edge.
		if(Config.Pad ==2){
			guiLeftPad.texture = guiRightPad.texture;
			leftPos = offset_joystick;
			if(Config.leftHand){
				leftPos = Screen.width - width_pad - offset_joystick;
			}
			guiLeftPad.pixelInset=new Rect(leftPos, offset_joystick+rehausseControl, width_pad, width_pad);
		}else{
			leftPos = offset_screen;
			if(Config.leftHand){
				leftPos = Screen.width - offset_screen - width_pad_h;
			}
			guiLeftPad.pixelInset=new Rect(leftPos, offset_content+rehausseControl, width_pad_h, height_pad);
		}
		
		// The right pad is a square joystick in the bottom corner, or in the bottom-left corner
		// for left-handed play. For example, with a 1280-wide screen at ratio 1 it sits at x =
		// 1280-204-32 = 1044.
		leftPos = Screen.width - width_pad - offset_joystick;
		if(Config.leftHand){
			leftPos = offset_joystick;
		}
		guiRightPad.pixelInset=new Rect(leftPos, offset_joystick+rehausseControl, width_pad, width_pad);

		if(Config.currentMISSION.controlBoat == true) {
			// The boat pad is the joystick size divided by 1.2, inset by its own horizontal offset
			// from the same corner as the right pad.
			leftPos = Screen.width - width_pad / 1.2f - offset_joystick_h;
			if(Config.leftHand){
				leftPos = offset_joystick_h;
			}
			guiBoatPad.pixelInset=new Rect(leftPos, offset_joystick_h+rehausseControl, width_pad / 1.2f, width_pad / 1.2f);
		}

		// x2 is the centre pad's left edge and x1 its right edge, both taken from the side pads'
		// rectangles. In pad mode 0 one edge mirrors the other across the screen. With a 1280
		// width, pad mode 2 and ratio 1, x2 = 204+8+32 = 244 and x1 = 1044-8 = 1036.
		float x1,x2;
		if(Config.leftHand){
			if(Config.Pad ==2){
				x1=guiLeftPad.pixelInset.x - offset_screen;
			}else{
				x1=guiLeftPad.pixelInset.x - offset_content_h;
			}
			if(Config.Pad ==0){
				x2=Screen.width - x1;
			}else{
				x2=guiRightPad.pixelInset.width + offset_screen + guiRightPad.pixelInset.x;
			}
		}else{
			if(Config.Pad ==2){
				x2=guiLeftPad.pixelInset.width + offset_screen + guiLeftPad.pixelInset.x;
			}else{
				x2=guiLeftPad.pixelInset.width + offset_content_h + guiLeftPad.pixelInset.x;
			}
			if(Config.Pad ==0){
				x1= Screen.width-x2;
			}else{
				x1= guiRightPad.pixelInset.x - offset_screen;
			}
		}
		
		// The centre pad fills the gap between the side pads, starting at 30% of the screen height
		// and spanning half of it. If the side pads overlap, x1-x2 becomes zero or negative.
		guiCenterPad.pixelInset=new Rect(x2, Screen.height*30/100f, x1-x2, Screen.height/2f);
		
		
		
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto || Config.currentMISSION.TypeSB ==Config.typeSBRocketMit){
			
			// Both rocket-mit types start guiCanadair on the first tutorial texture. Awake
			// disables the control later for the non-tutorial type.
			guiCanadair.texture=Tuto0;
		
			// In pad modes other than 0, the fire button sits above the right joystick: its y
			// skips the pad height plus the joystick and content offsets. In pad mode 0 it sits at
			// the joystick's own corner offset.
			if(Config.Pad !=0){
				leftPos = Screen.width - size_fire-offset_content_h;
				if(Config.leftHand){
					leftPos = offset_content_h;
				}
				guiFire.pixelInset=new Rect(leftPos, width_pad+(offset_joystick+offset_content_h+rehausseControl), size_fire, height_fire);
			}else{
				leftPos = Screen.width - size_fire-offset_joystick;
				if(Config.leftHand){
					leftPos = offset_joystick;
				}
				guiFire.pixelInset=new Rect(leftPos, offset_joystick+rehausseControl, size_fire, height_fire);
			}
			
			
			if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto){
				leftPos = offset_content_h;
				if(Config.leftHand){
					leftPos = Screen.width - size_jaugemax_h-offset_content_h;
				}
				// Left column, two small-button heights plus two margins below the top edge of the
				// screen range, which places it under the pause button's slot.
				rectTuto0 = new Rect(leftPos, Screen.height - size_jaugemax_h - offset_content - size_jaugemax_h - offset_content, size_jaugemax_h, size_jaugemax_h);
				float tmp_size_tuto1 = size_jaugemax_h*0.8f;
				// The second tutorial spot is 80% of the small-button size, pinned to the
				// top-right corner with only the screen margin.
				rectTuto1 = new Rect(Screen.width -tmp_size_tuto1 - offset_screen, Screen.height - tmp_size_tuto1 - offset_screen, tmp_size_tuto1, tmp_size_tuto1);
				guiCanadair.pixelInset=rectTuto0;
			}
			
			if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMit){
				
				
				guiViseur.pixelInset = new Rect(0, 0, size_viseur, size_viseur);
				
				if(Config.currentMISSION.Type ==Config.typeFollowShoot){
					// The life bar frame is centred at the top, and the bar is inset by
					// offset_border_viseur on the left and right and by offset_border_viseur_h at
					// the top and bottom. At ratio 1 that makes the bar 323-8 = 315 by 16-4 = 12.
					guiVieVide.pixelInset = new Rect(Screen.width/2f - size_viseur_w/2, Screen.height-size_viseur_h-offset_content, size_viseur_w, size_viseur_h);
					guiVieBarre.pixelInset = new Rect(guiVieVide.pixelInset.x +offset_border_viseur, guiVieVide.pixelInset.y+ offset_border_viseur_h, size_viseur_w - 2*offset_border_viseur, size_viseur_h - 2*offset_border_viseur_h);
				}else if(Config.currentMISSION.Type ==Config.typeBattle){
					// Battle shows two inner bars in one 400-wide frame: one at the left inset and
					// one ending at the right inset. At ratio 1 the second starts at frame.x +
					// 400-4-177 = frame.x+219, and both are 40-28 = 12 high.
					guiVieVide.pixelInset = new Rect(Screen.width/2f - width_vie/2, Screen.height-height_fire_vie-offset_content, width_vie, height_fire_vie);
					guiVieBarre.pixelInset = new Rect(guiVieVide.pixelInset.x +offset_viseur_vie, guiVieVide.pixelInset.y+ offset_viseur_vie2, width_vie_inside, height_fire_vie - 2*offset_viseur_vie2);
					guiVieBarre2.pixelInset = new Rect(guiVieVide.pixelInset.x + width_vie - offset_viseur_vie - width_vie_inside, guiVieVide.pixelInset.y+offset_viseur_vie2, width_vie_inside, height_fire_vie-2*offset_viseur_vie2);
				}
				
				
			}
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBCanadair){
			// In pad mode 0, option_y cancels the width_pad term, so the button drops to the
			// bottom row, and option_x pulls it inward. option_y2 lowers the gauge by
			// offset_content only in the other modes.
			float option_y = 0;
			float option_x = 0;
			float option_y2 = -offset_content;
			
			if(Config.Pad == 0){
				option_y = -width_pad;
				option_x = -offset_content_h;
				option_y2 = 0;
			}
			leftPos = Screen.width - size_camera-offset_joystick_h-offset_screen+option_x;
			if(Config.leftHand){
				leftPos = offset_joystick_h+offset_screen-option_x;
			}
			guiCanadair.pixelInset=new Rect(leftPos, width_pad+(offset_joystick+offset_content_h+rehausseControl)+option_y, size_camera, size_camera);
			
			
			leftPos = Screen.width - offset_joystick_h + offset_screen + option_x;
			if(Config.leftHand){
				leftPos = offset_joystick_h - offset_screen - option_x - offset_border_jauge;
			}
			// The gauge strip sits just beside the canadair button's column and reaches
			// 6*HeightRatio lower than its fill.
			guiJaugeWater.pixelInset=new Rect(leftPos, width_pad+(offset_joystick+offset_content_h-offset_screen_h+rehausseControl)-6*Config.HeightRatio+option_y+option_y2, offset_border_jauge, height_jauge);
			
			leftPos = Screen.width - offset_joystick_h + offset_screen + option_x;
			if(Config.leftHand){
				leftPos = offset_joystick_h - offset_screen - option_x - offset_border_jauge;
			}
			// The fill starts with zero height at the gauge's x. Its base y matches the gauge's
			// without the 6*HeightRatio drop.
			guiFillJauge.pixelInset=new Rect(leftPos, width_pad+(offset_joystick+offset_content_h-offset_screen_h+rehausseControl)+option_y+option_y2, offset_border_jauge, 0);
			
			
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBMittraillette || Config.currentMISSION.TypeSB ==Config.typeSBDocker || Config.currentMISSION.TypeSB ==Config.typeSBRocket || Config.currentMISSION.TypeSB ==Config.typeSBLight){
			
			float option_y = 0;
			float option_x = 0;
			
			if(Config.Pad == 0){
				option_y = -width_pad;
				option_x = -offset_content_h;
			}
			// Gun, docker, rocket and light missions all place the action button at camera size,
			// using the same pad-mode-0 shift as the canadair branch.
			leftPos = Screen.width - size_camera-offset_joystick+option_x;
			if(Config.leftHand){
				leftPos = offset_joystick-option_x;
			}
			guiCanadair.pixelInset=new Rect(leftPos, width_pad+(offset_joystick+offset_content_h+rehausseControl)+option_y, size_camera, size_camera);
			
			if(Config.currentMISSION.TypeSB ==Config.typeSBLight){
				// The battery indicator is placed near the top-left, below the pause button's
				// slot, using gauge dimensions.
				guiLight.pixelInset=new Rect(offset_content_h, Screen.height - size_jaugemax_h - offset_content - height_jaugemax - offset_content, size_jaugemax, height_jaugemax);
				
			}
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBTreuil){
			float option_y = 0;
			float option_x = 0;
			
			if(Config.Pad == 0){
				option_y = -width_pad;
				option_x = -offset_content_h;
			}
			// The winch button uses the larger canadair size, and its y adds offset_content_h
			// twice instead of the joystick offset.
			leftPos = Screen.width - size_canadair-offset_content_h+option_x;
			if(Config.leftHand){
				leftPos = offset_content_h-option_x;
			}
			guiCanadair.pixelInset=new Rect(leftPos, width_pad+(offset_content_h+offset_content_h+rehausseControl)+option_y, size_canadair, height_canadair);
			
			
		}
		
		// Camera and pause are mirrored squares in the top-right and top-left corners. Unlike the
		// other controls, they ignore leftHand.
		guiCamera.pixelInset=new Rect(Screen.width - size_jaugemax_h-offset_content_h, Screen.height - size_jaugemax_h-offset_content, size_jaugemax_h, size_jaugemax_h);
		guiPause.pixelInset=new Rect(offset_content_h, Screen.height - size_jaugemax_h-offset_content, size_jaugemax_h, size_jaugemax_h);
		
		// StartMe runs only after each control's pixelInset is final, and the boat pad starts only
		// when it was found.
		padLeftPad.StartMe();
		padRightPad.StartMe();
		if(Config.currentMISSION.controlBoat == true) {
			padBoatPad.StartMe ();
		}
		padCenterPad.StartMe ();
		buttonCamera.StartMe();
		
		// Every mission type hides the controls it does not use and starts the buttons it shows.
		// For typeSBRocketMit guiCanadair is disabled, and buttonCanadair is started only for the
		// tutorial type.
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto || Config.currentMISSION.TypeSB ==Config.typeSBRocketMit){
			if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto){
				guiCanadair.enabled=true;
				buttonCanadair.StartMe ();
			}else{
				guiCanadair.enabled=false;
			}
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			buttonFire.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBCanadair){
			guiFire.enabled=false;
			buttonCanadair.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBMittraillette){
			guiFire.enabled=false;
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			buttonCanadair.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBRocket){
			
			guiFire.enabled=false;
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			buttonCanadair.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBDocker){
			// Docker, light and winch missions set an initial button texture here. The other types
			// rely on their Refresh method or the tutorial texture set earlier.
			guiCanadair.texture=Dock1;
			guiFire.enabled=false;
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			buttonCanadair.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBLight){
			guiCanadair.texture=LightOn;
			guiFire.enabled=false;
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			buttonCanadair.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBTreuil ){
			guiCanadair.texture=Treuil1;
			guiFire.enabled=false;
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			buttonCanadair.StartMe();
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBNone ){
			
			guiCanadair.enabled=false;
			guiJaugeWater.enabled=false;
			guiFillJauge.enabled=false;
			guiFire.enabled=false;
		}
		
		buttonPause.StartMe();
		
		// Boat missions open with the boat pad active and the plane controls off.
		if(Config.currentMISSION.controlBoat == true) {
		
			//On commence avec le boat control
			SwitchVehicles(1);
		}
	}
	
	/// <summary>
	/// Maps the two flags to one of four fire textures for the rocket-mit types: neither gives
	/// Fire0, gun only Fire1, rocket only Fire2, and both Fire3. Gun and rocket missions instead
	/// update guiCanadair from their single relevant flag, and any other type is left unchanged.
	/// </summary>
	public void RefreshFireTexture(bool fireRocket, bool fireGun){
		if(Config.currentMISSION.TypeSB ==Config.typeSBRocketMitTuto || Config.currentMISSION.TypeSB ==Config.typeSBRocketMit ){
			if(fireRocket == false){
				if(fireGun == false){
					guiFire.texture=Fire0;
				}else{
					guiFire.texture=Fire1;
				}
			}else{
				if(fireGun == false){
					guiFire.texture=Fire2;
				}else{
					guiFire.texture=Fire3;
				}
			}
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBMittraillette){
			if(fireGun == false){
				guiCanadair.texture=Mit0;
			}else{
				guiCanadair.texture=Mit1;
			}
		}else if(Config.currentMISSION.TypeSB ==Config.typeSBRocket ){
			if(fireRocket == false){
				guiCanadair.texture=Rock0;
			}else{
				guiCanadair.texture=Rock1;
			}
		}
	}
	
	/// <summary>
	/// Shows Canadair0 only when the tank is neither filling nor emptying and currentFill is above
	/// zero. Every other case, including an empty tank, shows Canadair1.
	/// </summary>
	public void RefreshCanadairTexture(bool filling, bool vidanging, float currentFill){
		if(vidanging == false && filling == false && currentFill > 0){
			guiCanadair.texture=Canadair0;
		}else{
			guiCanadair.texture=Canadair1;
		}
	}
	
	/// <summary>
	/// Assigns a texture only on a change of lock state, so repeated calls with the same flag do no
	/// work.
	/// </summary>
	public void ViseurSetTexture(bool isLock){
		if(isLock == true && currentViseur == false){
			guiViseur.texture = Viseur1;
			currentViseur = true;
		}else if(isLock == false && currentViseur == true){
			guiViseur.texture = Viseur0;
			currentViseur = false;
		}
	}
	
	/// <summary>
	/// Every TypeSB other than typeSBTreuil uses the docker pair. The winch type uses its own
	/// textures for the same magnet flag.
	/// </summary>
	public void RefreshDockerTexture(bool isMagnet){
		if(Config.currentMISSION.TypeSB !=Config.typeSBTreuil ){
			if(isMagnet == true){
				guiCanadair.texture=Dock0;
			}else{
				guiCanadair.texture=Dock1;
			}
		}else{
			if(isMagnet == true){
				guiCanadair.texture=Treuil0;
			}else{
				guiCanadair.texture=Treuil1;
			}
		}
	}
	
	
	/// <summary>
	/// Status 3, 2 and 1 each have a texture. Zero, negative values and anything above 3 all fall
	/// through to Light0.
	/// </summary>
	public void RefreshBatteryLightTexture(int status){
		if(status ==3 ){
			guiLight.texture=Light3;
		}else if(status ==2 ){
			guiLight.texture=Light2;
		}else if(status ==1 ){
			guiLight.texture=Light1;
		}else{
			guiLight.texture=Light0;
		}
	}
	
	/// <summary>
	/// A true flag shows the texture stored in LightOn and false the one in LightOff, matching the
	/// LightOn texture that Awake assigns first.
	/// </summary>
	public void RefreshLightTexture(bool isMagnet){
		if(isMagnet == true){
			guiCanadair.texture=LightOn;
		}else{
			guiCanadair.texture=LightOff;
		}
	}
	
	/// <summary>
	/// Swaps the texture and rectangle together, then calls StartMe again after the move, just as
	/// Awake calls it after placing each control.
	/// </summary>
	public void RefreshTutoTexture(bool isTuto){
		if(isTuto == true){
			guiCanadair.texture=Tuto1;
			guiCanadair.pixelInset = rectTuto1;
			buttonCanadair.StartMe();
		}else{
			guiCanadair.texture=Tuto0;
			guiCanadair.pixelInset = rectTuto0;
			buttonCanadair.StartMe();
		}
	}
	
	/// <summary>
	/// Accepts -1 for everything off, 0 for plane controls and 1 for boat control. Any other value
	/// changes nothing.
	/// </summary>
	public void SwitchVehicles(int type){
		//Disable all
		if(type == -1){
			// Turns off both side pads and the camera button. The docker action button is also
			// turned off, since only docker missions tie it to plane control.
			guiLeftPad.enabled=false;
			padLeftPad.setActive (false);
			
			guiRightPad.enabled=false;
			padRightPad.setActive (false);
			
			guiCamera.enabled=false;
			buttonCamera.setActive (false);
			
			if(Config.currentMISSION.TypeSB ==Config.typeSBDocker ){
				guiCanadair.enabled=false;
				buttonCanadair.setActive (false);
			}
			
			// guiBoatPad and padBoatPad are set only for boat missions, so every branch here
			// requires controlBoat to be true.
			guiBoatPad.enabled=false;
			padBoatPad.setActive (false);

		}
		
		//Plane control
		if(type == 0){
			// Plane mode restores both pads and the camera, plus the docker button for docker
			// missions, and hides the boat pad.
			guiLeftPad.enabled=true;
			padLeftPad.setActive (true);
			
			guiRightPad.enabled=true;
			padRightPad.setActive (true);
			
			guiCamera.enabled=true;
			buttonCamera.setActive (true);
			
			
			if(Config.currentMISSION.TypeSB ==Config.typeSBDocker ){
				guiCanadair.enabled=true;
				buttonCanadair.setActive (true);
			}
			
			guiBoatPad.enabled=false;
			padBoatPad.setActive (false);
			
			
		}
		
		//Boat control
		if(type == 1){
			// Boat mode is the same as disabling everything except that the boat pad is turned
			// back on.
			guiLeftPad.enabled=false;
			padLeftPad.setActive (false);
			
			guiRightPad.enabled=false;
			padRightPad.setActive (false);
			
			guiCamera.enabled=false;
			buttonCamera.setActive (false);
			
			if(Config.currentMISSION.TypeSB ==Config.typeSBDocker ){
				guiCanadair.enabled=false;
				buttonCanadair.setActive (false);
			}
			
			guiBoatPad.enabled=true;
			padBoatPad.setActive (true);
			
			
		}
	}
}

/// <summary>
/// Holds a text and a tag, each starting as an empty string rather than null.
/// </summary>
public class OneLabel {
	public string Text = string.Empty;
	public string Tag = string.Empty;
}
