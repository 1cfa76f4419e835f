/*
 * Serializable record tying a GameObject to a rope joint index and joint settings.
 */
using UnityEngine;

[System.Serializable]
public class RopeAttachedObject {
	public GameObject go;
	public RopeAttachmentJointType jointType;
	public int jointIndex;
	public Vector3 hingeAxis = Vector3.forward;
	public Joint jointRef;
}
