/*
 * Steers the AI copter toward a target point, one call per frame. It compares the remaining
 * heading angle, height gap and horizontal distance with the distance each axis would need to
 * coast to a stop. From that it starts or cancels turn, climb and forward commands on AiMove.
 * Start caches the copter transform, the sibling AiMove and AiPhysique, and a Param2Point helper,
 * so go must only run after Start. go returns Param2Point.maxDistance, which callers compare with
 * a threshold to decide when a waypoint is reached.
 */
using UnityEngine;
public class AiPointToPointMove : MonoBehaviour
{
    private const float minDistance = 2; //m
    private const float minAngle = 2; //°

    private float distanceRotationForDcc;
    private float distanceTransForDcc;
    private float distanceAltitudeForDcc;

    private AiMove aiMove;

    private AiPhysique physiqueAi;
    private Transform aiHeli;

    private Param2Point myParam2Point;

    private float tmpSign;

    void Start()
    {
        aiHeli = GameObject.Find("AI").transform;
        aiMove = (AiMove)gameObject.GetComponent(typeof(AiMove));
        physiqueAi = (AiPhysique)gameObject.GetComponent(typeof(AiPhysique));
        myParam2Point = new Param2Point();
    }

    #region Methode pour aller d'un point a un autre
    public float go(Vector3 vGoal)
    {
        // Uses 70 degrees as the widest heading error at which forward thrust is still allowed.
        return go(vGoal, 70);
    }
    public float go(Vector3 vGoal, float CONFIGminANGLE)
    {
        myParam2Point.calculParam(aiHeli.position, vGoal, aiHeli.eulerAngles.y);

        // Each stopping distance is a·t²/2 with t = v/a, which equals v²/(2a). For example, speed
        // 10 and attenuation 5 give t = 2 and a distance of 10. The sign of the speed cancels in
        // the square.
        float timeToStop = (physiqueAi.vitesseX / physiqueAi.ATTENUATION_ROTATION);
        distanceRotationForDcc = physiqueAi.ATTENUATION_ROTATION * timeToStop * timeToStop / 2;
        timeToStop = (physiqueAi.vitesseZ / physiqueAi.ATTENUATION_TRANSLATION);
        distanceTransForDcc = physiqueAi.ATTENUATION_TRANSLATION * timeToStop * timeToStop / 2;
        timeToStop = (physiqueAi.vitesseY / physiqueAi.ATTENUATION_ALTITUDE);
        distanceAltitudeForDcc = physiqueAi.ATTENUATION_ALTITUDE * timeToStop * timeToStop / 2;

        /*--------------------- GESTION DE LA ROTATION -------------------------*/
        if (Mathf.Abs(myParam2Point.angleXZ) > distanceRotationForDcc && Mathf.Abs(myParam2Point.angleXZ) >= minAngle)
        {
            // Tourner is sent only when no turn force is active or the force points the wrong way,
            // so an ongoing turn is not re-issued every frame.
            tmpSign = Mathf.Sign(myParam2Point.angleXZ);
            if (physiqueAi.forceX == 0 || Mathf.Sign(physiqueAi.forceX) != tmpSign)
                aiMove.Tourner(tmpSign);
        }
        else if (Mathf.Abs(myParam2Point.angleXZ) <= distanceRotationForDcc && physiqueAi.forceX != 0)
        {
            // Once the remaining angle fits inside the braking distance, the turn is cut so the
            // copter coasts onto the heading.
            aiMove.Tourner(0);
        }
        /*--------------------- GESTION DE L'ALTITUDE -------------------------*/
        if (Mathf.Abs(myParam2Point.distanceY) > distanceAltitudeForDcc && Mathf.Abs(myParam2Point.distanceY) >= minDistance)
        {
            // Same scheme as rotation, applied to the height gap with a 2-unit dead zone.
            tmpSign = Mathf.Sign(myParam2Point.distanceY);
            if (physiqueAi.forceY == 0 || Mathf.Sign(physiqueAi.forceY) != tmpSign)
                aiMove.Altitude(tmpSign);
        }
        else if (Mathf.Abs(myParam2Point.distanceY) <= distanceAltitudeForDcc && physiqueAi.forceY != 0)
        {
            aiMove.Altitude(0);
        }
        /*--------------------- GESTION DE LA TRANSLATION -------------------------*/
        if (Mathf.Abs(myParam2Point.angleXZ) < CONFIGminANGLE)
        {
            // Forward thrust is allowed only while the target lies within CONFIGminANGLE degrees
            // of the nose. Otherwise the branch at the end cuts any forward force, so the copter
            // turns in place first.
            if (myParam2Point.distanceXZ > distanceTransForDcc)
            {
                if (physiqueAi.forceZ == 0)
                {
                    // Avancer(1) is sent only when no forward force is active, and it is cut once
                    // the horizontal distance falls inside the braking distance.
                    aiMove.Avancer(1);
                }
            }
            else if (physiqueAi.forceZ != 0)
            {
                aiMove.Avancer(0);
            }
        }
        else if (physiqueAi.forceZ != 0)
        {
            aiMove.Avancer(0);
        }
        return myParam2Point.maxDistance();

    }
    
    #endregion
}
