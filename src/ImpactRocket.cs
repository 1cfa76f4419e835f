/*
 * Draws a rocket texture near screen centre, tilted and scaled at random. It stays opaque for 1.5
 * seconds and fades for one more, then destroys its own game object. Start fixes the size,
 * position and angle once; OnGUI draws and counts down.
 */
using UnityEngine;

public class ImpactRocket : MonoBehaviour
{
    private float scaleRocket;
    private float angleRocket;
    private float xRocket;
    private float yRocket;

    private float lifeRocket;

    private float sizeRocketX = 44f;
    private float sizeRocketY = 250f;

    private float tailleX;
    private float tailleY;

    private Rect rocketRect;
    private Vector2 rocketPivot;

    public Texture2D rocketTexture;

    private void Start()
    {
        // One random sign decides both the tilt direction and the side of centre where the rocket
        // is offset.
        int directionX = Utils.nbRandom(2) == 0 ? -1 : 1;

        lifeRocket = 2.5f;

        sizeRocketX *= Config.WidthRatio;
        sizeRocketY *= Config.HeightRatio;

        // A random value r gives scale (r+70)/100, e.g. r=10 scales the 44 by 250 base size by
        // 0.8.
        scaleRocket = ((float)Utils.nbRandom(30) + 70) / 100;
        angleRocket = (Utils.nbRandom(30) + 5) * directionX;

        xRocket = ((Config.FictifWidth / 2f) + (Utils.nbRandom(150) * directionX)) * Config.WidthRatio;
        yRocket = ((Config.FictifHeight / 2f) + (Utils.nbRandom(50) * directionX)) * Config.HeightRatio;

        tailleX = sizeRocketX * scaleRocket;
        tailleY = sizeRocketY * scaleRocket;

        // The pivot is the rect's top-left corner, so the rotation swings the texture around that
        // corner rather than its centre.
        rocketPivot = new Vector2(xRocket - tailleX / 2, yRocket - tailleY / 2);

        rocketRect = new Rect(rocketPivot.x, rocketPivot.y, tailleX, tailleY);
    }

    void OnGUI()
    {
        if(lifeRocket > 0)
        {
            // OnGUI runs for several events a frame; the life drains once, on the repaint.
            if (Event.current.type == EventType.Repaint)
                lifeRocket -= Time.deltaTime;
            GUI.color = new Vector4(1f, 1f, 1f, lifeRocket > 1 ? 1f : lifeRocket);
            GUIUtility.RotateAroundPivot(angleRocket, rocketPivot);
            GUI.DrawTexture(rocketRect, rocketTexture);

        }else
        {
            Destroy(this.gameObject);
        }
    }
}
