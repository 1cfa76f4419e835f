/*
 * On its first entry into a layer-4 trigger with a splash prefab set, records a point one unit
 * ahead at y = -2; 0.1 s later it raises rigidbody drag and spawns the splash there.
 */
using UnityEngine;

public class CibleInit : MonoBehaviour {
	
    public bool isLeft;
	
	public bool once; 
	
	public Transform heliSplash;
	
	private bool oneSplash;
	
	private Vector3 pos; 
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void setHit(){
		once = true;
	}
	
	void OnTriggerEnter(Collider check){
	
	if ((check.gameObject.layer == 4) && (heliSplash != null) && !oneSplash)
        {
			oneSplash = true;
		
			pos = transform.position+transform.forward;
			pos.y=-2;
		
			Invoke("inWatter",0.1f);
		}
	}
	
	private void inWatter()
    {
        rigidbody.drag = 10;
        rigidbody.angularDrag = 7;

		Instantiate (heliSplash,pos,Quaternion.identity);
	}
	
}
