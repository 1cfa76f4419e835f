using System.Linq;
using UnityEngine;
using Xunit;

/// The bird inside (100): one bird led along BirdChck checkpoints; the saved "birdway" picks the route.
public class MissionBirdTests : World {
	GameObject bird;
	Transform c0, c1;
	readonly Transform[] ends = new Transform[3];

	static Transform Check(string name, Vector3 pos, bool finish = false) {
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<BirdChck>().isChckFinish = finish;
		return go.transform;
	}

	void Build() {
		MissionScene.Build(100, extra: () => {
			c0 = Check("Check0", new Vector3(0, 0, 30));
			c1 = Check("Check1", new Vector3(0, 0, 60));
			for (int i = 0; i < 3; i++) {
				ends[i] = Check("End" + i, new Vector3(10 * i - 10, 0, 100), true);
			}
			c0.GetComponent<BirdChck>().allDispoPos = new[] { c1 };
			c1.GetComponent<BirdChck>().allDispoPos = ends;
			bird = new GameObject("Bird");
			bird.transform.position = new Vector3(0, 0, 10);
			bird.AddComponent<Rigidbody>().useGravity = false;
			bird.AddComponent<Collider>();
			bird.AddComponent<Animation>();
			bird.AddComponent<AudioSource>();
			BirdMain main = bird.AddComponent<BirdMain>();
			main.firstCHECK = c0;
			main.birdSound = new[] { new AudioClip { name = "cui" }, new AudioClip { name = "cuicui" } };
			main.flySound = new AudioClip { name = "fly" };
		});
	}

	float ToBird(Transform check) {
		return Vector3.Distance(bird.transform.position, check.position);
	}

	[Fact]
	public void TheBirdFliesOnAsTheHeliNearsAndLandingOnTheLastWinsWithTheRoutesStars() {
		PlayerPrefs.SetInt("birdway", 4);
		Build();
		InFlight.TakeOff();
		Assert.Equal(1, Config.Step);
		Host.RunSeconds(3);
		Assert.True(ToBird(c0) < 1);

		// Away from the heli it stays; a rocket landing on it while it sits sends it on.
		Host.RunSeconds(3);
		Assert.True(ToBird(c0) < 1);
		Host.CollisionEnter(bird, MissionScene.Block("Rocket", 9, c0.position, Vector3.one), Vector3.up);
		Host.RunSeconds(3);
		Assert.True(ToBird(c1) < 1);
		Assert.Equal(1, Config.Step);

		// Route 4 % 3 = 1 of the three exits: the bird lands on End1, two stars, the next run takes route 2.
		MissionScene.Apache.transform.position = c1.position + new Vector3(0, 3, -5);
		Host.RunSeconds(4);
		Assert.True(ToBird(ends[1]) < 1);
		Assert.Equal(2, Config.Step);
		Assert.Equal(2, Config.winNbStar);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_100", 0));
		Assert.Equal(5, PlayerPrefs.GetInt("birdway", 0));
		Host.Run(1);
		Assert.Contains(GUI.Drawn, e => e.Text == "Mission  Completed !");
	}
}
