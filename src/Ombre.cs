/*
 * Places a blob shadow, or a water spray effect, under the object. A downward raycast is limited
 * to 10 units. The shadow's size and transparency shrink linearly with height. To keep cost down,
 * the ray is cast every 0.1 seconds, or every frame in tetris mode. Between casts the shadow keeps
 * its last height and follows only horizontally. An object named "AI" uses its own shadow and
 * water planes.
 */
using UnityEngine;

public class Ombre : MonoBehaviour {

	private float distance=10;
	private Transform thisTransform;
	private float aAlpha;
	private float bAlpha;
	private float aScale;
	private float bScale;
	private Material material;
	private float lastY=-100;
	private Transform watterEffect;
	private Transform ombrePlane;
	private bool isWatter;
	private int layerMaskGun;
	private float freqHz;
	private bool haveToRecalcul;	 	
	private bool isTetrisMode;
	private bool isAI;
	
	// Use this for initialization
	void Start () {
		
		isTetrisMode=false;
		
		if(Config.currentMISSION.Type==Config.typeTruck)
		{
			layerMaskGun=41947152;
		}
		else if(Config.currentMISSION.Type==Config.typeDockerBoat || Config.currentMISSION.Type==Config.typeLandBoat)
		{
			layerMaskGun=1052688;
		}
		else if(Config.currentMISSION.Type==Config.typeTetris)
		{
			isTetrisMode=true;
			layerMaskGun=33566736;
		}
		else
		{
			layerMaskGun=33558544;
		}
		
		if(this.name=="AI")
		{
			isAI=true;
		}
		
		if(isAI)
		{
			watterEffect=GameObject.Find("WatterPlaneAI").transform;
			ombrePlane=GameObject.Find("OmbrePlaneAI").transform;
		}
		else
		{
			watterEffect=GameObject.Find("WatterPlane").transform;
			ombrePlane=GameObject.Find("OmbrePlane").transform;
		}
		// je pose deux coordonnés p1(h1, r1) et p2(h2, r2)
		
		thisTransform=transform;
		
		// taille
		float h1Scale=0.8f;
		float h2Scale=10;
		float r1Scale=0.4f;
		float r2Scale=0.1f;
		// Straight line through (0.8, 0.4) and (10, 0.1): a is about -0.0326 and b about 0.426. So
		// at 5 units the scale is about 0.26.
		aScale=(r2Scale-r1Scale)/(h2Scale-h1Scale);
		bScale=r1Scale-(aScale*h1Scale);
		
		//alpha
		
		float h1=0.8f;
		float h2=10;
		float r1=0.68f;
		float r2=0.1f;
		
		// Line through (0.8, 0.68) and (10, 0.1): a is about -0.063 and b about 0.730. So at 5
		// units alpha is about 0.41, and at 10 it is 0.1.
		aAlpha=(r2-r1)/(h2-h1);
		
		bAlpha=r1-(aAlpha*h1);
		
		// Starting at 0.1 forces a raycast on the first frame, so lastY is set before it is used.
		freqHz=0.1f;
		
		material=ombrePlane.renderer.material;
		
		if(Config.currentMISSION.Type==Config.typeBoatAI)
		{
			enabled=false;
		}
		
	}
	
	bool isHorizontale(Vector3 normal)
	{
		if(isTetrisMode)
		{
			// Tetris mode accepts steeper surfaces, within 0.21 rather than 0.05 on x and z, and
			// tilts the shadow to lie on them. Other modes hide the shadow on slopes.
			if(normal.y>0.95f 
			   && Mathf.Abs(normal.x)<0.21f && Mathf.Abs(normal.z)<0.21f
			  ) 
			{
				
				if(isTetrisMode)
				{
					Vector3 angleOmbre=ombrePlane.eulerAngles;
					
					float tmpRotz=Vector3.Angle(normal, Vector3.up)*Mathf.Sign(normal.x);
					
					angleOmbre.x=-tmpRotz*Mathf.Cos(((angleOmbre.y+90)*Mathf.PI)/180.0f);
					angleOmbre.z=-tmpRotz*Mathf.Sin(((angleOmbre.y+90)*Mathf.PI)/180.0f);
					
					ombrePlane.eulerAngles=angleOmbre;
				}
				
				return true;
			}
			else
			{
				return false;
			}
			
		}
		else if(normal.y>0.95f && Mathf.Abs(normal.x)<0.05f && Mathf.Abs(normal.z)<0.05f)
		{
			return true;
		}
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Config.Step==Config.stepFin && !isAI)
		{
			watterEffect.particleEmitter.emit=false;
			return;
		}
		
		haveToRecalcul=isTetrisMode;
		
		freqHz+=Time.deltaTime;
		
		if(freqHz>=0.1)
		{
			haveToRecalcul=true;
			freqHz=0;
		}
		if(haveToRecalcul)
		{
			RaycastHit hit;
		
			if(Physics.Raycast(thisTransform.position, -Vector3.up, out hit, 10,layerMaskGun))
			{
				if(isHorizontale(hit.normal))
				{
				
					distance=hit.distance;
					// Layer 4 is Unity's built-in Water layer. Over water the shadow is hidden and
					// the spray is shown instead, unless LOW_FPS is set.
					if(hit.transform.gameObject.layer==4)
					{
						isWatter=true;
						ombrePlane.renderer.enabled=false;
						
						if(!Config.LOW_FPS)
						{
							watterEffect.particleEmitter.emit=true;
						}
						else
						{
							watterEffect.particleEmitter.emit=false;
						}
					}
					else
					{
						isWatter=false;
						ombrePlane.renderer.enabled=true;
						watterEffect.particleEmitter.emit=false;
					}
				}
				else
				{
					distance=10;
					ombrePlane.renderer.enabled=false;
					watterEffect.particleEmitter.emit=false;
				}
			}
			else
			{
				distance=10;
				ombrePlane.renderer.enabled=false;
				watterEffect.particleEmitter.emit=false;
			}
		}
		
		
		Vector3 tmpPos=thisTransform.position;
		
		if(haveToRecalcul)
		{
			// Places the shadow 0.1 above the hit point.
			tmpPos.y=tmpPos.y-(distance-0.1f);
			lastY=tmpPos.y;
		}
		else
		{
			tmpPos.y=lastY;
		}
				
		if(!isWatter)
		{
			
			ombrePlane.position=tmpPos;
		
			if(haveToRecalcul)
			{
		
				float scale=distance*aScale+bScale;
				float alpha=distance*aAlpha+bAlpha;
		
				if(scale<0.1f)
				{
					scale=0.1f;
				}
		
				if(alpha<0.1f)
				{
					alpha=0.1f;
				}
		
				ombrePlane.localScale=new Vector3(scale,1,scale);
			
				Color tmpCol=material.color;
				tmpCol.a=alpha;
			
				material.color=tmpCol;
			}
		}
		else
		{
			// The spray sits 0.05 above the surface, which is 0.1 minus 0.05.
			tmpPos.y=tmpPos.y-0.05f;
			watterEffect.position=tmpPos;
		}
		
	}
}
