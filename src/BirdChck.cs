/*
 * Holds only inspector-set fields: flags, candidate positions, a finish position and three
 * numbers.
 */
using UnityEngine;

public class BirdChck : MonoBehaviour {
	public bool isChckFinish;
	public bool isHop;
	public Transform[] allDispoPos;
    public Transform finishedPos;
    public bool isKine;
    public float vitesseY = 4;
    public float distance = 10;
    public float rotateY = 100;
}
