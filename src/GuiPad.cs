/*
 * A touch pad on a GUITexture. StartMe fixes its screen rectangle and centre. UpdateMe claims a
 * finger whose touch begins inside, follows it to release and stores its position, either as raw
 * pixels or scaled to -1..1 around the centre. ResetPad clears finger, status and position, and
 * the pad ignores touches until StartMe or setActive(true).
 */
using UnityEngine;

public class GuiPad : MonoBehaviour {
	
	
	GUITexture myGui;
	Vector2 guiCenter;
	public Vector2 position;
	public Rect touchZone;
	public int status;
	int lastFingerId = -1;
	bool isActive = false;
	public bool Normalize;
	
	public void StartMe () {
		
		isActive = true;
	
		 myGui = (GUITexture)GetComponent(typeof(GUITexture));
		
		touchZone = myGui.pixelInset;
		
		touchZone.x +=  transform.position.x*Screen.width;
		touchZone.y +=  transform.position.y*Screen.height;
		 
		guiCenter = new Vector2(touchZone.x + (touchZone.width*0.5f), touchZone.y + (touchZone.height*0.5f));
			
	}
	
	public void ResetPad(){
		
		lastFingerId = -1;
		status = Config.touchNone;			
		position = Vector2.zero;
		
	}
	
	
	public void UpdateMe(Touch touch){
		
		if(!isActive) return;
		
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position)){
			//touch is over my btn
			status = Config.touchDown;
			lastFingerId = touch.fingerId;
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
			
		}
		else{
			  // Touches from other fingers leave status and position unchanged.
			  return;
		}
		
		if(Normalize){
			// Offset from the centre divided by half the size, then clamped; e.g. width 200 and
			// centre x 300 give 0.5 for a touch at x 350, and 1 for x 450.
			position.x =  Mathf.Clamp((touch.position.x - guiCenter.x) / (touchZone.width/2f), -1f, 1f);
			position.y =  Mathf.Clamp((touch.position.y - guiCenter.y) / (touchZone.height/2f), -1f, 1f);
		}else{
			position.x = touch.position.x;
			position.y = touch.position.y;
			
		}
		
	}
	
	public void setActive(bool b){
		isActive = b;
		
		if(!b){
			ResetPad();
		}
			
		
	}
	
	
	
}
