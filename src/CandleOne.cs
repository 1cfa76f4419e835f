/*
 * Makes one candle flame die while the helicopter hovers close above it. Each frame in game it
 * measures the horizontal distance and the height between the helicopter and the candle. While the
 * helicopter is in range, Life drains and the flame's emission and sideways sway follow it. When
 * Life first drops below 0.5, the candle is marked out, reports once to CandleMain.OneMore,
 * disables its collider and plays its sound.
 */
using UnityEngine;




public class CandleOne : MonoBehaviour
{
	public float Life = 1;



	Transform myHeli;



	Transform myCandle;

	float distance;

	float hauteur;



	Transform GlobalFlame;

	ParticleEmitter inner;

	ParticleEmitter outter;

	float initEmission1;

	float initEmission2;

	bool once;



CandleMain myMission;



	public bool isEstinguish;

	void Start ()
	{
		isEstinguish=false;

		Life = 1;
		once=false;

		myCandle = this.transform;
		myMission=(CandleMain)GameObject.Find("Mission").GetComponent(typeof(CandleMain));
		
		myHeli = GameObject.Find ("Apache").transform;

		GlobalFlame = myCandle.Find ("candleFlame");
		this.inner = GlobalFlame.Find ("InnerCore").particleEmitter;
		this.outter = GlobalFlame.Find ("OuterCore").particleEmitter;
		initEmission1 = inner.minEmission;
		initEmission2 = outter.minEmission;
	}

	
	void Update ()

	{

		if(Config.Step==Config.stepInGame)
		{
			if (Life > 0)
			{
				// Distance uses only x and z, so the helicopter's height is checked separately
				// through hauteur.
				distance = Vector2.Distance(new Vector2(myHeli.position.x, myHeli.position.z), new Vector2(myCandle.position.x, myCandle.position.z));
				hauteur = myHeli.position.y - myCandle.position.y;

				// && binds tighter than ||, so the range test is one group. Once isEstinguish is
				// set, the candle keeps fading even after the helicopter leaves.
				if (distance < 3 && hauteur > 1 && hauteur < 6 || isEstinguish)
				{
					// Life drops 1.5 per second, so going from 1 to below 0.5 takes about a third
					// of a second in range.
					Life = Life - 1.5f * Time.deltaTime;

					inner.minEmission = Mathf.Ceil(Life * initEmission1);
					inner.maxEmission = Mathf.Ceil(Life * initEmission1);

					outter.minEmission = Mathf.Ceil(Life * initEmission2);
					outter.maxEmission = Mathf.Ceil(Life * initEmission2);

					// The sway swings with Life and is aimed along the helicopter's yaw, so the
					// flame bends away from it.
					float sway = Mathf.Sin(Life * 7) / 2;

					inner.localVelocity = new Vector3(sway * Mathf.Cos(myHeli.eulerAngles.y * Mathf.Deg2Rad), inner.localVelocity.y,(-1) * sway * Mathf.Sin(myHeli.eulerAngles.y * Mathf.Deg2Rad));
					outter.localVelocity = new Vector3(sway * Mathf.Cos(myHeli.eulerAngles.y * Mathf.Deg2Rad), outter.localVelocity.y, (-1) * sway * Mathf.Sin(myHeli.eulerAngles.y * Mathf.Deg2Rad));



					if (Life > 0)
					{

						// The once flag makes OneMore run a single time per candle, even though
						// Life keeps falling on later frames.
						if(!once && Life<0.5f)
						{
							once=true;
							isEstinguish=true;
							myMission.OneMore();
							myCandle.collider.enabled=false;

							audio.Play();
						}


					}
				}
			}
		}
	}
}
