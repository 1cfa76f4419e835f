/*
 * An alternative checkpoint ring that blinks red and green on the same 0.4 s and 0.9 s cycle as
 * CheckWarn. Passing it while active adds to CheckMain's count3Star, then validates the shared
 * checkpoint, so the plain ring is stopped too.
 */
using UnityEngine;

public class CheckWarn3Star : MonoBehaviour
{
	public bool isFinnish=true;
	private bool trigger=true;
	private Renderer thisRenderer;
	private float wait1sec=0f;
	private Color color1;
	private Color color2;
	private CheckMain myCheckmain;

	void Start ()
	{
		this.trigger = true;
		this.wait1sec = 0f;
		this.thisRenderer = transform.Find ("torus").renderer;
		myCheckmain = (CheckMain) transform.parent.GetComponent (typeof(CheckMain));
		this.color1 = new Color(0f, 167f / 255f, 8f / 255f); // VERT
		this.color2 = new Color (1f, 0f, 0f);
	}

	void Update ()
	{
		if (isFinnish) {
			return;
		}
		this.wait1sec += Time.deltaTime;
		if (this.trigger) {
			if (this.wait1sec >= 0.4f) {
				this.thisRenderer.material.color = this.color2;
				this.trigger = false;
				this.wait1sec = 0f;
			}
		} else if (this.wait1sec >= 0.9f) {
			this.thisRenderer.material.color = this.color1;
			this.trigger = true;
			this.wait1sec = 0f;
		}
	}
	
	public void stopClignote ()
	{
		this.isFinnish = true;
		this.thisRenderer.material.color = this.color1;
	}
	
	public void startClignote ()
	{
		this.isFinnish = false;
	}

	void OnTriggerEnter (Collider check)
	{
		if (isFinnish) {
			return;
		}
		// Incremented first, so validCheckPoint already sees the new count when it copies it into
		// the score or grades stars.
		myCheckmain.count3Star += 1;
		myCheckmain.validCheckPoint ();
	}
}
