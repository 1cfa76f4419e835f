/*
 * Checks StartUp's first frame. Boot builds a scene holding one StartUp with the given mission id,
 * which reads the saved options from PlayerPrefs into Config and creates shared objects such as
 * m1out and ClicButton. Screen size and DPI decide the device class and the ratios of the 800-wide
 * virtual screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests : World {
	static StartUp Boot(int idMission) {
		StartUp s = null;
		Host.Build(() => {
			s = new GameObject("StartUp").AddComponent<StartUp>();
			s.idMission = idMission;
		});
		return s;
	}

	[Fact]
	public void SmallScreenReadsTheSavedOptionsAndMakesTheSharedObjects() {
		// mission1 set to 1 gives NOADS, and muteall set to 1 pauses AudioListener.
		PlayerPrefs.SetInt("mission1", 1);
		PlayerPrefs.SetInt("lefthand", 1);
		PlayerPrefs.SetInt("pad", 2);
		PlayerPrefs.SetInt("muteall", 1);
		PlayerPrefs.SetInt("skipintro", 1);
		PlayerPrefs.SetInt("showSecretMission", 1);
		Boot(107);

		Assert.Equal(18, Config.AllMissions.Count);
		Assert.Equal(107, Config.currentMISSION.Id);
		Assert.Equal(4, Config.nbMISSION);
		Assert.False(Config.Tablette || Config.MiniTablette || Config.Mini);
		Assert.Equal(800f, Config.FictifWidth);
		Assert.Equal(480f, Config.FictifHeight);
		Assert.Equal(1f, Config.WidthRatio);
		Assert.True(Config.NOADS);
		Assert.True(Config.leftHand);
		Assert.True(Config.skipIntro);
		Assert.True(Config.showSecretMission);
		Assert.Equal(2, Config.Pad);
		Assert.True(AudioListener.pause);
		Assert.NotNull(GameObject.Find("m1out"));
		Assert.NotNull(GameObject.Find("ClicButton").audio);

		// A second boot must not create a second m1out.
		Boot(107);
		Assert.Single(GameObject.All, g => g.name == "m1out");
	}

	[Fact]
	public void LargeScreenAt400DpiIsAMiniTabletWithWideRatios() {
		// Worked ratios for this screen: width 1920/800 = 2.4, virtual height 800·1080/1920 = 450,
		// height 1080/450 = 2.4, and real height 1080/480 = 2.25.
		Host.SetScreen(1920, 1080, 400f);
		Boot(113);

		Assert.True(Config.MiniTablette);
		Assert.False(Config.Tablette);
		Assert.Equal(800f, Config.FictifWidth);
		Assert.Equal(450f, Config.FictifHeight);
		Assert.Equal(2.4f, Config.WidthRatio, 3);
		Assert.Equal(2.4f, Config.HeightRatio, 3);
		Assert.Equal(2.25f, Config.HeightRealRatio, 3);
		Assert.False(Config.NOADS);
		// With no pad preference saved, Pad is 1.
		Assert.Equal(1, Config.Pad);
	}
}
