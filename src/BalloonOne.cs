/*
 * Drives one balloon. A layer-9 trigger pushes it away from the helicopter and pops it 0.1 s
 * later, while a layer-8 trigger fails the mission through BalloonMain. CordeCollision, called
 * from the rope's trigger, frees it from the rope and lets a constant upward force carry it off,
 * spinning and slowed by drag.
 */
using UnityEngine;

public class BalloonOne : MonoBehaviour
{
	public bool isExplose;
	private BalloonMain myBalloons;
	public QuickRope2 rope;
	private Transform heliTransform;
	private Vector3 forceUp = new Vector3(0f,33f,0f);

	void Start ()
	{
		isExplose=false;
		myBalloons = (BalloonMain) GameObject.Find ("Mission").GetComponent (typeof(BalloonMain));
		heliTransform = GameObject.Find ("Apache").transform;
	}

	void OnTriggerEnter (Collider check)
	{
		if (Config.Step != Config.stepInGame || myBalloons.isFinished || isExplose) {
			return;
		}
		if (check.gameObject.layer == 9) {
			// Set before the delayed Explode, so further triggers during the 0.1 s wait hit the
			// guard above and cannot count this balloon twice.
			isExplose = true;
			Vector3 dirAway = (this.transform.position - heliTransform.position).normalized;
			// The push is horizontal only; y is zeroed so the balloon is driven straight away from
			// the helicopter in the ground plane.
			rigidbody.AddForce(new Vector3(dirAway.x * 20f,0f,dirAway.z * 20f),ForceMode.Impulse);
			Invoke("Explode", 0.1f);
		} else if (check.gameObject.layer == 8) {
			myBalloons.Failed ();
		}
	}

	void Explode()
	{
		audio.Play ();
		rope.DetachObject (this.gameObject);
		this.renderer.enabled = false;
		myBalloons.OneMore ();
		// Destruction waits 2 s, keeping the object and its audio source alive after the renderer
		// is hidden.
		Destroy (this.gameObject, 2f);
	}

	public void CordeCollision ()
	{
		if (Config.Step != Config.stepInGame || myBalloons.isFinished || isExplose) {
			return;
		}
		rope.DetachObject (this.gameObject);
		gameObject.constantForce.force = forceUp;
		Vector3 dirAway = (this.transform.position - heliTransform.position).normalized;
		rigidbody.AddForce(new Vector3(dirAway.x * 6f,0f,dirAway.z * 6f),ForceMode.Impulse);
		rigidbody.AddTorque(new Vector3(10 * Utils.nbRandomSens(),0f,10 * Utils.nbRandomSens()),ForceMode.Impulse);
		rigidbody.drag = 2f;
		rigidbody.angularDrag = 0.7f;
	}
}
