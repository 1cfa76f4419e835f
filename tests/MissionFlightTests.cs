/*
 * Tests the flight layer shared by the missions. It covers the start sequence, where Config.Step
 * goes from 4 (tour) to 0, then 5 (controls shown), then 1 on the first altitude input. It also
 * covers flight by keyboard axes, touches on the HUD pads and device tilt, landing and fail zones,
 * HUD layout per mission kind and hand, and the camera modes held in Config.isCockpit. Each test
 * builds its mission through MissionScene and drives it with Host inputs and frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// Start sequence, flight by keyboard, touch and tilt, HUD layout, camera views.
public class MissionFlightTests : World {
	static Transform Heli => MissionScene.Apache.transform;
	static CopterPhysique Physique => MissionScene.Apache.GetComponent<CopterPhysique>();

	/// <summary>
	/// Yaw change from one angle to another, wrapped into 0 to 360: from 350 to 10 gives (-340 %
	/// 360 + 360) % 360 = 20.
	/// </summary>
	static float Turned(float from, float to) => ((to - from) % 360 + 360) % 360;

	/// <summary>
	/// HUD pixel insets give the screen rectangles that touches and mouse drags aim at.
	/// </summary>
	static Rect Inset(string name) => InFlight.Hud(name).pixelInset;

	static void FailBoxShown() {
		// Three seconds after a failure, step 2 holds and WinLostGui draws its menu button and the
		// "Mission  Failed" text, two spaces included.
		Host.RunSeconds(3);
		Assert.Equal(2, Config.Step);
		Assert.Contains(GUI.Drawn, e => e.Style == "MenuBT" && e.Owner == "WinLostGui");
		Assert.Contains(GUI.Drawn, e => e.Text == "Mission  Failed");
	}

	[Fact]
	public void TourThenTakeOffWaitThenControlsThenTheFirstAltitudeInputPlays() {
		// With the intro, the mission starts at step 4, the tour.
		MissionScene.Build(113, intro: true);
		Assert.Equal(4, Config.Step);
		AudioSource music = MissionScene.Camera.audio;

		Host.RunSeconds(6);
		// Six seconds in, the tour still plays airMove. One second later step 0 puts the camera at
		// DistanceCam from the copter, with musicFond looping and the controls still hidden.
		Assert.Equal(4, Config.Step);
		Assert.Equal("airMove", music.clip.name);
		Host.RunSeconds(1);
		Assert.Equal(0, Config.Step);
		Assert.Equal(Config.currentMISSION.DistanceCam, Vector3.Distance(MissionScene.Camera.transform.position, Heli.position), 1);
		Assert.Equal("musicFond", music.clip.name);
		Assert.True(music.isPlaying && music.loop);
		Assert.False(InFlight.Get("AllControls").activeSelf);

		Host.RunSeconds(2.1f);
		// 2.1 seconds after that, step 5 shows all controls, and a single run step of Vertical
		// input then starts play.
		Assert.Equal(5, Config.Step);
		Assert.True(GameObject.Find("AllControls").activeSelf && GameObject.Find("PadControls").activeSelf && Config.showGUI);
		Host.SetAxis("Vertical", 1);
		Host.Run(1);
		Assert.Equal(1, Config.Step);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EscapeOrAPressAfterHalfASecondSkipsTheTour(bool escape) {
		MissionScene.Build(113, intro: true);
		// Escape skips at once after five steps. A held mouse press only skips once half a second
		// has passed, since step 4 still holds at 0.4 seconds.
		if (escape) {
			Host.Run(5);
			Host.KeyDown(KeyCode.Escape);
		} else {
			Host.SetMouse(new Vector2(400, 50), true);
			Host.RunSeconds(0.4f);
			Assert.Equal(4, Config.Step);
			Host.RunSeconds(0.1f);
		}
		// Either way, step 0 and playing musicFond follow within three run steps.
		Host.Run(3);
		Assert.Equal(0, Config.Step);
		Assert.Equal("musicFond", MissionScene.Camera.audio.clip.name);
		Assert.True(MissionScene.Camera.audio.isPlaying);
	}

	[Fact]
	public void KeyboardTakesOffFliesTurnsAndLandsOnAPad() {
		GameObject pad = null;
		MissionScene.Build(113, extra: () => pad = MissionScene.Block("Pad", 12, new Vector3(0, 0, 0), new Vector3(4, 0.2f, 4)));
		// TakeOff with 1 leaves the copter in play, non-kinematic and above 4.
		InFlight.TakeOff(1f);
		Assert.Equal(1, Config.Step);
		Assert.False(MissionScene.Apache.rigidbody.isKinematic);
		Assert.True(Heli.position.y > 4);
		Vector3 p = Heli.position;

		Host.SetAxis("Vertical2", 1);
		Host.RunSeconds(1);
		Host.SetAxis("Vertical2", 0);
		// Vertical2 moves the copter more than 3 along z with x within 0.1; Horizontal then moves
		// it more than 2 along x.
		Assert.True(Heli.position.z - p.z > 3 && Mathf.Abs(Heli.position.x - p.x) < 0.1f);
		Host.RunSeconds(2);
		p = Heli.position;
		Host.SetAxis("Horizontal", 1);
		Host.RunSeconds(1);
		Host.SetAxis("Horizontal", 0);
		Assert.True(Heli.position.x - p.x > 2);

		Host.RunSeconds(2);
		// The Uturn button brings the yaw to 175–200 within 2.5 seconds. Horizontal2 at -1 then
		// lowers the yaw by more than 5 degrees.
		Host.PressButton("Uturn");
		Host.RunSeconds(2.5f);
		Assert.InRange(Heli.eulerAngles.y, 175f, 200f);
		float yaw = Heli.eulerAngles.y;
		Host.SetAxis("Horizontal2", -1);
		Host.RunSeconds(0.5f);
		Host.SetAxis("Horizontal2", 0);
		Assert.True(yaw - Heli.eulerAngles.y > 5);

		Host.SetAxis("Vertical", -1);
		Host.RunSeconds(0.5f);
		// A contact normal of (0.3, 0.9, 0) is too tilted to land. A straight-up normal sets
		// Atterissage to 1 and makes the body kinematic.
		Host.CollisionEnter(MissionScene.Apache, pad, new Vector3(0.3f, 0.9f, 0));
		Assert.Equal(0, Physique.Atterissage);
		Host.CollisionEnter(MissionScene.Apache, pad, Vector3.up);
		Assert.Equal(1, Physique.Atterissage);
		Assert.True(MissionScene.Apache.rigidbody.isKinematic);
		Host.SetAxis("Vertical", 0);
		Host.SetAxis("Vertical2", 1);
		p = Heli.position;
		Host.RunSeconds(1);
		// Once landed, forward input does not move the copter at all.
		Assert.Equal(p, Heli.position);
	}

	[Fact]
	public void LandingNeedsASlowDescentAndAPadExitBeforeTheNextOne() {
		GameObject pad = null;
		MissionScene.Build(113, extra: () => pad = MissionScene.Block("Pad", 12, Vector3.zero, new Vector3(4, 0.2f, 4)));
		InFlight.TakeOff(1f);
		// Touching the pad right after take-off does not land.
		Host.CollisionEnter(MissionScene.Apache, pad, Vector3.up);
		Assert.Equal(0, Physique.Atterissage);

		Host.SetAxis("Vertical", -1);
		Host.Run(30);
		// A block on layer 13 does not land the copter even with an upward normal; a stay on the
		// pad after 30 steps of descent does.
		Host.CollisionEnter(MissionScene.Apache, MissionScene.Block("Wall", 13, Vector3.zero, Vector3.one), Vector3.up);
		Assert.Equal(0, Physique.Atterissage);
		Host.CollisionStay(MissionScene.Apache, pad, Vector3.up);
		Assert.Equal(1, Physique.Atterissage);

		Host.SetAxis("Vertical", 1);
		Host.Run(10);
		Host.SetAxis("Vertical", -1);
		// After a short climb and a new descent, entering the pad again does not land until a
		// collision exit from the pad has been seen.
		Host.Run(30);
		Assert.Equal(0, Physique.Atterissage);
		Host.CollisionEnter(MissionScene.Apache, pad, Vector3.up);
		Assert.Equal(0, Physique.Atterissage);
		Host.CollisionExit(MissionScene.Apache, pad, Vector3.up);
		Host.CollisionEnter(MissionScene.Apache, pad, Vector3.up);
		Assert.Equal(1, Physique.Atterissage);
	}

	[Theory]
	[InlineData(4, "Splash")]
	[InlineData(19, "Explosion")]
	public void WaterOrFailTriggerEndsInTheFailBoxOnlyInPlay(int layer, string effect) {
		GameObject zone = null;
		MissionScene.Build(113, extra: () => zone = MissionScene.Block("Zone", layer, new Vector3(0, -5, 0), new Vector3(50, 1, 50), true));
		Host.RunSeconds(2.1f);
		Host.TriggerEnter(MissionScene.Apache, zone.GetComponent<Collider>());
		// Before play, at step 5, the zone changes nothing. In play it turns gravity on, spawns
		// the effect clone and shows the fail box.
		Assert.Equal(5, Config.Step);

		InFlight.TakeOff(1f);
		Host.TriggerEnter(MissionScene.Apache, zone.GetComponent<Collider>());
		Assert.True(MissionScene.Apache.rigidbody.useGravity);
		Assert.Contains(GameObject.All, g => g.name == effect + "(Clone)");
		FailBoxShown();
	}

	[Fact]
	public void TouchPadsOnAndroidFlyAndACentreSwipeUTurns() {
		Host.SetPlatform(RuntimePlatform.Android);
		MissionScene.Build(113);
		Host.RunSeconds(2.1f);
		Rect left = Inset("LeftPad"), right = Inset("RightPad"), centre = Inset("CenterPad");

		// A touch near the top of the left pad starts play and lifts the copter above 4 within a
		// second.
		Host.SetTouches(new Touch(1, new Vector2(OnScreen.Centre(left).x, left.yMax - 10), TouchPhase.Began));
		Host.Run(1);
		Assert.Equal(1, Config.Step);
		Host.RunSeconds(1);
		Assert.True(Heli.position.y > 4);
		// The left pad's right edge and the right pad's top together move the copter more than 2
		// along both x and z.
		Host.SetTouches(new Touch(1, new Vector2(left.xMax - 5, OnScreen.Centre(left).y), TouchPhase.Moved),
			new Touch(2, new Vector2(OnScreen.Centre(right).x, right.yMax - 5), TouchPhase.Began));
		Vector3 p = Heli.position;
		Host.RunSeconds(1);
		Assert.True(Heli.position.x - p.x > 2 && Heli.position.z - p.z > 2);
		Host.SetTouches(new Touch(1, new Vector2(left.xMax - 5, OnScreen.Centre(left).y), TouchPhase.Ended),
			new Touch(2, new Vector2(right.xMax - 5, OnScreen.Centre(right).y), TouchPhase.Moved));
		Host.RunSeconds(0.5f);
		// The right pad's right edge alone drives vitesseX past 20.
		Assert.True(Physique.vitesseX > 20);
		Host.SetTouches(new Touch(2, new Vector2(right.xMax - 5, OnScreen.Centre(right).y), TouchPhase.Ended));
		Host.RunSeconds(3);

		float yaw = Heli.eulerAngles.y;
		// A 180-pixel swipe across the centre pad (began, moved, ended over three run steps) sets
		// makeDemiTour to 1 and turns the yaw by 175–200 within 2.5 seconds.
		Host.SetTouches(new Touch(3, new Vector2(centre.x + 20, OnScreen.Centre(centre).y), TouchPhase.Began));
		Host.Run(1);
		Host.SetTouches(new Touch(3, new Vector2(centre.x + 200, OnScreen.Centre(centre).y), TouchPhase.Moved));
		Host.Run(1);
		Host.SetTouches(new Touch(3, new Vector2(centre.x + 200, OnScreen.Centre(centre).y), TouchPhase.Ended));
		Host.Run(1);
		Assert.Equal(1, Physique.makeDemiTour);
		Host.RunSeconds(2.5f);
		Assert.InRange(Turned(yaw, Heli.eulerAngles.y), 175f, 200f);
	}

	[Fact]
	public void TiltOnAndroidTurnsAndFliesForwardPastItsDeadZone() {
		// A pad value of 0 gives tilt steering, and the acceleration is set before Build.
		PlayerPrefs.SetInt("pad", 0);
		Host.SetPlatform(RuntimePlatform.Android);
		Host.SetAcceleration(new Vector3(0, 0.3f, -0.9f));
		MissionScene.Build(113);
		Host.RunSeconds(2.1f);
		Rect left = Inset("LeftPad");
		Host.SetTouches(new Touch(1, new Vector2(OnScreen.Centre(left).x, left.yMax - 10), TouchPhase.Began));
		Host.RunSeconds(1);
		Host.SetTouches(new Touch(1, new Vector2(OnScreen.Centre(left).x, left.yMax - 10), TouchPhase.Ended));
		Host.Run(1);
		Assert.Equal(1, Config.Step);

		// A tilt 0.02 off on x and y from the one set at Build leaves both speeds at exactly 0.
		// About 0.2 off on x and y turns the copter more than 10 degrees, with vitesseX above 20
		// and vitesseZ above 3.
		Host.SetAcceleration(new Vector3(0.02f, 0.32f, -0.9f));
		Host.RunSeconds(1);
		Assert.Equal(0, Physique.vitesseX);
		Assert.Equal(0, Physique.vitesseZ);
		float yaw = Heli.eulerAngles.y;
		Host.SetAcceleration(new Vector3(0.2f, 0.5f, -0.8f));
		Host.RunSeconds(1);
		Assert.True(Physique.vitesseX > 20 && Physique.vitesseZ > 3);
		Assert.True(Turned(yaw, Heli.eulerAngles.y) > 10);
	}

	[Theory]
	[InlineData(113, false, "FireButton", 630f, "tuto1", false)]
	[InlineData(113, true, "FireButton", 20f, "tuto1", false)]
	[InlineData(106, false, "CanadairButton", 672f, null, true)]
	[InlineData(106, true, "CanadairButton", 48f, null, true)]
	[InlineData(111, false, null, 0f, null, false)]
	public void TheHudIsLaidOutByMissionKindAndMirroredForTheLeftHand(int id, bool leftHand, string action, float actionX, string canadair, bool gauge) {
		PlayerPrefs.SetInt("lefthand", leftHand ? 1 : 0);
		MissionScene.Build(id);
		// Right-handed, LeftPad sits at x 8, RightPad at 564 and CenterPad at 188. lefthand 1
		// moves them to 632, 32 and 244, leaving the centre's 368 by 240 size unchanged.
		Assert.Equal(leftHand ? 632f : 8f, Inset("LeftPad").x);
		Assert.Equal(leftHand ? 32f : 564f, Inset("RightPad").x);
		Assert.Equal(new Rect(leftHand ? 244f : 188f, 144f, 368f, 240f), Inset("CenterPad"));
		Assert.Equal(action == "FireButton", InFlight.Hud("FireButton").enabled);
		// Every kind here but 111 shows CanadairButton. Its texture is tuto1 for 113 and none for
		// 106, and only 106 adds the water gauge and the fill button.
		Assert.Equal(id != 111, InFlight.Hud("CanadairButton").enabled);
		Assert.Equal(canadair, InFlight.Hud("CanadairButton").texture?.name);
		Assert.Equal(gauge, InFlight.Hud("JaugeWaterButton").enabled && InFlight.Hud("FillButton").enabled);
		if (action != null) {
			// The action button's inset x follows the hand, and its GuiButton touch zone equals
			// the inset.
			Assert.Equal(actionX, Inset(action).x);
			Assert.Equal(Inset(action), GameObject.Find(action).GetComponent<GuiButton>().touchZone);
		}
	}

	[Fact]
	public void RefreshMethodsSwapTheButtonTextures() {
		MissionScene.Build(113);
		ManageGUI gui = MissionScene.Gui.GetComponent<ManageGUI>();
		// The two flags select fire4, fire3, fire2 and fire1 for (false,false), (false,true),
		// (true,false) and (true,true).
		gui.RefreshFireTexture(false, false);
		Assert.Equal("fire4", InFlight.Hud("FireButton").texture.name);
		gui.RefreshFireTexture(false, true);
		Assert.Equal("fire3", InFlight.Hud("FireButton").texture.name);
		gui.RefreshFireTexture(true, false);
		Assert.Equal("fire2", InFlight.Hud("FireButton").texture.name);
		gui.RefreshFireTexture(true, true);
		Assert.Equal("fire1", InFlight.Hud("FireButton").texture.name);
		Rect tuto0 = Inset("CanadairButton");
		// RefreshTutoTexture(true) shows tuto2 and moves the button past x 700, with its touch
		// zone following. false puts the earlier inset back.
		gui.RefreshTutoTexture(true);
		Assert.Equal("tuto2", InFlight.Hud("CanadairButton").texture.name);
		Assert.Equal(Inset("CanadairButton"), GameObject.Find("CanadairButton").GetComponent<GuiButton>().touchZone);
		Assert.True(Inset("CanadairButton").x > 700);
		gui.RefreshTutoTexture(false);
		Assert.Equal(tuto0, Inset("CanadairButton"));
	}

	[Theory]
	[InlineData(106, "canadair0", "canadair1")]
	[InlineData(114, "mit1", "mit2")]
	[InlineData(101, "rock1", "rock2")]
	[InlineData(107, "dock1", "dock2")]
	[InlineData(110, "treuil0", "treuil1")]
	[InlineData(112, "lightoff", "lighton")]
	public void EachKindSwapsItsActionButtonBetweenItsTwoImages(int id, string on, string off) {
		MissionScene.Build(id);
		ManageGUI gui = MissionScene.Gui.GetComponent<ManageGUI>();
		GUITexture button = InFlight.Hud("CanadairButton");
		// The case is chosen by the mission's TypeSB, not its id. Type 1 uses the canadair
		// refresh, 3 and 5 use the fire refresh with different flags, and 8 uses the light refresh
		// plus the battery icon. Any other type uses the docker refresh.
		switch (Config.currentMISSION.TypeSB) {
			case 1: gui.RefreshCanadairTexture(false, false, 0.5f); Assert.Equal(on, button.texture.name); gui.RefreshCanadairTexture(true, false, 0.5f); break;
			case 3: gui.RefreshFireTexture(false, false); Assert.Equal(on, button.texture.name); gui.RefreshFireTexture(false, true); break;
			case 5: gui.RefreshFireTexture(false, true); Assert.Equal(on, button.texture.name); gui.RefreshFireTexture(true, true); break;
			case 8: gui.RefreshLightTexture(true); Assert.Equal(on, button.texture.name); gui.RefreshLightTexture(false);
				gui.RefreshBatteryLightTexture(2);
				Assert.Equal("flashlight2", InFlight.Hud("Flashlight").texture.name);
				break;
			default: gui.RefreshDockerTexture(true); Assert.Equal(on, button.texture.name); gui.RefreshDockerTexture(false); break;
		}
		Assert.Equal(off, button.texture.name);
	}

	[Fact]
	public void ABoatMissionStartsOnTheBoatPadAndSwitchesToTheHelicopterPads() {
		// boat is assigned inside the extra callback, so it is only read after Build returns.
		PhysiqueBoat boat = null;
		MissionScene.Build(102, extra: () => {
			boat = MissionScene.Block("Boat", 0, new Vector3(10, 0, 0), Vector3.one).AddComponent<PhysiqueBoat>();
			boat.gameObject.AddComponent<Rigidbody>();
			boat.gameObject.AddComponent<AudioSource>();
			MissionScene.Child(boat.gameObject, "BoatModele", typeof(Renderer));
			MissionScene.Child(boat.gameObject, "BoatSplash", typeof(ParticleEmitter));
			MissionScene.Obj("PiscineWater", Vector3.zero, typeof(MeshFilter), typeof(Renderer), typeof(Waves));
			MissionScene.Obj("Mesh_Rope_Start", Vector3.zero, typeof(QuickRope2));
			MissionScene.Obj("Magnet", Vector3.zero, typeof(AudioSource), typeof(DockerMain));
			MissionScene.Obj("Trash", Vector3.zero, typeof(DockerEnd));
		});
		// A boat mission begins with only BoatPad shown among these HUD items.
		Assert.True(InFlight.Hud("BoatPad").enabled);
		Assert.False(InFlight.Hud("LeftPad").enabled || InFlight.Hud("RightPad").enabled || InFlight.Hud("CameraButton").enabled || InFlight.Hud("CanadairButton").enabled);
		Host.RunSeconds(2.1f);
		// After 2.1 seconds the camera is within BOATdistance plus 0.5 of the boat.
		Assert.True(Vector3.Distance(MissionScene.Camera.transform.position, boat.transform.position) < Config.BOATdistance + 0.5f);

		// SwitchVehicles(-1) hides both pad sets; the copter's pads come back only after the
		// camera switches to vehicle 0.
		MissionScene.Gui.GetComponent<ManageGUI>().SwitchVehicles(-1);
		Assert.False(InFlight.Hud("BoatPad").enabled || InFlight.Hud("LeftPad").enabled);
		Config.currentMISSION.currentVehicleControl = 0;
		MissionScene.Camera.GetComponent<CameraMove>().SwitchVehicles(0, true);
		// isCockpit is 3 right after the camera switch and back to 0 3.2 seconds later. By then
		// the copter HUD is on and LeftPad's touch zone has a nonzero width.
		Assert.Equal(3, Config.isCockpit);
		Host.RunSeconds(3.2f);
		Assert.Equal(0, Config.isCockpit);
		Assert.True(InFlight.Hud("LeftPad").enabled && InFlight.Hud("RightPad").enabled && InFlight.Hud("CameraButton").enabled && InFlight.Hud("CanadairButton").enabled);
		Assert.False(InFlight.Hud("BoatPad").enabled);
		Assert.True(GameObject.Find("LeftPad").GetComponent<GuiPad>().touchZone.width > 0);
	}

	/// <summary>
	/// First GameLabel3 label drawn by Write, or null when none was drawn.
	/// </summary>
	static string CameraText() => GUI.Drawn.Where(e => e.Style == "GameLabel3" && e.Owner == "Write").Select(e => e.Text).FirstOrDefault();

	[Fact]
	public void TheCameraButtonCyclesChaseStaticAndCockpitWithItsModeText() {
		MissionScene.Build(111);
		InFlight.TakeOff(1f);
		Transform cam = MissionScene.Camera.transform;
		float chase = Vector3.Distance(cam.position, Heli.position);
		// The chase view sits DistanceCam from the copter, to one decimal.
		Assert.Equal(Config.currentMISSION.DistanceCam, chase, 1);

		// Each click advances isCockpit 0, 1, 2, 0. Mode 1 is static at FreeCamPoint, 2 is cockpit
		// 0.5 from the copter with modele_corps hidden, and 0 returns to chase at the old
		// distance.
		InFlight.Click("CameraButton");
		Assert.Equal(1, Config.isCockpit);
		Assert.Equal("Static  Cam", CameraText());
		Assert.Equal(GameObject.Find("FreeCamPoint").transform.position, cam.position);
		InFlight.Click("CameraButton");
		Assert.Equal(2, Config.isCockpit);
		Assert.Equal("Cockpit View", CameraText());
		Assert.Equal(0.5f, Vector3.Distance(cam.position, Heli.position), 2);
		Assert.False(GameObject.Find("modele_corps").renderer.enabled);
		InFlight.Click("CameraButton");
		Assert.Equal(0, Config.isCockpit);
		Assert.Equal("Normal View", CameraText());
		Assert.True(GameObject.Find("modele_corps").renderer.enabled);
		Assert.Equal(chase, Vector3.Distance(cam.position, Heli.position), 1);
	}

	[Theory]
	[InlineData(114, new[] { 2, 0, 2 }, "Cockpit View")]
	[InlineData(112, new[] { 1, 0, 1 }, "Static  Cam")]
	[InlineData(118, new[] { 0, 0, 0 }, "Can't change View")]
	public void MissionsSkipTheViewsTheyDoNotAllow(int id, int[] modes, string text) {
		MissionScene.Build(id, extra: () => {
			// 112 gets SearchLightMain with Spotlight22 and Searchlight, and 118 gets
			// ViseurRocket, before Build starts the mission.
			if (id == 112) {
				MissionScene.Mission.AddComponent<AudioSource>();
				MissionScene.Mission.AddComponent<SearchLightMain>();
				MissionScene.Obj("Spotlight22", Vector3.zero, typeof(Light));
				MissionScene.Obj("Searchlight", Vector3.zero, typeof(Renderer));
			} else if (id == 118) {
				MissionScene.Obj("ViseurRocket", Vector3.zero, typeof(GUITexture));
			}
		});
		Host.RunSeconds(2.1f);
		InFlight.Click("CameraButton");
		Assert.Equal(text, CameraText());
		foreach (int mode in modes) {
			Assert.Equal(mode, Config.isCockpit);
			InFlight.Click("CameraButton");
		}
	}

	[Fact]
	public void DraggingTheCentrePadTurnsTheViewUntilReleased() {
		MissionScene.Build(111);
		InFlight.TakeOff(1f);
		Host.RunSeconds(3);
		CameraMove camera = MissionScene.Camera.GetComponent<CameraMove>();
		Rect centre = Inset("CenterPad");
		Vector3 behind = MissionScene.Camera.transform.position - Heli.position;
		// The press starts 10 pixels inside the centre pad's left edge, and twenty moves of 16
		// pixels drag it 320 pixels.
		Host.SetMouse(new Vector2(centre.x + 10, OnScreen.Centre(centre).y), true);
		Host.Run(1);
		for (int i = 1; i <= 20; i++) {
			Host.SetMouse(new Vector2(centre.x + 10 + 16 * i, OnScreen.Centre(centre).y), true);
			Host.Run(1);
		}
		// rotateView.y grows 72 degrees per 256 pixels: 320 × 72 / 256 = 90. The camera's ground
		// offset from the copter turns 85–95 degrees to match.
		Assert.Equal(320 * 72f / 256f, camera.rotateView.y, 1);
		Vector3 turned = MissionScene.Camera.transform.position - Heli.position;
		Assert.InRange(Vector3.Angle(new Vector3(behind.x, 0, behind.z), new Vector3(turned.x, 0, turned.z)), 85f, 95f);
		// Releasing 330 pixels along starts no U-turn (makeDemiTour stays 0), and within 3 seconds
		// rotateView falls back below 0.1.
		Host.SetMouse(new Vector2(centre.x + 330, OnScreen.Centre(centre).y), false);
		Host.RunSeconds(3);
		Assert.Equal(0, Physique.makeDemiTour);
		Assert.True(camera.rotateView.magnitude < 0.1f);
	}
}
