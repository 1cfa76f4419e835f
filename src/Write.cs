/*
 * Draws the in-game HUD text with IMGUI: timed instruction messages of one or two lines with an
 * optional outline and failure explanation, a short-lived camera-mode label, a pause title, and
 * status labels chosen by the current mission type from values in Config. Other scripts feed it
 * through ecrire, ecrireCameraMode, ecrirePause, clearPause and Clear, which only set fields;
 * Update counts the two timers down and OnGUI draws from those fields on every event. Awake must
 * find the PauseButton and CameraButton objects, since Start places the labels relative to their
 * insets.
 */
using UnityEngine;

public class Write : MonoBehaviour
{
    /// <summary>
    /// Skin loaded in Awake; OnGUI changes its styles' font size, colour and alignment in place, so
    /// every draw sets what it needs first.
    /// </summary>
    private GUISkin guiskin;

    /// <summary>
    /// Font size of the current instruction, also used as its label height and line spacing.
    /// </summary>
    private int sizeTitre;

    //Instructions content
    private string currentMsg;
    private string currentMsg2;

    //Instructions timer before erase it
    private float delta;
    /// <summary>
    /// Seconds left for the camera-mode label; it and the instruction timer both mean hidden when
    /// zero, which Update reaches by clamping.
    /// </summary>
    private float deltaCam;
    /// <summary>
    /// Full duration of the current instruction, used to time its fade-in.
    /// </summary>
    private float initDelay;

    /// <summary>
    /// Skin style name for the instruction, set by ecrire from its type.
    /// </summary>
    private string currentType;
    private string cameraModeStr;

    //Instructions position
    private float currentPos;

    private bool secondline;

    private Color currentColor;

    // PAUSE
    private bool isPause;

    //Label star informations
    private int sizeTitreLabelStar;
    private int sizeTitreLabelStar2;
    private Rect labelRectStar;
    private Rect labelRectStar2;
    private Rect labelRectCam;
    private Rect labelRectCam2;
    /// <summary>
    /// When true, the camera label uses labelRectCam2, which sits further left, instead of
    /// labelRectCam.
    /// </summary>
    private bool labelCam1or2;

    private GUITexture guiPause;
    private GUITexture guiCam;
    
    // Extra outline stuff
    public string failedExplication = string.Empty;
    /// <summary>
    /// Set by other scripts; while true and an instruction is showing, failedExplication is drawn
    /// under the main line.
    /// </summary>
    public bool hasFailedExplication;
    /// <summary>
    /// Set by ecrire for type 1 only; outlined messages skip the fade and are drawn through
    /// Utils.drawOutline.
    /// </summary>
    private bool outline;

    private Color colorOut;

    private Color colorRouge;
    private Color colorVert;

    void Awake()
    {
        guiskin = (GUISkin)Resources.Load("MainGui");
        // If either object is missing, Find returns null and the GetComponent call throws.
        guiPause = (GUITexture)GameObject.Find("PauseButton").GetComponent(typeof(GUITexture));
        guiCam = (GUITexture)GameObject.Find("CameraButton").GetComponent(typeof(GUITexture));
        colorOut = new Color(0.1f, 0.1f, 0.1f);
        colorRouge = new Color(0.9f,0.18f,0.18f);
        colorVert = new Color(0.18f, 0.9f, 0.18f);
        hasFailedExplication = false;

        // Default camera label text until ecrireCameraMode sets another.
        cameraModeStr = "Follow";
    }

    // Use this for initialization
    void Start()
    {
        delta = 0;
        deltaCam = 0;
        isPause = false;

        // Star label font sizes scale with screen width: with WidthRatio 1.5 they are 24 and 18.
        sizeTitreLabelStar = Mathf.RoundToInt(16 * Config.WidthRatio);
        sizeTitreLabelStar2 = Mathf.RoundToInt(12 * Config.WidthRatio);

        // Screen.height minus the pause button's inset y turns the inset, measured from the
        // bottom, into a GUI y measured from the top; the labels sit 15 fictive units below that,
        // the second one 1.5 font sizes further down, each a quarter of the screen wide.
        labelRectStar = new Rect(10 * Config.WidthRatio, 15 * Config.HeightRatio + (Screen.height - guiPause.pixelInset.y), Screen.width / 4, sizeTitreLabelStar);
        labelRectStar2 = new Rect(10 * Config.WidthRatio, sizeTitreLabelStar * 1.5f + 15 * Config.HeightRatio + (Screen.height - guiPause.pixelInset.y), Screen.width / 4, sizeTitreLabelStar2);
        // The left-handed layout mirrors both labels to the right edge with the same 10-unit
        // margin.
        if (Config.leftHand)
        {
            labelRectStar = new Rect(Screen.width - Screen.width / 4 - 10 * Config.WidthRatio, 15 * Config.HeightRatio + (Screen.height - guiPause.pixelInset.y), Screen.width / 4, sizeTitreLabelStar);
            labelRectStar2 = new Rect(Screen.width - Screen.width / 4 - 10 * Config.WidthRatio, sizeTitreLabelStar * 1.5f + 15 * Config.HeightRatio + (Screen.height - guiPause.pixelInset.y), Screen.width / 4, sizeTitreLabelStar2);
        }
        // The camera labels sit left of the camera button, 9 or 12 small font sizes away, and are
        // centred on the button's height.
        labelRectCam = new Rect(guiCam.pixelInset.x - sizeTitreLabelStar2 * 9, Screen.height - guiCam.pixelInset.y - guiCam.pixelInset.height / 2f - sizeTitreLabelStar2 / 2f, 100, sizeTitreLabelStar2);
        labelRectCam2 = new Rect(guiCam.pixelInset.x - sizeTitreLabelStar2 * 12, Screen.height - guiCam.pixelInset.y - guiCam.pixelInset.height / 2f - sizeTitreLabelStar2 / 2f, 100, sizeTitreLabelStar2);
    }

