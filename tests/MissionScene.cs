/*
 * Builds in code the objects a mission scene needs, with the names and components its scripts look
 * up. Build loads the mission list, picks the mission by id and sets Config as the menu does, then
 * creates the heli, camera, HUD, boxes and the caller's extra objects inside one Host.Build.
 * BuildHeli and BuildBoxes read Config.currentMISSION, so it has to be set before Host.Build runs.
 * The static fields keep the objects just built so tests reach them directly, and each Build
 * replaces them. Prefab, Obj, Child and Block are small factories that Build and the mission tests
 * share.
 */
using System;
using UnityEngine;

/// What every mission scene holds, named and equipped as its scripts look it up (scenes are not written:
/// this stands for one). Config.currentMISSION is set as the menu sets it; `extra` adds a mission's own objects
/// inside the same build, so every Awake runs after all objects exist.
public static class MissionScene {
	/// <summary>
	/// Overwritten by every Build; they always refer to the most recent scene.
	/// </summary>
	public static GameObject Apache, Camera, Gui, WinLostBox, PauseMenu, Failed, PadFin, Mission;

	public static OneMission Build(int missionId, bool intro = false, Action extra = null) {
		InitMissions.setAllMissions();
		// An id missing from the list gives -1 here, and the indexer on the next line then throws.
		int index = Config.AllMissions.FindIndex(m => m.Id == missionId);
		Config.currentMISSION = Config.AllMissions[index];
		// One-based: the first mission in the list gives nbMISSION 1.
		Config.nbMISSION = index + 1;
		Config.showIntro = true;
		// With the default intro false, skipIntro is true and the intro is skipped.
		Config.skipIntro = !intro;
		Host.Build(() => {
			// StartUp is created first and is told the mission id.
			new GameObject("StartUp").AddComponent<StartUp>().idMission = missionId;
			BuildHeli();
			BuildCamera(intro);
			BuildHud();
			BuildBoxes();
			// Runs last, so the extra code can already use Apache, PadFin, Mission and the HUD
			// objects.
			extra?.Invoke();
		});
		return Config.currentMISSION;
	}

