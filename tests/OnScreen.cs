using System.Linq;
using UnityEngine;
using Xunit;

/// Steps on the screen shared by the menu and mission tests: the menu scene, what the last frame drew, clicks on it.
public static class OnScreen {
	/// The menu scene as example/ builds it.
	public static void LoadMenu() {
		MenuScene.Register();
		Host.LoadScene("menu");
		Host.Run(2);
	}

	/// Clicks a control drawn last frame, then runs the frames that answer it.
	public static void Click(string textOrStyle, int frames = 2) {
		Assert.True(Host.ClickControl(textOrStyle), textOrStyle + " is not on screen");
		Host.Run(frames);
	}

	/// The middle of a screen zone.
	public static Vector2 Centre(Rect r) {
		return new Vector2(r.x + r.width / 2f, r.y + r.height / 2f);
	}

	/// A text drawn last frame.
	public static bool Shown(string text) {
		return GUI.Drawn.Any(e => e.Text == text);
	}
}
