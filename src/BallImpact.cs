/*
 * Plays a hit sound on collisions with layer 12, louder at higher vertical velocity, and makes a
 * kinematic body dynamic on any contact.
 */
using UnityEngine;

public class BallImpact : MonoBehaviour {
	
	private AudioSource myAudio;
	private Rigidbody parentRigid;
	float aVolume = 0.4f;
	// Use this for initialization
	void Start () {
		
		myAudio = audio;
		
		parentRigid = rigidbody;
	}
	
	void OnCollisionEnter(Collision check) {
		
		if(parentRigid.isKinematic){
			parentRigid.isKinematic = false;
		}
		
		if(check.gameObject.layer == 12){
			
			// For velocity.y 3 this gives 3*0.4-0.4 = 0.8; the result is clamped to 0..1.
			float mVolume = parentRigid.velocity.y*aVolume-aVolume;
			
			if(mVolume > 1)
				mVolume = 1;
			else if (mVolume <0)
				mVolume = 0;
			
			myAudio.volume = mVolume;
			
			myAudio.Play();
		}
	}
}
