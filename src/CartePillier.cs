/*
 * Tags a card with its pile index and whether it has already fallen.
 */
using UnityEngine;

public class CartePillier : MonoBehaviour
{
	public int numPile=0;
	public bool alreadyFall=false;
}
