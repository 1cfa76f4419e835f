/*
 * Builds mission 117: a train of two cars on four track points, a fire on the coal car, a bucket
 * under the heli and a lake to fill it in. The tests fill the bucket, keep the heli over the fire
 * while it empties, and read the coal left in Config.currentScore; landing counts only once the
 * fire is out. If the train reaches the end of its track with the fire still burning, the mission
 * fails.
 */
using UnityEngine;
using Xunit;

/// Train fire (117, type 113): put out the fire on the coal car before the train ends its track.
public class MissionTrainTests : World {
	GameObject train, wagon, fire, bucket, water;

	/// <summary>
	/// Each car drives itself with TrainDrive, sits on layer 23 at the given z and weighs 20.
	/// </summary>
	static GameObject Car(string name, GameObject parent, float z) {
		GameObject car = MissionScene.Child(parent, name, typeof(TrainDrive));
		car.layer = 23;
		car.transform.position = new Vector3(0, 0, z);
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.useGravity = false; // held by the rails, which the stand-in does not have
		body.mass = 20;
		return car;
	}

	void Build() {
		MissionScene.Build(117, extra: () => {
			// Unarmed at the start; putting out the fire arms it.
			MissionScene.PadFin.GetComponent<Clignote>().isWarning = false;
			GameObject parcours = new GameObject("Parcours");
			for (int i = 1; i <= 4; i++) {
				// The track points lie at z -25, -50, -75 and -100.
				MissionScene.Child(parcours, "P" + i, typeof(TrainInit)).transform.position = new Vector3(0, 0, -25 * i);
			}
			GameObject all = new GameObject("AllTrain");
			all.AddComponent<AudioSource>();
			all.AddComponent<TrainMain>();
			train = Car("Train", all, 0);
			wagon = Car("Wagon1", all, 8);
			MissionScene.Child(wagon, "coal_car", typeof(Renderer));
			GameObject allFire = MissionScene.Child(wagon, "AllFire");
			// The fire sits on layer 18 above the wagon at z 8, inside the wagon's AllFire.
			fire = MissionScene.Block("Fire", 18, new Vector3(0, 1, 8), new Vector3(2, 1, 4));
			fire.transform.parent = allFire.transform;
			fire.AddComponent<FireWater>();
			MissionScene.Child(fire, "ColFire", typeof(Collider));
			MissionScene.Child(fire, "floor", typeof(Renderer));
			MissionScene.Child(fire, "InnerCore", typeof(ParticleEmitter));
			MissionScene.Child(fire, "OuterCore", typeof(ParticleEmitter));
			bucket = MissionScene.Child(MissionScene.Apache, "Bucket", typeof(AudioSource), typeof(FillWater));
			// The bucket hangs 3 units below the heli.
			bucket.transform.localPosition = new Vector3(0, -3, 0);
			new GameObject("WaterFall1").AddComponent<ParticleEmitter>();
			// The lake trigger is at x 40, away from the track.
			water = MissionScene.Block("Lake", 4, new Vector3(40, -5, 0), new Vector3(30, 4, 30), true);
		});
		InFlight.TakeOff();
	}

	[Fact]
	public void TheFireOutBeforeTheEndArmsThePadAndLandingWinsWithStarsByCoalLeft() {
		Build();
		// Two seconds in the lake before leaving it fills the bucket.
		Host.TriggerEnter(bucket, water.collider);
		Host.RunSeconds(2);
		Host.TriggerExit(bucket, water.collider);
		Host.RunSeconds(10);
		Assert.InRange(Config.currentScore, 50, 54); // coal: 100 less 4 a second
		Assert.Equal(Mathf.Floor(Config.currentScore).ToString(), Config.winScore);

		// Landing before the fire is out does not end the mission.
		Host.CollisionEnter(MissionScene.PadFin, MissionScene.Apache, Vector3.up);
		Assert.Equal(1, Config.Step);

		InFlight.Press("Mitraillette");
		// Keeps the heli 6 units above the fire each frame for at most 250 frames, until the
		// bucket is empty.
		for (int i = 0; i < 250 && !bucket.GetComponent<FillWater>().isFinnished; i++) {
			MissionScene.Apache.transform.position = fire.transform.position + new Vector3(0, 6, 0);
			Host.Run(1);
		}
		Assert.Equal(0, fire.GetComponent<FireWater>().Life);
		Assert.True(MissionScene.PadFin.GetComponent<Clignote>().isWarning);
		Assert.Equal(2, Config.winNbStar); // 25 <= coal < 45
		// Once the fire is out the coal stops falling, so a second later it is the same.
		InFlight.Press("Mitraillette");
		float coal = Config.currentScore;
		Host.RunSeconds(1);
		Assert.Equal(coal, Config.currentScore);

		InFlight.PutOnPad();
		Assert.Equal(2, Config.Step);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_117", 0));
		Assert.Equal(Mathf.Floor(coal).ToString(), Config.winScore);
	}

	[Fact]
	public void TheTrainAtTheEndOfItsTrackWithTheFireStillBurningFails() {
		Build();
		Host.RunSeconds(20);
		Assert.Equal(1, Config.Step);
		// Still on at 20 s, failed by 26 s, with both cars at the end of the track.
		Host.RunSeconds(6);
		Assert.Equal(2, Config.Step);
		Assert.True(train.GetComponent<TrainDrive>().isFinnished && wagon.GetComponent<TrainDrive>().isFinnished);
		Assert.Equal(0, PlayerPrefs.GetInt("mission_117", 0));
		Host.Run(1);
		Assert.Contains(GUI.Drawn, e => e.Text == "you didn't extinguished the fire");
	}
}
