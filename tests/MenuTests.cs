/*
 * Drives the menu scene through its GUI and checks the results. MenuWorld loads the menu, clicks
 * drawn controls by text or style and grid cells by their SelectBox order, presses keys, and reads
 * back what GUI.Drawn holds and which objects are active. Each test seeds PlayerPrefs before or
 * during a run. It then checks the active screens, saved preferences, Config fields and the Host
 * log lines for opened URLs, scene loads and quitting. Each helper runs a fixed number of frames
 * after its input, so the next assertion sees the answered state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// The menu scene as example/ builds it, driven by clicks and keys.
public abstract class MenuWorld : World {
	/// <summary>
	/// Every test but the Program.Main one begins here. StatOnce is set before the scene loads, so
	/// the menu's start code already sees it and the Host log holds only what the test triggers.
	/// </summary>
	protected static void StartMenu() {
		Config.StatOnce = true; // no stats request
		OnScreen.LoadMenu();
	}

	/// One frame answers the click; a control one OnGUI turns on for another shows a frame later.
	protected static void Click(string textOrStyle) {
		OnScreen.Click(textOrStyle, 3);
	}

	/// <summary>
	/// Cells are the entries drawn with the SelectBox style, taken in draw order, so they only
	/// exist once the grid is on screen after Play2BT. An index past the drawn count throws from
	/// ElementAt. Three frames follow the click.
	/// </summary>
	protected static void ClickCell(int index) {
		Host.Click(OnScreen.Centre(GUI.Drawn.Where(e => e.Style == "SelectBox").ElementAt(index).Rect));
		Host.Run(3);
	}

	/// <summary>
	/// One frame lets the key be read; tests that wait on a scene change run more frames
	/// themselves.
	/// </summary>
	protected static void Key(KeyCode key) {
		Host.KeyDown(key);
		Host.Run(1);
	}

	/// <summary>
	/// Matches the text or the style name of any drawn entry, so a button known by its style and a
	/// label known by its words share one check.
	/// </summary>
	protected static bool Shown(string textOrStyle) {
		return GUI.Drawn.Any(e => e.Text == textOrStyle || e.Style == textOrStyle);
	}

	/// <summary>
	/// Single throws unless exactly one object, inactive ones included, has that name; activeSelf
	/// is the object's own flag, not its parents'.
	/// </summary>
	protected static bool Active(string name) {
		return GameObject.All.Single(g => g.name == name).activeSelf;
	}

	/// Each cell's picture, in grid order.
	protected static List<string> Cells() {
		// Keeps only Menu textures that are mission pictures (names starting m1), the lock or the
		// bonus, so stars and decoration drop out; draw order is taken as grid order.
		return GUI.Drawn.Where(e => e.Owner == "Menu" && e.Kind == GuiKind.Texture && (e.Texture.StartsWith("m1") || e.Texture == "lock" || e.Texture == "bonus"))
			.Select(e => e.Texture).ToList();
	}

	/// Lit stars of each cell, in grid order.
	protected static List<int> Stars() {
		// Every cell draws three star textures, so the list is cut into groups of three, e.g. 12
		// entries give 4 cells. Integer division drops a trailing partial group.
		List<GuiEntry> stars = GUI.Drawn.Where(e => e.Texture == "staron" || e.Texture == "staroff").ToList();
		return Enumerable.Range(0, stars.Count / 3).Select(i => stars.Skip(3 * i).Take(3).Count(e => e.Texture == "staron")).ToList();
	}
}

public class MenuTests : MenuWorld {
	[Fact]
	public void MainMenuSwitchesScreensOpensLinksAndQuits() {
		StartMenu();
		Assert.True(Active("Menu1"));
		Assert.True(GameObject.Find("Background0").GetComponent<GUITexture>().enabled);

		Click("Play2BT");
		Assert.True(Active("Select") && !Active("Menu1"));
		Assert.True(GameObject.Find("Background1").GetComponent<GUITexture>().enabled);
		Click("RetourBT");
		Assert.True(Active("Menu1") && !Active("Select"));

		Click("OptionBT");
		Assert.True(Active("Option") && !Active("Menu1"));
		Click("RetourBT");
		Click("CreditBT");
		Assert.True(Active("Credit") && !Active("Menu1"));
		Click("RetourBT");
		Assert.True(Active("Menu1") && !Active("Credit"));

		// Four clicks here give three OpenURL lines in click order, which the indexed asserts
		// below rely on.
		Click("ContactBT");
		Click("FacebookBT");
		Click("PlayBT");
		Click("Helipart11");
		string[] urls = Host.Log.Where(l => l.StartsWith("OpenURL")).ToArray();
		Assert.Equal(3, urls.Length);
		Assert.StartsWith("OpenURL mailto:support@studio.example?subject=", urls[0]);
		Assert.Equal("OpenURL https://www.facebook.com/ExampleStudio", urls[1]);
		Assert.Matches("^OpenURL market://details\\?id=com\\.example\\.[a-z]+3$", urls[2]);
		Click("RetourBT");

		// With no saved stars the quit dialog leaves RATE out (the last test shows its threshold).
		Key(KeyCode.Escape);
		Assert.True(Shown("Do you want to QUIT ?"));
		Assert.False(Shown("RATE"));
		Click("YES");
		Assert.True(Application.quitting);
		Assert.Equal("Quit", Host.Log.Last());
	}

	[Fact]
	public void RateOnceFromTheQuitDialog() {
		// 2 + 1 = 3 stars over 113 and 101, which are the first two grid cells, so the RATE button
		// is offered.
		PlayerPrefs.SetInt("mission_113", 2);
		PlayerPrefs.SetInt("mission_101", 1);
		StartMenu();

		Key(KeyCode.Escape);
		Click("RATE");
		// RATE saves already_rate at once and opens the store page; the second Escape below no
		// longer offers it.
		Assert.Equal(1, PlayerPrefs.GetInt("already_rate", 0));
		Assert.Matches("^OpenURL market://details\\?id=com\\.example\\.[a-z]+3b$", Host.Log.Last());

		Click("RetourBT");
		Assert.True(Shown("Play2BT"));
		Key(KeyCode.Escape);
		Assert.False(Shown("RATE"));
		Click("YES");
		Host.SetDataPath(dataPath); // the next run reads what quitting wrote
		// The saved flag outlives the quit, read back through the same data path.
		Assert.Equal(1, PlayerPrefs.GetInt("already_rate", 0));
	}

	[Fact]
	public void GridShowsLocksStarsAndTheSecretCell() {
		PlayerPrefs.SetInt("mission_113", 2);
		PlayerPrefs.SetInt("mission_118", 3);
		StartMenu();
		Click("Play2BT");

		List<string> cells = Cells();
		// The 18 cells are 7 open mission pictures, 10 locks and the bonus cell at index 17, which
		// shows its bonus picture while showSecretMission is unset.
		Assert.Equal(18, cells.Count);
		Assert.Equal(new[] { "m113", "m101", "m118", "m107", "m111", "m103", "m108" }, cells.Take(7));
		Assert.All(cells.Skip(7).Take(10), c => Assert.Equal("lock", c));
		Assert.Equal("bonus", cells[17]);
		// Grid order pairs these as m113 = 2, m101 = 0, m118 = 3, m107 = 0.
		Assert.Equal(new[] { 2, 0, 3, 0 }, Stars().Take(4));

		// Index 7 is the first lock and refuses to start, 17 is the bonus with its hint, and 6 is
		// the last open cell, which offers Go.
		ClickCell(7);
		Assert.True(Shown("You cannot start"));
		Click("RetourBT");
		ClickCell(17);
		Assert.True(Shown("Find the outside secret coin"));
		Click("RetourBT");
		ClickCell(6);
		Assert.True(Shown("Go !"));
	}

	[Fact]
	public void ControlChoiceIsSavedAndItsHelpSetsLeftHand() {
		StartMenu();
		Click("Play2BT");

		Click("ToggleGyro");
		// Every GetInt default differs from the expected value, so a key never written fails the
		// assert; each toggle saves pad at once (0, 2, 1) and opens a help panel that OK closes.
		Assert.Equal(0, PlayerPrefs.GetInt("pad", 1));
		Assert.Equal(0, Config.Pad);
		Assert.True(Shown("Tilt Control"));
		Click("Left-Handed Mode");
		Assert.Equal(1, PlayerPrefs.GetInt("lefthand", 0));
		Assert.True(Config.leftHand);
		Click("OK");
		Assert.False(Shown("Tilt Control"));

		Click("TogglePad2");
		Assert.Equal(2, PlayerPrefs.GetInt("pad", 1));
		Assert.True(Shown("Real Control"));
		Click("OK");
		Click("TogglePad");
		Assert.Equal(1, PlayerPrefs.GetInt("pad", 0));
		Assert.Equal(1, Config.Pad);
		Assert.True(Shown("Easy Control"));
	}

	/// <summary>
	/// Grid, cell, Go, then half a second of play, which leaves the loading screen up.
	/// </summary>
	static void Launch(int cell) {
		Click("Play2BT");
		ClickCell(cell);
		Click("Go !");
		Host.RunSeconds(0.5f);
	}

	[Fact]
	public void GoLoadsTheMissionAfterTheLoadingScreen() {
		StartMenu();
		// Cell 3 holds m107. The scene load starts asynchronously while the loading screen shows,
		// and the level only changes to CarSave once GoBT is clicked after the wait.
		Launch(3);

		Assert.Equal(107, Config.currentMISSION.Id);
		Assert.Equal(4, Config.nbMISSION);
		Assert.Contains("LoadLevelAsync CarSave", Host.Log);
		Assert.True(Active("Loading") && !Active("Select"));
		Assert.True(Shown("LOADING...") && Shown("Objective : " + Config.currentMISSION.line2));
		Assert.True(Shown(": Grab the car in the Air"));
		Assert.DoesNotContain(GUI.Drawn, e => e.Owner == "RetourButton");

		Host.RunSeconds(4.5f);
		Assert.Equal("menu", Application.loadedLevelName);
		Click("GoBT");
		Assert.Equal("CarSave", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Camera"));
	}

	[Fact]
	public void WithNoAdsTheLoadingEndsWithoutGo() {
		// With mission1 set to 1 the loading ends by itself: five frames after Launch, cell 0's
		// scene FreeFlight2 is loaded without a Go click.
		PlayerPrefs.SetInt("mission1", 1);
		StartMenu();
		Launch(0);
		Host.Run(5);
		Assert.Equal("FreeFlight2", Application.loadedLevelName);
	}

	[Fact]
	public void BackDuringLoadingReturnsToTheMenu() {
		StartMenu();
		Launch(0);
		// RetourBT on the loading screen issues a plain LoadLevel of Menu as the latest load call.
		Click("RetourBT");
		Assert.Equal("LoadLevel Menu", Host.Log.Last(l => l.StartsWith("Load")));
		Assert.True(Active("Menu1"));
		Assert.True(Shown("Play2BT"));

		Launch(1);
		// Escape also goes back: the level stays menu, and five seconds later the pending load has
		// still not switched scenes.
		Key(KeyCode.Escape);
		Host.Run(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(Shown("Play2BT"));
		Host.RunSeconds(5f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void OptionsAreSavedAndApplied() {
		StartMenu();
		// The Camera's AudioSource carries the music, which must be playing first so that Mute
		// Music can be seen to stop it.
		AudioSource music = GameObject.Find("Camera").audio;
		Assert.True(music.isPlaying);
		Click("OptionBT");

		// Each option flips a Config flag and saves it under its lowercase key at once. Increase
		// FPS also sets LOW_FPS, and Mute All Sounds pauses the AudioListener.
		Click("Increase FPS");
		Assert.True(Config.forceLOWFPS && Config.LOW_FPS);
		Click("Left-Handed Mode");
		Assert.True(Config.leftHand);
		Click("Mute All Sounds");
		Assert.True(Config.muteAll && AudioListener.pause);
		Click("Mute Music");
		Assert.True(Config.muteMusic);
		Assert.False(music.isPlaying);
		Click("Skip Instructions");
		Assert.True(Config.skipIntro);
		foreach (string key in new[] { "forcelowfps", "lefthand", "muteall", "mutemusic", "skipintro" }) {
			Assert.Equal(1, PlayerPrefs.GetInt(key, 0));
		}

		// The same three clicks turn them off again. Each saved key is read with default 1, so the
		// sum is 0 only if all three were written as 0.
		Click("Increase FPS");
		Click("Mute All Sounds");
		Click("Mute Music");
		Assert.False(Config.LOW_FPS || Config.forceLOWFPS || AudioListener.pause);
		Assert.True(music.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("forcelowfps", 1) + PlayerPrefs.GetInt("muteall", 1) + PlayerPrefs.GetInt("mutemusic", 1));
	}

	[Fact]
	public void TheHostSavesTheOptionsWhenTheRunEnds() {
		Config.StatOnce = true;
		// StartMenu is not used here, so StatOnce is set by hand. The console script feeds
		// Program.Main one command per line and ends with quit.
		System.Console.SetIn(new System.IO.StringReader("click OptionBT\nclick Mute Music\nclick Left-Handed Mode\nquit\n"));
		Program.Main();
		Host.OnLog = null;
		Host.SetDataPath(dataPath); // the next run reads what the first one wrote
		Assert.Equal(1, PlayerPrefs.GetInt("mutemusic", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("lefthand", 0));
	}

	/// <summary>
	/// The y of the first drawn CreditText entry; the scroll checks follow this one line.
	/// </summary>
	static float FirstCreditY() {
		return GUI.Drawn.First(e => e.Owner == "CreditText").Rect.y;
	}

	[Fact]
	public void CreditsScrollByThemselvesAndByDragging() {
		StartMenu();
		Click("CreditBT");
		Host.RunSeconds(1f);
		float y = FirstCreditY();
		Host.RunSeconds(1f);
		// Left alone, the text moves up 34 pixels in one second.
		Assert.Equal(y - 34f, FirstCreditY(), 0.1);

		// The press is held five frames before y is read. A 50-pixel drag then shifts the text by
		// 50 × 0.02 × 60 = 60 in one frame, and five more held frames leave it there. After
		// release it scrolls on, past y − 62.
		Host.SetMouse(new Vector2(400, 200), true);
		Host.Run(5);
		y = FirstCreditY();
		Host.SetMouse(new Vector2(400, 250), true);
		Host.Run(1);
		Assert.Equal(y - 50 * 0.02f * 60, FirstCreditY(), 0.1);
		Host.Run(5);
		Assert.Equal(y - 60, FirstCreditY(), 0.1);

		Host.SetMouse(new Vector2(400, 250), false);
		Host.Run(5);
		Assert.True(FirstCreditY() < y - 62);
	}

	[Fact]
	public void SecretCellOpensWithTheCoinAndAStarInTheFourBefore() {
		// The flag shows m114 in the bonus cell, but it stays locked until mission_116 has a star.
		// That pref is set after loading and is read at click time.
		PlayerPrefs.SetInt("showSecretMission", 1);
		StartMenu();
		Click("Play2BT");
		Assert.Equal("m114", Cells()[17]);
		ClickCell(17);
		Assert.True(Shown("You cannot start"));
		Click("RetourBT");
		PlayerPrefs.SetInt("mission_116", 1);
		ClickCell(17);
		Assert.True(Shown("Ventilation  shaft"));
	}

	[Fact]
	public void RatePromptNeedsThreeStarsOverTheFirstFourMissions() {
		// The first four cells (113, 101, 118, 107) give 1 + 0 + 1 + 0 = 2 stars, and 111 is the
		// fifth cell and does not count. A star on 107 makes 3, so RATE appears on the next Escape
		// without reloading.
		PlayerPrefs.SetInt("mission_113", 1);
		PlayerPrefs.SetInt("mission_118", 1);
		PlayerPrefs.SetInt("mission_111", 3);
		StartMenu();
		Key(KeyCode.Escape);
		Assert.False(Shown("RATE"));
		Click("RetourBT");
		PlayerPrefs.SetInt("mission_107", 1);
		Key(KeyCode.Escape);
		Assert.True(Shown("RATE"));
	}
}
