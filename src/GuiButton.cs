/*
 * Turns a GUITexture into a touch button. StartMe builds a screen rectangle from the texture.
 * UpdateMe is fed one touch at a time: a touch that begins inside claims the button, and that
 * finger is followed until it lifts, setting status and the left and up halves. setActive(false)
 * drops the tracked finger.
 */
using UnityEngine;

public class GuiButton : MonoBehaviour {
	
	GUITexture myGui;
	public Rect touchZone;
	public int status;
	int lastFingerId = -1;
	bool isActive = true;
	
	public bool left = false;
	public bool up = false;
	
	
	public void StartMe () {
		
		isActive = true;
	
		 myGui = (GUITexture)GetComponent(typeof(GUITexture));
		
		touchZone = myGui.pixelInset;
		
		// Adds the transform's viewport position in pixels; e.g. x 0.5 on an 800-pixel-wide screen
		// shifts the zone 400 pixels right.
		touchZone.x +=  transform.position.x*Screen.width;
		touchZone.y +=  transform.position.y*Screen.height;
		
			
	}
	
	public void ResetButton(){
		
		lastFingerId = -1;
		status = Config.touchNone;			
		
		
	}
	
	
	public void UpdateMe(Touch touch){
		
		if(!isActive) return;
		
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)){
			//touch is over my btn
			status = Config.touchDown;
			lastFingerId = touch.fingerId;
			
			
			// left marks the half with smaller x and up the half with smaller y; screen y grows
			// upward.
			if(touch.position.x -touchZone.x  < touchZone.width/2f){
			
				left = true;
			}else{
				
				left = false;
			}
			
			
			if(touch.position.y -touchZone.y  < touchZone.height/2f){
			
				up = true;
			}else{
				
				up = false;
			}
			
			return;
			
		}
		else if(lastFingerId == touch.fingerId){

			//old id touch go on or up(lock)
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
				status = Config.touchMove;
			}
			else{
				// fin du touché ici
				status = Config.touchUp;
				
			}
			
			return;
		}
				
		
		
	}
	
	public void setActive(bool b){
		isActive = b;
		
		if(!b){
			ResetButton();
		}
			
		
	}
	
	
}
