/*
 * Holds one fire's Life for the bucket missions and shows it. FillWater calls setOnFloor on each
 * scan to highlight the fire under the bucket, and isCollidedWater while dropping water on it.
 * Each hit removes the mission's opt2 from Life. At zero both colliders are disabled, and the
 * particle lifetimes shrink with Life but never exceed their starting values. In the train mission
 * the highlight tints a coal car instead of the floor.
 */
using UnityEngine;




public class FireWater : MonoBehaviour

{

	public float Life;



	ParticleEmitter inner;

	ParticleEmitter outter;

	float defaultEnergyInner;

	float defaultEnergyOutter;



	Collider colFire;

	Renderer floorRenderer;



	Renderer Wagon;



	void Start ()

	{

		Life = 1;

		

		colFire = transform.Find("ColFire").collider;

		floorRenderer = transform.Find("floor").renderer;



		inner = transform.Find("InnerCore").particleEmitter;

		outter = transform.Find("OuterCore").particleEmitter;

		defaultEnergyInner = inner.minEnergy;

		defaultEnergyOutter = outter.minEnergy;



		if(Config.currentMISSION.Type==Config.typeCanadairTrain)

		{

			Wagon = GameObject.Find ("coal_car").renderer;

	}

	}

	



	void Update ()

	{



	}



	public void setOnFloor(bool onFloor)

	{

		// The floor alpha follows Life but never goes under 0.6, e.g. a Life of 0.3 still gives
		// 0.6.
		float tmpAlpha=Life;

		

		if(Life<.6f)

		{

			tmpAlpha=.6f;

		}

		

		if(onFloor)

		{

			if(Config.currentMISSION.Type==Config.typeCanadairTrain)

			{

				Wagon.material.color=Color.green;

			}

			else

			{

			// With opt1 at 0 the highlight is plain green, otherwise red with the Life-based
			// alpha.
			if (Config.currentMISSION.opt1 == 0)

			{

				floorRenderer.material.color=new Color(0,1,0);

			}

			else

			{

				floorRenderer.material.color=new Color(1,.11764706f,.11764706f,tmpAlpha);

			}

			}

		}

		else

		{

			if(Config.currentMISSION.Type==Config.typeCanadairTrain)

			{

				Wagon.material.color=Color.white;

			}

			else

			{

			floorRenderer.material.color=new Color(0.5f,0.5f,0.5f,tmpAlpha);

			}

		}

	}



	public void isCollidedWater()

	{

		if (Life > 0)

		{

			Life = Life - Config.currentMISSION.opt2;

			if (Life <= 0)

			{

				Life = 0;

				collider.enabled = false;

				colFire.enabled = false;

			}

			// Ceil keeps a lit fire at 1 or more, e.g. a Life of 0.4 gives 1.6, rounded up to 2.
			// At Life 0 the energy becomes 0.
			float energyInner = Mathf.Ceil(Life * 4);

			float energyOutter = Mathf.Ceil(Life * 3);



			if (energyInner > defaultEnergyInner)

				energyInner =defaultEnergyInner;



			if (energyOutter > defaultEnergyOutter)

				energyOutter =defaultEnergyOutter;



			inner.minEnergy = energyInner;

			inner.maxEnergy = energyInner;

			

			outter.minEnergy = energyOutter;

			outter.maxEnergy = energyOutter;

		}

	}

}
