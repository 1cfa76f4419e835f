/*
 * Sets the hour, minute and second hands from the system time at Start. After that, each
 * accumulated second steps the second and minute hands, and the tick sound plays only during play.
 */
using System;
using UnityEngine;

public class Clock : MonoBehaviour
{
	private Transform tHour;

	private Transform tMinute;

	private Transform tSecond;

	private AudioSource thisAudio;

	private float hour;

	private int minute;

	private int second;

	private float secondTime;

	private void Start()
	{
		this.thisAudio = base.audio;
		this.tHour = base.transform.Find("Hour");
		this.tMinute = base.transform.Find("Minute_Hand");
		this.tSecond = base.transform.Find("Second_Hand");
		this.secondTime = 0f;
		this.hour = DateTime.Now.Hour;
		this.minute = DateTime.Now.Minute;
		this.second = DateTime.Now.Second;
		if (this.hour >= 12f)
		{
			this.hour -= 12f;
		}
		// Adds the fraction of the hour taken by the minutes. At 3:30 this gives 3 + 30*100/6000 =
		// 3.5 hours, so the hand turns 3.5*30 = 105 degrees.
		this.hour += this.minute * 100f / 6000f;
		this.tHour.Rotate(0f, 0f, -this.hour * 30f);
		this.tMinute.Rotate(0f, 0f, -this.minute * 6);
		this.tSecond.Rotate(0f, 0f, this.second * 6);
	}

	private void Update()
	{
		this.secondTime += Time.deltaTime;
		if (this.secondTime >= 1f)
		{
			if (Config.Step == Config.stepInGame)
			{
				this.thisAudio.Play();
			}
			// Resetting to zero instead of subtracting 1 throws away the overshoot from each tick.
			this.secondTime = 0f;
			this.tSecond.Rotate(0f, 0f, 6f);
			// 6 degrees per minute, spread over 60 ticks, gives 0.1 degree per second.
			this.tMinute.Rotate(0f, 0f, -0.1f);
		}
	}
}
