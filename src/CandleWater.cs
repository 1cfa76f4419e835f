/*
 * Holds one candle's Life for the indoor bucket mission. FillWater calls setOnFloor on each scan
 * to highlight the candle under the bucket, and calls isCollidedWater while dropping water on it.
 * Each hit removes the mission's opt2 from Life and scales the flame emission with what is left.
 * At zero the candle disables its colliders, plays its sound, greys its floor and calls
 * FillWater.OneMore.
 */
using UnityEngine;






public class CandleWater : MonoBehaviour

{

	public float Life;



	ParticleEmitter inner;

	ParticleEmitter outter;



	Collider colFire;

	Renderer floorRenderer;



	Transform myCandle;

	float initEmission1;

	float initEmission2;

	Transform myHeli;

	/// <summary>
	/// This is the last highlight state applied, so the floor material is only rewritten when the
	/// state changes.
	/// </summary>
	bool lastOnfloor;



	Color color1;

	FillWater myBucket;

	void Start ()

	{

		color1 = new Color(0, 1, 0);

		Life = 1;

		

		colFire = transform.Find("ColFire").collider;

		floorRenderer = transform.Find("floor").renderer;



		myBucket = (FillWater)GameObject.Find("Bucket").GetComponent(typeof(FillWater));

		



		myCandle = this.transform;

		Transform globalFlame = myCandle.Find("candleFlame");

		this.inner = globalFlame.Find("InnerCore").particleEmitter;

		this.outter = globalFlame.Find("OuterCore").particleEmitter;

		initEmission1 = inner.minEmission;

		initEmission2 = outter.minEmission;



		myHeli = GameObject.Find("Apache").transform;

	}

	



	void Update ()

	{



	}



	public void setOnFloor(bool onFloor)

	{

		// Skips unchanged calls and any call on a candle that is already out, so the grey set at
		// extinction stays.
		if(lastOnfloor==onFloor || Life<=0)

			return;

		lastOnfloor=onFloor;

		

		if(onFloor)

		{

			floorRenderer.material.color=color1;

		}

		else

		{

			floorRenderer.material.color=new Color(0.6f,0.6f,0.6f);

		}

	}



	public void isCollidedWater()

	{

		if (Life > 0)

		{

			// With an opt2 of 0.25, four hits take Life from 1 to 0.
			Life = Life - Config.currentMISSION.opt2;

			float emission1 = Life * initEmission1;

			float emission2 = Life * initEmission2;



			// Emission is floored at 10 while the candle is still lit, e.g. Life 0.05 with an
			// initial emission of 100 gives 5, which is raised to 10.
			if (emission1 < 10 && Life > 0)

				emission1 = 10;



			if (emission2 < 10 && Life > 0)

				emission2 = 10;



			inner.minEmission = emission1;

			inner.maxEmission = emission1;

			

			outter.minEmission = emission2;

			outter.maxEmission = emission2;



			float sway = Mathf.Sin(Life * 7) / 2;



			inner.localVelocity = new Vector3(sway * Mathf.Cos(myHeli.eulerAngles.y * Mathf.Deg2Rad), inner.localVelocity.y,(-1) * sway * Mathf.Sin(myHeli.eulerAngles.y * Mathf.Deg2Rad));

			outter.localVelocity = new Vector3(sway * Mathf.Cos(myHeli.eulerAngles.y * Mathf.Deg2Rad), outter.localVelocity.y, (-1) * sway * Mathf.Sin(myHeli.eulerAngles.y * Mathf.Deg2Rad));



			// Life is clamped to 0 so later calls fail the Life > 0 test and OneMore is reported
			// only once.
			if (Life <= 0)

			{

				Life = 0;

				colFire.enabled = false;



				myBucket.OneMore();

				myCandle.collider.enabled=false;

				audio.Play();



				floorRenderer.material.color=new Color(0.6f,0.6f,0.6f);

			}

		}

	}

}
