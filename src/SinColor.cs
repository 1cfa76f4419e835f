/*
 * Pulses the material's color by ±30 on a 0-255 scale around a base chosen at Start. The base is
 * green when the mission's opt2 is nonzero and blue otherwise.
 */
using UnityEngine;

public class SinColor : MonoBehaviour
{
	public float Speed = 3f;

	private Renderer thisRenderer;

	private Color tmpColor;

	private float mytime;

	private float r;

	private float g;

	private float b;

	private void Start()
	{
		this.thisRenderer = base.renderer;
		this.mytime = 0f;
		// opt2 is read only once, so changing it later does not change the base.
		if (Config.currentMISSION.opt2 != 0f)
		{
			this.r = 0f;
			this.g = 187f;
			this.b = 8f;
		}
		else
		{
			this.r = 60f;
			this.g = 135f;
			this.b = 188f;
		}
		this.tmpColor = new Color(this.r / 255f, this.g / 255f, this.b / 255f);
	}

	private void Update()
	{
		this.mytime += Time.deltaTime * this.Speed;
		if (this.mytime >= Mathf.PI * 2f)
		{
			this.mytime = 0f;
		}
		// All three channels move together. With the green base, r swings from -30/255 to 30/255
		// and b from -22/255 to 38/255.
		this.tmpColor.r = (this.r + Mathf.Sin(this.mytime) * 30f) / 255f;
		this.tmpColor.g = (this.g + Mathf.Sin(this.mytime) * 30f) / 255f;
		this.tmpColor.b = (this.b + Mathf.Sin(this.mytime) * 30f) / 255f;
		this.thisRenderer.material.color = this.tmpColor;
	}
}
