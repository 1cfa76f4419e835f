/*
 * Tints fixed material slots of four named scene objects grey at start, with a darker shade for
 * Oak than for the two ferns and Willow.
 */
using UnityEngine;




public class ColorArbre : MonoBehaviour

{

	void Start ()

	{

		Color cOak=new Color(0.5882353f,0.5882353f,0.5882353f);

		Color cFern=new Color(0.74509805f,0.74509805f,0.74509805f);

		GameObject.Find("Oak").renderer.materials[3].color=cOak;

		GameObject.Find("Fern").renderer.material.color=cFern;

		GameObject.Find("Fern2").renderer.material.color=cFern;

		GameObject.Find("Willow").renderer.materials[1].color=cFern;

	}

}
