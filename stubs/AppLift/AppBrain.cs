// Stand-in for the AppLift (AppBrain) ad SDK (namespace AppLift): Init, then interstitial
// requests. No network: once initialised, an asked interstitial counts as shown.
namespace AppLift
{
	public class AdService
	{
		/// <summary>
		/// Asks for an interstitial; true when one is shown (only after AppBrain.Init).
		/// </summary>
		public bool MaybeShowInterstitial(bool showOnlyOnWifi)
		{
			return AppBrain.Initialized;
		}
	}

	public static class AppBrain
	{
		static readonly AdService ads = new AdService();

		public static void Init()
		{
			Initialized = true;
		}

		public static AdService GetAds()
		{
			return ads;
		}

		// ---- host side: what a test reads ----

		public static bool Initialized { get; private set; }

		/// <summary>
		/// Host side: back to the state before Init.
		/// </summary>
		public static void ResetForTest()
		{
			Initialized = false;
		}
	}
}
