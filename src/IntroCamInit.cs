/*
 * Holds the settings that IntroCam reads from each waypoint for the leg leaving it.
 */
using UnityEngine;

public class IntroCamInit : MonoBehaviour {

	public float Speed=1.2f;
	public float Wait=0.9f;
	public string Write=string.Empty;
	public float WriteSec=3;
	public bool shortAngle=true;

}
