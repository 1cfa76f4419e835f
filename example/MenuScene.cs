using UnityEngine;

/// The menu scene, the game's first: the objects its scripts look up, as the scene file would hold them.
/// Inspector textures are blank placeholders (the art is not part of the repository).
public static class MenuScene {
	public static void Register() {
		Host.RegisterScene("menu", Build);
	}

	static Texture2D Blank(string name) {
		Texture2D t = new Texture2D(4, 4);
		t.name = name;
		return t;
	}

	public static void Build() {
		StartUp startUp = new GameObject("StartUp").AddComponent<StartUp>();
		startUp.idMission = 113;

		GameObject camera = new GameObject("Camera");
		camera.AddComponent<AudioSource>().loop = true;
		Menu menu = camera.AddComponent<Menu>();
		menu.PancarteHeli = Blank("PancarteHeli");
		menu.selectTxt = Blank("selectTxt");
		menu.barreTxt = Blank("barreTxt");

		new GameObject("Background0").AddComponent<GUITexture>().texture = Blank("Background0");
		new GameObject("Background1").AddComponent<GUITexture>().texture = Blank("Background1");
		new GameObject("Retourbt").AddComponent<RetourButton>();
		SimpleDiag diag = new GameObject("SimpleDiag").AddComponent<SimpleDiag>();
		diag.fond = Blank("fond");
		diag.selectTxt = Blank("selectTxt");
		new GameObject("Menu1");
		new GameObject("Select");
		new GameObject("Option");
		new GameObject("Loading");
		new GameObject("Credit").AddComponent<CreditText>();
	}
}
