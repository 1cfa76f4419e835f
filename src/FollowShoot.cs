/*
 * Runs a mission in which the player must shoot down the AI copter before it finishes its waypoint
 * route. While in game, each frame redraws the AI health bar from Config.currentScore2 and counts
 * elapsed time into Config.winScore. It also steers the AI along ParcoursInit links, and reaching
 * a waypoint with no successor fails the mission. When health reaches zero, the AI is made to
 * fall. Once AiPhysique reports it dead, stars are rated from the mission settings and youWin
 * shows the result box 1.5 s later.
 */
using System;
using UnityEngine;

public class FollowShoot : MonoBehaviour
{

    private GameObject currentPos;
    private AiPointToPointMove myPointToPointMove;
    private AiMove aiMove;
    private Vector3 vGoal;

    private Transform myHeli;
    private Transform aiHeli;

    private Write myWrite;
    private bool once;
    private bool once2;
    private float wait1sec;

    private HeliFailed myHeliFailed;

    public GUITexture myVie;

    private float largeurVie;
    private Rect currentRectVie;
    private Color currentColorVie;

    private AiPhysique aiPhysique;
    private WinLostGui myWinLostGui;
    private PlayerMove myMove;
    private bool Finnished;
    private float mytime;
    private float lastVie;

    void Start()
    {
        // At 0 the wait1sec >= 0 gate already passes, so the mission runs from the first in-game
        // frame.
        wait1sec = 0;
        mytime = 0;
        Config.winScore = "0.7";

        Config.currentScore2 = 100f;
        lastVie = Config.currentScore2;

        Config.currentScore = 0f;

        audio.volume = 0.8f;
        once = false;
        once2 = false;
        currentPos = GameObject.Find("ParcoursPos1");
        aiHeli = GameObject.Find("AI").transform;
        myHeli = GameObject.Find("Apache").transform;
        myPointToPointMove = (AiPointToPointMove)gameObject.GetComponent(typeof(AiPointToPointMove));
        aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
        vGoal = currentPos.transform.position;


        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myHeliFailed = (HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));

        aiPhysique = (AiPhysique)GameObject.Find("AI").GetComponent(typeof(AiPhysique));
        myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        myMove = (PlayerMove)myHeli.GetComponent(typeof(PlayerMove));
        currentRectVie = myVie.pixelInset;
        largeurVie = currentRectVie.width;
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

            if (lastVie != Config.currentScore2)
            {
                // Width is health percent of the full width, clamped at 0. The colour is green
                // above 50, yellow above 30 and red otherwise.
                currentRectVie.width = (Config.currentScore2 * largeurVie) / 100f;
                if (currentRectVie.width < 0) currentRectVie.width = 0;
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


                myVie.color = currentColorVie;
                myVie.pixelInset = currentRectVie;
            }

            if (Config.currentScore2 <= 0)
            {
                if (!Finnished)
                {
                    // The first zero-health frame makes the AI fall, clamps health to 0 and stops
                    // the player's gun if it is firing.
                    Finnished = true;
                    aiMove.Falled();
                    Config.currentScore2 = 0;
                    if (myMove.fireGun) myMove.FireGun();
                }
                if (aiPhysique.isDead && !once2)
                {
                    once2 = true;
                    // Rounds to one decimal: 12.34 becomes 123.4, then 123, then 12.3.
                    float newTimeScore = Mathf.Round(mytime * 10) / 10;
                    

                    // When opt3 is 0, three stars need a rocket count of 0 (set from PlayerMove
                    // below); otherwise the time must be at most star2 for two stars. Any other
                    // opt3 gives three stars when AiPhysique.killWater is set, and otherwise uses
                    // the same time rule.
                    if (Config.currentMISSION.opt3 == 0)
                    {
                        if (Config.currentScore == 0)
                        {
                            Config.winNbStar = 3;
                        }
                        else
                        {
                            if (newTimeScore <= Config.currentMISSION.star2)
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
                        if (aiPhysique.killWater)
                        {
                            Config.winNbStar = 3;
                        }
                        else
                        {
                            if (newTimeScore <= Config.currentMISSION.star2)
                            {
                                Config.winNbStar = 2;
                            }
                            else
                            {
                                Config.winNbStar = 1;
                            }
                        }
                    }

                    Invoke("youWin", 1.5f);
                }



                // Returning keeps the timer and the AI route frozen after the kill.
                return;
            }

            
            
            // The mission clock runs at two thirds of real time: 3 real seconds add 2.
            mytime += Time.deltaTime / 1.5f;
            Config.winScore = mytime.ToString("F1");

            Config.currentScore = myMove.nbRocket;


            float result = myPointToPointMove.go(vGoal);
            if (result < 7)
            {
                aiMove.AllStop();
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
                else
                {
                    // The last waypoint was reached without a kill, so the mission is failed with
                    // an explanation for Write.
                    myWrite.hasFailedExplication = true;
                    myWrite.failedExplication = "You didn't shoot the copter";
					myHeliFailed.failedFin(3);
                }
                vGoal = currentPos.transform.position;
            }
        }
        else
        {
            if (Config.Step == Config.stepInGame)
            {
                wait1sec += Time.deltaTime;
            }
        }
    }

    void youWin()
    {
        // Stops the player's gun and movement, ends the step and shows the win box with the time
        // score.
        if (myMove.fireGun) myMove.FireGun();
        Config.Step = Config.stepFin;

        myMove.AllStop();
        myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore, false);
    }


}