    // Update is called once per frame
    void Update()
    {
        // The instruction timer freezes during pause, so the message resumes with its remaining
        // time; the camera timer keeps running.
        if (delta != 0 && !isPause)
        {
            delta -= Time.deltaTime;
            // Clamping to exactly zero matters because OnGUI and this test treat zero as hidden
            // and anything else as showing.
            if (delta < 0)
            {
                delta = 0;
            }
        }

        if (deltaCam != 0)
        {
            deltaCam -= Time.deltaTime;
            if (deltaCam < 0)
            {
                deltaCam = 0;
            }
        }
    }

    // Clear all instructions
    public void Clear()
    {
        // Hides the instruction at once; the camera label may then show if its timer is still
        // running.
        delta = 0;
    }

    public void clearPause()
    {
        isPause = false;
    }

    public void ecrirePause()
    {
        // While set, OnGUI draws only the pause title and the instruction timer stops.
        isPause = true;
    }

    // To display a new instruction
    // msg = first line ; msg2 = second line empty if not use ; delay = display duration in second
    // type = 0 win ; 1 fail ; 2 pause
    // color = 0 rouge; 1 vert; 2 blanc
    public void ecrire(string msg, string msg2, float delay, int type, int color = -1)
    {
        // An empty first line is ignored and the previous message, if any, keeps showing.
        if (msg.Equals(string.Empty)) { return; }
        delta = delay;
        initDelay = delay;
        currentMsg = msg;
        currentMsg2 = msg2;
        outline = false;
        // The type sets style, font size and top position. With WidthRatio 1.5, types 0 and 2 use
        // size 60; type 0 sits an eighth of the way down, and type 2 sits at 30 pixels because
        // sizeTitre / 2 is integer division. Type 1 uses size 36 at 30 fictive units and is
        // outlined. Any other type keeps the previous style, size and position.
        if (type == 0)
        {
            currentType = "GameLabel";
            sizeTitre = Mathf.RoundToInt(40 * Config.WidthRatio); 
            currentPos = Screen.height / 8f;
        }
        else if (type == 1)
        {
            currentType = "GameLabel2";
            sizeTitre = Mathf.RoundToInt(24 * Config.WidthRatio); 
            currentPos = 30 * Config.HeightRatio;
            outline = true;
        }
        else if (type == 2)
        {
            currentType = "GameLabel";
            sizeTitre = Mathf.RoundToInt(40 * Config.WidthRatio);
            currentPos = sizeTitre / 2;
        }
        if (!msg2.Equals(string.Empty)) { secondline = true; }
        else { secondline = false; }
        // Colour 0 is red, 1 green, and anything else, including the default -1, white.
        if (color == 0)
        {
            currentColor = new Color(0.9019608f, 0.18039216f, 0.18039216f);
        }
        else if (color == 1)
        {
            currentColor = new Color(0.18039216f, 0.8627451f, 0.18039216f);
        }
        else
        {
            currentColor = Color.white;
        }
    }

    public void changeTextFin()
    {
    }

    public void ecrireCameraMode(string msg, bool rect1or2)
    {
        // The camera label lasts 1.2 seconds but is only drawn while no instruction is showing.
        deltaCam = 1.2f;
        cameraModeStr = msg;
        labelCam1or2 = rect1or2;
    }

