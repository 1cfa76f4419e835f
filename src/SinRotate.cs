/*
 * Swings the local Y angle as Init + DistX*sin(timeX) and leaves the X and Z angles as they are.
 */
using UnityEngine;

public class SinRotate : MonoBehaviour
{
	private Transform thisTransform;

	public float HzX = 1f;

	public float DistX = 45f;

	public float timeX;

	public float Init;

	private void Start()
	{
		this.thisTransform = base.transform;
	}

	private void Update()
	{
		// The sine argument is in radians, so HzX 1 gives one full swing about every 6.28 s. timeX
		// is never wrapped.
		this.timeX += Time.deltaTime * this.HzX;
		float angleY = Mathf.Sin(this.timeX) * this.DistX + this.Init;
		Vector3 localAngles = this.thisTransform.localEulerAngles;
		localAngles.y = angleY;
		this.thisTransform.localEulerAngles = localAngles;
	}
}
