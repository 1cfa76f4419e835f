using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// Steps shared by the mission tests: a mission scene loaded as the game loads it (so Application.loadedLevel
/// names it), the take-off once the controls are shown, the flight by the keyboard axes, button taps, the
/// contacts the physics would report when the copter sits down on a pad, and what the HUD and result box show.
public static class InFlight {
	static Vector3 Heli { get { return MissionScene.Apache.transform.position; } }

	public static void Load(int missionId, System.Action extra = null) {
		Host.RegisterScene("mission" + missionId, () => MissionScene.Build(missionId, false, extra));
		Host.LoadScene("mission" + missionId);
		Host.RunSeconds(2.1f);
	}

	/// Waits for the controls (MonHeli's 2 s, Step 5), then the first altitude input starts play (Step 1):
	/// the stick pushed by `push` for `seconds` (one frame by default).
	public static void TakeOff(float seconds = 0.02f, float push = 1f) {
		Host.RunSeconds(2.1f);
		Lift(seconds, push);
	}

	/// The altitude stick pushed for some seconds, then back to the middle.
	public static void Lift(float seconds, float push = 1f) {
		Host.SetAxis("Vertical", push);
		Host.RunSeconds(seconds);
		Host.SetAxis("Vertical", 0f);
	}

	/// Takes off with a one-second climb and lets the copter settle: about 9 up.
	public static void TakeOffAndClimb() {
		Host.RunSeconds(2.1f);
		Climb(1f);
	}

	/// Pushes up for some seconds, then lets the copter settle: a one-second push lifts it about 9.
	public static void Climb(float seconds) {
		Lift(seconds);
		Host.RunSeconds(2f);
	}

	/// Holds a button for some seconds (one frame by default) and lets it go; the release shows next frame.
	public static void Press(string button, float seconds = 0.02f) {
		Host.PressButton(button);
		Host.RunSeconds(seconds);
		Host.ReleaseButton(button);
	}

	/// A press and the frame of its release.
	public static void Tap(string button, float seconds = 0.02f) {
		Press(button, seconds);
		Host.Run(1);
	}

	/// A mouse click on a HUD button (GUITexture zone, screen pixels).
	public static void Click(string hudButton) {
		Vector2 at = OnScreen.Centre(GameObject.Find(hudButton).GetComponent<GuiButton>().touchZone);
		Host.SetMouse(at, true);
		Host.Run(1);
		Host.SetMouse(at, false);
		Host.Run(1);
	}

	/// A scene object by name, found even while inactive (under the hidden AllControls/PadControls too).
	public static GameObject Get(string name) {
		return GameObject.All.First(g => g.name == name);
	}

	public static GUITexture Hud(string name) {
		return Get(name).GetComponent<GUITexture>();
	}

	/// The stars lit in the result box after `wait` seconds, once its stars have grown in.
	public static int ShownStars(float wait = 6f) {
		Host.RunSeconds(wait);
		return GUI.Drawn.Count(e => e.Owner == "WinLostGui" && e.Texture == "starOn" && e.Rect.width > 40f);
	}

	/// Flies straight ahead (the copter faces +z) until it is over z.
	public static void FlyForwardTo(float z) {
		Host.SetAxis("Vertical2", 1);
		for (int i = 0; i < 2000 && Heli.z < z - 3f; i++) {
			Host.Frame();
		}
		Host.SetAxis("Vertical2", 0);
		Host.RunSeconds(1f);
	}

	/// Goes down, the forward stick holding the copter over the pad's middle, until the copter's box rests on
	/// the pad's top, then the contacts of the touch-down.
	public static void LandOn(GameObject pad) {
		float top = pad.collider.bounds.max.y + MissionScene.Apache.collider.bounds.extents.y;
		Host.SetAxis("Vertical", -1);
		for (int i = 0; i < 2000 && Heli.y > top; i++) {
			float ahead = pad.transform.position.z - Heli.z;
			Host.SetAxis("Vertical2", Mathf.Abs(ahead) < 1f ? 0f : Mathf.Sign(ahead));
			Host.Frame();
		}
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Vertical2", 0);
		TouchDown(pad);
		Host.Frame();
	}

	/// The contacts of a touch-down on the pad, once the copter is over it.
	public static void TouchDown(GameObject pad) {
		Bounds b = pad.collider.bounds;
		Assert.True(Heli.x >= b.min.x && Heli.x <= b.max.x && Heli.z >= b.min.z && Heli.z <= b.max.z, "the copter is not over the pad: " + Heli + " pad " + b.min + " " + b.max);
		Host.CollisionEnter(MissionScene.Apache, pad, Vector3.up);
		Host.CollisionEnter(pad, MissionScene.Apache, -Vector3.up);
	}

	/// Puts the copter on the red pad, which gets the contact of the landing.
	public static void PutOnPad() {
		MissionScene.Apache.transform.position = MissionScene.PadFin.transform.position + Vector3.up;
		Host.CollisionEnter(MissionScene.PadFin, MissionScene.Apache, Vector3.up);
	}

	/// Fires a rocket with the fire key and follows it: each target whose box it meets gets the contacts of
	/// the hit, a trigger letting it fly on, a solid stopping it. Returns the rocket.
	public static GameObject Shoot(params GameObject[] targets) {
		Press("Mitraillette");
		GameObject rocket = GameObject.All.Last(g => g.name == "Rocket(Clone)");
		List<GameObject> left = targets.ToList();
		for (int i = 0; i < 300 && left.Count > 0; i++) {
			foreach (GameObject target in left.Where(t => Meet(rocket, t)).ToList()) {
				left.Remove(target);
				if (target.collider.isTrigger) {
					Host.TriggerEnter(target, rocket.collider);
					Host.TriggerEnter(rocket, target.collider);
				} else {
					Host.CollisionEnter(target, rocket, -rocket.transform.forward);
					Host.CollisionEnter(rocket, target, rocket.transform.forward);
					left.Clear();
				}
			}
			Host.Frame();
		}
		Assert.True(left.Count == 0, "the rocket missed");
		return rocket;
	}

	/// Runs until the falling wreck is down to `y`, then delivers its contact with the surface, a trigger or a solid.
	public static void CrashOn(GameObject wreck, GameObject surface, float y) {
		for (int i = 0; i < 1000 && wreck.transform.position.y > y; i++) {
			Host.Frame();
		}
		if (surface.collider.isTrigger) {
			Host.TriggerEnter(wreck, surface.collider);
		} else {
			Host.CollisionEnter(wreck, surface, Vector3.up);
		}
	}

	/// Whether the boxes of two objects overlap.
	public static bool Meet(GameObject a, GameObject b) {
		Bounds x = a.collider.bounds, y = b.collider.bounds;
		return x.min.x <= y.max.x && y.min.x <= x.max.x && x.min.y <= y.max.y && y.min.y <= x.max.y
			&& x.min.z <= y.max.z && y.min.z <= x.max.z;
	}
}
