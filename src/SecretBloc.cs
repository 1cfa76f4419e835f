/*
 * Plays its sound when layer 8 or 9 touches it, or when youHit is called, but only while its local
 * X angle is within 10 degrees of zero. youHit plays at most once per 0.5 s, while collisions are
 * not throttled.
 */
using UnityEngine;

public class SecretBloc : MonoBehaviour
{
	private float wait;

	private void OnCollisionEnter(Collision check)
	{
		// eulerAngles are reported in 0..360, so a tilt of -5 reads as 355 and passes the second
		// test.
		if ((check.gameObject.layer == 8 || check.gameObject.layer == 9) && (base.transform.localRotation.eulerAngles.x < 10f || base.transform.localRotation.eulerAngles.x > 350f))
		{
			base.audio.Play();
		}
	}

	private void Start()
	{
		this.wait = 0f;
	}

	private void Update()
	{
		if (this.wait > 0f)
		{
			this.wait -= Time.deltaTime;
		}
	}

	public void youHit()
	{
		if (base.transform.localRotation.eulerAngles.x < 10f || base.transform.localRotation.eulerAngles.x > 350f)
		{
			if (this.wait <= 0f)
			{
				base.audio.Play();
				this.wait = 0.5f;
			}
		}
	}
}
