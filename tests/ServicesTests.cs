using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Batch;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// The menu's outside services: remove-ads purchase, house ad with its server, interstitials, tweet.
public class ServicesTests : World {
	/// <summary>
	/// The host name the menu's requests use; each server test maps it to a local port.
	/// </summary>
	const string Studio = "www.studio.example";
	/// <summary>
	/// Java class names used to filter the recorded AndroidJavaObject calls.
	/// </summary>
	const string TwitterJava = "com.teldelin.twitterunity.twitterunity";
	const string AdmobJava = "com.teldelin.admobhover.admobhover";

	/// Runs frames until done() (the requests are real, on their own threads), at most 5 s.
	static void RunUntil(Func<bool> done) {
		Stopwatch watch = Stopwatch.StartNew();
		// done() is checked before every frame, with a 5 ms sleep between frames so the request
		// threads get time. The final assert fails the test if 5000 ms pass without done().
		while (!done() && watch.ElapsedMilliseconds < 5000) {
			Host.Frame();
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	[Fact]
	public void RemoveAdsFailsUnpaidThenAReportedPurchaseRemovesAdsAndBackReloadsTheMenu() {
		OnScreen.LoadMenu();
		OnScreen.Click("BuyBT");
		// Clicking the price with no purchase reported fails. NOADS stays off and mission1 stays
		// 0.
		OnScreen.Click("$0.99");
		Assert.True(OnScreen.Shown("Purchase Failed..."));
		Assert.False(Config.NOADS);
		Assert.Equal(0, PlayerPrefs.GetInt("mission1", 0));

		// A purchase reported for mission1 is what sets mission1 to 1 and turns NOADS on. The menu
		// that RetourBT then reloads draws no BuyBT.
		GoogleIAB.ReportPurchaseForTest("mission1");
		Host.Run(1);
		Assert.True(OnScreen.Shown("Thank you very much !"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission1", 0));
		Assert.True(Config.NOADS);
		OnScreen.Click("RetourBT");
		Host.Run(2);
		Assert.Contains("LoadLevel menu", Host.Log);
		Assert.DoesNotContain(GUI.Drawn, e => e.Style == "BuyBT");
	}

	[Fact]
	public void BatchRestoresNothingUnpaidAnAdFreeOfferRemovesAdsAndTheNextMenuFindsThePlugin() {
		OnScreen.LoadMenu();
		Assert.False(Config.NOADS);
		BatchPlugin plugin = (BatchPlugin)GameObject.Find("BatchUnityPlugin").GetComponent(typeof(BatchPlugin));
		Offer offer = new Offer();
		offer.Features.Add(new Feature { Reference = "AD_FREE", Value = "1" });
		// An offer carrying the AD_FREE feature with value 1 has the same effect as a purchase:
		// NOADS on and mission1 set to 1.
		plugin.Unlock.GrantOfferForTest(offer);
		Host.Run(1);
		Assert.True(Config.NOADS);
		Assert.Equal(1, PlayerPrefs.GetInt("mission1", 0));
		Assert.True(OnScreen.Shown("Congrats !") && OnScreen.Shown("Ads have been removed"));

		OnScreen.Click("RetourBT");
		Host.Run(2);
		Assert.Contains("LoadLevel menu", Host.Log);
		// After the menu reloads, exactly one BatchModule exists, so the new menu reuses the
		// plugin instead of adding a second one.
		Assert.Single(GameObject.All, g => g.GetComponent(typeof(BatchModule)) != null);
	}

	[Fact]
	public void FirstPlaySendsTheStatThenTheHouseAdIsSavedShownAndReadBackAtTheNextStart() {
		using HouseAdServer server = new HouseAdServer(0, AppContext.BaseDirectory);
		WWW.HostOverrides[Studio] = "127.0.0.1:" + server.Port;
		byte[] served = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "house.png"));
		OnScreen.LoadMenu();
		OnScreen.Click("Play2BT");
		// Waits for the saved file of version 3 and for the loaded 16-pixel-wide image.
		RunUntil(() => Utils.CheckFileOnDisk(3) && Config.pub_image != null && Config.pub_image.width == 16);

		// Exactly two requests are made: the do=new stat, then the image download.
		Assert.Equal(2, server.Requests.Count);
		Assert.StartsWith("/heli/version.php?do=new&", server.Requests.First());
		Assert.Equal("/heli/house.png", server.Requests.Last());
		Assert.Equal(3, PlayerPrefs.GetInt("pub_version", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("pubprovider", 0));
		Assert.Equal("Try our new game", PlayerPrefs.GetString("pub_line1", ""));
		Assert.Equal("for free", PlayerPrefs.GetString("pub_line3", ""));
		Assert.Equal("market://details?id=com.example.newgame", PlayerPrefs.GetString("pub_url", ""));
		// The downloaded image is saved under the data path with a name ending in _3.png, byte for
		// byte equal to the served file.
		Assert.Equal(served, File.ReadAllBytes(Assert.Single(Directory.GetFiles(dataPath, "*_3.png"))));
		// The skin's helipubBT style shows the very texture held in Config.pub_image.
		Assert.Same(Config.pub_image, ((GUISkin)Resources.Load("MainGui")).GetStyle("helipubBT").normal.background);

		// the next start reads it back from disk; its first Play sends a visit
		Host.Reset();
		Host.SetDataPath(dataPath);
		Config.isInitailzed = false;
		Config.StatOnce = false;
		Config.pub_image = null;
		Config.pub_line2 = "";
		OnScreen.LoadMenu();
		RunUntil(() => Config.pub_image != null);
		Assert.Equal(16, Config.pub_image.width);
		Assert.Equal("-- a house ad from the stand-in --", Config.pub_line2);
		OnScreen.Click("helipubBT");
		Assert.True(OnScreen.Shown("Try our new game") && OnScreen.Shown("-- a house ad from the stand-in --") && OnScreen.Shown("for free"));
		OnScreen.Click("Yes");
		Assert.Contains("OpenURL market://details?id=com.example.newgame", Host.Log);
		OnScreen.Click("RetourBT");
		OnScreen.Click("Play2BT");
		// This launch's first Play sends a third request, the do=visit stat.
		RunUntil(() => server.Requests.Count == 3);
		Assert.StartsWith("/heli/version.php?do=visit&", server.Requests.Last());
	}

	[Fact]
	public void WithoutTheServerTheStatFailsAndTheMenuGoesOnWithTheBuiltInIcon() {
		// Opening and stopping a listener leaves a free loopback port with nothing behind it, so
		// the stat request cannot connect.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		WWW.HostOverrides[Studio] = "127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		// With DEBUG set, the failure shows in Host.Log as Stat Error, and RunUntil waits for that
		// line.
		Config.DEBUG = true;
		OnScreen.LoadMenu();
		OnScreen.Click("Play2BT");
		RunUntil(() => Host.Log.Any(l => l.StartsWith("Stat Error : ")));
		Host.Run(1);
		// After the failure the menu falls back to the pubicon image. pub_version stays 0,
		// firstlaunch becomes 1, and the select screen's RetourButton is drawn.
		Assert.Equal("pubicon", Config.pub_image.name);
		Assert.Equal(0, PlayerPrefs.GetInt("pub_version", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("firstlaunch", 0));
		Assert.Contains(GUI.Drawn, e => e.Owner == "RetourButton");
	}

	[Fact]
	public void ABadAnswerEndsOnlyTheStatRequestAndTheMenuGoesOn() {
		string folder = Path.Combine(dataPath, "server");
		Directory.CreateDirectory(folder);
		// The second line of the answer is not a number, so reading the answer throws
		// FormatException.
		File.WriteAllLines(Path.Combine(folder, "answer.txt"), new[] { "1", "three", "a", "b", "c", "d", "e" });
		using HouseAdServer server = new HouseAdServer(0, folder);
		WWW.HostOverrides[Studio] = "127.0.0.1:" + server.Port;
		// With ThrowErrors off, the exception is logged instead of failing the test, so the test
		// can check that the menu goes on.
		Host.ThrowErrors = false;
		OnScreen.LoadMenu();
		OnScreen.Click("Play2BT");
		RunUntil(() => Host.Log.Any(l => l.StartsWith("Exception: System.FormatException")));
		Host.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("pub_version", 0));
		Assert.Contains(GUI.Drawn, e => e.Owner == "RetourButton");
	}

	[Fact]
	public void EveryThirdReturnShowsChartboostsInterstitialThenTheSelectScreen() {
		// With pubprovider 1 the interstitial comes from Chartboost. After two menu loads the
		// counter reads 1 and nothing is shown; the third load shows it.
		PlayerPrefs.SetInt("pubprovider", 1);
		OnScreen.LoadMenu();
		OnScreen.LoadMenu();
		Assert.False(Chartboost.isImpressionVisible());
		Assert.Equal(1, Config.nbMissionJouer);
		OnScreen.LoadMenu();
		Assert.True(Chartboost.isImpressionVisible());
		Assert.True(OnScreen.Shown("LOADING interstitiel, PLEASE WAIT..."));
		// After 1.1 s the interstitial screen gives way to the select screen.
		Host.RunSeconds(1.1f);
		Assert.Contains(GUI.Drawn, e => e.Owner == "RetourButton");
	}

	[Fact]
	public void OnAndroidAdmobsLoadedInterstitialIsShownEveryThirdReturn() {
		Host.SetPlatform(RuntimePlatform.Android);
		AndroidJavaObject.Answers["isInterstitialLoaded"] = true;
		// Starting the counter at 1 makes the second load here the third return. The canned
		// isInterstitialLoaded answer lets showInterstitial be called.
		Config.nbMissionJouer = 1;
		OnScreen.LoadMenu();
		OnScreen.LoadMenu();
		Assert.Contains(AndroidJavaObject.Calls, c => c.className == AdmobJava && c.method == "showInterstitial");
		Assert.True(OnScreen.Shown("LOADING interstitiel, PLEASE WAIT..."));
		Host.RunSeconds(1.1f);
		// After it is shown, the last Admob call is loadInterstitial, which requests the next one.
		Assert.Equal("loadInterstitial", AndroidJavaObject.Calls.Last(c => c.className == AdmobJava).method);
		Assert.Contains(GUI.Drawn, e => e.Owner == "RetourButton");
	}

	[Fact]
	public void OffAndroidAdmobCallsNoJavaAndWithoutAdsNothingIsShown() {
		Config.nbMissionJouer = 1;
		OnScreen.LoadMenu();
		OnScreen.LoadMenu();
		Assert.NotNull(GameObject.Find("Admob"));
		// Off Android the Admob object is still created, but it makes no Java calls.
		Assert.Empty(AndroidJavaObject.Calls);
		Assert.False(OnScreen.Shown("LOADING interstitiel, PLEASE WAIT..."));

		// Host.Reset does not rerun World's constructor, so the NOADS set next holds for the
		// second half only.
		Host.Reset();
		Config.NOADS = true;
		OnScreen.LoadMenu();
		OnScreen.LoadMenu();
		// With NOADS set, no Admob object is created at all.
		Assert.Null(GameObject.Find("Admob"));
		Assert.False(OnScreen.Shown("LOADING interstitiel, PLEASE WAIT..."));
	}

	[Fact]
	public void OnAndroidTheTweetButtonHandsTheTextToJavasPostFeed() {
		Host.SetPlatform(RuntimePlatform.Android);
		OnScreen.LoadMenu();
		OnScreen.Click("TwitterBT");
		// Two clicks leave a single Twitter object but make two postFeed calls. The first call's
		// text carries a bit.ly link.
		OnScreen.Click("TwitterBT");
		Assert.Single(GameObject.All, g => g.name == "Twitter");
		var posts = AndroidJavaObject.Calls.Where(c => c.className == TwitterJava && c.method == "postFeed").ToList();
		Assert.Equal(2, posts.Count);
		Assert.Contains("http://bit.ly/", (string)posts[0].args[0]);
	}

	[Fact]
	public void OffAndroidTheTweetOnlyLogsWithDebug() {
		// Off Android with DEBUG set, the tweet only writes postTwitter to the log and calls no
		// Java.
		Config.DEBUG = true;
		OnScreen.LoadMenu();
		OnScreen.Click("TwitterBT");
		Assert.Contains("postTwitter", Host.Log);
		Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.className == TwitterJava);
	}
}
