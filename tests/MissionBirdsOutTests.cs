using UnityEngine;
using Xunit;

/// Birds in the garden (101): every bird chased out, by coming near it or by a rocket, arms the pad.
public class MissionBirdsOutTests : World {
	readonly BirdOne[] birds = new BirdOne[4];

	// Three birds ahead at flight height, the last one high over the pad; each flies off to its own spot.
	void Build() {
		Vector3[] at = { new Vector3(0, 10, 12), new Vector3(0, 10, 18), new Vector3(0, 10, 24), new Vector3(0, 19.5f, 30) };
		MissionScene.Build(101, extra: () => {
			MissionScene.PadFin.GetComponent<Clignote>().isWarning = false;
			MissionScene.Mission.AddComponent<BirdExt>();
			for (int i = 0; i < birds.Length; i++) {
				GameObject go = MissionScene.Child(MissionScene.Mission, "Bird" + i, typeof(Collider), typeof(Animation), typeof(AudioSource));
				go.transform.position = at[i];
				go.transform.localScale = new Vector3(2, 2, 2);
				birds[i] = go.AddComponent<BirdOne>();
				birds[i].ID = i;
				birds[i].firstCHECK = new GameObject("Tree" + i).transform;
				birds[i].firstCHECK.position = new Vector3(60, 8, 20 * i);
				birds[i].verylastCHECK = birds[i].firstCHECK;
				birds[i].birdSound = new[] { new AudioClip { name = "cui" }, new AudioClip { name = "cuicui" } };
				birds[i].flySound = new AudioClip { name = "fly" };
			}
		});
	}

	void ShootTheFirstThree() {
		InFlight.TakeOffAndClimb();
		for (int i = 0; i < 3; i++) {
			InFlight.Shoot(birds[i].gameObject);
			Host.RunSeconds(1f);
			Assert.True(birds[i].isOut && birds[i].rocketHit);
		}
		Assert.Equal(3f, Config.currentScore);
	}

	[Fact]
	public void EveryBirdChasedOutArmsThePadAndLandingWins() {
		Build();
		ShootTheFirstThree();
		InFlight.FlyForwardTo(MissionScene.PadFin.transform.position.z);
		InFlight.LandOn(MissionScene.PadFin);
		Assert.Equal(1, Config.Step);

		Host.SetAxis("Vertical", 1);
		for (int i = 0; i < 200 && !birds[3].isOut; i++) {
			Host.Frame();
		}
		Assert.True(birds[3].isOut && !birds[3].rocketHit);
		InFlight.LandOn(MissionScene.PadFin);

		Assert.Equal(2, Config.Step);
		Assert.Equal(2, InFlight.ShownStars());
		Assert.Equal(2, PlayerPrefs.GetInt("mission_101", 0));
		Assert.Contains(GUI.Drawn, e => e.Text == "your Time : " + Config.winScore + " sec");
	}

	// Three stars only when every bird left under a rocket; else two within star2 24 s, one after.
	[Theory]
	[InlineData(true, 30, 3)]
	[InlineData(false, 30, 1)]
	public void ThreeStarsOnlyWhenEveryBirdWasRocketHit(bool lastByRocket, float wait, int stars) {
		Build();
		ShootTheFirstThree();
		InFlight.Climb(1f);
		Host.RunSeconds(wait);
		Assert.False(MissionScene.PadFin.GetComponent<Clignote>().isWarning);
		if (lastByRocket) {
			InFlight.Shoot(birds[3].gameObject);
			Host.RunSeconds(1f);
		} else {
			InFlight.FlyForwardTo(MissionScene.PadFin.transform.position.z);
		}

		Assert.True(birds[3].isOut);
		Assert.True(MissionScene.PadFin.GetComponent<Clignote>().isWarning);
		Assert.Equal(stars, Config.winNbStar);
	}
}
