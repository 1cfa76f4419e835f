/*
 * Spins its object about the local Z axis at rotationSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

public class RotateGun : MonoBehaviour
{
	private Transform thisTransform;

	public float rotationSpeed = 100f;

	private void Start()
	{
		this.thisTransform = base.transform;
	}

	private void Update()
	{
		this.thisTransform.Rotate(new Vector3(0f, 0f, this.rotationSpeed * Time.deltaTime));
	}
}
