/*
 * Blinks one checkpoint ring while active and reports a pass to CheckMain. The torus child turns
 * red after 0.4 s, then back to the base color after 0.9 s more. The base is green, or blue when
 * the mission counts collisions.
 */
using UnityEngine;

public class CheckWarn : MonoBehaviour
{
	public bool isFinnish=true;
	private bool trigger=true;
	private Renderer thisRenderer;
	private float wait1sec=0f;
	private Color color1;
	private Color color2;
	private CheckMain myCheckmain;
	public CheckWarn3Star have3StarEquivalent;

	void Start ()
	{
		this.trigger = true;
		this.wait1sec = 0f;
		this.thisRenderer = transform.Find ("torus").renderer;
		// CheckMain must sit on the direct parent.
		myCheckmain = (CheckMain) transform.parent.GetComponent (typeof(CheckMain));
		if (Config.currentMISSION.opt2 == 0f) {
			this.color1 = new Color(0f, 167f / 255f, 8f / 255f); // VERT
		} else {
			this.color1 = new Color(0f, 124f / 255f, 1f); // BLUE
		}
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

	/// <summary>
	/// Any trigger entry counts, whatever its layer; an inactive checkpoint ignores it.
	/// </summary>
	void OnTriggerEnter (Collider check)
	{
		if (isFinnish) {
			return;
		}
		myCheckmain.validCheckPoint ();
	}
}
