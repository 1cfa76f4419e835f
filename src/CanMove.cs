/*
 * Plays a scrape sound while the object rubs against layer 12. Its volume and pitch rise with how
 * fast the object's local X angle is changing. FixedUpdate stores the change per step in delta,
 * and OnCollisionStay reads delta to start, pause and shape the sound. Leaving the collision
 * pauses the sound.
 */
using UnityEngine;

public class CanMove : MonoBehaviour
{
	private float lastRotate;

	private float currentRotate;

	private float delta;

	private AudioSource myAudio;

	private float aVolume = 0.22727272f;

	private float aPitch = 0.06818182f;

	private void FixedUpdate()
	{
		// A step where X sits exactly at 0, 90 or 270 degrees leaves delta at its last value.
		if (base.transform.localEulerAngles.x != 90f && base.transform.localEulerAngles.x != 270f && base.transform.localEulerAngles.x != 0f)
		{
			this.lastRotate = this.currentRotate;
			this.currentRotate = base.transform.localEulerAngles.x;
			this.delta = Mathf.Abs(Mathf.Abs(this.currentRotate) - Mathf.Abs(this.lastRotate));
			// Folds a crossing of the 0/360 wrap back into a small change, before the scaling.
			if (this.delta > 180f)
			{
				this.delta = 360f - this.delta;
			}
			// Scales the change to degrees per 1/60 s, so the thresholds below hold whatever the
			// physics step is.
			this.delta *= Time.fixedDeltaTime * 60f;
		}
	}

	private void OnCollisionExit(Collision check)
	{
		this.myAudio.Pause();
	}

	private void OnCollisionStay(Collision check)
	{
		if (check.gameObject.layer == 12)
		{
			if (this.delta < 0.6f)
			{
				if (this.myAudio.isPlaying)
				{
					this.myAudio.Pause();
				}
				return;
			}
			if (!this.myAudio.isPlaying)
			{
				this.myAudio.Play();
			}
			// Volume is 0 at delta 1 and reaches 1 at about 5.4 (1 + 1/0.2273). Between delta 0.6
			// and 1 the sound plays but is silent.
			float volume = this.delta * this.aVolume - this.aVolume;
			if (volume > 1f)
			{
				volume = 1f;
			}
			else if (volume < 0f)
			{
				volume = 0f;
			}
			// Pitch rises from 0.7 at delta 0.6 to 1.0 at delta 5.0, where the 0.3 offset cap is
			// reached ((5.0-0.6)*0.0682 ≈ 0.3).
			float pitchOffset = this.delta * this.aPitch - 0.6f * this.aPitch;
			if (pitchOffset > 0.3f)
			{
				pitchOffset = 0.3f;
			}
			else if (pitchOffset < 0f)
			{
				pitchOffset = 0f;
			}
			this.myAudio.volume = volume;
			this.myAudio.pitch = pitchOffset + 0.7f;
		}
	}

	private void Start()
	{
		this.myAudio = base.audio;
	}
}
