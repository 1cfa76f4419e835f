/*
 * Pulses the material's alpha on a sine wave around initAlpha, swinging by deltaAlpha, with both
 * values on a 0-255 scale.
 */
using UnityEngine;

public class SinAlpha : MonoBehaviour
{
	public float Speed = 3f;

	public float initAlpha = 60f;

	public float deltaAlpha = 40f;

	private Renderer thisRenderer;

	private Color tmpColor;

	private float mytime;

	private void Start()
	{
		this.thisRenderer = base.renderer;
		this.mytime = 0f;
		this.tmpColor = base.renderer.material.color;
	}

	private void Update()
	{
		this.mytime += Time.deltaTime * this.Speed;
		// Keeping mytime within one period stops it from growing without limit.
		if (this.mytime >= Mathf.PI * 2f)
		{
			this.mytime = 0f;
		}
		// With the defaults, alpha runs from 20/255 to 100/255, about 0.08 to 0.39.
		this.tmpColor.a = (this.initAlpha + Mathf.Sin(this.mytime) * this.deltaAlpha) / 255f;
		this.thisRenderer.material.color = this.tmpColor;
	}
}
