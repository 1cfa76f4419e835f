using UnityEngine;
using Xunit;

/// Free Flight (113): land on the red pad; stars by the time in play.
public class MissionFreeFlightTests : World {
	static void Build() {
		MissionScene.Build(113, extra: () => MissionScene.Mission.AddComponent<FreeFlightMain>());
	}

	[Fact]
	public void LandingOnTheRedPadWinsWithStarsByTime() {
		Build();
		InFlight.TakeOffAndClimb();
		InFlight.FlyForwardTo(MissionScene.PadFin.transform.position.z);
		InFlight.LandOn(MissionScene.PadFin);

		Assert.Equal(2, Config.Step);
		Assert.Equal(3, InFlight.ShownStars());
		Assert.Equal(3, PlayerPrefs.GetInt("mission_113", 0));
		Assert.Contains(GUI.Drawn, e => e.Text == "your Time : " + Config.winScore + " sec");
	}

	// The time is rounded to a tenth before it meets star3 10 and star2 40.
	[Theory]
	[InlineData(502, 3, "10.0")]
	[InlineData(2000, 2, "40.0")]
	[InlineData(2005, 1, "40.1")]
	public void StarsByTheTimeInPlayRoundedToATenth(int framesInPlay, int stars, string score) {
		Build();
		MissionScene.Apache.transform.position = MissionScene.PadFin.transform.position + Vector3.up;
		InFlight.TakeOff();
		Host.Run(framesInPlay - 1);
		InFlight.TouchDown(MissionScene.PadFin);

		Assert.Equal(stars, Config.winNbStar);
		Assert.Equal(score, Config.winScore);
	}
}
