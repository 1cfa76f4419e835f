/*
 * Turns smoothly toward Target and fires Rocket prefabs from the departRocket child. It first
 * waits offsetRocket seconds, then fires once every hzRocket seconds.
 */
using System;
using UnityEngine;

public class Turret : MonoBehaviour
{
	public Transform Target;

	public float Vitesse = 0.9f;

	public Transform Rocket;

	private Transform thisTransform;

	private bool isFirstRocket;

	private float countTime;

	public float hzRocket = 4f;

	public float offsetRocket;

	private Transform myRocketDepart;

	private void Start()
	{
		this.thisTransform = base.transform;
		this.isFirstRocket = true;
		this.countTime = 0f;
		this.myRocketDepart = base.transform.Find("departRocket").transform;
		Debug.Log(this.myRocketDepart);
	}

	private void Update()
	{
		Quaternion targetRotation = Quaternion.LookRotation(this.Target.position - this.thisTransform.position);
		// Each frame the turret covers Vitesse*deltaTime of the remaining angle, so it slows as it
		// closes in. At Vitesse 0.9 and 60 fps that is 1.5% per frame.
		this.thisTransform.rotation = Quaternion.Slerp(this.thisTransform.rotation, targetRotation, Time.deltaTime * this.Vitesse);
		this.countTime += Time.deltaTime;
		// The initial delay ends without firing, so the first rocket leaves at about offsetRocket
		// + hzRocket, which is 0 + 4 with the defaults.
		if (this.isFirstRocket)
		{
			if (this.countTime > this.offsetRocket)
			{
				this.countTime = 0f;
				this.isFirstRocket = false;
				return;
			}
		}
		else if (this.countTime > this.hzRocket)
		{
			this.countTime = 0f;
			// The rocket takes the turret's full orientation, pitch included.
			UnityEngine.Object.Instantiate(this.Rocket, this.myRocketDepart.position, Quaternion.Euler(this.thisTransform.eulerAngles));
		}
	}
}
