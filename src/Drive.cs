/*
 * Applies a constant -100 motor torque to both wheels every physics step, caps speed at 2 units
 * per second, and zeroes the rigidbody's centre of mass at start.
 */
using UnityEngine;

public class Drive : MonoBehaviour {
public WheelCollider left;
public WheelCollider right;
	// Use this for initialization
	void Start () {

		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = 0;
		centerOfMass.x = 0;
		centerOfMass.z = 0;
		rigidbody.centerOfMass = centerOfMass;

    }
	
	void FixedUpdate()
	{
		left.motorTorque = -100;
		right.motorTorque = -100;

        if (rigidbody.velocity.magnitude > 2f)
        {
            rigidbody.velocity = rigidbody.velocity.normalized * 2f;
		}
	
	}
	
}
