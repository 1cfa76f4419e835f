/*
 * When hit by layer 8, plays its sound and starts a one-second timer. After the wait, opens a
 * store page chosen by HelidroidNb, unless the Config flag tested there is set.
 */
using System.Collections;
using UnityEngine;

public class LinkAd : MonoBehaviour
{
	public int HelidroidNb;

	private void OnCollisionEnter(Collision check)
	{
		if (check.gameObject.layer == 8)
		{
			base.audio.Play();
			base.StartCoroutine(this.OpenStoreDelayed());
		}
	}

	private IEnumerator OpenStoreDelayed()
	{
        // The delay lets the sound play before the page opens. Any HelidroidNb other than 1 or 2
        // opens nothing.
        yield return (new WaitForSeconds(1f));
		if (!Config.AMAZON)
		{
			if (this.HelidroidNb == 1)
			{
				Application.OpenURL("market://details?id=com.teldelin.helidroid_full");
			}
			else if (this.HelidroidNb == 2)
			{
				Application.OpenURL("market://details?id=com.teldelin.helidroid_battle");
			}
		}
	}

	private void Start()
	{
		base.audio.volume = 0.8f;
	}
}
