/*
 * Checks how a mission ends. A flat contact between the heli and the armed final pad ends play
 * with Config.Step 2. WinLostGui.ShowResultBox stores the star count under mission_113 only when
 * it beats the stored count, then shows the win or fail box with its buttons. The helpers load
 * mission 113 with a FreeFlightMain added and fake a pad–heli collision with a chosen contact
 * normal.
 */
using UnityEngine;
using Xunit;

public class ResultTests : World {
	static void LoadFreeFlight() {
		InFlight.Load(113, () => MissionScene.Mission.AddComponent<FreeFlightMain>());
	}

	static WinLostGui Box {
		get { return MissionScene.WinLostBox.GetComponent<WinLostGui>(); }
	}

	static void Land(Vector3 normal) {
		// The normal is the contact direction that the landing check reads, and the tests vary it
		// to find what counts as a flat contact.
		Host.CollisionEnter(MissionScene.PadFin, MissionScene.Apache, normal);
	}

	[Fact]
	public void LandingOnTheArmedPadWinsSavesTheStarsAndOffersRestartAndMenu() {
		LoadFreeFlight();
		InFlight.Lift(0.5f);
		Land(Vector3.up);

		// The step and the saved stars change at the landing itself, while the box text only shows
		// after the 5 s run.
		Assert.Equal(2, Config.Step);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_113", 0));
		Host.RunSeconds(5f);
		Assert.True(OnScreen.Shown("Mission  Completed !"));
		Assert.Equal(3, InFlight.ShownStars(0f));
		Assert.True(Host.ClickControl("RestartBT"));
		Host.Run(1);
		Assert.Contains("LoadLevel mission113", Host.Log);
	}

	[Fact]
	public void LandingCountsOnlyWhilePlayingOnAnArmedPadWithAFlatContactOfTheHeli() {
		LoadFreeFlight();
		// This contact comes before the lift, while the heli is not yet playing, so it must not
		// count.
		Land(Vector3.up);
		InFlight.Lift(0.5f);
		// A crate touching the pad is refused, because only the heli's contact counts.
		Host.CollisionEnter(MissionScene.PadFin, MissionScene.Block("Crate", 0, Vector3.zero, Vector3.one), Vector3.up);
		// A normal tilted away from vertical is refused as not flat.
		Land(new Vector3(0.2f, 0.98f, 0f).normalized);
		// A mostly downward normal with a slight tilt is refused too, although the straight
		// downward normal below is accepted.
		Land(-Vector3.up + new Vector3(0f, 0f, 0.1f));
		// With the pad's Clignote warning off the pad is unarmed, so even a flat landing leaves
		// the step at 1.
		MissionScene.PadFin.GetComponent<Clignote>().setWarning(false);
		Land(Vector3.up);
		Assert.Equal(1, Config.Step);

		MissionScene.PadFin.GetComponent<Clignote>().setWarning(true);
		// CollisionStay counts as well, so a heli already resting on the pad wins as soon as the
		// pad is armed.
		Host.CollisionStay(MissionScene.PadFin, MissionScene.Apache, -Vector3.up);
		Assert.Equal(2, Config.Step);
	}

	[Fact]
	public void AWinSavesTheStarsOnlyWhenBetterAndAFailureNever() {
		LoadFreeFlight();
		// The stored count starts at 2. A 1-star win keeps it at 2, a 3-star failure keeps it at
		// 2, and only a 3-star win raises it to 3.
		PlayerPrefs.SetInt("mission_113", 2);
		Box.ShowResultBox(true, 1, "30.0", true);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_113", 0));
		Box.ShowResultBox(false, 3, "", true);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_113", 0));
		Box.ShowResultBox(true, 3, "5.0", true);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_113", 0));
	}

	[Fact]
	public void HeliFailedEndsPlayInTheFailBoxWithRestartAndMenu() {
		LoadFreeFlight();
		InFlight.Lift(0.5f);
		InFlight.Tap("Mitraillette");
		MissionScene.Failed.GetComponent<HeliFailed>().failedFin(3);

		Assert.Equal(2, Config.Step);
		Assert.False(MissionScene.Apache.GetComponent<PlayerMove>().fireGun);
		Host.RunSeconds(3f);
		Assert.True(OnScreen.Shown("Mission  Failed"));
		Assert.False(PlayerPrefs.HasKey("mission_113"));
		Assert.True(Host.ClickControl("MenuBT"));
		Host.Run(1);
		Assert.Equal("LoadLevel menu", Host.Log[^1]);
	}

	[Fact]
	public void TheInsideBirdBelowThreeStarsOffersContinueInsteadOfRestart() {
		InFlight.Load(100);
		Config.winNbStar = 3;
		Box.ShowResultBox(true, 3, "3", true);
		Host.RunSeconds(3f);
		Assert.Contains(GUI.Drawn, e => e.Style == "RestartBT");

		// Lowering winNbStar after the box is shown changes the next frame's buttons. The choice
		// between restart and continue is therefore read again on every draw, not fixed when the
		// box opens.
		Config.winNbStar = 2;
		Host.Run(1);
		Assert.DoesNotContain(GUI.Drawn, e => e.Style == "RestartBT");
		Assert.True(Host.ClickControl("Continue\nMission"));
		Host.Run(1);
		Assert.Contains("LoadLevel mission100", Host.Log);
	}
}
