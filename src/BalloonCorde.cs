/*
 * Passes a layer-9 trigger hit on the rope to its balloon, then disables this trigger.
 */
using UnityEngine;

public class BalloonCorde : MonoBehaviour
{
	public BalloonOne myBalloonOne;

	void Start ()
	{
	
	}

	void OnTriggerEnter (Collider check)
	{
		if (check.gameObject.layer == 9) {
			myBalloonOne.CordeCollision ();
			this.collider.enabled = false;
		}
	}
}
