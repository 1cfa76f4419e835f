/*
 * Checks weapons in flight. The machine gun toggles with a tap and lowers Config.currentScore2 on
 * each hit of the AI block. Rockets are counted in PlayerMove.nbRocket and spawned as
 * Rocket(Clone) objects, and a rocket with no target explodes on contact. LoadBattle places the AI
 * block ahead of the lifted heli.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : World {
	/// <summary>
	/// Static and shared by the tests; LoadBattle assigns it again each time.
	/// </summary>
	static GameObject ai;

	/// A battle mission (108: opt1 3 per gun hit, opt2 18 per rocket, 6 rockets) with the AI hovering ahead.
	static void LoadBattle() {
		InFlight.Load(108, () => {
			ai = MissionScene.Block("AI", 20, new Vector3(0f, 1f, 25f), new Vector3(6f, 40f, 2f));
			ai.AddComponent<Rigidbody>().isKinematic = true;
		});
		InFlight.Lift(0.5f);
	}

	static GameObject[] Rockets() {
		return GameObject.All.Where(g => g.name == "Rocket(Clone)").ToArray();
	}

	[Fact]
	public void TheGunHitsTheAiEvery012sWhileOnAndARocketHitLowersItsHealth() {
		LoadBattle();
		PlayerMove player = MissionScene.Apache.GetComponent<PlayerMove>();
		InFlight.Tap("Mitraillette");
		Assert.Equal(1, player.nbMit);
		float before = Config.currentScore2;
		Host.RunSeconds(1.4f);
		// 1.4 s at one hit every 0.12 s is about 11.7 hits, each taking 3. A range of 10 to 12
		// allows for frame rounding.
		float hits = (before - Config.currentScore2) / 3f;
		Assert.InRange(hits, 10f, 12f);

		InFlight.Tap("Mitraillette");
		float off = Config.currentScore2;
		Host.RunSeconds(0.5f);
		Assert.Equal(off, Config.currentScore2);
		// The tap that turns the gun off leaves nbMit at 1.
		Assert.Equal(1, player.nbMit);

		InFlight.Tap("Rocket");
		Host.Run(5);
		// Exactly one rocket exists, and its hit on the AI lowers the score by 18 from the value
		// where the gun stopped.
		Host.CollisionEnter(Rockets().Single(), ai, -Vector3.forward);
		Assert.Equal(off - 18f, Config.currentScore2);
	}

	// Outside the battles a rocket homes on nothing: one that hits the copter explodes where it is.
	[Fact]
	public void ARocketWithNoTargetThatHitsTheCopterExplodesWhereItIs() {
		InFlight.Load(113);
		InFlight.Lift(0.5f);
		InFlight.Tap("Rocket");
		GameObject rocket = Rockets().Single();
		Host.CollisionEnter(rocket, MissionScene.Apache, -Vector3.forward);
		// The explosion appears at the rocket's own position, and within 1.6 s the rocket is gone.
		Assert.Equal(rocket.transform.position, GameObject.Find("RocketExplosion(Clone)").transform.position);
		Host.RunSeconds(1.6f);
		Assert.Empty(Rockets());
	}

	[Fact]
	public void RocketsWaitHalfASecondAndStopAtTheMissionsMaximum() {
		LoadBattle();
		PlayerMove player = MissionScene.Apache.GetComponent<PlayerMove>();
		InFlight.Tap("Rocket");
		// The second tap comes too soon and is ignored. The six later taps, 0.5 s apart, would
		// make 7 rockets, but the count stops at 6.
		InFlight.Tap("Rocket");
		Assert.Equal(1, player.nbRocket);
		for (int i = 0; i < 6; i++) {
			Host.RunSeconds(0.5f);
			InFlight.Tap("Rocket");
		}
		Assert.Equal(6, player.nbRocket);
		Assert.Equal(6, Rockets().Length);
		Assert.True(GameObject.Find("Ombre").audio.isPlaying);
	}
}
