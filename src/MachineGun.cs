/*
 * Fires the helicopter's gun each time UpdateMe is called, at most once every 0.12 seconds,
 * alternating between two muzzles. A raycast along the helicopter's forward axis decides what is
 * hit, applies physics and scoring by the hit object's layer, and spawns a Bullet. The Bullet is
 * given the hit distance and an impact and audio type. The layer mask depends on the mission type
 * and is chosen once in Start.
 */
using UnityEngine;

public class MachineGun : MonoBehaviour {

	private float timeBTWfireGun;
	private Transform myBulletDepart1;
	private Transform myBulletDepart2;
	public Bullet myBullet;
	
	private Transform modeleTransform;
	private int layerMaskGun;
	private float distanceRayGun;
	private int typeImpact;
	private Transform heliTransform;
	private Vector3 currentBulletPos;
	private RaycastHit hit;
	private Vector3 Devant;
	public bool isHorizontale;
	
	private ManageGUI myGui;
	public bool haveViseur;
	
	private bool oneontow=true;
	private bool oneontowAudio=true;
	
	// Use this for initialization
	void Start () {
		modeleTransform=GameObject.Find("ApacheModele").transform;
		myBulletDepart1=GameObject.Find("departGun1").transform;
		myBulletDepart2=GameObject.Find("departGun2").transform;
		heliTransform=transform;
		myGui=(ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		typeImpact=0;
		
		if(Config.currentMISSION.Type== Config.typeFollowShoot || Config.currentMISSION.Type== Config.typeBattle){
			layerMaskGun=1060880;
		}
		else{
			layerMaskGun=62926864;
		}
	}
	
	public void UpdateMe () {
		// timeBTWfireGun holds the last shot time, so the gun fires about eight shots a second.
		if(Time.time-timeBTWfireGun>0.12f)
		{
			timeBTWfireGun=Time.time;

			if(oneontow)
			{
				currentBulletPos=myBulletDepart1.position;
			}
			else
			{
				currentBulletPos=myBulletDepart2.position;
			}
			
			Devant=heliTransform.forward;
			// Flattens the aim so a tilted helicopter still fires level. The bullet's pitch is
			// dropped in the same way further down.
			if(isHorizontale)
			{
				Devant.y=0;
			}
			
			if(Physics.Raycast(currentBulletPos, Devant, out hit, Config.DistanceMit, layerMaskGun))
			{
				distanceRayGun=hit.distance;
				typeImpact=hit.transform.gameObject.layer;
				
				
				if(haveViseur)
				{
					if(typeImpact==20) // Cible Point
					{
						myGui.ViseurSetTexture(true);
						// This subtracts once per shot on the target, so at 0.12-second intervals
						// the mission's opt1 is subtracted about eight times a second.
						Config.currentScore2=Config.currentScore2-Config.currentMISSION.opt1;
						Vector3 tmpDir=(hit.transform.position-heliTransform.position).normalized;
   						hit.rigidbody.AddForce(new Vector3(tmpDir.x*150,tmpDir.y*150,tmpDir.z*150),ForceMode.Impulse);
					}
					else
					{
						myGui.ViseurSetTexture(false);
					}
				}
				
				if(typeImpact==22 || typeImpact==24) // Cible or Chinook
				{
					// The target stays kinematic until it is first hit. Turning that off lets the
					// impulse and torque below move it.
					hit.rigidbody.isKinematic=false;
					Vector3 tmpDir=(hit.transform.position-heliTransform.position).normalized;
   					hit.rigidbody.AddForce(new Vector3(tmpDir.x*150,150,tmpDir.z*150),ForceMode.Impulse);
					CibleInit tmpInit=(CibleInit)hit.transform.GetComponent(typeof(CibleInit));
					
					// isLeft sets the sign of the roll torque and of the sideways push. The push
					// happens only on the first hit, guarded by once and setHit.
					if(tmpInit.isLeft)
					{
						hit.rigidbody.AddRelativeTorque(new Vector3(2500,0.28f*100,-2500));
						if(!tmpInit.once)
						{
							hit.rigidbody.AddRelativeForce(new Vector3(20,0,0),ForceMode.Force);
							tmpInit.setHit();
						}
					}
					else
					{
						hit.rigidbody.AddRelativeTorque(new Vector3(2500,0.28f*100,2500));
						if(!tmpInit.once)
						{
							hit.rigidbody.AddRelativeForce(new Vector3(-20,0,0),ForceMode.Force);
							tmpInit.setHit();
						}
					}
					
				}
				else if(typeImpact==23) // cibleZoom
				{
					// Adds points per shot, about four points a second of sustained fire.
					Config.currentScore+=0.5f;
				}
				else if(typeImpact==12 || typeImpact==13)
				{
					
    				// Only objects on these layers that have a rigidbody are pushed. A SecretBloc
    				// on them is also told it was hit.
    				if(hit.rigidbody!=null) 
					{
   						Vector3 tmpDir=(hit.transform.position-heliTransform.position).normalized;
   						hit.rigidbody.AddForce(new Vector3(tmpDir.x*150,tmpDir.y*150,tmpDir.z*150),ForceMode.Impulse);
						
   						SecretBloc tmpSB=(SecretBloc)hit.transform.GetComponent(typeof(SecretBloc));
						if(tmpSB!=null)
						{
							tmpSB.youHit();
						}
					}
					
					
				}
			}
			else
			{
				typeImpact=0;
				// On a miss the bullet travels the full range.
				distanceRayGun=Config.DistanceMit;
				
				if(haveViseur)
				{
					myGui.ViseurSetTexture(false);
				}
			}
			
			Bullet bulletInstance;
			
			if(isHorizontale)
			{
				bulletInstance=Instantiate(myBullet,currentBulletPos,Quaternion.Euler(new Vector3(0,modeleTransform.eulerAngles.y,0))) as Bullet;
			}
			else
			{
				bulletInstance=Instantiate(myBullet,currentBulletPos,Quaternion.Euler(modeleTransform.eulerAngles)) as Bullet;
			}
			
			bulletInstance.distanceFinal=distanceRayGun;
			
			switch(typeImpact)
			{
			case 4:
				bulletInstance.impactType=4;
				break;
			case 22:
				
				if(oneontowAudio || !oneontowAudio)
				{
					bulletInstance.audioType=1;
					oneontowAudio=false;
				}
				else
				{
					oneontowAudio=true;
				}
				
				break;
			case 24:
				
				if(oneontowAudio || !oneontowAudio)
				{
					bulletInstance.audioType=1;
					oneontowAudio=false;
				}
				else
				{
					oneontowAudio=true;
				}
				
				break;
			case 23:
				
				// Alternates, so only every other shot on this layer gets the audio type.
				if(oneontowAudio)
				{
					bulletInstance.audioType=2;
					oneontowAudio=false;
				}
				else
				{
					oneontowAudio=true;
				}
				
				break;
			case 20:
				bulletInstance.audioType=(Utils.nbRandom(4)+1);
				bulletInstance.impactType=20;
				break;
				
			}
			
			
			
			// Swaps the muzzle for the next shot.
			oneontow=!oneontow;
			
		}
	}
}
