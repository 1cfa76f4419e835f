/*
 * Builds mission 110: a rope under the heli with a magnet on its last joint, three submarines
 * under "Mission", a trash trigger beside a landing platform, and water. Catch raises a collision
 * between the magnet and a submarine's body and expects the rope to hold that submarine; Deliver
 * sends a body's collider into the trash trigger. The tests check the winch lengths, carrying a
 * load, and that a delivery releases the magnet so stars follow the loads.
 */
using UnityEngine;
using Xunit;

/// Submarines (110) carried on the winch magnet to the trash.
public class MissionSubmarineTests : World {
	GameObject magnet, trash;
	QuickRope2 rope;
	/// <summary>
	/// Holds each submarine's SubBody child, the part that collides; the submarine itself is its
	/// parent.
	/// </summary>
	GameObject[] subs = new GameObject[3];

	void Build() {
		MissionScene.Build(110, extra: () => {
			MissionScene.Apache.transform.position = new Vector3(0, 6, 0);
			rope = MissionScene.Child(MissionScene.Apache, "Mesh_Rope_Start", typeof(QuickRope2)).GetComponent<QuickRope2>();
			// The magnet hangs from the rope's last joint, so it follows the rope's length.
			magnet = MissionScene.Child(rope.Joints[rope.Joints.Count - 1], "Magnet", typeof(AudioSource), typeof(Collider), typeof(DockerMain));
			// The trash is a trigger at x 30 just below the platform, which lies on layer 12.
			trash = MissionScene.Block("Trash", 0, new Vector3(30, -2, 0), new Vector3(8, 4, 8), true);
			trash.AddComponent<DockerEnd>();
			GameObject platform = MissionScene.Block("PlatformEnd", 12, new Vector3(30, 0, 0), new Vector3(8, 0.2f, 8));
			platform.AddComponent<Renderer>();
			platform.AddComponent<Clignote>();
			GameObject water = MissionScene.Block("Water", 4, new Vector3(0, -4, 0), new Vector3(100, 2, 100), true);
			water.AddComponent<MeshFilter>();
			water.AddComponent<Renderer>();
			water.AddComponent<Waves>();
			for (int i = 0; i < subs.Length; i++) {
				GameObject sub = MissionScene.Child(MissionScene.Mission, "Submarine" + i, typeof(Renderer), typeof(Rigidbody), typeof(CanMagnet));
				sub.tag = "DockerCan";
				// Submarines start at x -1, 0 and 1 at depth -3, held in place by no gravity and a
				// frozen z.
				sub.transform.position = new Vector3(i - 1, -3, 0);
				sub.rigidbody.useGravity = false;
				sub.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
				GameObject body = MissionScene.Child(sub, "SubBody", typeof(Collider));
				body.tag = "DockerCan";
				subs[i] = body;
			}
		});
		InFlight.TakeOff();
		Assert.Equal(1, Config.Step);
	}

	void Catch(params int[] which) {
		foreach (int i in which) {
			Host.CollisionEnter(magnet, subs[i], Vector3.up);
			// The rope holds the whole submarine, the body's parent, not the body.
			Assert.True(rope.IsHeld(subs[i].transform.parent.gameObject));
		}
	}

	void Deliver(params int[] which) {
		foreach (int i in which) {
			Host.TriggerEnter(trash, subs[i].collider);
		}
	}

	[Fact]
	public void TheWinchLowersTheMagnetOntoTheSubmarinesAndAllThreeAtOnceGiveThreeStars() {
		Build();
		float length = rope.length;
		// One second of extend adds 2 units, and half a second of retract removes 1 below.
		InFlight.Tap("RopeExtend", 1f);
		Assert.Equal(length + 2f, rope.length, 1);
		Host.RunSeconds(0.5f);
		Assert.Equal(length + 2f, rope.length, 1);
		// The magnet hangs exactly the rope's length below the heli.
		Assert.Equal(MissionScene.Apache.transform.position.y - rope.length, magnet.transform.position.y, 2);
		Catch(0, 1, 2);
		InFlight.Tap("RopeRetract", 0.5f);
		Assert.Equal(length + 1f, rope.length, 1);
		MissionScene.Apache.transform.position = new Vector3(30, 8, 0);
		// A single frame carries the held load to the heli's new x.
		Host.Frame();
		Assert.Equal(30f, subs[1].transform.position.x, 1);

		Deliver(0, 1, 2);
		Assert.Equal(3f, Config.currentScore);
		Assert.Equal("3", Config.winScore);
		// After delivery the magnet holds nothing.
		Assert.False(rope.IsHeld(subs[2].transform.parent.gameObject));
		// 2.6 s after the last delivery the win has come.
		Host.RunSeconds(2.6f);
		Assert.Equal(2, Config.Step);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_110", 0));
	}

	[Fact]
	public void ReleasingTheMagnetStartsANewLoadSoTwoThenOneGiveTwoStars() {
		Build();
		Catch(0, 1);
		Deliver(0);
		// Delivering one submarine releases the other held with it.
		Assert.False(rope.IsHeld(subs[1].transform.parent.gameObject));
		// Sub 1 enters the trash twice, yet the score stays at 2.
		Deliver(1, 1);
		Assert.Equal(2f, Config.currentScore);
		Catch(2);
		Deliver(2);
		// After a load of two and then a load of one, the score reads "2".
		Assert.Equal("2", Config.winScore);
		Host.RunSeconds(2.6f);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_110", 0));
	}
}
