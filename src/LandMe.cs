/*
 * Runs a mission in which the AI copter patrols a waypoint route until the player parks the boat,
 * then lands on it. Each in-game frame checks whether the boat is nearly still and lies within the
 * BoatEnd bounds plus a 1-unit margin. If so, it rates stars, deactivates the boat and switches to
 * atterrissage. Landing flies to ParcoursFin1, descends straight to ParcoursFin2, then freezes the
 * copter's physics, joints it to the boat and shows the win box. IsHardWay calls setHardWay, which
 * raises the rating.
 */
using System;
using UnityEngine;

public class LandMe : MonoBehaviour
{

    private Transform aiHeli;
    private Transform currentPos;
    private AiPointToPointMove myPointToPointMove;
    private AiMove aiMove;
    private Vector3 vGoal;
    private bool once;
    private bool isFinnished;
    private Write myWrite;

    private Transform ParcoursFin1;
    private Transform ParcoursFin2;

    private PhysiqueBoat myBoatPhysique;
    private Renderer myBoatRenderer;
    private AiPhysique myAiPhysique;
    private bool goAtterrisage;
    private Vector3 minBoat;
    private Vector3 maxBoat;
    private Vector3 minEnd;
    private Vector3 maxEnd;
    private GameObject myBoatEnd;
    private WinLostGui myWinLostGui;
    private bool takeHardWay;
    private Clignote myWarn;
    private float timeBeforeForceEnd = 0;

    void Start()
    {
        Config.currentScore = 0;
        Config.winScore = "NO";

        takeHardWay = false;
        goAtterrisage = false;
        aiHeli = GameObject.Find("AI").transform;
        myAiPhysique = (AiPhysique)GameObject.Find("AI").GetComponent(typeof(AiPhysique));
        currentPos = GameObject.Find("ParcoursPos1").transform;
        myWinLostGui = (WinLostGui)GameObject.Find("WinLostBox").GetComponent(typeof(WinLostGui));
        audio.volume = 0.7f;
        once = false;
        isFinnished = false;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myWarn = (Clignote)GameObject.Find("PadFin").GetComponent(typeof(Clignote));
        aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
        myPointToPointMove = (AiPointToPointMove)gameObject.GetComponent(typeof(AiPointToPointMove));
        ParcoursFin1 = GameObject.Find("ParcoursFin1").transform;
        ParcoursFin2 = GameObject.Find("ParcoursFin2").transform;
        myBoatPhysique = (PhysiqueBoat)GameObject.Find("Boat").GetComponent(typeof(PhysiqueBoat));
        myBoatRenderer = GameObject.Find("BoatModele").renderer;
        myBoatEnd = GameObject.Find("BoatEnd");
        // The end zone bounds are read once here, so later movement of BoatEnd is not followed.
        minEnd = myBoatEnd.renderer.bounds.min;
        maxEnd = myBoatEnd.renderer.bounds.max;
        vGoal = currentPos.position;
        timeBeforeForceEnd = 0;
    }
    public void setHardWay()
    {
        takeHardWay = true;
        // Config.currentScore becomes 1 to record that the hard route was taken.
        Config.currentScore = 1;
    }

