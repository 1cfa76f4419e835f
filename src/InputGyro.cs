/*
 * Converts the accelerometer into pitch and roll inputs in -1..1. UpdateMe reads the sensor and
 * rezeroes roll every frame while Config.Step is stepInGameButNotReady. It wraps roll relative to
 * that zero into -180..180, then clamps pitch to ±25 and roll to ±20 before scaling.
 */
using UnityEngine;

public class InputGyro : MonoBehaviour
{

    public float defaultRoll;

    public float pitch;
    public float roll;

    float pitchReal;
    float rollReal;

    public void StartMe()
    {

    }

    public void UpdateMe()
    {
	
        getNormalizeGyroValue();
 	
        if (Config.Step == Config.stepInGameButNotReady)
        {         
            ResetRoll();    
        }
        
        // E.g. rollReal 170 with defaultRoll -170 gives 340, which wraps to -20.
        roll = rollReal - defaultRoll;

        if (roll > 180f)
        {
            roll = (-360f)+roll;            
        }
        else if (roll < -180f)
        {
            roll = (360f)+roll;            
        }


        pitch = pitchReal;

        if (pitch < -25f)
            pitch = -25f;
        else if (pitch > 25f)
            pitch = 25f;


        if (roll < -20f)
            roll = -20f;
        else if (roll > 20f)
            roll = 20f;

        pitch /= 25f;
        roll /= 20f;

    }


        private void getNormalizeGyroValue()
        {


            // Scaling by 90 maps each gravity component of -1..1 to -90..90. When z is positive,
            // roll is mirrored, e.g. 60 becomes 120.
            Vector3 acc = Input.acceleration * 90;

            pitchReal = acc.x;
            rollReal = -acc.y;


            if (rollReal > 0f && acc.z > 0f)
            {
                rollReal = 180f - rollReal;
            }
            else if (rollReal < 0f && acc.z > 0f)
            {
                rollReal = -180f - rollReal;
            }

        }




    public void ResetRoll()
    {

        //Get default roll
        defaultRoll = rollReal;
    }
}
