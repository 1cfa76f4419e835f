/*
 * Tests mission 106. A bucket hanging two units under the copter fills while it stays in the lake
 * trigger and pours when Mitraillette is pressed. Each candle under the water drops to zero Life
 * and has its ColFire collider turned off. Build spaces two candles 8 apart on x and keeps their
 * CandleWater parts. The tests then call Fill, Drop and PutOut in that order and read
 * currentScore, winScore and mission_106.
 */
using UnityEngine;
using Xunit;

/// Candles (106) put out with water from the bucket.
public class MissionCandleTests : World {
	GameObject bucket, lake;
	/// <summary>
	/// The array length sets how many candles Build makes, and so how high currentScore can go.
	/// </summary>
	CandleWater[] candles = new CandleWater[2];

	void Build() {
		MissionScene.Build(106, extra: () => {
			MissionScene.Apache.transform.position = new Vector3(0, 5, -20);
			bucket = MissionScene.Child(MissionScene.Apache, "Bucket", typeof(AudioSource), typeof(Collider), typeof(FillWater));
			bucket.transform.localPosition = new Vector3(0, -2, 0);
			bucket.collider.isTrigger = true;
			new GameObject("WaterFall1").AddComponent<ParticleEmitter>();
			lake = MissionScene.Block("Lake", 4, new Vector3(0, -1, -20), new Vector3(20, 2, 20), true);
			MissionScene.Mission.AddComponent<CandleMain>();
			GameObject all = new GameObject("AllFire");
			for (int i = 0; i < candles.Length; i++) {
				GameObject candle = MissionScene.Child(all, "Candle" + i, typeof(Collider), typeof(AudioSource), typeof(CandleWater));
				candle.transform.position = new Vector3(8 * i, 0.5f, 10);
				MissionScene.Child(candle, "ColFire", typeof(Collider)).layer = 18;
				MissionScene.Child(candle, "floor", typeof(Renderer));
				GameObject flame = MissionScene.Child(candle, "candleFlame");
				MissionScene.Child(flame, "InnerCore", typeof(ParticleEmitter));
				MissionScene.Child(flame, "OuterCore", typeof(ParticleEmitter));
				candles[i] = candle.GetComponent<CandleWater>();
			}
		});
		InFlight.TakeOff();
		Assert.Equal(1, Config.Step);
	}

	void Fill() {
		Host.TriggerEnter(bucket, lake.collider);
		// 5.5 seconds inside the lake fill the bucket before the exit event.
		Host.RunSeconds(5.5f);
		Host.TriggerExit(bucket, lake.collider);
	}

	void Drop() => InFlight.Press("Mitraillette");

	void PutOut(int i) {
		// With the bucket 2 below the copter, this holds it 2.5 above the candle for half a second
		// of pouring.
		MissionScene.Apache.transform.position = candles[i].transform.position + new Vector3(0, 4.5f, 0);
		Host.RunSeconds(0.5f);
		Assert.Equal(0f, candles[i].Life);
		Assert.False(candles[i].transform.Find("ColFire").collider.enabled);
	}

	[Fact]
	public void TheBucketFillsInTheLakeAndPutsOutEveryCandleWithLittleWaterForThreeStars() {
		Build();
		Fill();
		Drop();
		Assert.True(bucket.GetComponent<FillWater>().vidanging);
		PutOut(0);
		Assert.Equal(1f, Config.currentScore);
		Assert.Equal(1f, candles[1].Life);
		PutOut(1);
		Drop();
		Assert.Equal(2f, Config.currentScore);
		Host.RunSeconds(2.1f);
		Assert.Equal(2, Config.Step);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_106", 0));
		// winScore is parsed with the invariant culture and must fall between 1.5 and 3.
		Assert.InRange(float.Parse(Config.winScore, System.Globalization.CultureInfo.InvariantCulture), 1.5f, 3f);
	}

	[Fact]
	public void WaterPouredBesideTheCandlesCostsAStar() {
		Build();
		Drop();
		// An empty bucket does not start pouring.
		Assert.False(bucket.GetComponent<FillWater>().vidanging);
		Fill();
		Drop();
		// Four seconds poured away from the candles before they are put out leave two stars
		// instead of three.
		Host.RunSeconds(4f);
		PutOut(0);
		PutOut(1);
		Drop();
		Host.RunSeconds(2.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_106", 0));
	}
}
