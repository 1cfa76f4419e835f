/*
 * Animates a mesh as waves by setting each vertex height to a sine of time and vertex index, once
 * in Start and every frame unless Config.LOW_FPS is set; Start also records the object's height in
 * levelWatter and lowers the horizon color alpha of its material for some mission types.
 */
using UnityEngine;

public class Waves : MonoBehaviour
{
	Vector3[] vertices;
	Mesh mesh;
	public float levelWatter;
	
	Transform thisTransform;
	
	public float scale = 0.05f;
	float speed = 1.6f;
	float hz = 1.0f;
	
	
		
	void Start () 
	{
		thisTransform = transform;
		levelWatter = thisTransform.position.y;
		
		mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
		
		vertices = new Vector3[mesh.vertexCount];
		
		for (int i = 0; i < mesh.vertexCount; i++)
        {
			Vector3 v = mesh.vertices[i];
			
			// Dividing i by hz offsets each vertex's phase so neighbouring indices move out of
			// step, and the height stays within plus or minus scale.
			v.y = Mathf.Sin((Time.time + i / hz) * speed) * scale;
			
			vertices[i] = v;
		}
		
		
		
        mesh.vertices = vertices;
		
		if(Config.currentMISSION.Type == Config.typeCanadair
			|| Config.currentMISSION.Type == Config.typeDocker
			|| Config.currentMISSION.Type == Config.typeCandle
			|| Config.currentMISSION.Type == Config.typeDockerBoat
			|| Config.currentMISSION.Type == Config.typeCanadairIn
			|| Config.currentMISSION.Type == Config.typeCanadairTrain)
			{
				Color c = renderer.material.GetColor("_horizonColor");
				//alpha : 200
				c.a = 0.784313725490196f;
				renderer.material.SetColor("_horizonColor", c);
			}
			else if(Config.currentMISSION.Type == Config.typeSubMarine)
			{
				Color c = renderer.material.GetColor("_horizonColor");
				//alpha : 160
				c.a = ( 255f-95f)/255f;
				renderer.material.SetColor("_horizonColor", c);
			}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		// Skipping the update leaves the mesh frozen in its last shape.
		if(Config.LOW_FPS==true)
			return;
		
		for (int i = 0; i < mesh.vertexCount; i++)
        {
			Vector3 v = mesh.vertices[i];
			
			v.y = Mathf.Sin((Time.time + i / hz) * speed) * scale;
			
			vertices[i] = v;
		}
			mesh.vertices = vertices;
	}
}
