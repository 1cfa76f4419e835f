/*
 * Builds the battle scene for missions 115 and 116: an AI helicopter with movement, firing,
 * dodging and health-bar components, two patrol points, and a ground block, followed by the
 * take-off. The tests steer the player's copter by setting its transform each frame rather than by
 * flying it. They treat Config.currentScore2 as the AI's health and currentScore3 as the player's,
 * and check the two GUITexture bars, Config.Step and the saved stars. One test reads two private
 * AiFire fields by reflection to follow the altitude weave.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// The battle (115, 116) against the AI helicopter.
public class MissionBattleTests : World {
	/// <summary>
	/// Assigned inside the build callback, so they hold the objects of the latest Build.
	/// </summary>
	GameObject ai, ground, pos1, pos2;
	GUITexture aiBar, heliBar;
	Rect heliFull;

	void Build(int id, Vector3 aiAt, float aiYaw) {
		MissionScene.Build(id, extra: () => {
			MissionScene.Apache.transform.position = new Vector3(0, 5, 0);
			MissionScene.Child(MissionScene.Apache, "ApacheBody", typeof(Collider)).transform.localScale = new Vector3(3, 2, 3);
			ground = MissionScene.Block("Ground", 12, new Vector3(0, -1, 0), new Vector3(200, 2, 200));
			pos1 = new GameObject("ParcoursPos1");
			pos2 = new GameObject("ParcoursPos2");
			pos1.transform.position = new Vector3(0, 5, 60);
			pos2.transform.position = new Vector3(30, 5, 60);
			// Each patrol point names the other as next, so the AI shuttles between them.
			pos1.AddComponent<ParcoursInit>().nextId = new[] { pos2 };
			pos2.AddComponent<ParcoursInit>().nextId = new[] { pos1 };
			ai = MissionScene.Block("AI", 20, aiAt, Vector3.one);
			ai.transform.eulerAngles = new Vector3(0, aiYaw, 0);
			ai.AddComponent<Rigidbody>().useGravity = false;
			ai.rigidbody.mass = 100;
			ai.AddComponent<AudioSource>();
			AiPhysique physique = ai.AddComponent<AiPhysique>();
			physique.falledSound = new AudioClip { name = "falled" };
			physique.crashSound = new AudioClip { name = "crash" };
			Rocket rocket = MissionScene.RocketPrefab("AiRocket");
			rocket.isAI = true;
			ai.AddComponent<AiMove>().myRocket = rocket;
			ai.AddComponent<AiMachinegun>().myBullet = MissionScene.BulletPrefab("AiBullet");
			ai.AddComponent<AiPointToPointMove>();
			ai.AddComponent<AiFire>();
			ai.AddComponent<AiEsquive>();
			Battle battle = ai.AddComponent<Battle>();
			aiBar = battle.aiVie = GameObject.Find("VieBarre").GetComponent<GUITexture>();
			heliBar = battle.heliVie = GameObject.Find("VieBarre2").GetComponent<GUITexture>();
			// Both bars start 200 pixels wide at x = 10, which the health checks scale against.
			aiBar.pixelInset = heliBar.pixelInset = new Rect(10, 10, 200, 20);
			ai.AddComponent<Ombre>();
			GameObject modele = MissionScene.Child(ai, "AIModele");
			MissionScene.Child(modele, "ai_pale1", typeof(Renderer), typeof(RotateY));
			MissionScene.Child(modele, "ai_pale2", typeof(Renderer), typeof(RotateZ));
			MissionScene.Child(ai, "ai_departRocket");
			MissionScene.Child(ai, "ai_departGun1");
			MissionScene.Child(ai, "ai_departGun2");
			MissionScene.Child(ai, "OmbrePlaneAI", typeof(Renderer));
			MissionScene.Child(ai, "WatterPlaneAI", typeof(ParticleEmitter));
		});
		// heliFull records the full player bar after the 2.1 s wait for the controls, before any
		// damage. The 0.2 s lift that follows must leave Atterissage at 0.
		Host.RunSeconds(2.1f);
		heliFull = heliBar.pixelInset;
		InFlight.Lift(0.2f);
		Assert.Equal(0, MissionScene.Apache.GetComponent<CopterPhysique>().Atterissage);
	}

	// The player keeps 10 units behind the AI, nose on it, gun firing, until the AI is downed.
	void ShootDown() {
		// After one fire press, the player is pinned each frame 10 units behind the AI, facing its
		// yaw, until currentScore2 reaches 0 or 1000 frames pass. back.y is zeroed so the pin
		// stays level.
		InFlight.Press("Mitraillette");
		for (int i = 0; i < 1000 && Config.currentScore2 > 0; i++) {
			Vector3 back = ai.transform.forward;
			back.y = 0;
			MissionScene.Apache.transform.position = ai.transform.position - back.normalized * 10;
			MissionScene.Apache.transform.eulerAngles = new Vector3(0, ai.transform.eulerAngles.y, 0);
			Host.Frame();
		}
		// The downed AI falls under gravity. CrashOn runs it below y 0.5 and delivers the ground
		// contact, after which it is dead, and 0.6 s later the mission ends at Step 2.
		Assert.True(ai.rigidbody.useGravity);
		InFlight.CrashOn(ai, ground, 0.5f);
		Assert.True(ai.GetComponent<AiPhysique>().isDead);
		Host.RunSeconds(0.6f);
		Assert.Equal(2, Config.Step);
	}

	[Fact]
	public void TheAiPatrolsAndShotDownAndCrashedGivesTheWin() {
		Build(115, new Vector3(0, 5, 20), 0);
		// Patrolling toward ParcoursPos1 at z 60 carries it from z 20 into 24–40 within 1.5 s.
		Host.RunSeconds(1.5f);
		Assert.InRange(ai.transform.position.z, 24f, 40f);
		ShootDown();
		Assert.Equal(0f, aiBar.pixelInset.width);
		Assert.Equal(new Color(1, 0, 0, 0.4f), aiBar.color);
		Assert.Equal(3, PlayerPrefs.GetInt("mission_115", 0));
	}

	[Fact]
	public void TheAiDodgesAndFiresAtAPlayerCloseInFrontUntilHisHealthIsGone() {
		Build(116, new Vector3(0, 5, 30), 0);
		AiPhysique physique = ai.GetComponent<AiPhysique>();
		Assert.True(physique.forceZ > 0 && physique.forceY == 0 && physique.forceXZ == 0);
		// A player 4 units in front makes the AI back off (forceZ negative) and dodge on y and xz.
		// The loop keeps the player within 6 units. While health lasts, the bar is score3 percent
		// of the full width with a fixed right edge: at 30 it is 60 wide and its xMax stays at
		// 210.
		MissionScene.Apache.transform.position = ai.transform.position + ai.transform.forward * 4;
		Host.Frame();
		Assert.True(physique.forceZ < 0 && physique.forceY != 0 && physique.forceXZ != 0);
		for (int i = 0; i < 3000 && Config.Step == 1; i++) {
			if (Vector3.Distance(ai.transform.position, MissionScene.Apache.transform.position) > 6) {
				MissionScene.Apache.transform.position = ai.transform.position + ai.transform.forward * 4;
			}
			Host.Frame();
			if (Config.currentScore3 > 0) {
				Assert.Equal(Config.currentScore3 * heliFull.width / 100, heliBar.pixelInset.width, 3);
				Assert.Equal(heliFull.xMax, heliBar.pixelInset.xMax, 3);
			}
		}
		Assert.True(Config.currentScore3 <= 0);
		Assert.True(MissionScene.Apache.rigidbody.useGravity);
		Assert.Equal(2, Config.Step);
		// The failure text is drawn one frame after Step turns 2.
		Host.Frame();
		Assert.Contains(GUI.Drawn, e => e.Text == "Mission  Failed");
		Assert.Equal(0, PlayerPrefs.GetInt("mission_116", 0));
	}

	// In the fast altitude mode the AI weaves: its 3-unit offset flips once it has settled, then waits until it
	// has settled at the new height.
	[Fact]
	public void TheFastAltitudeModeFlipsItsOffsetOnlyOnceTheAiHasSettled() {
		Build(115, new Vector3(0, 5, 20), 0);
		AiFire fire = ai.GetComponent<AiFire>();
		// GetField returns null if these private field names change, and GetValue below then
		// throws.
		FieldInfo fast = typeof(AiFire).GetField("hautbasRapide", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo offset = typeof(AiFire).GetField("hautbasAltitude", BindingFlags.NonPublic | BindingFlags.Instance);
		int flips = 0, last = (int)offset.GetValue(fire);
		bool flippedLastFrame = false;
		// The player is held 15 units ahead at height 5 with full health. A flip counts only when
		// the offset changes while the fast-mode field is 1, and two flips in consecutive frames
		// fail the test. Up to 20000 frames are allowed for two flips.
		for (int i = 0; i < 20000 && flips < 2; i++) {
			Vector3 ahead = ai.transform.position + ai.transform.forward * 15;
			MissionScene.Apache.transform.position = new Vector3(ahead.x, 5, ahead.z);
			Config.currentScore3 = 100;
			Host.Frame();
			int now = (int)offset.GetValue(fire);
			bool flipped = now != last && (int)fast.GetValue(fire) == 1;
			Assert.False(flipped && flippedLastFrame);
			flips += flipped ? 1 : 0;
			flippedLastFrame = flipped;
			last = now;
		}
		Assert.True(flips >= 2, "flips: " + flips);
	}

	// 116 counts stars on the health left, at least star3 for three and at least star2 for two.
	[Fact]
	public void Mission116GivesTwoStarsForHealthBetweenItsThresholds() {
		Build(116, new Vector3(0, 5, 20), 0);
		// The fight starts with 30 health; ShootDown ends the mission and the stars are saved from
		// what is left.
		Config.currentScore3 = 30;
		ShootDown();
		Assert.Equal(2, PlayerPrefs.GetInt("mission_116", 0));
	}
}
