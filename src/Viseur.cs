/*
 * Moves a crosshair GUITexture up and down the screen. It follows where a point projects through
 * the main camera: ahead of this transform at the horizontal distance to the AI object, one unit
 * lower. The projection is refreshed every 0.1 s, and currentAngleX eases toward it each frame.
 * The crosshair hides while the camera's rotateView exceeds ±Offset on either axis, and fades as
 * the view moves off center.
 */
using UnityEngine;

public class Viseur : MonoBehaviour
{
	public GUITexture myViseur;

	private float viseurW;

	private float viseurH;

	private Camera myCamera;

	private Transform myTarget;

	private Transform thisTransform;

	private Vector3 Devant;

	private float Hz = 1f;

	private float Offset = 10f;

	private CameraMove myCameraMove;

	private float fade;

	private Vector3 screenPos;

	/// <summary>
	/// Holds the crosshair's smoothed screen Y in pixels. It stays at -1 until the first
	/// projection.
	/// </summary>
	private float currentAngleX = -1f;

	private float minHauteur;

	private void Start()
	{
		this.screenPos = Vector3.zero;
		// Starting above 0.1 makes the first Update compute a projection at once.
		this.Hz = 1f;
		this.thisTransform = base.transform;
		this.viseurW = this.myViseur.pixelInset.width / 2f;
		this.viseurH = this.myViseur.pixelInset.height / 2f;
		this.myCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		this.myTarget = GameObject.Find("AI").transform;
		this.myCameraMove = (CameraMove)this.myCamera.GetComponent(typeof(CameraMove));
		this.currentAngleX = -1f;
		// The crosshair never goes below Screen.height/2.1, just under mid-screen. On a 1080 px
		// screen that is about 514.
		this.minHauteur = Screen.height / 2.1f;
	}

	private void Update()
	{
		this.Hz += Time.deltaTime;
		if (this.myCameraMove.rotateView.x > this.Offset || this.myCameraMove.rotateView.x < -this.Offset || this.myCameraMove.rotateView.y > this.Offset || this.myCameraMove.rotateView.y < -this.Offset)
		{
			this.myViseur.enabled = false;
			return;
		}
		this.myViseur.enabled = true;
		if (this.myCameraMove.rotateView.x != 0f || this.myCameraMove.rotateView.y != 0f)
		{
			float rotateRadius = Mathf.Sqrt(this.myCameraMove.rotateView.x * this.myCameraMove.rotateView.x + this.myCameraMove.rotateView.y * this.myCameraMove.rotateView.y);
			// Alpha falls linearly with the view offset and is then halved. A radius of 5 with
			// Offset 10 gives fade 0.5 and alpha 0.25.
			this.fade = 1f - rotateRadius / this.Offset;
			this.myViseur.color = new Color(1f, 1f, 1f, this.fade / 2f);
		}
		if (this.Hz > 0.1f)
		{
			this.Hz = 0f;
			float distanceTarget = Vector2.Distance(new Vector2(this.thisTransform.position.x, this.thisTransform.position.z), new Vector2(this.myTarget.position.x, this.myTarget.position.z));
			this.Devant = this.thisTransform.forward;
			// Flattening forward keeps the aim point at this transform's height minus one,
			// whatever the pitch.
			this.Devant.y = 0f;
			this.screenPos = this.myCamera.WorldToScreenPoint(this.thisTransform.position - Vector3.up + this.Devant * distanceTarget);
			// The first projection is taken as-is, so the crosshair does not ease in from -1.
			if (this.currentAngleX == -1f)
			{
				this.currentAngleX = this.screenPos.y;
			}
		}
		float gap = Mathf.Abs(this.currentAngleX - this.screenPos.y);
		float maxStep = 100f * Time.deltaTime;
		// Eases at 6 times the gap per second, capped at 100 px/s. At 60 fps, a 10 px gap moves 1
		// px, while a 50 px gap would move 5 px and is capped at 1.67 px.
		float step = gap * Time.deltaTime * 6f;
		if (step > maxStep)
		{
			step = maxStep;
		}
		if (gap < 0.1f)
		{
			this.currentAngleX = this.screenPos.y;
		}
		else if (this.currentAngleX < this.screenPos.y)
		{
			this.currentAngleX += step;
			// Clamping here stops the step from overshooting the target.
			if (this.currentAngleX > this.screenPos.y)
			{
				this.currentAngleX = this.screenPos.y;
			}
		}
		else if (this.currentAngleX > this.screenPos.y)
		{
			this.currentAngleX -= step;
			if (this.currentAngleX < this.screenPos.y)
			{
				this.currentAngleX = this.screenPos.y;
			}
		}
		if (this.currentAngleX < this.minHauteur)
		{
			this.currentAngleX = this.minHauteur;
		}
		// Centered horizontally. pixelInset is anchored at its bottom-left corner, so the
		// half-sizes are subtracted to center the crosshair on currentAngleX.
		this.myViseur.pixelInset = new Rect(Screen.width / 2 - this.viseurW, this.currentAngleX - this.viseurH, this.viseurW * 2f, this.viseurH * 2f);
	}
}
