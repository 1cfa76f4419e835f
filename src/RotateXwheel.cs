/*
 * Spins this object about x each frame by the negated truck forceZ times frame time, so it turns
 * with the drive force.
 */
using UnityEngine;

public class RotateXwheel : MonoBehaviour {
	
	Transform thisTransform;
	
	TruckDrive myTruck;

	void Start () 
	{
		thisTransform = transform;
		myTruck=(TruckDrive) GameObject.Find("Truck").GetComponent(typeof(TruckDrive));
	}
	
	void Update () 
	{
		thisTransform.Rotate(new Vector3(-myTruck.forceZ*Time.deltaTime,0,0));
		
	}
}
