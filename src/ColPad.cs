/*
 * While the game is in the in-game step and the truck has not finished, it calls
 * TruckDrive.Success when either landing collider, ColAtterissage1 or ColAtterissage2, enters this
 * trigger.
 */
using UnityEngine;

public class ColPad : MonoBehaviour {
	
	TruckDrive myTruck;
	Collider heliCollider1;
	Collider heliCollider2;
		
	void Start()
	{
		myTruck=(TruckDrive)GameObject.Find("Truck").GetComponent(typeof(TruckDrive));		
		heliCollider1=GameObject.Find("ColAtterissage1").collider;
		heliCollider2=GameObject.Find("ColAtterissage2").collider;
	}
	
	void OnTriggerEnter(Collider check)
	{
		if (myTruck.isFinnished || Config.Step!=Config.stepInGame)
			return;
		
	    if (check==heliCollider1 || check==heliCollider2)
		{
	       	myTruck.Success();				       	
		}
	}
}
