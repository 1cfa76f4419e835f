using System;
using System.Linq;
using UnityEngine;

/// Shared steps of the pause, result, tutorial and weapon tests: a mission scene loaded as the game loads it
/// (so Application.loadedLevel names it), its controls shown, the first input and button taps.
public static class InFlight {
	public static void Load(int missionId, Action extra = null) {
		Host.RegisterScene("mission" + missionId, () => MissionScene.Build(missionId, false, extra));
		Host.LoadScene("mission" + missionId);
		Host.RunSeconds(2.1f);
	}

	/// The first altitude input starts play (Step 5 to 1).
	public static void TakeOff() {
		Host.SetAxis("Vertical", 1f);
		Host.RunSeconds(0.5f);
		Host.SetAxis("Vertical", 0f);
	}

	public static void Tap(string button) {
		Host.PressButton(button);
		Host.Run(1);
		Host.ReleaseButton(button);
		Host.Run(1);
	}

	/// A mouse click on a HUD button (GUITexture zone, screen pixels).
	public static void Click(string hudButton) {
		Vector2 at = GameObject.Find(hudButton).GetComponent<GuiButton>().touchZone.center;
		Host.SetMouse(at, true);
		Host.Run(1);
		Host.SetMouse(at, false);
		Host.Run(1);
	}

	/// A scene object by name, found even while inactive.
	public static GameObject Get(string name) {
		return GameObject.All.First(g => g.name == name);
	}

	public static bool Shown(string text) {
		return GUI.Drawn.Any(e => e.Text == text);
	}
}
