/*
 * On layer-8 trigger entry, deactivates itself and adds one star to the parent's TetrisMain.
 */
using UnityEngine;

public class TetrisStar : MonoBehaviour {

	private TetrisMain myTetris;

	// Use this for initialization
	void Start () {
	
		myTetris = (TetrisMain) transform.parent.GetComponent(typeof(TetrisMain));
	}
	
	void OnTriggerEnter(Collider check)
	{
		if (check.gameObject.layer == 8)
		{
			gameObject.SetActive(false);
			myTetris.getStar();
		}
	}
}