    void Update()
    {
        // The copter and boat sounds start at the rotation step, before play begins.
        if (Config.Step == Config.stepRotationHeli && !once)
        {
            aiHeli.audio.Play();
            once = true;
            myBoatPhysique.audio.Play();
        }
        if (Config.Step != Config.stepInGame || isFinnished) { return; }
        minBoat = myBoatRenderer.bounds.min;
        maxBoat = myBoatRenderer.bounds.max;

        float boundMargin = 1f;

        // Both the min and max corners must fall inside the end zone widened by the margin. For
        // example, an end x range of 10 to 20 accepts boat x values from 9 to 21. Forward speed
        // must also be under 0.7 and vertical speed under 0.05.
        if (!goAtterrisage
            && Mathf.Abs(myBoatPhysique.vitesseZ) < 0.7f
            && Mathf.Abs(myBoatPhysique.vitesseY) < 0.05f
            && minBoat.x >= minEnd.x - boundMargin && minBoat.x <= maxEnd.x + boundMargin
            && maxBoat.x >= minEnd.x - boundMargin && maxBoat.x <= maxEnd.x + boundMargin
            && minBoat.z >= minEnd.z - boundMargin && minBoat.z <= maxEnd.z + boundMargin
            && maxBoat.z >= minEnd.z - boundMargin && maxBoat.z <= maxEnd.z + boundMargin)
        {
            goAtterrisage = true;
            currentPos = ParcoursFin1;
            myWarn.setWarning();
            myWrite.ecrire("Boat is parked !", "Copter will land on it", 6, 1, -1);

            myBoatPhysique.isActive = false;
            myBoatEnd.renderer.enabled = false;
            GameObject.Find("Parcours").audio.Play();
            // Three stars need the hard route and winScore still "NO". winScore "NO" alone gives
            // two, and anything else gives one.
            if (takeHardWay && Config.winScore == "NO")
            {
                Config.winNbStar = 3;
            }
            else if (Config.winScore == "NO")
            {
                Config.winNbStar = 2;
            }
            else
            {
                Config.winNbStar = 1;
            }
        }

        if (goAtterrisage)
        {
            atterrissage();
        }
        else
        {
            float result = myPointToPointMove.go(vGoal);
            ParcoursInit imHere = (ParcoursInit)currentPos.GetComponent(typeof(ParcoursInit));
            // The arrival threshold comes from the current waypoint's ParcoursInit.DistanceEnd
            // instead of a fixed 7.
            if (result < imHere.DistanceEnd)
            {
                aiMove.AllStop();
                if (imHere.nextId.Length > 1)
                {
                    int who = UnityEngine.Random.Range(0, imHere.nextId.Length);
                    currentPos = imHere.nextId[who].transform;
                }
                else if (imHere.nextId.Length == 1)
                {
                    currentPos = imHere.nextId[0].transform;
                }
                vGoal = currentPos.transform.position;
            }
        }
    }

    void atterrissage()
    {
        timeBeforeForceEnd += Time.deltaTime;
        vGoal = currentPos.position;
        float result;

        // Over ParcoursFin2, all other motion is stopped and the copter only descends. Progress is
        // measured as the vertical gap alone.
        if (currentPos == ParcoursFin2)
        {
            aiMove.AllStop();
            aiMove.Altitude(-1);
            result = Mathf.Abs(aiHeli.position.y - vGoal.y);
        }
        else
        {
            // A 10-degree limit means forward thrust is only given when the copter nearly faces
            // ParcoursFin1.
            result = myPointToPointMove.go(vGoal, 10);
        }

        ParcoursInit imHere = (ParcoursInit)currentPos.GetComponent(typeof(ParcoursInit));
        if (result < imHere.DistanceEnd)
        {
            if (currentPos == ParcoursFin1)
            {
                currentPos = ParcoursFin2;
            }
            else
            {


                // Touchdown: AI physics is turned off and a FixedJoint ties the copter to the
                // boat's rigidbody so it rides with the boat.
                isFinnished = true;
                myAiPhysique.isActive = false;
                FixedJoint f = aiHeli.gameObject.AddComponent<FixedJoint>();
                f.connectedBody = myBoatPhysique.rigidbody;


                Config.Step = Config.stepFin;
                aiHeli.audio.Stop();
                myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore, true);
            }
        }
        Utils.Log(timeBeforeForceEnd);
        // After 8 seconds of landing the copter is attached to the boat where it is, so the
        // mission cannot hang, unless it landed this frame. isFinnished stops further calls in
        // later frames.
        if (timeBeforeForceEnd > 8 && !isFinnished)
        {
            isFinnished = true;
            myAiPhysique.isActive = false;
            FixedJoint f = aiHeli.gameObject.AddComponent<FixedJoint>();
            f.connectedBody = myBoatPhysique.rigidbody;

            Config.Step = Config.stepFin;
            aiHeli.audio.Stop();
            myWinLostGui.ShowResultBox(true, Config.winNbStar, Config.winScore, true);
        }
    }

}
