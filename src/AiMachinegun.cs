/*
 * Fires the AI helicopter's machine gun. Each UpdateMe call, made by AiMove while firing is on,
 * shoots at most one round every 0.12 seconds and alternates between two muzzles. It raycasts
 * ahead to find the hit, then spawns a Bullet that is told how far to fly.
 */
using UnityEngine;
[RequireComponent (typeof (AiPhysique))]

public class AiMachinegun : MonoBehaviour
{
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

	private float timeBTWfireGun;

	private bool oneontow = true;

	private void Start()
	{
		modeleTransform = GameObject.Find("AIModele").transform;
		myBulletDepart1 = GameObject.Find("ai_departGun1").transform;
		myBulletDepart2 = GameObject.Find("ai_departGun2").transform;
		heliTransform = transform;
		typeImpact = 0;
		layerMaskGun = 12544;
	}

	public void UpdateMe()
	{
		if (Time.time - timeBTWfireGun > 0.12f)
		{
			timeBTWfireGun = Time.time;
			if (oneontow)
			{
				currentBulletPos = myBulletDepart1.position;
			}
			else
			{
				currentBulletPos = myBulletDepart2.position;
			}

			Devant = heliTransform.forward;
			// Zeroing y keeps the ray horizontal even when the body is tilted.
			Devant.y = 0f;
			Bullet current;
			if (Physics.Raycast(currentBulletPos, Devant, out hit, Config.DistanceMit, layerMaskGun))
			{
				distanceRayGun = hit.distance;
				typeImpact = hit.transform.gameObject.layer;
				// A hit on layer 8 lowers currentScore3 by the mission's opt1 and pushes that
				// rigidbody away from the shooter.
				if (typeImpact == 8)
				{
					Config.currentScore3 -= Config.currentMISSION.opt1;
					Vector3 pushDirection = (hit.transform.position - heliTransform.position).normalized;
					hit.rigidbody.AddForce(new Vector3(pushDirection.x * 150f, pushDirection.y * 150f, pushDirection.z * 150f), ForceMode.Acceleration);
				}
			}
			else
			{
				// On a miss the bullet flies the full DistanceMit.
				typeImpact = 0;
				distanceRayGun = Config.DistanceMit;
			}

			current = (Bullet)Instantiate(myBullet, currentBulletPos, Quaternion.Euler(new Vector3(0f, modeleTransform.eulerAngles.y, 0f)));
			current.distanceFinal = distanceRayGun;
			current.audioType = 5;
			if (typeImpact == 8)
			{
				current.audioType = Utils.nbRandom(4) + 1;
				current.impactType = 8;
				// Only rounds from the first muzzle play the impact, so hits show one every other
				// shot.
				current.doImpact = oneontow;
			}

			oneontow = !oneontow;
		}
	}
}
