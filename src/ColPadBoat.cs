/*
 * While the game is in the in-game step and the boat has not finished, it calls BoatDrive.Success
 * when either landing collider, ColAtterissage1 or ColAtterissage2, enters this trigger.
 */
using UnityEngine;

public class ColPadBoat : MonoBehaviour {
	
	BoatDrive myBoat;
	Collider heliCollider1;
	Collider heliCollider2;
		
	void Start()
	{
		
		myBoat=(BoatDrive)GameObject.Find("Boat").GetComponent(typeof(BoatDrive));		
		heliCollider1=GameObject.Find("ColAtterissage1").collider;
		heliCollider2=GameObject.Find("ColAtterissage2").collider;
	}
	
	void OnTriggerEnter(Collider check)
	{
		if (myBoat.isFinnished || Config.Step!=Config.stepInGame)
			return;
		
	    if (check==heliCollider1 || check==heliCollider2)
		{
	       	myBoat.Success();				       	
		}
	} 
}
