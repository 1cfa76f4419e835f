using UnityEngine;
using Xunit;

/// Car rescue (107): the car drives itself toward the sea; the magnet under the copter catches it and
/// dropping it in Trash wins, stars by "caught in the air" or the time it drove loose; the car in the sea fails.
public class MissionCarRescueTests : World {
	GameObject car, hull, magnet, trash, sea;
	WheelCollider[] wheels;

	// The copter hovers at 5 with the magnet on its rope at the car's height; the car comes toward it from
	// carZ, facing -z; the sea is behind the copter, Trash ahead of it.
	void Build(float carZ) {
		MissionScene.Build(107, extra: () => {
			MissionScene.Apache.transform.position = new Vector3(0, 5, 0);
			QuickRope2 rope = MissionScene.Child(MissionScene.Apache, "Mesh_Rope_Start", typeof(QuickRope2)).GetComponent<QuickRope2>();
			rope.length = 4f;
			magnet = MissionScene.Block("Magnet", 0, new Vector3(0, 0.5f, 0), new Vector3(1, 0.4f, 1));
			magnet.AddComponent<AudioSource>();
			magnet.AddComponent<DockerMain>();
			rope.AttachObject(magnet, -1, false);
			trash = MissionScene.Block("Trash", 0, new Vector3(0, 2, 30), new Vector3(12, 4, 12), true);
			trash.AddComponent<DockerEnd>();
			MissionScene.Block("PlatformEnd", 12, new Vector3(0, 0, 30), new Vector3(8, 0.2f, 8)).AddComponent<Renderer>();
			GameObject.Find("PlatformEnd").AddComponent<Clignote>();
			sea = MissionScene.Block("Sea", 4, new Vector3(0, -1, -25), new Vector3(40, 2, 10), true);

			car = MissionScene.Block("Rebel", 23, new Vector3(0, 0.5f, carZ), new Vector3(2, 1, 3));
			car.transform.parent = MissionScene.Mission.transform;
			car.tag = "DockerCan";
			Rigidbody body = car.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.mass = 20f;
			car.AddComponent<AudioSource>();
			car.AddComponent<Renderer>();
			car.AddComponent<CanMagnet>();
			hull = MissionScene.Child(MissionScene.Child(car, "Body"), "Hull", typeof(Collider));
			hull.tag = "DockerCan";
			wheels = new WheelCollider[4];
			Transform[] meshes = new Transform[4];
			for (int i = 0; i < 4; i++) {
				wheels[i] = MissionScene.Child(car, "Wheel" + i, typeof(WheelCollider)).GetComponent<WheelCollider>();
				wheels[i].isGrounded = true;
				meshes[i] = MissionScene.Child(car, "WheelMesh" + i).transform;
			}
			CarDrive drive = car.AddComponent<CarDrive>();
			drive.RF = wheels[0]; drive.LF = wheels[1]; drive.RB = wheels[2]; drive.LB = wheels[3];
			drive.RFt = meshes[0]; drive.LFt = meshes[1]; drive.RBt = meshes[2]; drive.LBt = meshes[3];
			car.transform.eulerAngles = new Vector3(0, 180, 0); // the car and its wheels face -z
		});
	}

	static void RunUntil(System.Func<bool> done, float seconds) {
		for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) {
			Host.Frame();
		}
		Assert.True(done());
	}

	// A touch of the stick starts play with the copter in the air; the car drives into the magnet.
	void StartAndCatch(bool inTheAir = false) {
		InFlight.TakeOff(push: 0.2f);
		RunUntil(() => InFlight.Meet(magnet, car), 20f);
		foreach (WheelCollider w in wheels) {
			w.isGrounded = !inTheAir;
		}
		Host.CollisionEnter(magnet, car, -Vector3.forward);
	}

	// Up with the car on the rope, its wheels off the ground, on to Trash, and down into it.
	void CarryToTrash() {
		InFlight.Climb(1f);
		foreach (WheelCollider w in wheels) {
			w.isGrounded = false;
		}
		InFlight.FlyForwardTo(trash.transform.position.z);
		Host.SetAxis("Vertical", -1);
		RunUntil(() => InFlight.Meet(hull, trash), 5f);
		Host.SetAxis("Vertical", 0);
		Host.TriggerEnter(trash, hull.collider);
	}

	[Fact]
	public void TheCarCaughtByTheMagnetAndDroppedInTrashWins() {
		Build(40);
		StartAndCatch();
		Assert.True(car.GetComponent<CanMagnet>().isConnect);
		Assert.True(GameObject.Find("PlatformEnd").GetComponent<Clignote>().isWarning);
		CarryToTrash();
		Assert.False(car.GetComponent<CanMagnet>().isConnect);
		Assert.True(car.GetComponent<CanMagnet>().isInTrash);
		Host.RunSeconds(2.1f);

		Assert.Equal(2, Config.Step);
		Assert.Equal(2, InFlight.ShownStars());
		Assert.Equal(2, PlayerPrefs.GetInt("mission_107", 0));
		Assert.Contains(GUI.Drawn, e => e.Text == "Car's Speed : " + Config.currentScore2 + " km/h");
	}

	[Fact]
	public void TheCarInTheSeaFails() {
		// The copter climbs at once: the car drives under the magnet into the sea.
		Build(40);
		InFlight.TakeOffAndClimb();
		RunUntil(() => InFlight.Meet(car, sea), 30f);
		Host.TriggerEnter(car, sea.collider);
		Host.RunSeconds(1.5f);

		Assert.Equal(2, Config.Step);
		Assert.Contains(GUI.Drawn, e => e.Text == "The car is dead...");
		Assert.Equal(0, PlayerPrefs.GetInt("mission_107", 0));
	}

	// Three stars when caught with all four wheels in the air; else two when it drove loose long enough
	// for a "speed" ln(t+1)*10 of star2 20, one before.
	[Theory]
	[InlineData(40, true, 3)]
	[InlineData(12, false, 1)]
	public void StarsByCatchInTheAirOrTimeLoose(float carZ, bool inTheAir, int stars) {
		Build(carZ);
		StartAndCatch(inTheAir);
		CarryToTrash();

		Assert.Equal(stars, Config.winNbStar);
	}
}
