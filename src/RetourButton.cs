/*
 * Draws a back button in the bottom-right corner while showButton is true. A click hides the
 * button and calls retourBT on the Menu found on the object named Camera during Start.
 */
using UnityEngine;

public class RetourButton : MonoBehaviour {
	
	private GUISkin guiskin;
	private float padX_10;
	public bool showButton;
	private Menu myMenu;

	// Use this for initialization
	void Start () {
		
		showButton = false;
		
		guiskin = (GUISkin)Resources.Load("MainGui");
		
		padX_10 = 10*Config.WidthRatio;
		
		myMenu = (Menu)GameObject.Find("Camera").GetComponent(typeof(Menu));
	}
	
	void OnGUI(){
		
		if(!showButton)
			return ;
		
		// Clicks are blocked while an ad impression is visible.
		GUI.enabled = !ChartboostSDK.Chartboost.isImpressionVisible();
		
		GUI.skin = guiskin;
		
		GUI.depth = 1;
		
		float bwidth, bheight;
		bwidth = 81.25f*Config.WidthRatio;
		bheight = 58.75f*Config.HeightRealRatio;
		
		// The vertical term is zero, so the button sits flush with the screen bottom.
		Rect rect = new Rect(Screen.width-padX_10-bwidth, Screen.height-0*Config.HeightRealRatio-bheight, bwidth, bheight);
		
		if (GUI.Button(rect,"", "RetourBT")){
			
			showButton = false;
			
			myMenu.retourBT();
		}
	}
}
