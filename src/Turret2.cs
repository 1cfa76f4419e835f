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

	/// <summary>
	/// -2561 is ~2560, so every layer except 9 and 11 is tested.
	/// </summary>
	private int layerMaskGun = -2561;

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
		Quaternion quaternion = Quaternion.LookRotation(this.Target.position - this.thisTransform.position);
		quaternion = Quaternion.Slerp(this.thisTransform.rotation, quaternion, Time.deltaTime * this.Vitesse);
		Vector3 vector3 = quaternion.eulerAngles;
		// Euler x runs from 0 to 360. Downward pitch is capped at 4.5 and upward pitch at 330,
		// which is 30 degrees up.
		if (vector3.x > 4.5f && vector3.x < 175.5f)
		{
			vector3.x = 4.5f;
		}
		else if (vector3.x < 330f && vector3.x > 210f)
		{
			vector3.x = 330f;
		}
		// Roll is always removed.
		vector3.z = 0f;
		this.thisTransform.eulerAngles = vector3;
		this.countTime += Time.deltaTime;
		// Fires every 0.15 s.
		if (this.countTime > this.hzBullet)
		{
			this.countTime = 0f;
			RaycastHit raycastHit = new RaycastHit();
			// With updateHz 1 the ray is cast on every shot.
			if (this.countHz == 0)
			{
				if (Physics.Raycast(this.thisTransform.position, this.thisTransform.forward, out raycastHit, 60f, this.layerMaskGun))
				{
					this.distanceRayGun = raycastHit.distance;
					this.typeImpact = raycastHit.transform.gameObject.layer;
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
			// The bullet stops one unit short of the surface the ray hit.
			bullet.distanceFinal = this.distanceRayGun - 1f;
			if (this.typeImpact == 8)
			{
				bullet.impactType = 8;
			}
			else
			{
				bullet.impactType = 0;
			}
			// Only every other bullet gets doImpact.
			bullet.doImpact = this.oneontow;
			this.oneontow = !this.oneontow;
		}
	}
}
