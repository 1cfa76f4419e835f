/*
 * Plays a hit sound, during gameplay only, when this object collides with layers 12, 13 or 20, at
 * most once every 0.7 s. A hit from a DockerCan that is currently connected is skipped, except in
 * the car-save mission.
 */
using UnityEngine; 

public class ContSound : MonoBehaviour {

	private AudioSource myAudio;
	private float timeBTWlast;
	
	public AudioSource specialAudio;
	
	void Start () {
		myAudio = audio;
		timeBTWlast = 0;
		// A specialAudio set in the inspector replaces the object's own AudioSource.
		if (specialAudio != null){
			myAudio = specialAudio;
		} else {
			myAudio = audio;
		}
		timeBTWlast = 0;
	}
	
	void OnCollisionEnter(Collision check){
		
		if (Config.Step != Config.stepInGame) {
			return;
		}
		
		if (check.gameObject.layer == 12 || check.gameObject.layer == 13 || check.gameObject.layer == 20){
			//Cache si le container est accroché par le DockerMagnet
			if (check.gameObject.CompareTag("DockerCan") && Config.currentMISSION.Type != Config.typeCarSave){
				CanMagnet myCan = (CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
				if (myCan != null && myCan.isConnect) {
					return;
				}
			}
			
			// Two hits 0.5 s apart play one sound, because the timer restarts only when a sound
			// plays.
			if (Time.time - timeBTWlast < 0.7f){
				return;
			}
			timeBTWlast = Time.time;
			myAudio.Play();
		}
		
	}
	
}