    void OnGUI()
    {
        GUI.skin = guiskin;

        // Depth 1 draws this behind GUI scripts with a lower depth.
        GUI.depth = 1;

        // Pause replaces all other text, including the status labels.
        if (isPause)
        {
            int size = Mathf.RoundToInt(40 * Config.WidthRatio);
            GUI.skin.GetStyle("GameLabel").fontSize = size;
            GUI.skin.GetStyle("GameLabel").normal.textColor = new Color(0.9019608f, 0.18039216f, 0.18039216f);
            GUI.Label(new Rect(0, size / 2, Screen.width, size), "Pause : Mission " + Config.nbMISSION, "GameLabel");
        }
        else
        {
    		if (deltaCam != 0 && delta == 0)
    		{
                GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
    		    if(!labelCam1or2)
    		    {
    			    GUI.Label(labelRectCam, cameraModeStr, "GameLabel3");
    		    }
    		    else
    		    {
    			    GUI.Label(labelRectCam2, cameraModeStr, "GameLabel3");
    		    }
    		}
            if (delta != 0)
            {
                bool retina = Config.LOW_FPS;
                if (!outline)
                {
                    // Non-outlined messages fade in over their first half second and out over
                    // their last: with a 3-second delay, at delta 2.8 the elapsed 0.2 gives alpha
                    // 0.4, and at delta 0.3 alpha is 0.6. The fade-out test comes first, so it
                    // wins when the delay is under one second.
                    if (delta < 0.5f)
                    {
                        GUI.color = new Color(1, 1, 1, delta * 2);
                    }
                    else if (initDelay - delta < 0.5)
                    {
                        GUI.color = new Color(1, 1, 1, (initDelay - delta) * 2);
                    }
                    else
                    {
                        GUI.color = new Color(1, 1, 1, 1);
                    }
                }
                else
                {
                    GUI.color = new Color(1, 1, 1, 1);
                }
                // The size is set on the shared style before drawing because the pause branch also
                // resizes GameLabel.
                GUI.skin.GetStyle(currentType).fontSize = sizeTitre;
                if (outline)
                {
                    Utils.drawOutline(currentType, currentMsg, new Rect(0, currentPos, Screen.width, sizeTitre), currentColor, colorOut, 2, retina);

                    if (secondline)
                    {
                        // The second line starts 1.5 font sizes below the first.
                        Utils.drawOutline(currentType, currentMsg2, new Rect(0, currentPos + sizeTitre * 1.5f, Screen.width, sizeTitre), currentColor, colorOut, 2, retina);
                    }
                }
                else
                {
                    GUI.skin.GetStyle(currentType).normal.textColor = currentColor;
                    GUI.Label(new Rect(0, currentPos, Screen.width, sizeTitre), currentMsg, currentType);
                    if (secondline)
                    {
                        GUI.Label(new Rect(0, currentPos + sizeTitre * 1.5f, Screen.width, sizeTitre), currentMsg2, currentType);
                    }
                }
                // The explanation sits 1.3 font sizes below the main line, in the GameLabel2 style
                // at its own size, always white with the outline colour.
                if (hasFailedExplication)
                {
                    int sizeExplication = Mathf.RoundToInt(22 * Config.WidthRatio);
                    GUI.skin.GetStyle("GameLabel2").fontSize = sizeExplication;
                    Utils.drawOutline("GameLabel2", failedExplication, new Rect(0, currentPos + sizeTitre * 1.3f, Screen.width, sizeExplication), Color.white, colorOut, 2, retina);
                }
            }

            if (Config.showGUI)
            {
            	// White is restored first, since the fade above can leave GUI.color with a partial
            	// alpha.
            	GUI.color = Color.white;
                GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar;
                // The alignment follows the mirrored label rects set in Start.
                if(Config.leftHand)
                {
                    GUI.skin.GetStyle("GameLabel3").alignment = TextAnchor.MiddleRight;
                }
                else
                {
                    GUI.skin.GetStyle("GameLabel3").alignment = TextAnchor.MiddleLeft;
                }

                // Each mission type shows its first value in labelRectStar at the larger size;
                // where there is a second value, it shrinks the shared style before drawing in
                // labelRectStar2. winScore is concatenated as text and compared with "YES", and a
                // red or green colour set for one label stays for the labels after it in the same
                // case.
                switch (Config.currentMISSION.Type)
                {
                    case Config.typeBirdInt:
                        {
                            GUI.Label(labelRectStar, "Bird number : " + Config.winScore + " / 3", "GameLabel3");
                            break;
                        }
                    case Config.typeBirdExt:
                        {
                            GUI.Label(labelRectStar, "Time : " + Config.winScore + string.Empty, "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            GUI.Label(labelRectStar2, "Birds : " + Config.currentScore + " / " + Config.currentMISSION.opt1, "GameLabel3");
                            break;
                        }
                    case Config.typeDockerBoat:
                        {
                            // Control 0 shows container counts; any other value shows the
                            // collision flag instead.
                            if (Config.currentMISSION.currentVehicleControl == 0)
                            {
                                GUI.Label(labelRectStar, "Containers : " + Config.currentScore + " / " + Config.currentMISSION.opt1, "GameLabel3");
                                GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                                GUI.Label(labelRectStar2, "Right Side Containers : " + Config.currentScore2, "GameLabel3");
                            }
                            else
                            {
                                if (Config.winScore == "YES")
                                { GUI.color = colorRouge; }
                                GUI.Label(labelRectStar, "Boat Collision : " + Config.winScore, "GameLabel3");
                            }
                            break;
                        }
                    case Config.typeLandBoat:
                        {
                            GUI.Label(labelRectStar, "Distance : " + Config.winScore + " m", "GameLabel3");
                            break;
                        }
                    case Config.typeBoatAI:
                        {
                            if (Config.winScore == "YES")
                            { GUI.color = colorRouge; }
                            GUI.Label(labelRectStar, "Boat Collision : " + Config.winScore, "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            // A non-zero currentScore marks the three-star route as taken.
                            if (Config.currentScore != 0)
                            {
                                GUI.color = colorVert;
                                GUI.Label(labelRectStar2, "3 Stars Way : YES", "GameLabel3");
                            }
                            else
                            {
                                GUI.Label(labelRectStar2, "3 Stars Way : NO", "GameLabel3");
                            }
                            break;
                        }
                    case Config.typeCheckPoint:
                        {
                            GUI.Label(labelRectStar, "Time : " + Config.winScore + " sec", "GameLabel3");
                            // The ring line appears only when the mission's opt2 is non-zero.
                            if (Config.currentMISSION.opt2 != 0)
                            {
                                GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                                if (Config.currentScore != 0)
                                {
                                    GUI.color = colorRouge;
                                    GUI.Label(labelRectStar2, "Touched Ring : YES", "GameLabel3");
                                }
                                else
                                {
                                    GUI.Label(labelRectStar2, "Touched Ring : NO", "GameLabel3");
                                }
                            }
                            break;
                        }
                    case Config.typeCanadairIn:
                        {
                            GUI.Label(labelRectStar, "Water Use : " + Config.winScore + " cl", "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            GUI.Label(labelRectStar2, "Candles : " + Config.currentScore + " / " + Config.currentMISSION.opt3, "GameLabel3");
                            break;
                        }
                    case Config.typeTetris:
                        {
                            GUI.Label(labelRectStar, "Stars : "
                                + Config.currentScore.ToString() + " / " + Config.currentMISSION.opt3.ToString(), "GameLabel3");
                            break;
                        }
                    case Config.typeCarSave:
                        {
                            GUI.Label(labelRectStar, "Car's Speed : " + Config.currentScore2 + " km/h", "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            if (Config.winScore == "YES")
                            { GUI.color = colorVert; }
                            GUI.Label(labelRectStar2, "Air Grab : " + Config.winScore, "GameLabel3");
                            break;
                        }
                    case Config.typeFollowShoot:
                        {
                            GUI.Label(labelRectStar, "Distance : " + Config.winScore + " m", "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            // The rocket count turns red once any rocket is used while opt3 is
                            // zero.
                            if (Config.currentScore > 0 && Config.currentMISSION.opt3 == 0)
                            { GUI.color = colorRouge; }
                            GUI.Label(labelRectStar2, "Nb Rockets : " + Config.currentScore.ToString() + " / " + Config.currentMISSION.maxRocket.ToString(), "GameLabel3");
                            break;
                        }
                    case Config.typeSubMarine:
                        {
                            GUI.Label(labelRectStar, "Simultaneous : " + Config.winScore + string.Empty, "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            GUI.Label(labelRectStar2, "Safe Submarines : "
                                + Config.currentScore + " / " + Config.currentMISSION.opt1, "GameLabel3");
                            break;
                        }
                    case Config.typeBattle:
                        {
                            // Same red rule for rockets as in the follow-shoot case.
                            if (Config.currentScore > 0 && Config.currentMISSION.opt3 == 0)
                            { GUI.color = colorRouge; }
                            GUI.Label(labelRectStar, "Nb Rockets : " + Config.currentScore.ToString() + " / " + Config.currentMISSION.maxRocket.ToString(), "GameLabel3");
                            break;
                        }
                    case Config.typeCanadairTrain:
                        {
                            // Mathf.Floor drops the fraction, so 42.7 shows as 42 %.
                            GUI.Label(labelRectStar, "Coal left : " + Mathf.Floor(Config.currentScore) + " %", "GameLabel3");
                            break;
                        }
                    case Config.typeBalloon:
                        {
                            GUI.Label(labelRectStar, "Nb Rocket : " + Config.winScore + string.Empty, "GameLabel3");
                            GUI.skin.GetStyle("GameLabel3").fontSize = sizeTitreLabelStar2;
                            GUI.Label(labelRectStar2, "Exploding Balloons : " + Config.currentScore + " / " + Config.currentMISSION.opt1, "GameLabel3");
                            break;
                        }
                }
            }
        }
    }
}
