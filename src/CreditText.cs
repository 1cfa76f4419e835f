/*
 * Shows scrolling credits. Start fills a list of text entries, each tagged with a GUISkin style
 * name, and OnGUI draws them as rows that rise from the bottom of the screen, fading in and out
 * near the ends of a band. One shared offset drives the whole scroll: Update raises it slowly on
 * its own, and a drag in the central half of the screen moves it instead. OnEnable resets that
 * offset, so each enable restarts the credits from the bottom.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreditText : MonoBehaviour {
	/// <summary>
	/// The order of this list is the scroll order. Entry i starts showing once the offset passes i
	/// rows, so earlier entries rise first.
	/// </summary>
	private List<OneLabel> AllLabel;
	
	/// <summary>
	/// Scroll offset in pixels, changed by Update and turned into row positions by OnGUI. It has no
	/// bounds, so dragging down can make it negative, and then every row has a negative row offset
	/// and nothing is drawn.
	/// </summary>
	private float off;
	private GUISkin guiskin;

	private int sizeTitre;
	private int sizeText;
	private float pad100Y;
	private float pa70Y;

	/// <summary>
	/// Screen y of the input at the previous drag frame, used to turn pointer movement into offset
	/// change.
	/// </summary>
	private float lastInputY;
	/// <summary>
	/// True while a drag owns the scroll; it turns off the autoscroll in Update.
	/// </summary>
	private bool takeScroll;
	
	/// <summary>
	/// Touch id of the finger driving the drag, or -1 when none does. Another finger matters only
	/// when it begins inside the central band, which hands the drag to it.
	/// </summary>
	private int lastFingerId = -1;

	/// <summary>
	/// Runs on every enable, and before Start on the first one, so the scroll always begins at zero
	/// even though the list is built later.
	/// </summary>
	void OnEnable () {
		off = 0;
	}

	void Start () {

		guiskin = (GUISkin)Resources.Load("MainGui");
		
		takeScroll = false;
		lastInputY = 0;
		
		// With HeightRealRatio 1 these are 80 and 30 pixels. OnGUI shows a row while its offset
		// lies between 0 and Screen.height-160, fading over the first and last 30.
		pad100Y = 80 * Config.HeightRealRatio ;
		pa70Y = 30 * Config.HeightRealRatio;
		// Titles and text get their own font sizes, but every row, text or spacer, is spaced by
		// the title size.
		sizeTitre = Mathf.RoundToInt( (27*Config.WidthRatio)) ;
		sizeText = Mathf.RoundToInt( (20*Config.WidthRatio)) ;
		
		AllLabel = new List<OneLabel>();
		
		OneLabel olTitre;
		
		// Each entry gets a newly created OneLabel before being added. Its Tag names the GUIStyle
		// in the MainGui skin that OnGUI draws it with.
		olTitre = new OneLabel();
		olTitre.Text = "Helidroid 3  -  part 2";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Harbor Games © 2014";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		// Entries with empty text are spacers: they take a row in the scroll but draw nothing, so
		// their empty tag is never looked up. Two in a row leave a two-row gap between sections.
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Contact";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "support@harborgames.example";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "2D Graphics";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Pixelwood (www.pixelwood.example)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Music";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Tom Archer - Helidroid 3B Menu";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Tom Archer - Action Theme";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Tom Archer - Helidroid 3B Theme";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Paul Marin - In-Game Heli1";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Paul Marin - In-Game Heli2";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Noah Felder - Helidroid First Theme";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Kestrel Sound - Fighting Theme";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Erik Lindqvist - Desert Chase";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "3D Models";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Copters : Sam Colbert";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Map : Mapmaker42";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Air conditionner : Scopia Visual and Eteks (http://sweethome3d.com)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Starcraft2 : StarCraft® ©1998 Blizzard Entertainment, Inc.";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "All rights reserved. StarCraft and Blizzard Entertainment are trademarks";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "or registered trademarks of Blizzard Entertainment,";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Inc. in the U.S. and/or other countries.";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "iPad / iPhone : Apple, iPhone and iPad are trademarks of Apple Inc.,";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "registered in the U.S. and other countries.";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Friends : Sitcom created by David Crane and Marta Kauffman,";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Hasbro Taboo XXL : Parker";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Nana : Manga by Ai Yazawa";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Paycheck : 2003 sci-fi thriller film directed by John Woo";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "La memoire dans la peau : 2002 film, by Doug Liman";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "La delicatesse : Book, by David Foenkinos";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Car : Ford Mustang";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Beta Tester";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Ben Carter (Note2 and S4)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Omar Haddad (Xperia S and Z2)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "JR (Note2 and S3)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Pilot_77 (Nexus 7 and Xperia Z1)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Julien Moreau (Asus Padfone 2) ";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "DroidPlayers (Nexus 5)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Kevin Roche (Oppo Find 5)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);


		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "2D Textures";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Pixelwood";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Henry Walsh";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Clara Moss - OpenSim Creations";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Skylark - OpenSim Creations";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Fadeout - OpenSim Creations";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Tex714 (Oliver) - Cream marble";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "http://textures.example";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "SkyBox : Cloudforge";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Flashlight - Freepik (www.flaticon.com)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Battery Flashlight - Freepik (www.flaticon.com)";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Sound Effect";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Dan Pryce - Coke can sounds";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "WaveSmith - Concrete blocks moving";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Rivetta - Small water fall in the woods";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "Tickerz - Clock";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = "SoundBible.com - Swooshing sound";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Font";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = "Igor Petrov - ObelixPro";
		olTitre.Tag = "CreditText";
		AllLabel.Add(olTitre);
		
		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		olTitre = new OneLabel();
		olTitre.Text = string.Empty;
		olTitre.Tag = string.Empty;
		AllLabel.Add(olTitre);

		// This is the last entry, so it is the last row to rise. After it leaves the band the
		// screen stays empty, because autoscroll keeps raising the offset and nothing restarts the
		// scroll.
		olTitre = new OneLabel();
		olTitre.Text = "Thank you for playing";
		olTitre.Tag = "CreditTitre";
		AllLabel.Add(olTitre);

	}

	/// <summary>
	/// Accepts positions whose x lies strictly between a quarter and three quarters of the screen
	/// width, and ignores y. On a 1280-wide screen, x must be between 320 and 960.
	/// </summary>
	bool testHit(Vector2 pos){
		
		if(pos.x>Screen.width/2f-Screen.width/2f/2f && pos.x<Screen.width/2f+Screen.width/2f/2f){
			return true;
		}
		return false;
	}


	public void OnGUI()
	{
		GUI.skin=guiskin;
		GUI.skin.GetStyle("CreditTitre").fontSize=sizeTitre;
		GUI.skin.GetStyle("CreditText").fontSize=sizeText;
		
		for(int i = 0 ; i < AllLabel.Count ; i++){
			OneLabel ol = AllLabel[i];

			// Row offset is the shared offset minus i title heights. With both ratios 1 (title 27)
			// and off 69, entry 2 gets 69-54 = 15.
			float off2 = -i*sizeTitre + off;

			if(off2<0){

				// a faire rien : dessous
				continue;				
			}else if(off2<pa70Y){ // apparition
				// Alpha rises linearly over the first pa70Y pixels; in the example, 15 of 30 gives
				// 0.5.
				GUI.color = new Color(1, 1, 1, off2/(pa70Y/1));					
			}
			else if(off2>(Screen.height-2*pad100Y)){
				
				// a faire rien : dessus
				continue;				
			}else if(off2>Screen.height-2*pad100Y-pa70Y){ // disparition
				// Alpha falls from 1 to 0 over the last pa70Y pixels below the top limit. On a
				// 720-high screen with ratio 1 that limit is 560, so off2 545 gives (560-545)/30 =
				// 0.5.
				GUI.color = new Color(1, 1, 1, (Screen.height-2*pad100Y-off2)/(pa70Y/1));					
			}
			else{ // normal
				GUI.color = new Color(1, 1, 1, 1);					
			}

			if(!ol.Text.Equals(string.Empty)){
				// Screen y shrinks as off2 grows, so rows move upward; in the example the row is
				// drawn at 720 - 88 - 15 = 617.
				GUI.Label(new Rect (0, (Screen.height-(pad100Y*1.1f)-  off2 ), Screen.width, sizeTitre),ol.Text, ol.Tag);
			}

			// Color is reset after each row so one row's fade never tints the next row or any GUI
			// drawn later.
			GUI.color = new Color(1, 1, 1, 1);					

		}
	}
    void Update()
    {

		if(Application.platform == RuntimePlatform.Android) {

			
			// On Android, touches drive the drag; elsewhere the mouse does. Both paths share
			// lastInputY and takeScroll.
			for(int i =0; i< Input.touchCount ; i++){

				Touch touch = Input.GetTouch(i);

				// A touch starts a drag only when it begins inside the central band. It then
				// becomes the tracked finger even if another finger was already dragging.
				if (touch.phase == TouchPhase.Began && testHit(touch.position) ) {
					
					lastFingerId = touch.fingerId;
						
					lastInputY = touch.position.y;

					takeScroll=true;
					
				}
				else if (lastFingerId == touch.fingerId) { 
					// Moved and Stationary keep the drag going; any other phase of the tracked
					// finger ends it.
					if( touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ){
						// scroll menu
						off+= ((touch.position.y - lastInputY)*Time.deltaTime*60);
						lastInputY = touch.position.y;
					}
					else{
							
						// Lifted
						lastFingerId = -1;

						lastInputY = 0 ;
						
						takeScroll = false;
						
					}
				}
				
			}
		}
		else{
			
			// A mouse drag starts only inside the central band but ends when the button is
			// released anywhere.
			if(Input.GetMouseButtonDown(0) && testHit(Input.mousePosition) ){				
				lastInputY = Input.mousePosition.y ;
				
				takeScroll = true;
			}else if(Input.GetMouseButtonUp(0)){

				lastInputY = 0 ;
				
				takeScroll = false;
			}
			
			// This also runs on the frame of the press and adds zero there, since lastInputY was
			// just set.
			if(takeScroll){
				off+= (Input.mousePosition.y - lastInputY)*Time.deltaTime*60;
				lastInputY = Input.mousePosition.y;
			}

			}
			
			// When no drag holds the scroll, the offset climbs 34 pixels per second scaled by
			// HeightRealRatio. With both ratios 1 and 27-pixel rows, that is about 1.26 rows per
			// second.
			if(!takeScroll){ // autoscroll
				off+=Time.deltaTime*34*Config.HeightRealRatio;
			}
			
	
	}

}
