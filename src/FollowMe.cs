/*
 * Runs a chase mission in which the AI copter flies a waypoint route and the player must keep up.
 * After 0.6 s of in-game time, each frame measures the gap in tenths of a unit and fails the
 * mission through HeliFailed when it exceeds DistanceFailed. The largest gap is kept as
 * Config.currentScore. When the route's last waypoint is reached, it flashes the landing pad,
 * rates stars on the largest gap and stops its per-frame work.
 */
using System;
using UnityEngine;

public class FollowMe : MonoBehaviour
{

    private GameObject currentPos;
    private AiPointToPointMove myPointToPointMove;
    private AiMove aiMove;
    private Vector3 vGoal;

    private Transform myHeli;
    private Transform aiHeli;
    private float maxDistance = 0;
    private float distance = 1000; //m
    public float DistanceFailed = 2; //m
    private Clignote myWarn;
    private bool isFinnished;
    private Write myWrite;
    private bool once;
    private float wait1sec;

    private HeliFailed myHeliFailed;

    void Start()
    {
        // Starts at 0, so the Update gate needs 0.6 s of in-game time accumulated in the else
        // branch.
        wait1sec = 0;
        Config.winScore = "0.7";
        Config.currentScore = 0.7f;
        distance = 1000;
        isFinnished = false;
        maxDistance = 0;
        audio.volume = 0.8f;
        once = false;
        currentPos = GameObject.Find("ParcoursPos1");
        aiHeli = GameObject.Find("AI").transform;
        myHeli = GameObject.Find("Apache").transform;
        myPointToPointMove = (AiPointToPointMove)gameObject.GetComponent(typeof(AiPointToPointMove));
        aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
        vGoal = currentPos.transform.position;
        myWarn = (Clignote)GameObject.Find("PadFin").GetComponent(typeof(Clignote));

        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myHeliFailed = (HeliFailed)GameObject.Find("HeliFailed").GetComponent(typeof(HeliFailed));
    }

    void Update()
    {
        if (Config.Step == Config.stepInGame && !isFinnished && wait1sec >= 0.6f)
        {
            if (!once)
            {
                once = true;
                aiHeli.audio.Play();
            }

            //check distance
            distance = Mathf.Floor(Vector3.Distance(myHeli.position, aiHeli.position)) / 10;
            // The gap is floor(distance)/10; for example, 23.7 becomes 23 and then 2.3, which
            // exceeds the default limit of 2 and fails.
            if (distance > DistanceFailed && Config.Step == Config.stepInGame)
            {
                myWrite.hasFailedExplication = true;
                myWrite.failedExplication = "You have been distanced";
				myHeliFailed.failedFin(3);
            }

            if (distance > maxDistance) maxDistance = distance;
            Config.currentScore = maxDistance;
            Config.winScore = distance.ToString("F1");

            // A waypoint counts as reached when go reports under 7 remaining.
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
                    // No successor means the route is done. isFinnished stops the Update body from
                    // then on.
                    isFinnished = true;
                    myWarn.setWarning();


                    myWrite.ecrire("Nobody can outrun you !", "Go to the red Pad", 6, 1, -1);
                    float newDistanceScore = maxDistance;
                    // A smaller largest gap is better: at most star3 gives 3 stars, at most star2
                    // gives 2. For example, star3 1.0, star2 1.5 and a gap of 1.2 give 2 stars.
                    if (newDistanceScore <= Config.currentMISSION.star3)
                    {
                        Config.winNbStar = 3;
                    }
                    else if (newDistanceScore <= Config.currentMISSION.star2)
                    {
                        Config.winNbStar = 2;
                    }
                    else
                    {
                        Config.winNbStar = 1;
                    }
                    Config.winScore = newDistanceScore.ToString("F1");
                    myWrite.changeTextFin();
                }
                // When the route has ended, currentPos is unchanged, so vGoal stays on the last
                // point.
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
}
