/*
 * Walks the in-flight tutorial. Tapping Tuto hides the HUD controls, and each step waits for its
 * hint text, then performs the action that moves the tutorial on. At the end the controls are
 * shown again and the camera's audio plays. Step waits at most 600 frames for each hint, and Hold
 * and Drag feed axis input or a mouse drag on a pad's touch zone.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutoTests : World {
	static readonly string[] controls = { "LeftPad", "RightPad", "CameraButton", "FireButton", "PauseButton" };

	static bool ControlsShown() {
		return controls.All(c => InFlight.Hud(c).enabled);
	}

	/// Runs until the tutorial writes its hint, then does the step's action.
	static void Step(string hint, Action action) {
		for (int i = 0; i < 600 && !OnScreen.Shown(hint); i++) {
			Host.Run(1);
		}
		// The hint is passed as the assert message, so a failure names the step whose text never
		// appeared.
		Assert.True(OnScreen.Shown(hint), hint);
		action();
	}

	static void Hold(string axis, float value) {
		Host.SetAxis(axis, value);
		// The axis is held for 1.5 s, then put back to 0 so the next step starts with no input.
		Host.RunSeconds(1.5f);
		Host.SetAxis(axis, 0f);
	}

	static void Drag(string pad) {
		Vector2 at = OnScreen.Centre(InFlight.Get(pad).GetComponent<GuiPad>().touchZone);
		// Presses at the zone centre and waits 2 frames for the press to register. It then drags
		// 40 right and 10 up, holds for 0.5 s and releases.
		Host.SetMouse(at, true);
		Host.Run(2);
		Host.SetMouse(new Vector2(at.x + 40f, at.y + 10f), true);
		Host.RunSeconds(0.5f);
		Host.SetMouse(at, false);
		Host.Run(1);
	}

	[Fact]
	public void TheTutorialButtonLeadsThroughNineStepsEachDoneByItsActionThenGivesTheControlsBack() {
		InFlight.Load(113);
		InFlight.Tap("Tuto");
		Assert.True(OnScreen.Shown("TUTORIAL"));
		Assert.False(ControlsShown());

		Step("left pad", () => Hold("Vertical", 1f));
		Step("right pad", () => Hold("Horizontal2", 1f));
		Step("to Go Forward/Backward", () => Hold("Vertical2", 1f));
		Step("left Pad to strafe", () => Hold("Horizontal", 1f));
		Step("to admire the view", () => Drag("CenterPad"));
		Step("to make a u turn", () => InFlight.Tap("Uturn"));
		Step("rocket and machine gun", () => { InFlight.Tap("Mitraillette"); InFlight.Tap("Rocket"); });
		Step("3 Camera view", () => InFlight.Click("CameraButton"));
		// The last step needs no input, only 4.5 s of waiting for the tutorial to finish.
		Step("End of Tutorial", () => Host.RunSeconds(4.5f));
		Assert.True(ControlsShown());
		Assert.True(MissionScene.Camera.audio.isPlaying);
	}

	[Fact]
	public void ASecondPressStopsTheTutorialAtOnce() {
		InFlight.Load(113);
		InFlight.Tap("Tuto");
		Host.RunSeconds(5f);
		Assert.True(OnScreen.Shown("left pad"));
		// A second tap gives the controls back at once. No hint shows during the next 10 s, so the
		// steps do not go on unseen.
		InFlight.Tap("Tuto");
		Assert.True(ControlsShown());
		Host.RunSeconds(10f);
		Assert.False(OnScreen.Shown("left pad"));
		Assert.False(OnScreen.Shown("right pad"));
	}
}
