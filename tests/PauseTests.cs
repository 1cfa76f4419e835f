/*
 * Drives the in-flight pause panel through the test host. A key or the pause button moves
 * Config.Step from 5 to 3 and sets the time scale to 0, and the panel's buttons resume play,
 * reload the mission or load the menu. The second test checks that in tilt mode the panel's gyro
 * reset takes the current tilt as the level roll and resumes play.
 */
using UnityEngine;
using Xunit;

public class PauseTests : World {
	[Fact]
	public void EscapeOrThePauseButtonStopsTimeAndThePanelResumesRestartsOrQuits() {
		InFlight.Load(113);
		Assert.Equal(5, Config.Step);

		Host.KeyDown(KeyCode.Escape);
		Host.RunSeconds(0.5f);
		Assert.Equal(3, Config.Step);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(InFlight.Get("AllControls").activeSelf);
		Assert.True(OnScreen.Shown("Pause : Mission 1"));

		Assert.True(Host.ClickControl("PauseBT"));
		Host.RunSeconds(0.5f);
		// Resuming brings back both the step and the time scale, and makes the control groups
		// active again.
		Assert.Equal(5, Config.Step);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(InFlight.Get("AllControls").activeSelf);
		Assert.True(InFlight.Get("PadControls").activeSelf);

		InFlight.Click("PauseButton");
		Host.RunSeconds(0.5f);
		Assert.Equal(3, Config.Step);
		Assert.True(Host.ClickControl("RestartBT"));
		Host.Run(1);
		Assert.Contains("LoadLevel mission113", Host.Log);
		// Time.timeScale is global and survives a scene load, so restart and menu must both put it
		// back to 1 or the loaded scene would start frozen.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Config.Step);

		InFlight.Load(113);
		Host.KeyDown(KeyCode.Escape);
		Host.RunSeconds(0.5f);
		Assert.True(Host.ClickControl("MenuBT"));
		Host.Run(1);
		Assert.Equal("LoadLevel menu", Host.Log[^1]);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void InTiltModeThePanelsResetGyroTakesTheCurrentTiltAsLevelAndResumes() {
		Host.SetPlatform(RuntimePlatform.Android);
		// On Android with the pad preference at 0, the mission flies in tilt mode, which the gyro
		// reset below relies on.
		PlayerPrefs.SetInt("pad", 0);
		InFlight.Load(113);
		InFlight.Tap("Back");
		// A tilted acceleration is held before the reset so that there is a non-zero tilt to take
		// as level; up to here the default roll is still 0.
		Host.SetAcceleration(new Vector3(0f, -0.2f, -1f));
		Host.RunSeconds(0.5f);
		InputGyro gyro = MissionScene.Apache.GetComponent<InputGyro>();
		Assert.Equal(0f, gyro.defaultRoll);

		Assert.True(Host.ClickControl("Reset Gyro"));
		Host.RunSeconds(0.5f);
		Assert.Equal(18f, gyro.defaultRoll, 3);
		Assert.Equal(5, Config.Step);
		Assert.Equal(1f, Time.timeScale);
	}
}
