/*
 * Runs a duel between the AI copter and the player's copter. While in game, each frame updates
 * both health bars from Config.currentScore2 (AI) and Config.currentScore3 (player), and ends the
 * fight when either reaches zero. Otherwise it fills a Param2Point from the AI toward the player
 * and passes it to takeDecision. takeDecision is a state machine over patrol, fire, U-turn and
 * dodge modes that hands movement to AiPointToPointMove, AiFire or AiEsquive. Collisions flagged
 * by OnCollisionEnter count for one frame only, and a win invokes youWin half a second later.
 */
using System;
using UnityEngine;

public class Battle : MonoBehaviour
{

    private GameObject currentPos;
    private AiPointToPointMove myPointToPointMove;
    public AiMove aiMove;

    private Vector3 vGoal;

    private Transform myHeli;
    public Transform aiHeli;
    private float wait1sec;

    public GUITexture aiVie;
    public GUITexture heliVie;
    private float largeurVie;
    private Rect currentRectVieAI;
    private Rect currentRectVieHELI;
    private Color currentColorVie;


    public AiPhysique aiPhysique;
    private WinLostGui myWinLostGui;
    public PlayerMove myMove;
    private bool Finnished;
    private bool once;

    private float lastVieAI;
    private float lastVieHELI;
    private Param2Point myParam2Point;

    public int nbRocket = 8;
    public int currentNbRocket;
    /// <summary>
    /// Values of Mode. Mode starts at 0, so the AI begins in patrol.
    /// </summary>
    private const int mode_PATROUILLE = 0;
    private const int mode_FIRE = 1;
    private const int mode_DEMITOUR = 2;
    private const int mode_ESQUIVE = 3;

    private int Mode;

    public int ANGLE_LOCK_FIRE = 40;
    int ANGLE_LOCK_FIRE_BACK = 15;

    int DISTANCE_ESQUIVE = 6;
    int DISTANCEY_ESQUIVE = 4;

    private float timeBtw2COLLISION = 4;
    private float timeBtw2DEMITOUR = 10;
    public float timeBtw2FIRE = 5;
    public int timeMaxFIRE = 5;

    /// <summary>
    /// Starting at -2 means the first fire needs Time.time - (-2) &gt; timeBtw2FIRE. With the
    /// default of 5, no fire can start before 3 seconds of game time.
    /// </summary>
    private float timeSinceLastDemiTour = -2;
    private float timeSinceLastFire = -2;
    private float timeSinceLastCollision;
    private float timeCountSinceLastCheck;
    bool haveCollided;

    private AiEsquive aiEsquive;
    private AiFire aiFire;


    public CopterPhysique heliPhysique;

    private float DefaultXVieHeli;
    private bool once2;

    void Start()
    {
        // Starting at 0.5 lets the wait1sec >= 0 gate in Update pass from the first in-game frame.
        wait1sec = 0.5f;
        once = false;
        currentNbRocket = 0;

        // Both copters start at full health (100). The last-seen values copy these so the bars are
        // only recomputed after health changes.
        Config.currentScore2 = 100f;
        Config.currentScore3 = 100f;

        lastVieAI = Config.currentScore2;
        lastVieHELI = Config.currentScore3;
        Config.currentScore = 0f;

        audio.volume = 0.8f;

        currentPos = GameObject.Find("ParcoursPos1");
        aiHeli = GameObject.Find("AI").transform;
        myHeli = GameObject.Find("Apache").transform;
        myPointToPointMove = (AiPointToPointMove)gameObject.GetComponent(typeof(AiPointToPointMove));
        aiEsquive = (AiEsquive)gameObject.GetComponent(typeof(AiEsquive));
        aiFire = (AiFire)gameObject.GetComponent(typeof(AiFire));
        aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
        aiPhysique = (AiPhysique)gameObject.GetComponent(typeof(AiPhysique));
        heliPhysique = (CopterPhysique)myHeli.gameObject.GetComponent(typeof(CopterPhysique));
        vGoal = currentPos.transform.position;
        myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        myMove = (PlayerMove)myHeli.GetComponent(typeof(PlayerMove));
        currentRectVieAI = aiVie.pixelInset;
        currentRectVieHELI = heliVie.pixelInset;
        // DefaultXVieHeli keeps the player bar's left edge. The full width is taken from the AI
        // bar and used for both bars.
        DefaultXVieHeli = currentRectVieHELI.x;
        largeurVie = currentRectVieAI.width;

        myParam2Point = new Param2Point();

    }

