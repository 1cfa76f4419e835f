/*
 * Each frame, every active touch is passed to the on-screen pads and buttons, and their resulting
 * status and positions become calls on the given PlayerMove. StartMe must run before UpdateMe,
 * because it finds the controls by scene object name and, when Config.Pad is 0, starts the
 * InputGyro on the same object. Config.Pad chooses between the right pad and the gyro for the
 * second axis pair. The mission's TypeSB and controlBoat flags decide which buttons and pads
 * receive touches and what a press does. The center pad drives view rotation while dragging and a
 * U-turn on a quick horizontal flick.
 */
using UnityEngine;

public class InputTactil : MonoBehaviour 
{
		private GuiPad padLeftPad;
		private GuiPad padRightPad;

		private GuiPad padBoatPad;
		private GuiPad padCenterPad;

		private GuiButton buttonCamera;
		private GuiButton buttonFire;

		private GuiButton buttonPause;

		private GuiButton buttonCanadair;

		/// <summary>
		/// Time and position at which the current center-pad press went down, used on release to
		/// detect a flick.
		/// </summary>
		float timeBTWdemiTour;
		float demiTourOldY;
		float demiTourOldX;


		/// <summary>
		/// Center-pad position from the previous processed frame, so each drag step rotates by the
		/// change since then.
		/// </summary>
		float previousX;
		float previousY;

		private InputGyro inGyro;

		/// <summary>
		/// Evaluates to 0.28125 and scales center-pad pixel deltas into RotateView amounts, e.g. a
		/// 32-pixel drag gives 9.
		/// </summary>
		float TOUCH_SCALE_FACTOR = 90.0f / 320;
		
