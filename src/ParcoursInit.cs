/*
 * Waypoint data: the linked next waypoints and the arrival distance checked by LandMe.
 */
using UnityEngine;

public class ParcoursInit : MonoBehaviour {
	public GameObject[] nextId;
	public float DistanceEnd = 7;//m
}
