/*
 * Pulses a uniform local scale as the X scale at Start plus Scale*sin(time). With a starting scale
 * of 1 and Scale 1, the scale runs from 0 to 2.
 */
using UnityEngine;

public class SinScale : MonoBehaviour
{
	private Transform thisTransform;

	public float Speed = 1f;

	private float mytime;

	public float Scale = 1f;

	private Vector3 tmpScale;

	private float initScale = 1f;

	private void Start()
	{
		this.thisTransform = base.transform;
		// Only X is sampled. Y and Z are overwritten with the same value every frame, so a
		// non-uniform starting scale becomes uniform.
		this.initScale = this.thisTransform.localScale.x;
		this.mytime = 0f;
		this.tmpScale = new Vector3(0f, 0f, 0f);
	}

	private void Update()
	{
		this.mytime += Time.deltaTime * this.Speed;
		if (this.mytime >= Mathf.PI * 2f)
		{
			this.mytime = 0f;
		}
		float currentScale = this.initScale + Mathf.Sin(this.mytime) * this.Scale;
		this.tmpScale.x = currentScale;
		this.tmpScale.y = currentScale;
		this.tmpScale.z = currentScale;
		this.thisTransform.localScale = this.tmpScale;
	}
}
