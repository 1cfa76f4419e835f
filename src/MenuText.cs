/*
 * Turns touches or mouse clicks on the attached GUIText into a code that UpdateMe stores in Status
 * on each call: 0 for nothing, 1 for a press that began on the text, 3 for a release, and 4 for
 * leaving the text.
 */
using UnityEngine;

public class MenuText : MonoBehaviour 
{
		public GUIText myGui;
		public int Status;

		/// <summary>
		/// -1 means no finger is being tracked.
		/// </summary>
		private int lastFingerId = -1;
				
		void Start ()
		{
				myGui = (GUIText)GetComponent(typeof(GUIText));
				Status = 0;
		}
	
		
		public void UpdateMe()
		{
				Status = testHit();
		}
		
		
		private int testHit()
		{
				// On Android
				if(Application.platform == RuntimePlatform.Android)
				{
						for(int i = 0; i < Input.touchCount; i++)
						{
								Touch touch = Input.GetTouch(i);
			
								// The first touch in the list that begins on the text wins and
								// ends the scan.
								if(touch.phase == TouchPhase.Began && myGui.HitTest(touch.position))
								{
										lastFingerId = touch.fingerId;
										return 1;
								}
								
								if(lastFingerId == touch.fingerId)
								{
										// For the tracked finger, moving off the text gives 4, and
										// any other phase, such as Ended, gives 3 wherever the
										// finger is.
										if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
										{
												if(!myGui.HitTest(touch.position))
												{
														lastFingerId = -1;
														return 4;
												}
										}
										else
										{
												lastFingerId = -1;
												return 3;
										}
								}
						}
				}
				else
				{
						// Mouse input tracks no press, so release gives 3 or 4 by pointer position
						// alone.
						if (Input.GetMouseButtonDown(0) && myGui.HitTest(Input.mousePosition))
								return 1;
						
						if (Input.GetMouseButtonUp(0) && myGui.HitTest(Input.mousePosition))
								return 3;
						
						if (Input.GetMouseButtonUp(0) && !myGui.HitTest(Input.mousePosition))
								return 4;
				}
				return 0;
		}
}
