/*
 * Tests mission 102 in two phases. First the player steers the boat with the BoatY axis into
 * BoatEnd. Control then passes from the boat to the helicopter, whose magnet on the rope's last
 * joint carries each container into the trash. Build parents the Mission object to the boat, so
 * the three containers ride on it with gravity off. Dock must finish before Unload, and scores and
 * stars are read from Config and mission_102.
 */
using UnityEngine;
using Xunit;

/// The boat (102) is docked, then the helicopter unloads its containers into the trash.
public class MissionDockerBoatTests : World {
	GameObject boat, boatEnd, trash, magnet;
	GameObject[] containers = new GameObject[3];

	// The trash is built before the object holding MainBoat, whose Start hides it (see the report on
	// the start order).
	void Build() {
		MissionScene.Build(102, extra: () => {
			MissionScene.Apache.transform.position = new Vector3(0, 8, -20);
			QuickRope2 rope = MissionScene.Child(MissionScene.Apache, "Mesh_Rope_Start", typeof(QuickRope2)).GetComponent<QuickRope2>();
			// The magnet is a child of the rope's last joint, so it hangs at the rope's end.
			magnet = MissionScene.Child(rope.Joints[rope.Joints.Count - 1], "Magnet", typeof(AudioSource), typeof(Collider), typeof(DockerMain));
			magnet.collider.isTrigger = true;
			GameObject water = MissionScene.Block("PiscineWater", 4, new Vector3(0, 0, 0), new Vector3(200, 0.1f, 200), true);
			water.AddComponent<MeshFilter>();
			water.AddComponent<Renderer>();
			water.AddComponent<Waves>();
			new GameObject("BoatSplash").AddComponent<ParticleEmitter>();
			boat = MissionScene.Block("Boat", 0, new Vector3(0, 0.3f, 0), Vector3.one);
			boat.AddComponent<Rigidbody>();
			boat.AddComponent<AudioSource>();
			boat.AddComponent<PhysiqueBoat>();
			GameObject modele = MissionScene.Child(boat, "BoatModele", typeof(Renderer), typeof(AudioSource));
			modele.transform.localPosition = new Vector3(0, 0, 2);
			modele.transform.localScale = new Vector3(3, 1, 8);
			boatEnd = MissionScene.Block("BoatEnd", 0, new Vector3(0, 0, 20), new Vector3(6, 4, 12));
			boatEnd.AddComponent<Renderer>();
			trash = MissionScene.Block("Trash", 0, new Vector3(-20, 0, 20), new Vector3(8, 4, 8), true);
			trash.AddComponent<DockerEnd>();
			new GameObject("Docks").AddComponent<AudioSource>().gameObject.AddComponent<MainBoat>();
			MissionScene.Mission.transform.parent = boat.transform;
			for (int i = 0; i < containers.Length; i++) {
				GameObject c = MissionScene.Child(MissionScene.Mission, "Container" + i, typeof(Renderer), typeof(Collider), typeof(Rigidbody), typeof(CanMagnet));
				c.tag = "DockerCan";
				c.transform.localPosition = new Vector3(0, 1, 2 * i);
				c.rigidbody.useGravity = false;
				containers[i] = c;
			}
		});
	}

	// Drives the boat into BoatEnd and waits for the hand-over to the helicopter.
	void Dock(GameObject bump = null) {
		// The same 2.1 seconds that bring up the controls in the flight tests pass before the boat
		// is steered.
		Host.RunSeconds(2.1f);
		Host.SetAxis("BoatY", 1);
		// Full throttle until the boat passes z 14. The loop is capped at 500 frames, so a boat
		// that never gets there ends it and the checks below fail.
		for (int i = 0; i < 500 && boat.transform.position.z < 14; i++) {
			Host.Frame();
		}
		if (bump != null) {
			Host.CollisionEnter(boat, bump, -Vector3.forward);
		}
		Host.SetAxis("BoatY", 0);
		// Up to 250 frames are allowed for BoatEnd to be hidden once the boat is in.
		for (int i = 0; i < 250 && boatEnd.activeSelf; i++) {
			Host.Frame();
		}
		Assert.False(boatEnd.activeSelf);
		// Control value 1 still means the boat. 2.1 seconds later, 0 means the helicopter has it
		// and the trash is shown.
		Assert.Equal(1, Config.currentMISSION.currentVehicleControl);
		Host.RunSeconds(2.1f);
		Assert.Equal(0, Config.currentMISSION.currentVehicleControl);
		Assert.True(trash.activeSelf);
		Host.RunSeconds(3.5f);
		// After 3.5 more seconds the helicopter's LeftPad is shown and BoatPad is hidden.
		Assert.True(GameObject.Find("LeftPad").GetComponent<GUITexture>().enabled);
		Assert.False(GameObject.Find("BoatPad").GetComponent<GUITexture>().enabled);
	}

	void Unload(int i) {
		Host.TriggerEnter(magnet, containers[i].collider);
		MissionScene.Apache.transform.position = trash.transform.position + new Vector3(0, 9, 0);
		// One frame moves the carried container with the copter; the first test checks that it
		// ends at the trash's x of -20.
		Host.Frame();
		Host.TriggerEnter(trash, containers[i].collider);
		InFlight.Press("Mitraillette");
		// A drop scores only on the stay after the press. Entering the trash leaves the score at
		// 0, and the stay after Mitraillette makes it 1.
		Host.TriggerStay(trash, containers[i].collider);
	}

	[Fact]
	public void TheDockedBoatHandsOverToTheHelicopterWhichUnloadsAllContainersForThreeStars() {
		Build();
		Dock();
		Host.TriggerEnter(magnet, containers[0].collider);
		Assert.True(containers[0].GetComponent<CanMagnet>().isConnect);
		MissionScene.Apache.transform.position = trash.transform.position + new Vector3(0, 9, 0);
		Host.Frame();
		Assert.Equal(-20f, containers[0].transform.position.x, 1);
		Host.TriggerEnter(trash, containers[0].collider);
		Assert.Equal(0f, Config.currentScore);
		InFlight.Press("Mitraillette");
		Host.TriggerStay(trash, containers[0].collider);
		Assert.Equal(1f, Config.currentScore);
		Unload(1);
		Unload(2);
		Assert.Equal(3f, Config.currentScore);
		Host.RunSeconds(2.6f);
		Assert.Equal(2, Config.Step);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_102", 0));
	}

	[Fact]
	public void AContainerTurnedOverCostsOneAndAStar() {
		Build();
		containers[1].transform.eulerAngles = new Vector3(0, 0, 180);
		Dock();
		Host.Frame();
		// With container 1 upside down, currentScore2 is 2 right after docking, one below the
		// three containers.
		Assert.Equal(2f, Config.currentScore2);
		Unload(0);
		Unload(1);
		Unload(2);
		Host.RunSeconds(2.6f);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_102", 0));
	}

	[Fact]
	public void AHitWhileSteeringTheBoatLeavesOneStar() {
		Build();
		// A quay on layer 12 beside the path is struck while steering. winScore is then "YES", and
		// the full unload earns one star.
		Dock(MissionScene.Block("Quay", 12, new Vector3(3, 0, 14), new Vector3(1, 2, 10)));
		Assert.Equal("YES", Config.winScore);
		Unload(0);
		Unload(1);
		Unload(2);
		Host.RunSeconds(2.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("mission_102", 0));
	}
}
