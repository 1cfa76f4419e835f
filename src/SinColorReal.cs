/*
 * Pulses each channel of ColorInit by ±Delta/255 on one shared sine of time, scaled by Speed, and
 * writes the result to the material.
 */
using UnityEngine;

public class SinColorReal : MonoBehaviour
{
	public float Speed = 3f;

	public float Delta = 30f;

	private Renderer thisRenderer;

	public Color ColorInit;

	private Color tmpColor;

	private float mytime;

	private float r;

	private float g;

	private float b;

	private float cdelta;

	private void Start()
	{
		this.thisRenderer = base.renderer;
		this.mytime = 0f;
		// Delta is on a 0-255 scale and is converted once. The default of 30 gives a swing of
		// about ±0.118.
		this.cdelta = this.Delta / 255f;
		this.r = this.ColorInit.r;
		this.g = this.ColorInit.g;
		this.b = this.ColorInit.b;
		// ColorInit's alpha is not carried over, because the three-argument Color constructor sets
		// alpha to 1.
		this.tmpColor = new Color(this.r, this.g, this.b);
	}

	private void Update()
	{
		this.mytime += Time.deltaTime * this.Speed;
		if (this.mytime >= Mathf.PI * 2f)
		{
			this.mytime = 0f;
		}
		this.tmpColor.r = this.r + Mathf.Sin(this.mytime) * this.cdelta;
		this.tmpColor.g = this.g + Mathf.Sin(this.mytime) * this.cdelta;
		this.tmpColor.b = this.b + Mathf.Sin(this.mytime) * this.cdelta;
		this.thisRenderer.material.color = this.tmpColor;
	}
}