	/// An object that is not in the scene, as a prefab the inspector hands to a script.
	public static T Prefab<T>(string name) where T : Component {
		GameObject go = new GameObject(name, true);
		// Reuses a component of that type if the object already has one, and otherwise adds it.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// An object at a place with its components.
	public static GameObject Obj(string name, Vector3 position, params Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		// A zero local position puts the child at its parent's origin; callers move it afterwards
		// where they need to.
		go.transform.localPosition = Vector3.zero;
		foreach (Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	/// A solid block: a collider on a layer, the size of its scale.
	public static GameObject Block(string name, int layer, Vector3 position, Vector3 size, bool trigger = false) {
		GameObject go = new GameObject(name);
		go.layer = layer;
		go.transform.position = position;
		// The scale doubles as the block's size, so the collider added next takes the block's size
		// from it.
		go.transform.localScale = size;
		go.AddComponent<Collider>().isTrigger = trigger;
		return go;
	}

	/// A bullet prefab as the inspector fills it: its sound, the effects of its impacts and the overlay of a hit.
	public static Bullet BulletPrefab(string name) {
		Bullet bullet = Prefab<Bullet>(name);
		bullet.gameObject.AddComponent<AudioSource>();
		// All three impact fields share one BulletImpact prefab.
		bullet.bulletExplosion = bullet.bulletSplash = bullet.bulletAI = Prefab<Transform>("BulletImpact");
		bullet.impactBullet = Prefab<ImpactBullet>("ImpactBullet");
		bullet.impactBullet.gameObject.AddComponent<AudioSource>();
		return bullet;
	}

	/// A rocket prefab: a body on layer 9 with its box, its second sound, its explosion and the overlay of a hit.
	public static Rocket RocketPrefab(string name) {
		Rocket rocket = Prefab<Rocket>(name);
		rocket.gameObject.layer = 9;
		rocket.gameObject.AddComponent<Rigidbody>();
		rocket.gameObject.AddComponent<Collider>();
		rocket.thisAudio2 = rocket.gameObject.AddComponent<AudioSource>();
		rocket.rocketExplosion = Prefab<Transform>("RocketExplosion");
		rocket.impactRocket = Prefab<ImpactRocket>("ImpactRocket");
		return rocket;
	}

	static void BuildHeli() {
		Apache = new GameObject("Apache");
		// The heli sits on layer 8, one unit up at the origin.
		Apache.layer = 8;
		Apache.transform.position = new Vector3(0, 1, 0);
		// Gravity is off, so the heli stays where the tests put it.
		Apache.AddComponent<Rigidbody>().useGravity = false;
		Apache.AddComponent<Collider>();
		Apache.AddComponent<AudioSource>();
		Apache.AddComponent<CopterPhysique>();
		// PlayerMove gets its rocket prefab and MachineGun its bullet prefab, both built as the
		// inspector would fill them.
		Apache.AddComponent<PlayerMove>().myRocket = RocketPrefab("Rocket");
		MachineGun gun = Apache.AddComponent<MachineGun>();
		gun.myBullet = BulletPrefab("Bullet");
		gun.haveViseur = true;
		Apache.AddComponent<MonHeli>();
		Apache.AddComponent<Ombre>();
		Apache.AddComponent<InputClavier>();
		Apache.AddComponent<InputTactil>();
		Apache.AddComponent<InputGyro>();
		GameObject modele = Child(Apache, "ApacheModele");
		Child(modele, "modele_corps", typeof(Renderer));
		Child(modele, "modele_pale1", typeof(Renderer), typeof(RotateY));
		Child(modele, "modele_pale2", typeof(Renderer), typeof(RotateZ));
		Child(Apache, "OmbrePlane", typeof(Renderer), typeof(RotateY));
		Child(Apache, "WatterPlane", typeof(ParticleEmitter));
		Child(Apache, "departRocket");
		Child(Apache, "departGun1");
		Child(Apache, "departGun2");
		// The extra "Ombre" object with a sound exists only for missions that allow rockets.
		if (Config.currentMISSION.maxRocket != 0) {
			new GameObject("Ombre").AddComponent<AudioSource>();
		}
	}

	static void BuildCamera(bool intro) {
		Camera = new GameObject("Main Camera");
		// The MainCamera tag lets scripts find this camera by tag.
		Camera.tag = "MainCamera";
		Camera.AddComponent<Camera>();
		Camera.AddComponent<AudioSource>();
		Camera.AddComponent<Write>();
		Camera.AddComponent<CameraMove>();
		IntroCam introCam = Camera.AddComponent<IntroCam>();
		introCam.musicFond = new AudioClip { name = "musicFond" };
		introCam.airMove = new AudioClip { name = "airMove" };
		GameObject freeCam = new GameObject("FreeCam");
		freeCam.AddComponent<AudioSource>();
		Child(freeCam, "FreeCamPoint");
		// The intro tour and its two positions are built only when intro is asked for.
		if (intro) {
			GameObject tour = new GameObject("IntroCam");
			Child(tour, "IntroPos1", typeof(IntroCamInit)).transform.position = new Vector3(0, 20, -20);
			Child(tour, "IntroPos2", typeof(IntroCamInit)).transform.position = new Vector3(20, 10, 0);
		}
	}

	static GameObject HudTexture(GameObject parent, string name, params Type[] components) {
		// Every HUD element has a GUITexture, and any further components are added on top.
		GameObject go = Child(parent, name, typeof(GUITexture));
		foreach (Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	static void BuildHud() {
		Gui = new GameObject("GuiControl");
		Gui.AddComponent<ManageGUI>();
		GameObject all = new GameObject("AllControls");
		GameObject pads = new GameObject("PadControls");
		// Normalize is set on the left, right and boat pads but not on the centre pad.
		HudTexture(pads, "LeftPad", typeof(GuiPad)).GetComponent<GuiPad>().Normalize = true;
		HudTexture(pads, "CenterPad", typeof(GuiPad));
		HudTexture(pads, "RightPad", typeof(GuiPad)).GetComponent<GuiPad>().Normalize = true;
		HudTexture(pads, "BoatPad", typeof(GuiPad)).GetComponent<GuiPad>().Normalize = true;
		foreach (string button in new[] { "CameraButton", "PauseButton", "FireButton", "CanadairButton" }) {
			HudTexture(all, button, typeof(GuiButton));
		}
		// Plain textures with no script; VieBarre is the health bar that other tests read and hand
		// to the AI.
		foreach (string texture in new[] { "JaugeWaterButton", "FillButton", "Viseur", "VieVide", "VieBarre", "VieBarre2", "Flashlight" }) {
			HudTexture(all, texture);
		}
	}

	static void BuildBoxes() {
		WinLostBox = new GameObject("WinLostBox");
		WinLostBox.AddComponent<AudioSource>();
		WinLostGui win = WinLostBox.AddComponent<WinLostGui>();
		// Small named 4x4 textures fill the win box's inspector fields.
		win.starTextureOn = new Texture2D(4, 4) { name = "starOn" };
		win.starTextureOff = new Texture2D(4, 4) { name = "starOff" };
		win.boxCompleteBackground = new Texture2D(4, 4) { name = "box" };
		PauseMenu = new GameObject("PauseMenu");
		PauseMenu.AddComponent<PauseGui>().boxBg = new Texture2D(4, 4) { name = "pauseBox" };
		Failed = new GameObject("HeliFailed");
		Failed.AddComponent<AudioSource>();
		HeliFailed failed = Failed.AddComponent<HeliFailed>();
		failed.heliExplosion = Prefab<Transform>("Explosion");
		failed.heliSplash = Prefab<Transform>("Splash");
		// The landing pad is a solid block on layer 12 at z 30, 6 by 0.2 by 6, with blinking and
		// the mission's end on it.
		PadFin = Block("PadFin", 12, new Vector3(0, 0, 30), new Vector3(6, 0.2f, 6));
		PadFin.AddComponent<Renderer>();
		PadFin.AddComponent<Clignote>();
		PadFin.AddComponent<EndMission>();
		// Left empty; each mission's tests add its main script and objects here through extra.
		Mission = new GameObject("Mission");
		// Only missions with TypeSB 0 get the Tuto object.
		if (Config.currentMISSION.TypeSB == 0) {
			GameObject tuto = new GameObject("Tuto");
			tuto.AddComponent<AudioSource>();
			tuto.AddComponent<Tuto>();
		}
	}
}