    void Update()
    {
        if (Config.Step == Config.stepInGame && wait1sec >= 0)
        {
            if (!once)
            {
                once = true;
                aiHeli.audio.Play();
            }

            if (lastVieAI != Config.currentScore2)
            {
                // Bar width is health percent of the full width; for example, health 40 with width
                // 200 gives 80. Negative health is clamped to width 0. The colour is green above
                // 50, yellow above 30 and red otherwise, all at alpha 0.4.
                currentRectVieAI.width = (Config.currentScore2 * largeurVie) / 100f;
                if (currentRectVieAI.width < 0) currentRectVieAI.width = 0;
                if (Config.currentScore2 > 50)
                {
                    currentColorVie = new Color(0, 1, 0, 0.4f);
                }
                else if (Config.currentScore2 > 30)
                {
                    currentColorVie = new Color(1, 1, 0, 0.4f);
                }
                else
                {
                    currentColorVie = new Color(1, 0, 0, 0.4f);
                }
                aiVie.color = currentColorVie;


                aiVie.pixelInset = currentRectVieAI;
            }
            if (lastVieHELI != Config.currentScore3)
            {
                currentRectVieHELI.width = (Config.currentScore3 * largeurVie) / 100f;
                if (currentRectVieHELI.width < 0) currentRectVieHELI.width = 0;
                // The player bar shrinks toward its right edge. With left edge 10, full width 200
                // and width 80, x becomes 10 + 200 - 80 = 130.
                currentRectVieHELI.x = DefaultXVieHeli + largeurVie - currentRectVieHELI.width;
                if (Config.currentScore3 > 50)
                {
                    currentColorVie = new Color(0, 1, 0, 0.4f);
                }
                else if (Config.currentScore3 > 30)
                {
                    currentColorVie = new Color(1, 1, 0, 0.4f);
                }
                else
                {
                    currentColorVie = new Color(1, 0, 0, 0.4f);
                }

                heliVie.color = currentColorVie;
                heliVie.pixelInset = currentRectVieHELI;
            }

            // Config.currentScore holds the player's rocket count, which the star rating below
            // checks against zero.
            Config.currentScore = myMove.nbRocket;

            if (Config.currentScore2 <= 0)
            {
                // On the first frame the AI has no health, it is made to fall and its health is
                // clamped to 0. The player's gun is stopped if it is firing, and the AI's machine
                // gun is switched on.
                if (!Finnished)
                {
                    Finnished = true;
                    aiMove.Falled();
                    Config.currentScore2 = 0;
                    if (myMove.fireGun) myMove.FireGun();
                    aiMove.FireMachineGun(true);
                }
                // Once AiPhysique reports the AI dead, once2 makes the gun stop and the star
                // rating happen a single time.
                if (aiPhysique.isDead && !once2)
                {
                    once2 = true;
                    aiMove.FireMachineGun(false);

                    float vieHeli = Config.currentScore3;
                    // When opt3 is 0, three stars need a rocket count of 0; otherwise the player's
                    // health is compared with star2. Any other opt3 rates health against star3 and
                    // star2. For example, star3 80, star2 50 and health 60 give 2 stars.
                    if (Config.currentMISSION.opt3 == 0)
                    {
                        if (Config.currentScore == 0)
                        {
                            Config.winNbStar = 3;
                        }
                        else
                        {
                            if (vieHeli >= Config.currentMISSION.star2)
                            {
                                Config.winNbStar = 2;
                            }
                            else
                            {
                                Config.winNbStar = 1;
                            }
                        }
                    }
                    else
                    {
                        if (vieHeli >= Config.currentMISSION.star3)
                        {
                            Config.winNbStar = 3;
                        }
                        else if (vieHeli >= Config.currentMISSION.star2)
                        {
                            Config.winNbStar = 2;
                        }
                        else
                        {
                            Config.winNbStar = 1;
                        }
                    }
                    Invoke("youWin", 0.5f);
                }

                // Returning here keeps takeDecision from running after the AI is beaten.
                return;
            }
            else if (Config.currentScore3 <= 0 && !once2)
            {
                // Player defeated: once2 blocks repeats, both guns stop and the player's copter is
                // sent into its failing fall.
                once2 = true;
                if (myMove.fireGun) myMove.FireGun();
                aiMove.FireMachineGun(false);
                heliPhysique.HeliFailedFall();
                return;
            }

            // Computes the angle and distances from the AI to the player, relative to the AI's
            // yaw.
            myParam2Point.calculParam(aiHeli.position, myHeli.position, aiHeli.eulerAngles.y);
            takeDecision(haveCollided);
            // The collision flag counts for this frame only.
            haveCollided = false;


        }
        else
        {
            if (Config.Step == Config.stepInGame)
            {
                // Game time spent before the gate opens accumulates here.
                wait1sec += Time.deltaTime;
            }
        }
    }



