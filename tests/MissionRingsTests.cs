/*
 * Builds a ring mission inside the shared scene and checks what passing its checkpoints does.
 * Build adds CheckMain and the rings to "Mission" within the same scene build, links one ring to a
 * three-star alternate, then takes off and expects step 1. Pass moves the heli into a ring, raises
 * its trigger and runs one frame so per-frame code sees the passage. The tests cover arming the
 * pad, a touched ring, a slow run and the alternate counting for its ring.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The ring missions (111, 105): CheckMain on "Mission", its CheckWarn rings as children in order,
/// CheckCollision on the ring solids, then the red pad.
public class MissionRingsTests : World {
	/// <summary>
	/// Filled by Build in child order, so the index is the checkpoint's place in the course.
	/// </summary>
	GameObject[] rings;

	CheckWarn3Star alternate;

	/// <summary>
	/// Ring i sits at z = 10i + 10, so three rings lie at 10, 20 and 30, the last level with the
	/// pad at z 30; count sets how many there are.
	/// </summary>
	void Build(int id, int count = 3, int alternateAt = 1) {
		MissionScene.Build(id, extra: () => {
			// The scene stores the pad unarmed: CheckMain arms it after the last ring.
			MissionScene.PadFin.GetComponent<Clignote>().isWarning = false;
			MissionScene.Mission.AddComponent<CheckMain>();
			rings = new GameObject[count];
			for (int i = 0; i < count; i++) {
				rings[i] = MissionScene.Block("Ring" + i, 0, new Vector3(0, 5, 10 * i + 10), new Vector3(4, 4, 1), true);
				rings[i].transform.parent = MissionScene.Mission.transform;
				rings[i].AddComponent<CheckWarn>();
				// Only the torus carries CheckCollision, so the touch test raises its collision on
				// this child and not on the ring's trigger.
				GameObject torus = MissionScene.Child(rings[i], "torus", typeof(Renderer), typeof(Collider), typeof(CheckCollision));
				torus.layer = 12;
			}
			// A ring (ring 1 unless said) has a three-star alternate beside it.
			GameObject alt = MissionScene.Block("RingStar", 0, new Vector3(8, 5, 10 * alternateAt + 10), new Vector3(4, 4, 1), true);
			alt.transform.parent = MissionScene.Mission.transform;
			alternate = alt.AddComponent<CheckWarn3Star>();
			MissionScene.Child(alt, "torus", typeof(Renderer));
			// This link is what lets the alternate stand in for ring alternateAt in the tests
			// below.
			rings[alternateAt].GetComponent<CheckWarn>().have3StarEquivalent = alternate;
		});
		InFlight.TakeOff();
		Assert.Equal(1, Config.Step);
	}

	static Collider Heli => MissionScene.Apache.collider;

	void Pass(int ring) {
		MissionScene.Apache.transform.position = rings[ring].transform.position;
		Host.TriggerEnter(rings[ring], Heli);
		// One frame lets code that runs each frame react to the trigger before the next step.
		Host.Run(1);
	}

	[Fact]
	public void RingsInOrderArmThePadAndTheLandingWinsThreeStars() {
		Build(111);
		Clignote pad = MissionScene.PadFin.GetComponent<Clignote>();
		InFlight.PutOnPad();
		Assert.Equal(1, Config.Step);
		// Passes ring 1 and then ring 0; the pad stays unarmed, and the course is finished later
		// by passing ring 1 again and then ring 2.
		Pass(1);
		Pass(0);
		Assert.False(pad.isWarning);
		Host.RunSeconds(5f);
		Pass(1);
		Pass(2);
		Assert.True(pad.isWarning);
		Assert.Equal(3, Config.winNbStar);
		InFlight.PutOnPad();
		Assert.Equal(2, Config.Step);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_111", 0));
		Assert.Equal("5.1", Config.winScore);
	}

	[Theory]
	[InlineData(true, 5f, 2)]
	[InlineData(false, 28.5f, 1)]
	public void ATouchedRingOrTheTimeOverStar2LosesStars(bool touch, float seconds, int stars) {
		// Mission 105 with two rings; the touch case waits 5 s and expects 2 stars, the untouched
		// case waits 28.5 s and expects 1.
		Build(105, 2);
		Pass(0);
		if (touch) {
			Host.CollisionEnter(rings[1].transform.Find("torus").gameObject, MissionScene.Apache, Vector3.forward);
			Host.Run(1);
			Assert.Contains(GUI.Drawn, d => d.Text == "Touched Ring : YES");
		}
		Host.RunSeconds(seconds);
		Pass(1);
		InFlight.PutOnPad();
		Assert.Equal(stars, PlayerPrefs.GetInt("mission_105", 0));
	}

	[Fact]
	public void TheThreeStarAlternateValidatesItsCheckpointAndCounts() {
		Build(111);
		// The alternate is entered before ring 0 and again after it, and count3Star ends at 1, so
		// only one of the two entries counts.
		Host.TriggerEnter(alternate.gameObject, Heli);
		Pass(0);
		Host.TriggerEnter(alternate.gameObject, Heli);
		Assert.Equal(1, MissionScene.Mission.GetComponent<CheckMain>().count3Star);
		// Ring 2 right after the alternate arms the pad without a pass through ring 1.
		Pass(2);
		Assert.True(MissionScene.PadFin.GetComponent<Clignote>().isWarning);
	}

	[Fact]
	public void TheFirstCheckpointsAlternateIsOpenFromTheStart() {
		// With the alternate beside ring 0, entering it before any ring counts and ring 0 is never
		// passed.
		Build(111, alternateAt: 0);
		Host.TriggerEnter(alternate.gameObject, Heli);
		Host.Run(1);
		Assert.Equal(1, MissionScene.Mission.GetComponent<CheckMain>().count3Star);
		Pass(1);
		Pass(2);
		Assert.True(MissionScene.PadFin.GetComponent<Clignote>().isWarning);
	}
}
