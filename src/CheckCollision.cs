/*
 * Adds one to CheckMain's collision count on every collision, with no filtering.
 */
using UnityEngine;

public class CheckCollision : MonoBehaviour
{
	private CheckMain myCheckmain;

	void Start ()
	{
		myCheckmain = (CheckMain) GameObject.Find ("Mission").GetComponent (typeof(CheckMain));
	}

	void OnCollisionEnter (Collision check)
	{
		myCheckmain.Collided();
	}
}
