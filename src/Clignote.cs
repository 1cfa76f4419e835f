/*
 * While isWarning is set, blinks a renderer's material between color1, held for 1.1 s, and white,
 * held for 0.4 s. In land-boat missions the material turns green instead while the object found by
 * name at Start lies inside the renderer's bounds on X and Z. setWarning switches the blinking on
 * or off.
 */
using System;
using UnityEngine;

public class Clignote : MonoBehaviour
{
	private Renderer thisRenderer;

	public Color color1 = Color.red;

	private float time;

	private bool trigger;

	private Transform myHeli;

	public bool isWarning = true;

	private void Start()
	{
		this.thisRenderer = base.renderer;
		this.time = 0f;
		this.trigger = false;
		this.thisRenderer.material.color = Color.white;
		this.myHeli = GameObject.Find("Apache").transform;
	}

	public void setWarning()
	{
		this.thisRenderer.material.color = this.color1;
		this.isWarning = true;
	}

	/// <summary>
	/// Passing false resets the timer, sets the material to white and stops Update's blinking.
	/// Passing true shows color1 at once.
	/// </summary>
	public void setWarning(bool active)
	{
		if (!active)
		{
			this.time = 0f;
			this.thisRenderer.material.color = Color.white;
			this.isWarning = false;
			return;
		}
		this.setWarning();
	}

	private void Update()
	{
		if (!this.isWarning)
		{
			return;
		}
		this.time += Time.deltaTime;
		// Only X and Z are tested, so height is ignored. The timer keeps running while the
		// material shows green.
		if (Config.currentMISSION.Type == Config.typeLandBoat && this.myHeli.position.x > this.thisRenderer.bounds.min.x && this.myHeli.position.x < this.thisRenderer.bounds.max.x && this.myHeli.position.z > this.thisRenderer.bounds.min.z && this.myHeli.position.z < this.thisRenderer.bounds.max.z)
		{
			this.thisRenderer.material.color = Color.green;
		}
		else if (!this.trigger)
		{
			if (this.time >= 1.1)
			{
				this.thisRenderer.material.color = Color.white;
				this.trigger = true;
				this.time = 0f;
			}
		}
		else if (this.time >= 0.4)
		{
			this.thisRenderer.material.color = this.color1;
			this.trigger = false;
			this.time = 0f;
		}
	}
}
