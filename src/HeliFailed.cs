/*
 * Ends a mission as lost. failedFin plays a sound, sets the end step, stops gun and rocket fire,
 * runs a reaction chosen by collision type, and then shows the loss box. Awake takes the physics,
 * movement and transform of the object named Apache, so that object must exist before any failure.
 */
using UnityEngine;

//TouchtheEarth[CopterCollider]
//CopterPhysique[]
public class HeliFailed : MonoBehaviour
{
	public Transform heliExplosion;
	public Transform heliSplash;
	public AudioClip audioCrash;
	public AudioClip audioSplash;
	CopterPhysique copterPhysique;
	PlayerMove playerMove;
	WinLostGui myWinLostGui;
	public Transform myHeli;
	private bool stopSoundPale = true;

	void Awake()
	{
		copterPhysique = GameObject.Find("Apache").GetComponent<CopterPhysique>();
		playerMove = GameObject.Find("Apache").GetComponent<PlayerMove>();
		myWinLostGui = GameObject.Find("WinLostBox").GetComponent<WinLostGui>();
		myHeli = GameObject.Find("Apache").transform;
	}

	public void failedFin(int typeCol)
	{
		// Types 0 and 2 play the crash sound and type 1 plays the splash; any other type plays no
		// sound.
		if (typeCol == 0 || typeCol == 2) audio.PlayOneShot(audioCrash);
		else if (typeCol == 1) audio.PlayOneShot(audioSplash);
		Config.Step = Config.stepFin;
		playerMove.fireGun = false;
		playerMove.fireRocket = false;
	  if (typeCol == 0)//Not For Heli Game //Copter Destroy //80 fps
		{
			copterPhysique.Reset(true);
			playerMove.ToggleVisibility(false);
			//Explode the copter
			Instantiate(heliExplosion, myHeli.position, myHeli.rotation);
		}
		else if (typeCol == 1)//Water Boat Copter Fall //40 fps
		{			
			copterPhysique.vitesseY = -3f;
			if (copterPhysique.vitesseX == 0f)
			{
				// Random.Range on ints excludes the upper bound, so the result is 0 or 1, and a
				// copter with no sideways speed gets pushed 20 one way or the other.
				int quelcote = Random.Range(0, 2);
				if (quelcote == 0) copterPhysique.vitesseX = 20f;
				else copterPhysique.vitesseX = -20f;
			}
			Instantiate(heliSplash, myHeli.position, myHeli.rotation);
		}
		else if (typeCol == 2)//Small fire for game Bird In House
		{
			Transform explode = (Transform)Instantiate(heliExplosion, myHeli.position, myHeli.rotation);
			// Parenting the explosion to the copter keeps the fire on it as it moves.
			explode.parent = myHeli;
		}
		else if (typeCol == 3)//Copter Pale Sound
		{
			playerMove.AllStop();
			// The field starts true, and only type 3 sets it to false before it is passed to the
			// result box.
			stopSoundPale = false;
		}
		myWinLostGui.ShowResultBox(false, 0, "", stopSoundPale);
	}
}
