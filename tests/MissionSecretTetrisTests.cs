/*
 * Covers two things. First, the secret coin in mission 113 hides itself and sets
 * showSecretMission; a new start of the program is then imitated by clearing Config's flags, and
 * the menu shows mission 114 in cell 17 and opens its dialog, while a later build of mission 113
 * deactivates the coin. Second, BuildTetris adds TetrisMain, three stars, a start gate, a finish
 * gate and a wall on layer 13. The Tetris tests check that the gates set and clear opt1, that the
 * heli is pushed forward, how collected stars count and when a wall ends the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The secret coin unlocks the menu's last cell; the Tetris run (114, type 111) behind it.
public class MissionSecretTetrisTests : World {
	/// <summary>
	/// Set by BuildTetris for the Tetris tests.
	/// </summary>
	GameObject start, finish, wall;
	readonly GameObject[] stars = new GameObject[3];

	[Fact]
	public void TheCoinSavesTheSecretMissionAndTheMenuOpensItsCellOnTheNextRun() {
		// Captured by the extra lambda and assigned inside the scene build.
		GameObject coin = null;
		MissionScene.Build(113, extra: () => {
			coin = MissionScene.Block("Piece", 0, new Vector3(0, 5, 10), Vector3.one, true);
			coin.AddComponent<Renderer>();
			coin.AddComponent<AudioSource>();
			coin.AddComponent<PieceSecret>();
		});
		InFlight.TakeOff(0.5f);
		Host.TriggerEnter(coin, MissionScene.Apache.collider);
		Assert.False(coin.renderer.enabled);
		Assert.True(Config.showSecretMission);

		// The next run of the program reads it back: cell 17 shows the mission and, with one of the four
		// before it won, opens its dialog.
		PlayerPrefs.SetInt("mission_117", 1);
		// Clearing both flags makes the menu set itself up again as on a new start, so the unlock
		// has to come back from saved data.
		Config.isInitailzed = false;
		Config.showSecretMission = false;
		MenuScene.Register();
		Host.LoadScene("menu");
		Host.Run(1);
		Host.ClickControl("Play2BT");
		Host.Run(2);
		// The eighteenth SelectBox drawn is cell 17.
		GuiEntry cell = GUI.Drawn.Where(e => e.Style == "SelectBox").ElementAt(17);
		// The m114 texture has to lie within that cell: right of its left edge, below its top and
		// left of its right edge.
		Assert.Contains(GUI.Drawn, e => e.Texture == "m114" && e.Rect.x > cell.Rect.x && e.Rect.y > cell.Rect.y && e.Rect.x < cell.Rect.xMax);
		Host.Click(OnScreen.Centre(cell.Rect));
		Host.Run(1);
		SimpleDiag diag = GameObject.Find("SimpleDiag").GetComponent<SimpleDiag>();
		Assert.Equal(2, diag.getShowDialog());
		Assert.Equal(17, diag.currentMission);

		// Already unlocked: the coin is gone from the scene.
		Host.RegisterScene("FreeFlight2", () => MissionScene.Build(113, extra: () => coin = new GameObject("Piece").AddComponent<PieceSecret>().gameObject));
		Host.LoadScene("FreeFlight2");
		Host.Run(1);
		Assert.False(coin.activeSelf);
	}

	void BuildTetris() {
		MissionScene.Build(114, extra: () => {
			MissionScene.Mission.AddComponent<AudioSource>();
			MissionScene.Mission.AddComponent<TetrisMain>();
			for (int i = 0; i < 3; i++) {
				stars[i] = MissionScene.Child(MissionScene.Mission, "Star" + i, typeof(Collider), typeof(TetrisStar));
			}
			// Along z the start gate is at 10, the wall at 30 and the finish gate at 60.
			start = MissionScene.Block("Start", 0, new Vector3(0, 3, 10), new Vector3(10, 10, 1), true);
			start.AddComponent<TetrisStart>().isStart = true;
			finish = MissionScene.Block("Finish", 0, new Vector3(0, 3, 60), new Vector3(10, 10, 1), true);
			finish.AddComponent<TetrisStart>();
			// Solid, not a trigger, so contact comes as a collision.
			wall = MissionScene.Block("Block", 13, new Vector3(0, 3, 30), new Vector3(4, 4, 4));
		});
		InFlight.TakeOff(0.5f);
	}

	[Fact]
	public void TetrisStartGateStarsAndFinishGateThenTheLandingWinsWithTheStarsCollected() {
		BuildTetris();
		Collider heli = MissionScene.Apache.collider;
		Host.TriggerEnter(start, heli);
		// opt1 is 1 while the run is on and goes back to 0 at the finish gate.
		Assert.Equal(1, Config.currentMISSION.opt1);
		float z = MissionScene.Apache.transform.position.z;
		Host.RunSeconds(1);
		Assert.True(MissionScene.Apache.transform.position.z > z + 5); // pushed forward without input
		Host.TriggerEnter(stars[0], heli);
		Host.TriggerEnter(stars[2], heli);
		Assert.False(stars[0].activeSelf);
		Host.TriggerEnter(stars[0], heli); // a star turned off gets no second contact
		Host.TriggerEnter(finish, heli);
		Assert.Equal(0, Config.currentMISSION.opt1);
		// Stars 0 and 2 were taken, so the win holds 2 stars.
		Assert.Equal(2, Config.winNbStar);
		Host.CollisionEnter(MissionScene.PadFin, MissionScene.Apache, Vector3.up);
		Assert.Equal(2, Config.Step);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_114", 0));
		Assert.Equal("2", Config.winScore);
	}

	[Fact]
	public void TetrisHittingABlockFailsOnlyOnceTheRunHasStarted() {
		BuildTetris();
		// Before the start gate the wall is hit without any effect.
		Host.CollisionEnter(MissionScene.Apache, wall, -Vector3.forward);
		Assert.Equal(1, Config.Step);
		Host.TriggerEnter(start, MissionScene.Apache.collider);
		Host.CollisionEnter(MissionScene.Apache, wall, -Vector3.forward);
		Assert.Equal(2, Config.Step);
		Host.Run(1);
		Assert.Contains(GUI.Drawn, e => e.Text == "Mission  Failed");
	}
}
