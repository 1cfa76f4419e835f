/*
 * Moves the object in a circle by yawing Angle degrees per second while stepping forward at
 * Vitesse, until its CanMagnet connects.
 */
using UnityEngine;

public class MoveCircle : MonoBehaviour {

	private Transform thisTransform;
	public float Vitesse=1.8f;
	public float Angle=120;
	private CanMagnet myMagnet;
	// Use this for initialization
	void Start () {
		thisTransform =transform;
		myMagnet=(CanMagnet)gameObject.GetComponent(typeof(CanMagnet));
	}
	
	void FixedUpdate () {
	if(myMagnet.isConnect)
		{
			enabled=false;
		}

		// With the defaults, the radius is 1.8 / 2.09 (120 degrees in radians), about 0.86 units.
		thisTransform.Rotate(new Vector3(0,Angle*Time.fixedDeltaTime,0));
		//Speed Forward
		Vector3 nextPos=thisTransform.position;
		
		nextPos.x+=Vitesse*Time.fixedDeltaTime*Mathf.Sin((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);
		nextPos.z+=Vitesse*Time.fixedDeltaTime*Mathf.Cos((thisTransform.eulerAngles.y)*Mathf.Deg2Rad);

		thisTransform.position=nextPos;
	}
}