    void takeDecision(bool haveCollided)
    {

        // The parameter shadows the field. A collision is kept only if more than timeBtw2COLLISION
        // (4 s) has passed since the last kept one; otherwise it is ignored for this call.
        if (haveCollided)
        {
            if ((Time.time - timeSinceLastCollision) > timeBtw2COLLISION)
            {
                timeSinceLastCollision = Time.time;
            }
            else
            {
                haveCollided = false;
            }
        }

        if (Mode == mode_PATROUILLE)
        {
            //check if is in the firing zone, then start firing
            if ((Time.time - timeSinceLastFire) > timeBtw2FIRE && Utils.IsInRange(myParam2Point.angleXZ, 0, ANGLE_LOCK_FIRE))
            {
                // Patrol switches to firing when the fire cooldown has passed and Utils.IsInRange
                // accepts the player's angle against 0 and ANGLE_LOCK_FIRE.
                aiMove.AllStop();
                Mode = mode_FIRE;
                aiFire.setMode(this);
                timeSinceLastFire = Time.time;
            }

            //check if the enemy is behind, then start demitour
            if ((Time.time - timeSinceLastDemiTour) > timeBtw2DEMITOUR
                && (myParam2Point.angleXZ > 180 - ANGLE_LOCK_FIRE_BACK || myParam2Point.angleXZ < -180 + ANGLE_LOCK_FIRE_BACK))
            {
                // A player behind the AI is one beyond ±165 degrees (180 - 15), and this is
                // checked at most every 10 seconds. Forward speed is cut by 1.5 and the U-turn
                // side is random. If both checks pass in one frame, this one wins and Mode ends as
                // U-turn.
                aiMove.AllStop();
                aiPhysique.vitesseZ /= 1.5f;
                if (Utils.nbRandom(2) == 0)
                {
                    aiMove.Uturn(-1);
                }
                else
                {
                    aiMove.Uturn(1);
                }
                Mode = mode_DEMITOUR;
                timeSinceLastDemiTour = Time.time;
            }
        }
        if (Mode == mode_DEMITOUR && aiPhysique.makeDemiTour == 0)
        {
            // When AiPhysique.makeDemiTour reads 0, the U-turn is over and firing starts with a
            // fresh timer.
            Mode = mode_FIRE;
            aiFire.setMode(this);
            timeSinceLastFire = Time.time;
        }

        if (Mode == mode_FIRE)
        {
            if ((Time.time - timeSinceLastFire) > timeMaxFIRE || aiFire.StopFire)
            {
                // Firing ends after timeMaxFIRE seconds or when AiFire raises StopFire. The AI
                // then goes back to patrol toward its next waypoint.
                aiMove.AllStop();
                Mode = mode_PATROUILLE;
                findNewDestination();
                aiMove.FireMachineGun(false);
                timeSinceLastFire = Time.time;
            }
        }


        //Check distance with enemy to dodge him
        if (Mode != mode_ESQUIVE && myParam2Point.distanceXZ < DISTANCE_ESQUIVE  && Mathf.Abs(myParam2Point.distanceY) < DISTANCEY_ESQUIVE)
        {
            // Dodging takes over from any mode when the player is under 6 units away horizontally
            // and under 4 vertically. The machine gun is turned on unless AiEsquive.setMode
            // returns 2.
            Mode = mode_ESQUIVE;
            if (aiEsquive.setMode(this) != 2)
            {
                aiMove.FireMachineGun(true);
            }
        }
        if (Mode == mode_ESQUIVE)
        {
            if (myParam2Point.distanceXZ >= DISTANCE_ESQUIVE || Mathf.Abs(myParam2Point.distanceY) >= DISTANCEY_ESQUIVE)
            {
                // Dodging ends as soon as either distance reaches its threshold.
                aiMove.AllStop();
                aiMove.FireMachineGun(false);
                Mode = mode_PATROUILLE;
                findNewDestination();
            }
        }

        switch (Mode)
        {
            case mode_PATROUILLE:
                timeCountSinceLastCheck += Time.deltaTime;
                // In patrol, the next waypoint is chosen when go reports under 7 remaining, or
                // after 10 seconds on the same leg.
                float currentToll = myPointToPointMove.go(vGoal);
                if (currentToll <= 7 || timeCountSinceLastCheck > 10)
                {
                    timeCountSinceLastCheck = 0;
                    findNewDestination();
                }
                break;

            case mode_FIRE:
                aiFire.fire(myParam2Point, haveCollided, this);
                break;
            case mode_ESQUIVE:
                aiEsquive.go(myParam2Point, haveCollided, this);
                break;
        }
    }
    private void findNewDestination()
    {
        aiMove.AllStop();
        // Follows the current waypoint's ParcoursInit.nextId links, picking at random when there
        // are several. With an empty list, currentPos stays put and vGoal is reset to the same
        // point.
        ParcoursInit imHere = (ParcoursInit)currentPos.GetComponent(typeof(ParcoursInit));
        if (imHere.nextId.Length > 1)
        {
            int who = UnityEngine.Random.Range(0, imHere.nextId.Length);
            currentPos = imHere.nextId[who];
        }
        else if (imHere.nextId.Length == 1)
        {
            currentPos = imHere.nextId[0];
        }
        vGoal = currentPos.transform.position;
    }

    void OnCollisionEnter(Collision check)
    {
        // Only contacts with objects on layers 12 or 13 set the flag, which Update passes to
        // takeDecision and then clears.
        if (check.gameObject.layer == 12 || check.gameObject.layer == 13)
        {
            haveCollided = true;
        }
    }



    void youWin()
    {
        // Stops the player's gun and movement, moves Config.Step to the end step and shows a win
        // box scored with the player's remaining health.
        if (myMove.fireGun) myMove.FireGun();
        Config.Step = Config.stepFin;

        myMove.AllStop();
        myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.currentScore3.ToString(), false);
    }

}
