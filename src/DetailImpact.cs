/*
 * During play, plays an impact sound when struck by layer 12. The sound plays at most twice per
 * object, with at least 0.25 s between plays.
 */
using UnityEngine;

public class DetailImpact : MonoBehaviour
{
	private AudioSource myAudio;

	private int nbSoundPlop;

	private float timeBTW2Plop;

	private void OnCollisionEnter(Collision check)
	{
		if (Config.Step != Config.stepInGame)
		{
			return;
		}
		if (check.gameObject.layer == 12 && this.nbSoundPlop < 2 && this.timeBTW2Plop >= 0.25f)
		{
			this.myAudio.Play();
			this.nbSoundPlop++;
			this.timeBTW2Plop = 0f;
		}
	}

	private void Start()
	{
		this.myAudio = base.audio;
		this.nbSoundPlop = 0;
		this.timeBTW2Plop = 0f;
		this.myAudio.volume = 0.9f;
	}

	private void Update()
	{
		// The timer stops at 0.25, which is all the gate in OnCollisionEnter needs. Because it
		// starts at 0, no sound can play in the first 0.25 s.
		if (this.timeBTW2Plop < 0.25f)
		{
			this.timeBTW2Plop += Time.deltaTime;
		}
	}
}
