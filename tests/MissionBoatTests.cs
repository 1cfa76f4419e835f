/*
 * Tests mission 103. A pool is built with a boat pushed toward EndPoint and a trigger deck on the
 * boat. Each test then sets the copter over the deck and fires the deck's trigger with a skid
 * collider. Build fills the static boat and deck fields that LandOnDeck and every test read, so it
 * has to run first in each test. Outcomes are read from Config.Step, Config.winScore and the
 * mission_103 value in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// Landing on the moving boat (103): "Boat" (BoatDrive, PhysiqueBoat) floats on "PiscineWater" and is
/// pushed toward "EndPoint"; its deck trigger (ColPadBoat) waits for the heli's skids "ColAtterissage1/2".
public class MissionBoatTests : World {
	static GameObject boat, deck;

	static void Build() {
		MissionScene.Build(103, extra: () => {
			GameObject water = new GameObject("PiscineWater");
			water.AddComponent<Renderer>();
			water.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4] };
			water.AddComponent<Waves>();
			new GameObject("BoatSplash").AddComponent<ParticleEmitter>();
			// EndPoint sits 60 along z; after 15 seconds the failing test expects the boat past
			// 56.
			new GameObject("EndPoint").transform.position = new Vector3(0, 0, 60);
			boat = new GameObject("Boat");
			boat.transform.position = new Vector3(0, 0.3f, 0);
			// The engine puts the centre of mass in the middle of the hull, between the floats' ends.
			boat.AddComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 2);
			boat.AddComponent<AudioSource>();
			boat.AddComponent<PhysiqueBoat>();
			boat.AddComponent<BoatDrive>();
			MissionScene.Child(boat, "BoatModele", typeof(AudioSource));
			deck = MissionScene.Child(boat, "BoatPad", typeof(ColPadBoat));
			deck.AddComponent<Collider>().isTrigger = true;
			MissionScene.Child(MissionScene.Apache, "ColAtterissage1", typeof(Collider));
			MissionScene.Child(MissionScene.Apache, "ColAtterissage2", typeof(Collider));
		});
		InFlight.TakeOff();
		// Landings only count once play is on, which is step 1.
		Assert.Equal(1, Config.Step);
	}

	static void LandOnDeck(float heading, string skid = "ColAtterissage2") {
		MissionScene.Apache.transform.rotation = Quaternion.Euler(0, heading, 0);
		// The copter is placed one unit above the deck with the given yaw; the trigger event alone
		// makes the landing, while heading and elapsed time feed the stars.
		MissionScene.Apache.transform.position = deck.transform.position + Vector3.up;
		Host.TriggerEnter(deck, GameObject.Find(skid).collider);
	}

	[Fact]
	public void TheBoatSailsOnAndALandingOnItsDeckWins() {
		Build();
		Host.RunSeconds(3f);
		Vector3 at = boat.transform.position;
		// Three seconds of sailing carry the boat 10 to 15 along z while it stays upright within 2
		// degrees.
		Assert.InRange(at.z, 10f, 15f);
		Assert.InRange(at.y, 0f, 0.6f);
		Assert.True(Vector3.Angle(boat.transform.rotation * Vector3.up, Vector3.up) < 2f);
		// The copter's own collider is not a skid, so the step stays 1.
		Host.TriggerEnter(deck, MissionScene.Apache.collider);
		Assert.Equal(1, Config.Step);
		LandOnDeck(180f);
		Assert.Equal(2, Config.Step);
		// winScore is the boat's z at landing divided by 6.5, to one decimal: a z of 13 gives
		// "2.0".
		Assert.Equal((at.z / 6.5f).ToString("F1"), Config.winScore);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_103", 0));
		// The landed copter is held to the boat's body by a FixedJoint.
		Assert.Same(boat.rigidbody, MissionScene.Apache.GetComponent<FixedJoint>().connectedBody);
	}

	[Theory]
	[InlineData(2f, 300f, "ColAtterissage1", 3)]
	[InlineData(6f, 100f, "ColAtterissage2", 1)]
	public void StarsByHeadingThenDistance(float seconds, float heading, string skid, int stars) {
		Build();
		Host.RunSeconds(seconds);
		LandOnDeck(heading, skid);
		Assert.Equal(stars, PlayerPrefs.GetInt("mission_103", 0));
	}

	[Fact]
	public void TheBoatReachingEndPointFails() {
		Build();
		Host.RunSeconds(15f);
		// Reaching the end sets step 2 with the Write failure text on the camera, and a landing
		// afterwards stores no stars.
		Assert.Equal(2, Config.Step);
		Assert.Equal("End of the swimming pool ...", MissionScene.Camera.GetComponent<Write>().failedExplication);
		Assert.True(boat.transform.position.z > 56f);
		LandOnDeck(0f);
		Assert.Equal(0, PlayerPrefs.GetInt("mission_103", 0));
	}
}
