/*
 * Flies a fired rocket. It speeds up along its forward axis until it reaches MAX_VITESSE. In
 * follow-shoot and battle missions it also steers toward a target found by name. The first
 * collision ends the flight: hits on layer 8 or 20 explode and subtract opt2 from a score, other
 * hits may play a plop, and then gravity takes over. The rocket destroys itself 7 s after Start,
 * or 1.5 s after an explosion.
 */
using System;
using UnityEngine;

public class Rocket : MonoBehaviour
{
	private Transform thisTransform;

	private Rigidbody thisRigidbody;

	public Transform objModele;

	/// <summary>
	/// True from Start until the first collision. While it is false, FixedUpdate only advances the
	/// plop timer, and further collisions are ignored.
	/// </summary>
	private bool ALife;

	private float vitesseZ;

	public ImpactRocket impactRocket;

	public Transform rocketExplosion;

	public AudioClip audioExplosion;

	public AudioClip audioPlop;

	public AudioSource thisAudio2;

	/// <summary>
	/// Counts the plops played. Once it reaches 2 no more plops play, and a trigger on layer 4 sets
	/// it to 10 to mute them.
	/// </summary>
	private int nbSoundPlop;

	private float timeBTW2Plop;

	private float forceZ = 30f;

	public float MAX_VITESSE = 30f;

	private float VitesseChercheuseY = 1.9f;

	private float VitesseChercheuseX = 1.4f;

	private bool isTeteChercheuse;

	private Transform myTarget;

	private Param2Point myParam2Point;

	public bool isAI;

	/// <summary>
	/// Fades objModele out at 0.5 alpha per second and destroys the rocket when alpha reaches zero.
	/// From full alpha this takes 2 s.
	/// </summary>
	private void downAlpha()
	{
		Color color = this.objModele.renderer.material.color;
		color.a -= 0.5f * Time.deltaTime;
		if (color.a <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		this.objModele.renderer.material.color = color;
	}

	private void FixedUpdate()
	{
		if (this.timeBTW2Plop < 0.25f)
		{
			this.timeBTW2Plop += Time.fixedDeltaTime;
		}
		if (!this.ALife)
		{
			return;
		}
		if (this.isTeteChercheuse)
		{
			// The steering below reads only angleXZ and angleXY, which calculParam fills from the
			// two positions and the rocket's yaw.
			this.myParam2Point.calculParam(this.thisTransform.position, this.myTarget.position, this.thisTransform.eulerAngles.y);
			// A ±4 degree dead zone keeps the yaw steady when the rocket is nearly on course. The
			// turn rate scales with speed: 1.9*30 = 57 degrees per second at 30 units/s.
			if (this.myParam2Point.angleXZ > 4f)
			{
				this.thisTransform.Rotate(new Vector3(0f, this.VitesseChercheuseY * Time.fixedDeltaTime * this.vitesseZ, 0f));
			}
			else if (this.myParam2Point.angleXZ < -4f)
			{
				this.thisTransform.Rotate(new Vector3(0f, -this.VitesseChercheuseY * Time.fixedDeltaTime * this.vitesseZ, 0f));
			}
			// Pitch has no dead zone, so it always turns one way or the other. At 30 units/s it
			// turns 1.4*30 = 42 degrees per second.
			if (Utils.Angle180(this.thisTransform.eulerAngles.x) - this.myParam2Point.angleXY > 0f)
			{
				this.thisTransform.Rotate(new Vector3(-this.VitesseChercheuseX * Time.fixedDeltaTime * this.vitesseZ, 0f, 0f));
			}
			else
			{
				this.thisTransform.Rotate(new Vector3(this.VitesseChercheuseX * Time.fixedDeltaTime * this.vitesseZ, 0f, 0f));
			}
		}
		// With forceZ at 30, the rocket reaches the default cap of 30 one second after launch.
		this.vitesseZ += this.forceZ * Time.fixedDeltaTime;
		if (this.vitesseZ > this.MAX_VITESSE)
		{
			this.vitesseZ = this.MAX_VITESSE;
		}
		// Velocity is set outright each step. Physics only moves the rocket freely once ALife is
		// cleared and this line stops running.
		this.thisRigidbody.velocity = this.thisTransform.forward * this.vitesseZ;
	}

	private void OnCollisionEnter(Collision check)
	{
		if (!this.ALife)
		{
			return;
		}
		if (check.gameObject.layer == 8)
		{
			this.thisAudio2.volume = 0.7f;
			this.thisAudio2.PlayOneShot(this.audioExplosion);
			// On a hit on layer 8 the explosion spawns at the homing target's position, or at the
			// rocket when it has no target.
			UnityEngine.Object.Instantiate(this.rocketExplosion, (this.myTarget != null ? this.myTarget : this.thisTransform).position, this.thisTransform.rotation);
			// Layer 8 hits subtract opt2 from currentScore3, while layer 20 hits subtract it from
			// currentScore2.
			Config.currentScore3 -= Config.currentMISSION.opt2;
			UnityEngine.Object.Instantiate(this.impactRocket);
			UnityEngine.Object.Destroy(base.gameObject, 1.5f);
		}
		else if (check.gameObject.layer == 20)
		{
			this.thisAudio2.volume = 0.7f;
			this.thisAudio2.PlayOneShot(this.audioExplosion);
			UnityEngine.Object.Instantiate(this.rocketExplosion, this.thisTransform.position, this.thisTransform.rotation);
			Config.currentScore2 -= Config.currentMISSION.opt2;
			UnityEngine.Object.Destroy(base.gameObject, 1.5f);
		}
		else if (this.nbSoundPlop < 2 && this.timeBTW2Plop >= 0.25f)
		{
			this.thisAudio2.volume = 1f;
			this.thisAudio2.clip = this.audioPlop;
			this.thisAudio2.Play();
			this.nbSoundPlop++;
			this.timeBTW2Plop = 0f;
		}
		// This runs after every collision, whether or not it scored, so any first contact drops
		// the rocket under gravity.
		this.ALife = false;
		this.thisRigidbody.useGravity = true;
	}

	private void OnTriggerEnter(Collider check)
	{
		if (check.gameObject.layer == 4)
		{
			this.nbSoundPlop = 10;
		}
	}

	private void Start()
	{
		this.thisTransform = base.transform;
		this.thisRigidbody = base.rigidbody;
		// Caps the rocket's lifetime even if it never hits anything.
		UnityEngine.Object.Destroy(base.gameObject, 7f);
		this.thisRigidbody.useGravity = false;
		this.ALife = true;
		this.vitesseZ = 0f;
		this.timeBTW2Plop = 0f;
		// Only these two mission types home in on a target. An AI rocket targets one named object
		// and any other rocket targets the object named AI. In every other mission the rocket
		// flies straight.
		if (Config.currentMISSION.Type == Config.typeFollowShoot || Config.currentMISSION.Type == Config.typeBattle)
		{
			this.isTeteChercheuse = true;
			if (this.isAI)
			{
				this.myTarget = GameObject.Find("Apache").transform;
			}
			else
			{
				this.myTarget = GameObject.Find("AI").transform;
			}
			this.myParam2Point = new Param2Point();
			return;
		}
		this.isTeteChercheuse = false;
	}
}
