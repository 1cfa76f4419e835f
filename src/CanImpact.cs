/*
 * Plays an impact sound when this trigger touches a collider on layer 12 or 13 during play. Cans
 * whose CanMagnet reports isConnect are skipped, because they are docked. The volume follows the
 * parent rigidbody's speed, and a 0.3 s gap between plays stops repeated contacts from
 * retriggering the sound.
 */
using UnityEngine;

public class CanImpact : MonoBehaviour
{
	private AudioSource myAudio;

	private Rigidbody parentRigid;

	private float timeBTWlast;

	private float aVolume = 0.25f;

	private void Start()
	{
		this.timeBTWlast = 0f;
		this.myAudio = base.audio;
		this.myAudio.volume = 0.6f;
		this.parentRigid = base.transform.parent.rigidbody;
	}

	private void OnTriggerEnter(Collider check)
	{
		if (Config.Step != Config.stepInGame)
		{
			return;
		}
		if (check.CompareTag("DockerCan"))
		{
			CanMagnet canMagnet = (CanMagnet)check.GetComponent(typeof(CanMagnet));
			if (canMagnet != null && canMagnet.isConnect)
			{
				return;
			}
		}
		else if (check.CompareTag("DockerCan2"))
		{
			// DockerCan2 colliders carry their CanMagnet on the parent object, not on themselves.
			CanMagnet canMagnet = (CanMagnet)check.transform.parent.GetComponent(typeof(CanMagnet));
			if (canMagnet != null && canMagnet.isConnect)
			{
				return;
			}
		}
		if (check.gameObject.layer != 12 && check.gameObject.layer != 13)
		{
			return;
		}
		if (Time.time - this.timeBTWlast < 0.3f)
		{
			return;
		}
		// The volume is linear in speed and then clamped to 0..0.8. At 3 units/s it is
		// 3*0.25-0.25+0.2 = 0.7. At 0.2 units/s it is exactly 0, and any slower speed goes
		// negative and is clamped to silence.
		float volume = this.parentRigid.velocity.magnitude * this.aVolume - this.aVolume + 0.2f;
		if (volume > 0.8f)
		{
			volume = 0.8f;
		}
		else if (volume < 0f)
		{
			volume = 0f;
		}
		this.myAudio.volume = volume;
		this.myAudio.Play();
		this.timeBTWlast = Time.time;
	}
}
