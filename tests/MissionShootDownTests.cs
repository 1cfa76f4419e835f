/*
 * Builds a shoot-down mission: an AI copter on layer 20 that follows "ParcoursPos" waypoints, a
 * solid ground on layer 12 and a lake trigger on layer 4. The tests fire the gun or a homing
 * rocket and read the AI's health in Config.currentScore2, then drop the wreck on a surface and
 * read the saved stars. With loop off the route ends, and its end fails the mission.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// Shoot the copter down (108, 109): "AI" (FollowShoot, AiMove, AiPhysique, AiPointToPointMove) flies the
/// "ParcoursPos" route; the player's gun and homing rockets take its health; its wreck reaching the ground
/// (layer 12) or the water (layer 4) brings the win, the route's end the fail.
public class MissionShootDownTests : World {
	/// <summary>
	/// Static so that Build and RocketHit share the AI made by the last Build.
	/// </summary>
	static GameObject ai;

	/// The AI flies ahead of the heli along z; `loop` sends the last waypoint back to the first.
	static void Build(int id, bool loop, params float[] waypointsZ) {
		MissionScene.Build(id, extra: () => {
			MissionScene.Apache.transform.position = new Vector3(0, 10, 0);
			ai = new GameObject("AI");
			ai.layer = 20;
			ai.transform.position = new Vector3(0, 10, 15);
			ai.transform.localScale = new Vector3(3, 2, 3);
			ai.AddComponent<Collider>();
			ai.AddComponent<Rigidbody>().useGravity = false;
			ai.rigidbody.mass = 100;
			ai.AddComponent<AudioSource>();
			ai.AddComponent<AiPhysique>();
			ai.AddComponent<AiMove>();
			ai.AddComponent<AiPointToPointMove>();
			// The AI's health shows on the HUD's VieBarre, which already exists because Build
			// creates the HUD before running extra.
			ai.AddComponent<FollowShoot>().myVie = GameObject.Find("VieBarre").GetComponent<GUITexture>();
			MissionScene.Child(ai, "AIModele");
			MissionScene.Child(ai, "ai_pale1", typeof(Renderer), typeof(RotateY));
			MissionScene.Child(ai, "ai_pale2", typeof(Renderer), typeof(RotateZ));
			ParcoursInit[] route = waypointsZ.Select((z, i) => {
				GameObject p = new GameObject("ParcoursPos" + (i + 1));
				p.transform.position = new Vector3(0, 10, z);
				return p.AddComponent<ParcoursInit>();
			}).ToArray();
			for (int i = 0; i < route.Length; i++) {
				// Each waypoint points to the next one; the last points back to the first when
				// looping, and to none otherwise. For waypoints 25 and 50 with loop on, P1 leads
				// to P2 and P2 back to P1.
				route[i].nextId = i + 1 < route.Length ? new[] { route[i + 1].gameObject } : loop ? new[] { route[0].gameObject } : new GameObject[0];
			}
			MissionScene.Block("Ground", 12, new Vector3(0, -1, 0), new Vector3(500, 2, 500));
			MissionScene.Block("Lake", 4, new Vector3(0, 0, 0), new Vector3(500, 1, 500), true);
		});
		InFlight.TakeOff();
		Assert.Equal(1, Config.Step);
	}

	/// A rocket flies to the AI, which it hits.
	static void RocketHit() {
		InFlight.Press("Rocket");
		// The most recent rocket clone is the one just fired.
		GameObject rocket = GameObject.All.Last(g => g.name == "Rocket(Clone)");
		// Runs at most 100 frames until the rocket is within 2 units of the AI, then raises the
		// hit itself.
		for (int i = 0; i < 100 && Vector3.Distance(rocket.transform.position, ai.transform.position) > 2f; i++) {
			Host.Run(1);
		}
		Assert.True(Vector3.Distance(rocket.transform.position, ai.transform.position) <= 2f);
		Host.CollisionEnter(rocket, ai, -Vector3.forward);
	}

	[Fact]
	public void GunAndRocketBringTheCopterDownAndTheWinComes() {
		Build(108, true, 25, 50);
		Rect full = GameObject.Find("VieBarre").GetComponent<GUITexture>().pixelInset;
		RocketHit();
		// One rocket leaves the AI at 82.
		Assert.Equal(82f, Config.currentScore2);
		InFlight.Press("Mitraillette");
		Host.RunSeconds(1f);
		Assert.InRange(Config.currentScore2, 50f, 80f);
		Assert.True(GameObject.Find("VieBarre").GetComponent<GUITexture>().pixelInset.width < full.width);
		Host.RunSeconds(3f);
		// After 3 more seconds the health is 0, gravity is on for the wreck and the player's gun
		// has stopped.
		Assert.Equal(0f, Config.currentScore2);
		Assert.True(ai.rigidbody.useGravity);
		Assert.False(MissionScene.Apache.GetComponent<PlayerMove>().fireGun);
		InFlight.CrashOn(ai, GameObject.Find("Ground"), 1f);
		// 1.6 s after the crash the win has come.
		Host.RunSeconds(1.6f);
		Assert.Equal(2, Config.Step);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_108", 0));
	}

	[Fact]
	public void TheAiFollowsItsRouteAndItsEndFails() {
		Build(108, false, 30, 60);
		float nearest = float.MaxValue;
		// Runs at most 1500 frames while the mission is on, recording how near the AI came to the
		// first waypoint.
		for (int i = 0; i < 1500 && Config.Step == 1; i++) {
			Host.Run(1);
			nearest = Mathf.Min(nearest, Vector3.Distance(ai.transform.position, GameObject.Find("ParcoursPos1").transform.position));
		}
		Assert.True(nearest < 7f);
		// The AI ends close to the last waypoint at z 60.
		Assert.InRange(ai.transform.position.z, 53f, 60f);
		Assert.Equal(2, Config.Step);
		Assert.Equal("You didn't shoot the copter", MissionScene.Camera.GetComponent<Write>().failedExplication);
		Assert.Equal(0, PlayerPrefs.GetInt("mission_108", 0));
	}

	[Theory]
	[InlineData(108, 0f, "Ground", 3)]
	[InlineData(109, 0f, "Lake", 3)]
	[InlineData(109, 12f, "Ground", 1)]
	public void StarsByRocketsOrWaterThenTime(int id, float wait, string surface, int stars) {
		Build(id, true, 25, 50);
		Host.RunSeconds(wait * 1.5f);
		InFlight.Press("Mitraillette");
		// Fires until the health reaches 0, within at most 1000 frames.
		for (int i = 0; i < 1000 && Config.currentScore2 > 0; i++) {
			Host.Run(1);
		}
		InFlight.CrashOn(ai, GameObject.Find(surface), 1f);
		Host.RunSeconds(1.6f);
		Assert.Equal(stars, PlayerPrefs.GetInt("mission_" + id, 0));
	}
}
