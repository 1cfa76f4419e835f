/*
 * Spins its object about the local Y axis at rotationSpeed degrees per second. Start resets the
 * speed to rotationSpeedInit.
 */
using UnityEngine;

public class RotateY : MonoBehaviour
{
	private Transform thisTransform;

	public float rotationSpeedInit = 400f;

	public float rotationSpeed = 400f;

	public float getSpeed()
	{
		return this.rotationSpeed;
	}

	private void Start()
	{
		this.thisTransform = base.transform;
		this.setSpeed(0f);
	}

	public void setSpeed(float one)
	{
		// Each unit of input adds 200 deg/s to the base. With the default of 400, setSpeed(1)
		// gives 600.
		this.rotationSpeed = this.rotationSpeedInit + one * 200f;
	}

	public void setSpeedAbs(float one)
	{
		// Sets the speed directly, ignoring rotationSpeedInit.
		this.rotationSpeed = one;
	}

	private void Update()
	{
		this.thisTransform.Rotate(new Vector3(0f, this.rotationSpeed * Time.deltaTime, 0f));
	}
}
