/*
 * Builds scenes holding single scripts, or a full mission 113 with extra decor, and checks each
 * behaviour by its visible effect. It covers the Fps script's low-FPS flag and LinkAd opening a
 * store URL after a helicopter contact. In the mission it covers the rotors, the shadow and spray,
 * the waves, the animated decor, the tree colours, the clock, and two turrets firing at the
 * Apache. Plays reads how often an object's AudioSource was played, and every sound check in the
 * file compares against it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The scene behaviours: low-FPS switch, store link, and the decor, sound, shadow and turret scripts in a scene.
public class SceneBehaviourTests : World {
	static int Plays(GameObject go) {
		return go.audio.plays;
	}

	[Fact]
	public void FpsSwitchesToLowAfterMoreThanThreeSlowSecondsAndBackUnlessForced() {
		Host.Build(() => MissionScene.Obj("Fps", Vector3.zero, typeof(Fps)));
		Host.FrameTime = 0.05f; // 20 frames a second, under Config.constLowFps
		// After 3.5 s of 20 fps frames the flag is still off, and by 4.5 s it is on. A run of slow
		// time, not a single slow frame, turns it on.
		Host.RunSeconds(3.5f);
		Assert.False(Config.LOW_FPS);
		Host.RunSeconds(1);
		Assert.True(Config.LOW_FPS);

		Host.FrameTime = 0.02f;
		// forceLOWFPS keeps the flag on through 5 s of 50 fps frames. Once it is cleared, the flag
		// again stays on at 3.5 s of fast frames and drops back by 4.5 s.
		Config.forceLOWFPS = true;
		Host.RunSeconds(5);
		Assert.True(Config.LOW_FPS);
		Config.forceLOWFPS = false;
		Host.RunSeconds(3.5f);
		Assert.True(Config.LOW_FPS);
		Host.RunSeconds(1);
		Assert.False(Config.LOW_FPS);
	}

	[Fact]
	public void LinkAdOpensItsStorePageASecondAfterTheHelicopterHitsItButNotOnAmazon() {
		GameObject ad = null, heli = null;
		Host.Build(() => {
			ad = MissionScene.Obj("Pub", Vector3.zero, typeof(Collider), typeof(AudioSource), typeof(LinkAd));
			// LinkAd's single public int field is set to 2 by type rather than by name, and the
			// URL opened later must end in _battle. Single throws if the class ever gains a second
			// public int field.
			typeof(LinkAd).GetFields().Single(f => f.FieldType == typeof(int)).SetValue(ad.GetComponent<LinkAd>(), 2);
			heli = MissionScene.Block("Apache", 8, Vector3.up, Vector3.one);
		});
		Host.Run(1);
		// A rocket hitting the ad is ignored. Only the helicopter's hit plays the sound, and it
		// plays once.
		Host.CollisionEnter(ad, MissionScene.Block("Rocket", 9, Vector3.up, Vector3.one), Vector3.up);
		Host.CollisionEnter(ad, heli, Vector3.up);
		Assert.Equal(1, Plays(ad));
		// No URL is open at 0.9 s and exactly one is open by 1.1 s, so the store page opens about
		// a second after the hit.
		Host.RunSeconds(0.9f);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("OpenURL"));
		Host.RunSeconds(0.2f);
		Assert.EndsWith("_battle", Assert.Single(Host.Log, l => l.StartsWith("OpenURL market://details?id=")));

		// With Config.AMAZON set, a new hit opens nothing, and the log still holds only the first
		// OpenURL.
		Config.AMAZON = true;
		Host.CollisionEnter(ad, heli, Vector3.up);
		Host.RunSeconds(2);
		Assert.Single(Host.Log, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void DecorSoundsShadowsWavesAndTurretsRunInAMissionScene() {
		GameObject ground = null, sea = null, rotor = null, clock = null, led = null, oak = null, cont = null, can = null,
			canMove = null, ball = null, detail = null, bloc = null, circle = null;
		GameObject[] sins = null;
		MissionScene.Build(113, extra: () => {
			ground = MissionScene.Block("Ground", 12, new Vector3(0, -2, 0), new Vector3(60, 1, 60));
			sea = MissionScene.Block("PiscineWater", 4, new Vector3(100, -2, 0), new Vector3(60, 1, 60), true);
			sea.AddComponent<Renderer>();
			// The sea gets a renderer and a four-vertex mesh so that Waves has vertices to move.
			// They are compared with the vertices read before the 5 s run.
			sea.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[4] };
			sea.AddComponent<Waves>();
			rotor = MissionScene.Obj("Rotor", Vector3.zero, typeof(RotateX), typeof(RotateGun));
			// Each Sin script gets its own object with a renderer at (5, 5, 5). Only the last one,
			// SinTrans, is checked for having moved.
			sins = new[] { typeof(SinAlpha), typeof(SinColor), typeof(SinColorReal), typeof(SinRotate), typeof(SinScale), typeof(SinTrans) }
				.Select(t => MissionScene.Obj(t.Name, new Vector3(5, 5, 5), typeof(Renderer), t)).ToArray();
			circle = MissionScene.Obj("Can", new Vector3(-5, 0, 0), typeof(Rigidbody), typeof(CanMagnet), typeof(MoveCircle));
			clock = MissionScene.Obj("Clock", Vector3.zero, typeof(AudioSource), typeof(Clock));
			// The clock gets child hands named Hour, Minute_Hand and Second_Hand. After the 5 s
			// run it must have played its sound at least 4 times.
			foreach (string hand in new[] { "Hour", "Minute_Hand", "Second_Hand" }) {
				MissionScene.Child(clock, hand);
			}
			led = MissionScene.Obj("Led", Vector3.zero, typeof(Light), typeof(LedWarn));
			led.light.color = Color.red;
			oak = MissionScene.Obj("Oak", Vector3.zero, typeof(Renderer));
			// The named tree objects carry only renderers and materials, and ColorArbre sits on
			// the Arbres object. The colour check is made on the oak's fourth material.
			oak.renderer.materials = new Material[4].Select(m => new Material()).ToArray();
			MissionScene.Obj("Fern", Vector3.zero, typeof(Renderer));
			MissionScene.Obj("Fern2", Vector3.zero, typeof(Renderer));
			MissionScene.Obj("Willow", Vector3.zero, typeof(Renderer)).renderer.materials = new[] { new Material(), new Material() };
			MissionScene.Obj("Arbres", Vector3.zero, typeof(ColorArbre));
			cont = MissionScene.Obj("Container", Vector3.zero, typeof(AudioSource), typeof(ContSound));
			// CanImpact sits on a child Bump collider under a barrel with a rigidbody, and it is
			// fired through TriggerEnter rather than a collision.
			can = MissionScene.Child(MissionScene.Obj("Barrel", Vector3.zero, typeof(Rigidbody)), "Bump", typeof(Collider), typeof(AudioSource), typeof(CanImpact));
			canMove = MissionScene.Obj("Box", Vector3.zero, typeof(AudioSource), typeof(CanMove));
			ball = MissionScene.Obj("Ball", Vector3.zero, typeof(Rigidbody), typeof(AudioSource), typeof(BallImpact));
			// The ball starts kinematic. Its ground contact must both play the sound and make it
			// non-kinematic.
			ball.rigidbody.isKinematic = true;
			detail = MissionScene.Obj("Detail", Vector3.zero, typeof(AudioSource), typeof(DetailImpact));
			bloc = MissionScene.Obj("Bloc", Vector3.zero, typeof(AudioSource), typeof(SecretBloc));
			// The grayscale effect gets a ramp texture, and Graphics.Blits above 0 later shows
			// that it rendered.
			MissionScene.Camera.AddComponent<GrayscaleEffect>().textureRamp = new Texture2D(4, 4);
			// Turrets stand 40 units ahead of and behind the origin and both aim at the Apache.
			// The departRocket and departBullet children are where their shots start.
			Turret turret = MissionScene.Obj("Turret", new Vector3(0, 0, 40), typeof(Turret)).GetComponent<Turret>();
			MissionScene.Child(turret.gameObject, "departRocket");
			turret.Target = MissionScene.Apache.transform;
			turret.Rocket = MissionScene.RocketPrefab("TurretRocket").transform;
			Turret2 turret2 = MissionScene.Obj("Turret2", new Vector3(0, 0, -40), typeof(Turret2)).GetComponent<Turret2>();
			MissionScene.Child(turret2.gameObject, "departBullet");
			turret2.Target = MissionScene.Apache.transform;
			turret2.myBullet = MissionScene.BulletPrefab("TurretBullet");
		});
		InFlight.TakeOff(0.5f);
		Assert.Equal(1, Config.Step);

		// Rotors turn, the shadow lies on the ground under the heli, the sea moves, the decor animates.
		Assert.NotEqual(Quaternion.identity, GameObject.Find("modele_pale1").transform.rotation);
		Assert.True(GameObject.Find("OmbrePlane").renderer.enabled);
		// The shadow is visible and lies on the ground block below the heli, at y -1.4.
		Assert.Equal(-1.4f, GameObject.Find("OmbrePlane").transform.position.y, 2);
		Vector3[] waves = sea.GetComponent<MeshFilter>().sharedMesh.vertices;
		Host.RunSeconds(5);
		Assert.NotEqual(waves, sea.GetComponent<MeshFilter>().sharedMesh.vertices);
		Assert.NotEqual(Quaternion.identity, rotor.transform.rotation);
		Assert.NotEqual(new Vector3(5, 5, 5), sins[5].transform.position);
		Assert.NotEqual(new Vector3(-5, 0, 0), circle.transform.position);
		Assert.True(Plays(clock) >= 4);
		Assert.NotEqual(Color.red, led.light.color);
		Assert.Equal(0.5882353f, oak.renderer.materials[3].color.r, 4);
		Assert.True(Graphics.Blits > 0);
		Assert.Contains(GameObject.All, g => g.name.StartsWith("TurretRocket"));
		Assert.Contains(GameObject.All, g => g.name.StartsWith("TurretBullet"));
		// Clones named TurretRocket and TurretBullet show that both turrets fired.
		Assert.Contains(GameObject.All, g => g.name.StartsWith("ImpactBullet")); // it hit the heli

		// Over the water the shadow gives way to the spray.
		MissionScene.Apache.transform.position = new Vector3(100, 1, 0);
		Host.RunSeconds(0.2f);
		Assert.False(GameObject.Find("OmbrePlane").renderer.enabled);
		Assert.True(GameObject.Find("WatterPlane").GetComponent<ParticleEmitter>().emit);

		// Sounds come from the contacts.
		Host.CollisionEnter(cont, ground, Vector3.up);
		// The container is hit twice but must play once, so a repeated contact does not play its
		// sound again.
		Host.CollisionEnter(cont, ground, Vector3.up);
		Host.TriggerEnter(can, ground.collider);
		Host.CollisionEnter(ball, ground, Vector3.up);
		Host.CollisionEnter(detail, ground, Vector3.up);
		Host.CollisionEnter(bloc, MissionScene.Apache, Vector3.up);
		// The box is rotated in two separate frames before its resting contact, and CanMove must
		// play only once over all of it.
		canMove.transform.Rotate(new Vector3(5, 0, 0));
		Host.Run(1);
		canMove.transform.Rotate(new Vector3(5, 0, 0));
		Host.Run(1);
		Host.CollisionStay(canMove, ground, Vector3.up);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { cont, can, ball, detail, bloc, canMove }.Select(Plays));
		Assert.False(ball.rigidbody.isKinematic);
	}
}
