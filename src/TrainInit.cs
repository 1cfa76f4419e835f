/*
 * Per-waypoint heading and turn mode, read by TrainDrive at each waypoint.
 */
using UnityEngine;

public class TrainInit : MonoBehaviour {

    public int InitAngle;
    public int Direction = 1;

}
