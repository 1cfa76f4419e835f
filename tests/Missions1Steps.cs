using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// Steps shared by the mission tests of J20 to J23: the player's flight by the keyboard axes, and the
/// contacts the physics would report when the copter sits down on a pad.
static class Missions1 {
	static Vector3 Heli { get { return MissionScene.Apache.transform.position; } }

	/// Waits for the controls (Step 5), then climbs: the first push starts play (Step 1).
	public static void TakeOff() {
		Host.RunSeconds(2.1f);
		Climb(1f);
	}

	/// Pushes up for some seconds, then lets the copter settle: a one-second push lifts it about 9.
	public static void Climb(float seconds) {
		Host.SetAxis("Vertical", 1);
		Host.RunSeconds(seconds);
		Host.SetAxis("Vertical", 0);
		Host.RunSeconds(2f);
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

	/// Goes down until the copter's box rests on the pad's top, then the contacts of the touch-down.
	public static void LandOn(GameObject pad) {
		float top = pad.collider.bounds.max.y + MissionScene.Apache.collider.bounds.extents.y;
		Host.SetAxis("Vertical", -1);
		for (int i = 0; i < 2000 && Heli.y > top; i++) {
			Host.Frame();
		}
		Host.SetAxis("Vertical", 0);
		TouchDown(pad);
		Host.Frame();
	}

	/// The contacts of a touch-down on the pad, with the pad put under the copter where it hovers.
	public static void TouchDown(GameObject pad) {
		Vector3 under = Heli - new Vector3(0, MissionScene.Apache.collider.bounds.extents.y + pad.collider.bounds.extents.y, 0);
		if (Vector3.Distance(pad.transform.position, under) > 1f) {
			pad.transform.position = under;
		}
		Host.CollisionEnter(MissionScene.Apache, pad, Vector3.up);
		Host.CollisionEnter(pad, MissionScene.Apache, Vector3.down);
	}

	/// Fires a rocket with the fire key and follows it: each target whose box it meets gets the contacts of
	/// the hit, a trigger letting it fly on, a solid stopping it. Returns the rocket.
	public static GameObject Shoot(params GameObject[] targets) {
		Host.PressButton("Mitraillette");
		Host.Frame();
		Host.ReleaseButton("Mitraillette");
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

	static bool Meet(GameObject a, GameObject b) {
		Bounds x = a.collider.bounds, y = b.collider.bounds;
		Vector3 d = x.center - y.center, e = x.extents + y.extents;
		return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y && Mathf.Abs(d.z) <= e.z;
	}

	/// The stars lit in the result box, once its stars have grown in.
	public static int ShownStars() {
		Host.RunSeconds(6f);
		return GUI.Drawn.Count(e => e.Owner == "WinLostGui" && e.Texture == "starOn" && e.Rect.width > 40f);
	}
}
