using System;
using UnityEngine;

/// Does the engine's part for the game's first scene: loads the menu, runs the frame loop and takes the
/// player's commands from standard input, one a line, until `quit` or the end of the input.
public static class Program {
	public static void Main() {
		Host.ThrowErrors = false;
		Host.OnLog = Console.WriteLine;
		MenuScene.Register();
		Host.LoadScene("menu");
		Host.Run(2);
		string scene = Application.loadedLevelName;
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
			case "click":
				if (!Host.ClickControl(arg)) {
					Console.WriteLine("no button or toggle \"" + arg + "\" on screen");
				}
				// One frame answers the click, the next two draw what it changed (a control one OnGUI
				// turns on for another, as RetourButton's, shows a frame later).
				Host.Run(3);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key)) {
					Console.WriteLine("no key \"" + arg + "\"");
					break;
				}
				Host.KeyDown(key);
				Host.Run(1);
				break;
			case "frames":
				int n;
				if (!int.TryParse(arg, out n)) {
					Console.WriteLine("frames takes a number");
					break;
				}
				Host.Run(n);
				break;
			case "screen":
				foreach (GuiEntry e in GUI.Drawn) {
					Console.WriteLine(e);
				}
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: click <text or style>, key <KeyCode>, frames <n>, screen, quit");
				break;
			}
			if (Application.loadedLevelName != scene) {
				scene = Application.loadedLevelName;
				Console.WriteLine("scene " + scene + " loaded");
			}
		}
		// The run ends as the player exits: PlayerPrefs reach the disk.
		PlayerPrefs.Save();
	}
}
