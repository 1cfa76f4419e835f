/*
 * Moves a projectile forward at Speed units per second until it has travelled distanceFinal, then
 * may spawn an impact effect and removes itself. Start plays the sound picked by audioType and
 * sets a five-second lifetime. Update sets isFinnish once the limit is passed, so later frames do
 * nothing.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public int Speed = 80;
	/// <summary>
	/// An effect is spawned only when distanceFinal is set below this default.
	/// </summary>
	public float distanceFinal = Config.DistanceMit;
	
	private float distance;
	
	private Transform thisTransform;
	
	public Transform bulletExplosion;
	public Transform bulletSplash;
	public Transform bulletAI;
	
	public ImpactBullet impactBullet;
	
	public int impactType;
	
	public int audioType;
	
	
	
	private AudioSource myAudio;
	public AudioClip standartImpact;
	public AudioClip aiImpact;
	public AudioClip cibleImpact1;
	public AudioClip cibleImpact2;
	public AudioClip cibleImpact3;
	public AudioClip cibleImpact4;
	
	private bool isFinnish;
	public bool doImpact;
	
	// Use this for initialization
	void Start () {
		
		myAudio = audio;
		
		isFinnish = false;
		
		switch(audioType){
			
			case 0:
				myAudio.PlayOneShot(standartImpact);
			break;
			case 1:
				myAudio.volume = 0.8f;
				myAudio.PlayOneShot(cibleImpact1);
			break;
			case 2:
				myAudio.volume = 0.8f;
				myAudio.PlayOneShot(cibleImpact2);
			break;
			case 3:
				myAudio.volume = 0.8f;
				myAudio.PlayOneShot(cibleImpact3);
			break;
			case 4:
				myAudio.volume = 0.8f;
				myAudio.PlayOneShot(cibleImpact4);
			break;
			case 5:
				myAudio.PlayOneShot(aiImpact);
			break;
		}
		
		distance = 0f;
		
		this.thisTransform = this.transform;
		
		Destroy(gameObject, 5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isFinnish)
			return ;
		
		// At Speed 80 and a 0.02 s frame, the bullet advances 1.6 units.
		float frameSpeed = Speed * Time.deltaTime;
		
		distance += frameSpeed;
		
		if(distance > distanceFinal){
			
			// Reaching the full default range ends with no effect. Shorter limits choose the
			// effect by impactType: 4 gives the splash, and 20 gives the AI effect one unit ahead.
			// Any other value gives the explosion, plus impactBullet for type 8 when doImpact is
			// set.
			if(distanceFinal < Config.DistanceMit){
				if(impactType == 4)
					Instantiate(bulletSplash, thisTransform.position, thisTransform.rotation);
				else if (impactType == 20)
					Instantiate(bulletAI, thisTransform.position + thisTransform.forward, thisTransform.rotation);
				else{
					Instantiate(bulletExplosion, thisTransform.position, thisTransform.rotation);
					
					if(impactType == 8 && doImpact)
						Instantiate(impactBullet);
				}
			}
			
			isFinnish = true;
			
			Destroy(gameObject, 0.3f);
			
		}else{
			thisTransform.position += thisTransform.forward*frameSpeed;
		}
	}
}
