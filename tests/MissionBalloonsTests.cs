using UnityEngine;
using Xunit;

/// Helium balloons (118): rockets pop the balloons; once opt1 (5) are popped the pad is armed; stars
/// by the rockets used. A rocket through a balloon's string sets that balloon free.
public class MissionBalloonsTests : World {
	readonly GameObject[] balloons = new GameObject[5];
	readonly GameObject[] strings = new GameObject[5];

	// A row ahead at flight height (about 10), each on its rope, its string hanging under it. With
	// low strings, the first balloon floats higher so that its string is at flight height.
	void Build(bool lowString = false) {
		MissionScene.Build(118, extra: () => {
			MissionScene.PadFin.GetComponent<Clignote>().isWarning = false;
			MissionScene.Mission.AddComponent<BalloonMain>();
			MissionScene.Child(GameObject.Find("AllControls"), "ViseurRocket", typeof(GUITexture), typeof(ViseurRocket));
			for (int i = 0; i < balloons.Length; i++) {
				Vector3 at = new Vector3(0, i == 0 && lowString ? 12.6f : 10f, 14 + 3 * i);
				balloons[i] = MissionScene.Block("Balloon" + i, 0, at, new Vector3(2, 2, 2), true);
				balloons[i].AddComponent<Rigidbody>();
				balloons[i].AddComponent<ConstantForce>();
				balloons[i].AddComponent<AudioSource>();
				balloons[i].AddComponent<Renderer>();
				BalloonOne one = balloons[i].AddComponent<BalloonOne>();
				one.rope = new GameObject("Rope" + i).AddComponent<QuickRope2>();
				one.rope.transform.position = new Vector3(at.x, 0, at.z);
				one.rope.AttachObject(balloons[i], -1, false);
				strings[i] = MissionScene.Block("String" + i, 0, at - new Vector3(0, 2.5f, 0), new Vector3(0.2f, 3, 0.2f), true);
				strings[i].AddComponent<BalloonCorde>().myBalloonOne = one;
			}
		});
	}

	[Fact]
	public void OneRocketThroughTheRowPopsThemAllAndLandingOnTheArmedPadWins() {
		Build();
		InFlight.TakeOffAndClimb();
		InFlight.Shoot(balloons);
		Host.RunSeconds(0.5f);

		Assert.Equal(5f, Config.currentScore);
		Assert.False(balloons[4].renderer.enabled);
		Assert.True(MissionScene.PadFin.GetComponent<Clignote>().isWarning);
		InFlight.FlyForwardTo(MissionScene.PadFin.transform.position.z);
		InFlight.LandOn(MissionScene.PadFin);
		Assert.Equal(3, InFlight.ShownStars());
		Assert.Equal(3, PlayerPrefs.GetInt("mission_118", 0));
		Assert.Contains(GUI.Drawn, e => e.Text == "your Nb Rocket : 1 ");
	}

	// Rockets fired low, under the row, count too: at most star3 3 three stars, at most star2 5 two.
	[Theory]
	[InlineData(2, 3)]
	[InlineData(4, 2)]
	[InlineData(5, 1)]
	public void StarsByTheRocketsUsed(int missed, int stars) {
		Build();
		InFlight.TakeOff(0.2f);
		for (int i = 0; i < missed; i++) {
			InFlight.Press("Mitraillette");
			Host.RunSeconds(0.5f);
		}
		InFlight.Climb(1f);
		InFlight.Shoot(balloons);
		Host.RunSeconds(0.5f);

		Assert.Equal(missed + 1, MissionScene.Apache.GetComponent<PlayerMove>().nbRocket);
		Assert.Equal(stars, Config.winNbStar);
		Assert.Equal((missed + 1).ToString(), Config.winScore);
	}

	[Fact]
	public void TheCopterTouchingABalloonFails() {
		Build();
		InFlight.TakeOffAndClimb();
		Host.SetAxis("Vertical2", 1);
		for (int i = 0; i < 1000 && !InFlight.Meet(MissionScene.Apache, balloons[0]); i++) {
			Host.Frame();
		}
		Host.TriggerEnter(balloons[0], MissionScene.Apache.collider);
		Host.RunSeconds(1.5f);

		Assert.Equal(2, Config.Step);
		Assert.Contains(GUI.Drawn, e => e.Text == "Don't touch the Balloon with the copter");
		Assert.Equal(0, PlayerPrefs.GetInt("mission_118", 0));
	}

	[Fact]
	public void ARocketThroughAStringSetsItsBalloonFreeUncounted() {
		Build(lowString: true);
		InFlight.TakeOffAndClimb();
		InFlight.Shoot(strings[0]);
		Host.RunSeconds(1f);

		Assert.True(balloons[0].transform.position.y > 15f);
		Assert.False(strings[0].collider.enabled);
		Assert.False(balloons[0].GetComponent<BalloonOne>().isExplose);
		Assert.Equal(0f, Config.currentScore);
		Assert.True(balloons[1].GetComponent<BalloonOne>().rope.IsHeld(balloons[1]));
	}
}
