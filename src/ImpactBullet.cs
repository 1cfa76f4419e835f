/*
 * Shows a bullet-hole texture at a random spot with a random impact sound. The hole stays opaque
 * for one second, fades over the next, then destroys its own game object. Start picks everything
 * once; OnGUI draws and counts down.
 */
using UnityEngine;

public class ImpactBullet : MonoBehaviour
{
    private float lifeBullet;
    private float sizeBullet = 72f;
    private Rect bulletRect;
    public AudioClip impact1;
    public AudioClip impact2; 
    public AudioClip impact3;
    public AudioClip impact4;
    public AudioClip impact5;
    public Texture2D bulletTexture;

    private void Start()
    {
        int aleaSound = Utils.nbRandom(5);

        // impact1 is the fallback, so a random result outside 0 to 4 still plays a clip.
        AudioClip soundToPlay = impact1;
        switch (aleaSound)
        {
            case 0:
                soundToPlay = impact1;
                break;
            case 1:
                soundToPlay = impact2;
                break;
            case 2:
                soundToPlay = impact3;
                break;
            case 3:
                soundToPlay = impact4;
                break;
            case 4:
                soundToPlay = impact5;
                break;
        }
        audio.PlayOneShot(soundToPlay);

        // The random value is shifted 200 fictive units right (100 down for Y) before scaling to
        // screen pixels.
        float impactPositionX = (Utils.nbRandom((int)(Config.FictifWidth - 400f)) + 200) * Config.WidthRatio;
        float impactPositionY = (Utils.nbRandom((int)(Config.FictifHeight - 200f)) + 100) * Config.HeightRatio;

        lifeBullet = 2;

        sizeBullet *= Config.WidthRatio;

        // The rect is centred on the impact point: with WidthRatio 1.5 the size is 108 and the
        // corner sits 54 pixels left of and above it.
        bulletRect = new Rect(impactPositionX - sizeBullet / 2, impactPositionY - sizeBullet / 2, sizeBullet, sizeBullet);
    }

    void OnGUI()
    {
        if (lifeBullet > 0)
        {
            // OnGUI runs for several events a frame; the life drains once, on the repaint.
            if (Event.current.type == EventType.Repaint)
                lifeBullet -= Time.deltaTime;
            GUI.color = new Vector4(1f, 1f, 1f, lifeBullet > 1 ? 1f : lifeBullet);
            GUI.DrawTexture(bulletRect, bulletTexture);
        }else
        {
            Destroy(this.gameObject);
        }
    }
}
