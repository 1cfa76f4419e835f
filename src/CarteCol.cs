/*
 * Reports pile contacts to CarteMain. A hit from layer 13 marks this pile as struck, while a
 * layer-8 hit on a pile that has neither fallen nor been struck fails the mission.
 */
using UnityEngine;

public class CarteCol : MonoBehaviour
{
	private CarteMain myCarte;
	public int numPile=0;

	void Start ()
	{
		myCarte = (CarteMain) GameObject.Find ("Mission").GetComponent (typeof(CarteMain));
	}

	void OnCollisionEnter (Collision check)
	{
		if (Config.Step != Config.stepInGame || myCarte.isFinished) {
			return;
		}
		if (check.gameObject.layer == 13) {
			if (!myCarte.ballTouchPile[numPile]) {
				myCarte.ballTouchPile[numPile] = true;
			}
		} else if(check.gameObject.layer == 8) {
			if (!myCarte.isPileFall[numPile]) {
				if (!myCarte.ballTouchPile[numPile]) {
					myCarte.Failed();
				}
			}
		}
	}
}
