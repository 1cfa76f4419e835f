/*
 * Fades a rocket crosshair's alpha as the camera's rotateView moves off center and tints it black.
 * The alpha never goes above the value it had at Start.
 */
using UnityEngine;

public class ViseurRocket : MonoBehaviour
{
	private CameraMove myCameraMove;

	private GUITexture myViseur;

	private float Offset = 10f;

	private float fadeInit = 100f;

	private void Start()
	{
		this.myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		this.myViseur = (GUITexture)base.gameObject.GetComponent(typeof(GUITexture));
		this.fadeInit = this.myViseur.color.a;
	}

	private void Update()
	{
		// When rotateView is exactly zero the color is left as last set, so the last faded value
		// stays.
		if (this.myCameraMove.rotateView.x != 0f || this.myCameraMove.rotateView.y != 0f)
		{
			float rotateDistance = Mathf.Sqrt(this.myCameraMove.rotateView.x * this.myCameraMove.rotateView.x + this.myCameraMove.rotateView.y * this.myCameraMove.rotateView.y);
			// A radius of 5 with Offset 10 gives 0.5, capped by the starting alpha, and a radius
			// of 10 or more gives 0.
			float alpha = 1f - rotateDistance / this.Offset;
			if (alpha > this.fadeInit)
			{
				alpha = this.fadeInit;
			}
			else if (alpha < 0f)
			{
				alpha = 0f;
			}
			this.myViseur.color = new Color(0f, 0f, 0f, alpha);
		}
	}
}
