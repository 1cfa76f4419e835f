/*
 * Cycles a light's color, holding white for 0.9 s and blue for 0.4 s. For the first 0.4 s the
 * light keeps the color it started with.
 */
using UnityEngine;

public class LedWarn : MonoBehaviour
{
	private Light mylight;

	private bool trigger;

	private float wait1sec;

	private void Start()
	{
		this.mylight = base.transform.light;
		this.trigger = true;
		this.wait1sec = 0f;
	}

	private void Update()
	{
		this.wait1sec += Time.deltaTime;
		if (!this.trigger)
		{
			if (this.wait1sec >= 0.9f)
			{
				this.mylight.color = Color.blue;
				this.trigger = true;
				this.wait1sec = 0f;
			}
		}
		else if (this.wait1sec >= 0.4f)
		{
			this.mylight.color = Color.white;
			this.trigger = false;
			this.wait1sec = 0f;
		}
	}
}
