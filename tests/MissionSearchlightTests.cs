/*
 * Builds mission 112 with the keys' trigger on "Mission" at (10, 0, 10) and the lamp as children
 * of the heli, and then takes off. The tests let time pass, switch the lamp with the gun's button
 * and find the keys, reading Config.currentScore as what the battery has left. After 18 s with the
 * lamp on the score reads 2, and it stays at 2 through 20 s with the lamp off.
 */
using UnityEngine;
using Xunit;

/// The searchlight mission (112): SearchLightMain on "Mission", the keys' trigger; the lamp ("Spotlight22",
/// "Searchlight") drains its battery while on.
public class MissionSearchlightTests : World {
	static void Build() {
		MissionScene.Build(112, extra: () => {
			MissionScene.Mission.transform.position = new Vector3(10, 0, 10);
			MissionScene.Mission.AddComponent<Collider>().isTrigger = true;
			MissionScene.Mission.AddComponent<AudioSource>();
			SearchLightMain main = MissionScene.Mission.AddComponent<SearchLightMain>();
			main.audioBattery = new AudioClip { name = "battery" };
			main.audioLighton = new AudioClip { name = "lighton" };
			MissionScene.Child(MissionScene.Apache, "Spotlight22", typeof(Light));
			MissionScene.Child(MissionScene.Apache, "Searchlight", typeof(Renderer));
		});
		InFlight.TakeOff();
		Assert.Equal(1, Config.Step);
	}

	/// <summary>
	/// Puts the heli just above the trigger, raises it, then waits 2.3 s so the win can follow the
	/// find.
	/// </summary>
	static void FindKeys() {
		MissionScene.Apache.transform.position = MissionScene.Mission.transform.position + Vector3.up;
		Host.TriggerEnter(MissionScene.Mission, MissionScene.Apache.collider);
		Host.RunSeconds(2.3f);
	}

	/// <summary>
	/// The "Mitraillette" button switches the lamp on or off.
	/// </summary>
	static void SwitchLight() => InFlight.Press("Mitraillette");

	[Fact]
	public void TheKeysFoundWinWithTheBatteryLeftAndTheLampOffSavesIt() {
		Build();
		Host.RunSeconds(18f);
		Assert.Equal(2f, Config.currentScore);
		SwitchLight();
		Assert.False(GameObject.Find("Spotlight22").light.enabled);
		Host.RunSeconds(20f);
		Assert.Equal(2f, Config.currentScore);
		SwitchLight();
		Assert.True(GameObject.Find("Spotlight22").light.enabled);
		FindKeys();
		Assert.Equal(2, Config.Step);
		Assert.Equal("2", Config.winScore);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_112", 0));
	}

	/// <summary>
	/// 10 s with the lamp on leaves enough for 3 stars, 31 s only for 1.
	/// </summary>
	[Theory]
	[InlineData(10f, 3)]
	[InlineData(31f, 1)]
	public void StarsByBatteryLeft(float seconds, int stars) {
		Build();
		Host.RunSeconds(seconds);
		FindKeys();
		Assert.Equal(stars, PlayerPrefs.GetInt("mission_112", 0));
	}

	[Fact]
	public void TheBatterySpentFails() {
		Build();
		// By 50.5 s the lamp has gone dark, and one more second brings the fail with its message.
		Host.RunSeconds(50.5f);
		Assert.False(GameObject.Find("Spotlight22").light.enabled);
		Host.RunSeconds(1f);
		Assert.Equal(2, Config.Step);
		Assert.Equal("Searchlight has no battery anymore...", MissionScene.Camera.GetComponent<Write>().failedExplication);
		// Keys found after the fail save no stars.
		FindKeys();
		Assert.Equal(0, PlayerPrefs.GetInt("mission_112", 0));
	}
}
