/*
 * Exposes two audio clips as public fields, assigned in the Unity inspector.
 */
using UnityEngine;

public class ConfigSound : MonoBehaviour {

	public AudioClip debutTreuil;
	public AudioClip finTreuil;
}
