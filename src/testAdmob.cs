/*
 * Draws three square buttons labelled show, reload and hide up the right edge, each a tenth of the
 * screen height.
 */
using UnityEngine;

public class testAdmob : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		
	}

	void OnGUI(){
		
		float buWidth = Screen.height*0.1f;
		float buHeight = Screen.height*0.1f;
		
		// The buttons' bottoms sit 40, 100 and 160 pixels above the screen bottom, 60 pixels
		// apart.
		if (GUI.Button(new Rect(Screen.width-buWidth-10, Screen.height-buHeight-40, buWidth, buHeight),"show"))
		{
		}
		
		if (GUI.Button(new Rect(Screen.width-buWidth-10, Screen.height-buHeight-100, buWidth, buHeight),"reload"))
		{
		}
		if (GUI.Button(new Rect(Screen.width-buWidth-10, Screen.height-buHeight-160, buWidth, buHeight),"hide"))
		{
		}
		
	}
}
