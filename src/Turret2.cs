/*
 * A gun that tracks Target with limited pitch and fires a Bullet every 0.15 s. Before each shot, a
 * raycast along the gun's forward axis sets how far the bullet travels and whether its impact is
 * marked layer 8. Successive bullets alternate doImpact between true and false, starting with
 * true.
 */
using System;
using UnityEngine;

public class Turret2 : MonoBehaviour
{
	public Transform Target;

	public float Vitesse = 3f;

	private Transform thisTransform;

	private Transform myBulletDepart;

	private float countTime;

	private float hzBullet = 0.15f;

	public Bullet myBullet;

	private int layerMaskGun = -2561;

	/// <summary>
	/// The raycast runs once every updateHz shots. At 1 it runs on every shot, and larger values
	/// reuse the last result in between.
	/// </summary>
	private int updateHz = 1;

	private int countHz;

	private float distanceRayGun;

	private bool oneontow;

	private int typeImpact;

	private void Start()
	{
		this.thisTransform = base.transform;
		this.myBulletDepart = base.transform.Find("departBullet").transform;
		this.countTime = 0f;
		this.countHz = 0;
		this.oneontow = true;
	}

	private void Update()
	{
		Quaternion aimRotation = Quaternion.LookRotation(this.Target.position - this.thisTransform.position);
		aimRotation = Quaternion.Slerp(this.thisTransform.rotation, aimRotation, Time.deltaTime * this.Vitesse);
		Vector3 aimAngles = aimRotation.eulerAngles;
		// Clamps pitch. An x between 4.5 and 175.5 means aiming down past 4.5 degrees, and an x
		// between 210 and 330 means aiming up past 30 degrees (360-330).
		if (aimAngles.x > 4.5f && aimAngles.x < 175.5f)
		{
			aimAngles.x = 4.5f;
		}
		else if (aimAngles.x < 330f && aimAngles.x > 210f)
		{
			aimAngles.x = 330f;
		}
		// Roll is dropped so the gun stays level about its forward axis.
		aimAngles.z = 0f;
		this.thisTransform.eulerAngles = aimAngles;
		this.countTime += Time.deltaTime;
		if (this.countTime > this.hzBullet)
		{
			this.countTime = 0f;
			RaycastHit hit;
			if (this.countHz == 0)
			{
				// Only hits within Config.DistanceMit on layers in layerMaskGun count.
				if (Physics.Raycast(this.thisTransform.position, this.thisTransform.forward, out hit, Config.DistanceMit, this.layerMaskGun))
				{
					this.distanceRayGun = hit.distance;
					this.typeImpact = hit.transform.gameObject.layer;
				}
				else
				{
					// A miss: less the unit taken off below, the bullet flies the full 60 units with no
					// impact, as the other guns' misses do.
					this.distanceRayGun = 61f;
					this.typeImpact = 0;
				}
			}
			this.countHz++;
			if (this.countHz >= this.updateHz)
			{
				this.countHz = 0;
			}
			Bullet bullet = (Bullet)UnityEngine.Object.Instantiate(this.myBullet, this.myBulletDepart.position, Quaternion.Euler(this.thisTransform.eulerAngles));
			// The bullet stops one unit short of the hit, so a hit at 25 gives 24.
			bullet.distanceFinal = this.distanceRayGun - 1f;
			if (this.typeImpact == 8)
			{
				bullet.impactType = 8;
			}
			else
			{
				bullet.impactType = 0;
			}
			bullet.doImpact = this.oneontow;
			// Every other bullet carries doImpact, starting with true.
			this.oneontow = !this.oneontow;
		}
	}
}
