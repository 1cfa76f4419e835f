/*
 * Moves an object back and forth around its start position on a sine wave. The swing follows its
 * own heading in the horizontal plane, with height either on the same phase or on a separate wave.
 */
using UnityEngine;

public class SinTrans : MonoBehaviour
{
	private Transform thisTransform;
	private Vector3 initPos;
	public float timeX=0f;
	public float timeY=0f;
	private Vector3 currentPos;
	public float DistX=1f;
	public float DistY=1f;
	public float HzX=1f;
	public float HzY=1f;
	public bool isSinus=false;

	void Start ()
	{
		thisTransform = transform;
		initPos = thisTransform.position;
		currentPos = initPos;
	}

	void FixedUpdate ()
	{
		if (Config.Step == Config.stepIntro) // TEST
			return;
		
		// HzX is in radians per second: HzX = π completes one swing cycle every 2 s.
		this.timeX += Time.fixedDeltaTime * HzX;
		if (this.timeX >= 2f * Mathf.PI) {
			this.timeX = 0f;
		}
		float sinTime = Mathf.Sin (this.timeX);
		float angleY = Mathf.Deg2Rad * thisTransform.localEulerAngles.y;
		// The y rotation splits the swing: at 0 degrees it runs along z, at 90 degrees wholly
		// along x.
		this.currentPos.z = this.initPos.z + sinTime * DistX * Mathf.Cos (angleY);
		this.currentPos.x = this.initPos.x + sinTime * DistX * Mathf.Sin (angleY);

		if (this.isSinus) {
			this.timeY += Time.fixedDeltaTime * HzY;
			if (this.timeY >= 2f * Mathf.PI) {
				this.timeY = 0f;
			}
			this.currentPos.y = this.initPos.y + Mathf.Sin (this.timeY) * DistY;
		} else {
			// Without isSinus, height rises and falls in step with the horizontal swing.
			this.currentPos.y = this.initPos.y + sinTime * DistY;
		}

		thisTransform.position = this.currentPos;
	}
}
