/*
 * A pickup that unlocks the secret mission the first time layer 8 touches it. It plays its sound,
 * saves the flag to PlayerPrefs and Config, hides itself and shows an 8 s message through Write.
 * Once unlocked, later runs deactivate it at Start.
 */
using UnityEngine;

public class PieceSecret : MonoBehaviour
{
	private Write myWrite;

	private void OnTriggerEnter(Collider check)
	{
		if (Config.showSecretMission)
		{
			return;
		}
		if (check.gameObject.layer == 8)
		{
			base.audio.Play();
			PlayerPrefs.SetInt("showSecretMission", 1);
			Config.showSecretMission = true;
			// Only the renderer is hidden. The collider stays, but the flag check at the top
			// blocks any repeat.
			base.renderer.enabled = false;
			this.myWrite.ecrire("Secret Mission Unlocked !", string.Empty, 8f, 1, 1);
		}
	}

	private void Start()
	{
		this.myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		if (Config.showSecretMission)
		{
			base.gameObject.SetActive(false);
		}
	}
}
