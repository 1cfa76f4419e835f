/*
 * Reads keyboard, joystick axes and the mouse each frame and turns them into calls on a
 * PlayerMove. UpdateMe first maps axes to altitude, turning, strafing and forward motion. It then
 * handles boat and rope controls for matching missions, a mouse drag or quick swipe on the centre
 * pad, and clicks on the camera and pause zones, and last of all mission weapons. StartMe must run
 * first, since it looks up the pad and buttons whose touchZone rectangles the mouse clicks are
 * tested against.
 */
using UnityEngine;

public class InputClavier : MonoBehaviour {

    /// <summary>
    /// Mouse position from the previous frame while dragging, used for per-frame view rotation
    /// deltas.
    /// </summary>
    float previousX, previousY;

    //Uturn
    float demiTourOldY, demiTourOldX;
    /// <summary>
    /// Time of the last press on the centre pad, used to tell a quick swipe from a slow drag.
    /// </summary>
    float timeBTWdemiTour;
    bool leftClick = false;

    GuiPad padCenterPad;
    GuiButton buttonCamera;
    GuiButton buttonPause;

    /// <summary>
    /// Equals 72/256, about 0.28, so a 100-pixel drag passes about 28 to RotateView.
    /// </summary>
    float TOUCH_SCALE_FACTOR = 1 * 72f/256f;
	
	
	// Use this for initialization
	public void StartMe () {
		
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
        buttonCamera = (GuiButton)GameObject.Find("CameraButton").GetComponent(typeof(GuiButton));
		buttonPause = (GuiButton)GameObject.Find("PauseButton").GetComponent(typeof(GuiButton));
	}
	
	
	 public void UpdateMe (PlayerMove playerMove) {

       
        float v = Input.GetAxis("Vertical");
        float h = Input.GetAxis("Horizontal");
        float h2 = Input.GetAxis("Horizontal2");
        float v2 = Input.GetAxis("Vertical2");



        playerMove.Altitude(v);
        // With Config.Pad 2 the primary horizontal axis turns and the second one strafes;
        // otherwise their roles are swapped.
        if (Config.Pad == 2)
        {
            playerMove.Tourner(h);
            playerMove.Strafe(h2);
        }
        else
        {
            playerMove.Strafe(h);
            playerMove.Tourner(h2);
        }


        playerMove.Avancer(v2);

        if (Config.currentMISSION != null && Config.currentMISSION.controlBoat)
        {
            v2 = Input.GetAxis("BoatY");
            playerMove.boatAvancer(v2);

            h2 = Input.GetAxis("BoatX");
            playerMove.boatTourner(h2);

        }

        if (Config.currentMISSION != null && Config.currentMISSION.Type == Config.typeSubMarine)
        {
            // GetButtonUp is tested first, so the release frame sends -1 rather than the held
            // value.
            if (Input.GetButtonUp("RopeExtend"))
            {
                playerMove.RopeExtend(-1);
            }
            else if (Input.GetButton("RopeExtend"))
            {
                playerMove.RopeExtend(1);
            }


            if (Input.GetButtonUp("RopeRetract"))
            {
                playerMove.RopeExtend(-1);
            }
            else if (Input.GetButton("RopeRetract"))
            {
                playerMove.RopeExtend(0);
            }
        }


        if (Input.GetButtonDown("Uturn"))
        {
            playerMove.Uturn(1);
        }



                // A press inside the centre pad starts a drag, setting both the swipe origin and
                // the previous position to the press point.
                if (Input.GetMouseButtonDown(0) && padCenterPad.touchZone.Contains(Input.mousePosition))
                {

                    demiTourOldX = Input.mousePosition.x;
                    demiTourOldY = Input.mousePosition.y;
                    previousX = demiTourOldX;
                    previousY = demiTourOldY;
                    leftClick = true;
                    timeBTWdemiTour = Time.time;

                    playerMove.ResetView(false);

                }
          else if(Input.GetMouseButtonUp(0))
            {

                // A swipe counts only if it is released within 0.3 s, moves less than 20% of the
                // screen height and more than 10% of the width. E.g. on a 1000-pixel-wide screen,
                // pressing at x 400 and releasing at x 550 after 0.2 s with little vertical motion
                // gives 0.15, so Uturn(1).
                if (Time.time - timeBTWdemiTour < 0.3f)
                {

                    float totalY = (Mathf.Abs(Input.mousePosition.y - demiTourOldY)) / Screen.height;

                    if (totalY < 0.2f)
                    {
                        float totalX = (Mathf.Abs(Input.mousePosition.x - demiTourOldX)) / Screen.width;
                        if (totalX > 0.1f)
                        {

                            if (Input.mousePosition.x > demiTourOldX)
                                playerMove.Uturn(1);
                            else
                                playerMove.Uturn(-1);
                        }

                    }

                }

                leftClick = false;

                playerMove.ResetView(true);


            }


            if (leftClick)
            {

                float deltaX = Input.mousePosition.x - previousX;
                float deltaY = Input.mousePosition.y - previousY;

                // Rotation is skipped while previousY is exactly zero. On the press frame the
                // deltas are zero anyway, because previous equals current.
                if (previousY != 0)
                {
                    playerMove.RotateView(-deltaY * TOUCH_SCALE_FACTOR, deltaX * TOUCH_SCALE_FACTOR);
                }

                previousX = Input.mousePosition.x;
                previousY = Input.mousePosition.y;
            }

        if (Input.GetMouseButtonDown(0) && buttonCamera.touchZone.Contains(Input.mousePosition))
        {
            playerMove.ZoomCamera();
        }
		
		if(Input.GetMouseButtonDown(0) && buttonPause.touchZone.Contains(Input.mousePosition))
		{
			playerMove.Pause();
		}

		// Without a mission, all weapon handling below is skipped.
		if (Config.currentMISSION == null)
		{
			Utils.Log(Config.isInitailzed.ToString());
			return;
		}


        if (Config.currentMISSION.TypeSB == Config.typeSBRocketMitTuto || Config.currentMISSION.TypeSB == Config.typeSBRocketMit)
        {
            if (Input.GetButtonDown("Rocket"))
            {
                playerMove.FireRocket();


            }

            if (Input.GetButtonDown("Mitraillette"))
            {
                playerMove.FireGun();


            }

            if (Input.GetButtonDown("Tuto"))
            {
                if (Config.currentMISSION.TypeSB == Config.typeSBRocketMitTuto)
                    playerMove.Tuto();
            }


        }


        // For the rocket-gun types this button was already handled above, and they have no case
        // here. Types without a case do nothing.
        if (Input.GetButtonDown("Mitraillette"))
        {
            switch (Config.currentMISSION.TypeSB)
            {
                case Config.typeSBCanadair:
                    playerMove.Canadair();
                    break;

                case Config.typeSBMittraillette:
                    playerMove.FireGun();
                    break;

                case Config.typeSBDocker:
                    playerMove.Docker();
                    break;

                case Config.typeSBTreuil:
                    playerMove.Docker();
                    break;

                case Config.typeSBLight:
                    playerMove.SearchLight();
                    break;

                case Config.typeSBRocket:
                    playerMove.FireRocket();
                    break;
            }


            


        }



    }
}
