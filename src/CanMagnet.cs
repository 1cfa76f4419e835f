/*
 * Lets a container settle into water instead of plunging. Entering a layer-4 trigger turns off
 * gravity. Over the next fixed steps it eases down one unit below the entry point with its
 * velocity damped to zero, then rises to the surface height of -3, and finally only Z stays
 * frozen. Overlapping water triggers are counted, so leaving just one of them keeps isInWatter
 * true. AttachInWatter cancels both motions while the can is held, and DetachInWatter re-arms the
 * splash and starts a fresh rise from where the can is.
 */
using UnityEngine; 

public class CanMagnet : MonoBehaviour {
	
	/// <summary>
	/// While true, no splash starts and neither floating motion runs.
	/// </summary>
	public bool isConnect = false;
	/// <summary>
	/// The trash zone reads and writes this so that a container is counted only once.
	/// </summary>
	public bool isInTrash = false;
	
	private Vector3 posWater1;
	private Vector3 posWater2;
	
	public Transform heliSplash;
	
	private Vector3 velocity = Vector3.zero;
	private Vector3 velocity2 = Vector3.zero;
	/// <summary>
	/// Both the rise after a splash and the rise after a detach aim for this Y.
	/// </summary>
	private float watterYsurface = -3;
	
	/// <summary>
	/// Allows one splash per drop. It is cleared on the first water contact and set again only by
	/// DetachInWatter.
	/// </summary>
	private bool canSplashWatter = true;
	private bool touchWater = false;
	private bool haveToRemonte = false;
	/// <summary>
	/// Timer shared by the sink and rise phases. Each phase resets it to 0 when it starts.
	/// </summary>
	private float timeTouchWater = 0;
	private Transform thisTransform;
	
	private Rigidbody thisRigidbody;
	
	public bool isInWatter = false;
	
	private int countWatter = 0;
	
	public bool isGreen = false;
	
	public Renderer thisRenderer;
	
	public Color Green = Color.green;
	
	/// <summary>
	/// When false, a splash only raises drag to 8, and the can keeps falling under gravity.
	/// </summary>
	public bool canFlotte = true;
	
	public bool isFlip = false;
	
	void Start () {
		isGreen = false;
		canSplashWatter = true;
		countWatter = 0;
		thisTransform = transform;
		thisRenderer = renderer;
		thisRigidbody = rigidbody;
		
	}
	
	void FixedUpdate(){
	
		// Timeline from the splash with a 0.5 s smoothing time. Up to 0.8 s the can eases toward
		// posWater1 while its velocity eases to zero. From 0.8 to 2 s it eases toward posWater2
		// with velocity held at zero. After that, freezing Z makes the constraints no longer None,
		// so this block stops.
		if (touchWater && !isConnect && thisRigidbody.constraints == RigidbodyConstraints.None){
			timeTouchWater+= Time.fixedDeltaTime;
			Vector3 posNext = thisTransform.position;
			Vector3 posSpeed = thisRigidbody.velocity;
			if (timeTouchWater < 0.8f){
				posNext = Vector3.SmoothDamp( posNext , posWater1, ref velocity , 0.5f , Mathf.Infinity , Time.fixedDeltaTime );
				posSpeed = Vector3.SmoothDamp( posSpeed , Vector3.zero, ref velocity2 , 0.5f , Mathf.Infinity , Time.fixedDeltaTime );
				thisRigidbody.velocity = posSpeed;
			} else if (timeTouchWater >= 0.8f && timeTouchWater <= 2 ){
				posNext = Vector3.SmoothDamp( posNext , posWater2, ref velocity , 0.5f , Mathf.Infinity , Time.fixedDeltaTime );
				thisRigidbody.velocity = Vector3.zero;
			} else {
				touchWater = false;
				thisRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
			}
			
			// Writing the position directly overrides whatever the physics step moved.
			thisTransform.position = posNext;
			
		}
		
		// Rise after a detach. For 1.5 s the can eases straight up to the surface with its spin
		// cancelled, then Z is frozen.
		if (haveToRemonte && !isConnect){
			thisRigidbody.angularVelocity = Vector3.zero;
			timeTouchWater+= Time.fixedDeltaTime;
			Vector3 posNext = thisTransform.position;
			if (timeTouchWater <= 1.5f){
				posNext = Vector3.SmoothDamp( posNext , posWater2, ref velocity , 0.5f , Mathf.Infinity , Time.fixedDeltaTime );
			} else {
				haveToRemonte = false;
				thisRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
			}
			
			thisTransform.position = posNext;
		}
		
	}
	
	void OnTriggerEnter(Collider check){
		
		if (check.gameObject.layer == 4){
			countWatter++;
			isInWatter = true;
			if (canSplashWatter && !isConnect){
				canSplashWatter = false;
				if (canFlotte){
					thisRigidbody.useGravity = false;
					thisRigidbody.angularVelocity = Vector3.zero;
					touchWater = true;
				} else {
					rigidbody.drag = 8;
				}
				timeTouchWater = 0; 
				posWater1 = thisTransform.position;
				posWater1.y -=1;
				posWater2 = thisTransform.position;
				
				
				posWater2.y = watterYsurface;
				if (heliSplash != null && Config.Step == Config.stepInGame){
					Instantiate(heliSplash, thisTransform.position, Quaternion.identity);
				}
			}
		}
		
	}
	
	
	void OnTriggerExit(Collider check){
		
		if (check.gameObject.layer == 4){ 
			// For example, entering two water triggers gives a count of 2. Leaving one leaves 1,
			// so isInWatter stays true.
			countWatter--;
			if (countWatter <= 0){
				isInWatter = false;
			}
		}
		
	}

	public void AttachInWatter(){
		
		touchWater = false;
		haveToRemonte = false;
		
	}
	
	public void DetachInWatter(){
		
		canSplashWatter = true;
		// The rise starts only if the can is still inside water when released.
		if (isInWatter){
			thisRigidbody.useGravity = false;
			thisRigidbody.velocity = Vector3.zero;
			thisRigidbody.angularVelocity = Vector3.zero;
			haveToRemonte = true;
			timeTouchWater = 0;
			posWater2 = thisTransform.position;
			posWater2.y = watterYsurface;
		}

	}
	
}
