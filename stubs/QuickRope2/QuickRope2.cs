// Stand-in for the QuickRope 2 rope component (global namespace) with the project's winch call
// StopTreuil: a rope hanging straight down from its object, whose length a winch changes over
// time; objects attached to a joint are held there until detached. No rope physics.
using System.Collections.Generic;
using UnityEngine;

public enum RopeAttachmentJointType
{
}

public class QuickRope2 : MonoBehaviour
{
	// Winch: current length, its limits and its speed in units per second.
	public float length = 5f;
	public float minLength = 1f;
	public float maxLength = 20f;
	public float speed = 2f;

	// +1 extending, -1 retracting, 0 stopped.
	int winch;

	List<GameObject> joints;
	readonly List<Held> held = new List<Held>();

	class Held
	{
		public GameObject obj;
		public int jointIndex;
		public Vector3 offset;
	}

	/// <summary>
	/// The rope's joints from top to bottom; the last one is the rope's end.
	/// </summary>
	public List<GameObject> Joints
	{
		get
		{
			if (joints == null)
			{
				joints = new List<GameObject>();
				GameObject end = new GameObject("RopeEnd");
				end.transform.parent = transform;
				joints.Add(end);
				placeJoints();
			}
			return joints;
		}
	}

	public void ExtendRope()
	{
		winch = 1;
	}

	public void RetractRope()
	{
		winch = -1;
	}

	public void StopTreuil()
	{
		winch = 0;
	}

	/// <summary>
	/// Holds obj at that joint, where it is now relative to the joint.
	/// </summary>
	public void AttachObject(GameObject obj, int jointIndex, bool jointsRequired)
	{
		if (obj == null)
		{
			return;
		}
		if (jointIndex < 0 || jointIndex >= Joints.Count)
		{
			jointIndex = Joints.Count - 1;
		}
		DetachObject(obj);
		Held h = new Held();
		h.obj = obj;
		h.jointIndex = jointIndex;
		h.offset = obj.transform.position - Joints[jointIndex].transform.position;
		held.Add(h);
	}

	/// <summary>
	/// Lets obj go; nothing happens if it was not attached.
	/// </summary>
	public void DetachObject(GameObject obj)
	{
		held.RemoveAll(h => h.obj == obj);
	}

	void Update()
	{
		if (winch != 0)
		{
			length = Mathf.Clamp(length + winch * speed * Time.deltaTime, minLength, maxLength);
		}
		placeJoints();
		held.RemoveAll(h => h.obj == null);
		foreach (Held h in held)
		{
			h.obj.transform.position = Joints[h.jointIndex].transform.position + h.offset;
			if (h.obj.rigidbody != null)
			{
				h.obj.rigidbody.velocity = Vector3.zero;
			}
		}
	}

	// Spreads the joints evenly down the rope, the last at its end.
	void placeJoints()
	{
		List<GameObject> all = Joints;
		for (int i = 0; i < all.Count; i++)
		{
			all[i].transform.position = transform.position - new Vector3(0f, length * (i + 1) / all.Count, 0f);
		}
	}

	// ---- host side: what a test reads ----

	public bool IsHeld(GameObject obj)
	{
		return held.Exists(h => h.obj == obj);
	}
}