		public void StartMe()
		{
				padLeftPad = (GuiPad)GameObject.Find ("LeftPad").GetComponent(typeof(GuiPad));
				padCenterPad = (GuiPad)GameObject.Find ("CenterPad").GetComponent(typeof(GuiPad));
			
				padRightPad = (GuiPad)GameObject.Find ("RightPad").GetComponent(typeof(GuiPad));

				buttonCamera = (GuiButton)GameObject.Find ("CameraButton").GetComponent(typeof(GuiButton));
				buttonPause = (GuiButton)GameObject.Find ("PauseButton").GetComponent (typeof(GuiButton));
				buttonFire = (GuiButton)GameObject.Find ("FireButton").GetComponent (typeof(GuiButton));
				buttonCanadair = (GuiButton)GameObject.Find ("CanadairButton").GetComponent (typeof(GuiButton));
				// The boat pad is looked up only for boat missions, and UpdateMe touches it under
				// the same flag, so that flag must stay the same after StartMe.
				if (Config.currentMISSION.controlBoat)
					padBoatPad = (GuiPad)GameObject.Find ("BoatPad").GetComponent(typeof(GuiPad));

				// In gyro mode the right pad is never fed or read; tilt replaces it.
				if (Config.Pad == 0)
				{
						inGyro = (InputGyro)gameObject.GetComponent(typeof(InputGyro));
						inGyro.StartMe();
				}
		}

		
		public void UpdateMe(PlayerMove playerMove)
		{
				// Handle finger movements based on touch phase.
				int count = Input.touchCount;
		
				// Every touch is offered to every active control, so each control decides itself
				// whether a touch belongs to it.
				if (count > 0)
				{
						for (int i=0;i<count;i++)
						{
								Touch touch = Input.GetTouch(i);
								padLeftPad.UpdateMe(touch);
								if (Config.Pad != 0)
									padRightPad.UpdateMe(touch);
								if (Config.currentMISSION.controlBoat)
									padBoatPad.UpdateMe(touch);

								// Each mission type feeds touches only to the buttons it reads
								// below; the tutorial rocket type feeds both.
								switch(Config.currentMISSION.TypeSB)
								{
									case Config.typeSBRocketMitTuto: buttonFire.UpdateMe(touch);
											buttonCanadair.UpdateMe(touch);
											break;
									case Config.typeSBRocketMit: buttonFire.UpdateMe(touch);
											 break;
									case Config.typeSBCanadair: buttonCanadair.UpdateMe(touch);
											 break;
									case Config.typeSBMittraillette: buttonCanadair.UpdateMe(touch);
											 break;
									case Config.typeSBRocket: buttonCanadair.UpdateMe(touch);
											 break;
									case Config.typeSBDocker: buttonCanadair.UpdateMe(touch);
											 break;
									case Config.typeSBLight: buttonCanadair.UpdateMe(touch);
											 break;
									case Config.typeSBTreuil: buttonCanadair.UpdateMe(touch);
											 break;
								}

								buttonCamera.UpdateMe(touch);
								buttonPause.UpdateMe(touch);
								
								padCenterPad.UpdateMe(touch);
						}
				}
				else if (Config.Pad != 0)
						return;

				if (Config.Pad == 0)
						inGyro.UpdateMe();
				
			  if (padLeftPad.status != Config.touchNone)
				{
						// The pad is reset before its position is read, so on release the values
						// passed come from the pad after ResetPad.
						if (padLeftPad.status == Config.touchUp)
								padLeftPad.ResetPad();
						 
						playerMove.Altitude (padLeftPad.position.y);
						// Pad mode 2 swaps the roles of the two x axes: left turns and right
						// strafes, while other modes do the opposite.
						if (Config.Pad == 2)
							playerMove.Tourner (padLeftPad.position.x);
						else
							playerMove.Strafe (padLeftPad.position.x);
				}

			    
				if (Config.Pad != 0)
				{
						if (padRightPad.status != Config.touchNone)
						{
								if (padRightPad.status == Config.touchUp)
										padRightPad.ResetPad();

								if (Config.Pad == 2)
									playerMove.Strafe (padRightPad.position.x);
								else
									playerMove.Tourner (padRightPad.position.x);
								
								playerMove.Avancer (padRightPad.position.y);
						}
				}
				else
				{
						// A 0.1 dead zone keeps small tilt from steering, e.g. pitch 0.05 sends
						// Tourner(0). Roll is negated before it reaches Avancer.
						if (Mathf.Abs(inGyro.pitch) > 0.1f)
							playerMove.Tourner (inGyro.pitch);
						else
							playerMove.Tourner (0.0f);

						if (Mathf.Abs(inGyro.roll) > 0.1f)
							playerMove.Avancer (-inGyro.roll);
						else
							playerMove.Avancer (0.0f);
				}

				//boat
				if (Config.currentMISSION.controlBoat)
				{
					if (padBoatPad.status != Config.touchNone)
					{
						if (padBoatPad.status == Config.touchUp)
							padBoatPad.ResetPad();
						
						playerMove.boatTourner (padBoatPad.position.x);
						playerMove.boatAvancer (padBoatPad.position.y);
					}
				}
				
				if (padCenterPad.status == Config.touchDown)
				{
						demiTourOldX= padCenterPad.position.x;
						demiTourOldY =padCenterPad.position.y;
						timeBTWdemiTour = Time.time;

						previousX = demiTourOldX;
						previousY   = demiTourOldY;
						
						playerMove.ResetView(false);
				}
				else if (padCenterPad.status == Config.touchUp)
				{
					// A flick needs release within 0.3 s, vertical travel under 20% of screen
					// height and horizontal travel over 10% of width. For example, on a 1280x720
					// screen, going from x 400 to 600 with a 50-pixel y change gives diffY 0.069
					// and diffX 0.156, so the call is Uturn(1).
					if (Time.time - timeBTWdemiTour < 0.3f)
					{
						float diffY = Mathf.Abs((padCenterPad.position.y- demiTourOldY)) / Screen.height;
						if (diffY < 0.2f)
						{
							float diffX = Mathf.Abs((padCenterPad.position.x- demiTourOldX)) / Screen.width;
							if (diffX > 0.1f)
							{
								if (padCenterPad.position.x > demiTourOldX)
									playerMove.Uturn(1);
								else
									playerMove.Uturn(-1);
							}
						}
					}
					// The view is reset on every release, whether or not it was a flick.
					playerMove.ResetView(true);
					padCenterPad.ResetPad();
				}
				else if (padCenterPad.status == Config.touchMove)
				{
						float x= padCenterPad.position.x - previousX;
		        float y = padCenterPad.position.y - previousY;

		        // A previous y of exactly 0, as before any press sets it, skips rotation for that
		        // step.
		        if (previousY != 0.0f)
		        		playerMove.RotateView(-y * TOUCH_SCALE_FACTOR, x * TOUCH_SCALE_FACTOR);

		 				previousX = padCenterPad.position.x;
		        previousY   = padCenterPad.position.y;
				}
				


				// Camera and pause act once on touchDown; touchUp only re-arms the button.
				if (buttonCamera.status != Config.touchNone)
				{
						if (buttonCamera.status == Config.touchDown)
								playerMove.ZoomCamera();
						else if (buttonCamera.status == Config.touchUp)
								buttonCamera.ResetButton();
				}
		
				if (buttonPause.status != Config.touchNone)
				{
						if (buttonPause.status == Config.touchDown)
								playerMove.Pause();
						else if (buttonPause.status == Config.touchUp)
								buttonPause.ResetButton();
				}
								
				if (Config.currentMISSION.TypeSB == Config.typeSBRocketMitTuto ||Config.currentMISSION.TypeSB == Config.typeSBRocketMit)
				{
						if (buttonFire.status != Config.touchNone)
						{
								if (buttonFire.status == Config.touchDown)
								{
										// The button's left flag chooses the gun over the rocket.
										if (!buttonFire.left)
											playerMove.FireRocket();
										else
											playerMove.FireGun();
								}
								else if (buttonFire.status == Config.touchUp)
										buttonFire.ResetButton();
						}
				}
				
				 // In winch (Treuil) missions, the left side holds the rope action: pressing or
				 // dragging with up set extends (1), otherwise 0, and release sends -1. The right
				 // side calls Docker on press.
				 if (buttonCanadair.status != Config.touchNone)
				 	{
						if (buttonCanadair.status == Config.touchUp)
						{
							if (Config.currentMISSION.TypeSB == Config.typeSBTreuil
							    && buttonCanadair.left)
								playerMove.RopeExtend(-1.0f);
							buttonCanadair.ResetButton();
						}
						else if (buttonCanadair.status == Config.touchDown)
						{
							switch(Config.currentMISSION.TypeSB)
							{
								  case Config.typeSBCanadair: playerMove.Canadair(); break;
								  case Config.typeSBMittraillette: playerMove.FireGun(); break;
								  case Config.typeSBDocker: playerMove.Docker(); break;
								  case Config.typeSBRocket: playerMove.FireRocket(); break;
							      case Config.typeSBLight: playerMove.SearchLight(); break;
						          case Config.typeSBRocketMitTuto: playerMove.Tuto();
								  		  break;
							      case Config.typeSBTreuil: if (buttonCanadair.left)
											{
												if (buttonCanadair.up)
													playerMove.RopeExtend(1.0f);
												else
													playerMove.RopeExtend(0.0f);
											}
											else
												playerMove.Docker();
											break;
							}
							
						}
						else if (buttonCanadair.status == Config.touchMove)
						{
							
							// Re-evaluated while held, so sliding between up and down switches the
							// rope direction without lifting the finger.
							if (Config.currentMISSION.TypeSB == Config.typeSBTreuil
							    && buttonCanadair.left)
							{
								if (buttonCanadair.up)
									playerMove.RopeExtend(1.0f);
								else
									playerMove.RopeExtend(0.0f);
							}
						}
				}
		}
}
