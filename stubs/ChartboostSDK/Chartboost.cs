// Stand-in for the Chartboost ad SDK (namespace ChartboostSDK): interstitials cached per location,
// shown on request, closed by the host (the player tapping the ad's close or the ad itself).
// No network: caching a location always finds an ad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// A named place in the game where an ad may show.
	/// </summary>
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		NoAdFound,
		ImpressionAlreadyVisible
	}

	/// <summary>
	/// The SDK's entry point. Its members are static; the class is also the component of the
	/// "Chartboost" prefab.
	/// </summary>
	public class Chartboost : MonoBehaviour
	{
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;

		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
		static CBLocation visible;
		static bool autoCacheAds;

		public static void setShouldRequestInterstitialsInFirstSession(bool shouldRequest)
		{
		}

		public static void setAutoCacheAds(bool autoCache)
		{
			autoCacheAds = autoCache;
		}

		public static bool isImpressionVisible()
		{
			return visible != null;
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			cached.Add(location);
			if (didCacheInterstitial != null)
			{
				didCacheInterstitial(location);
			}
		}

		/// <summary>
		/// Shows the cached ad of that location, if the game agrees; the ad is used up.
		/// </summary>
		public static void showInterstitial(CBLocation location)
		{
			if (visible != null)
			{
				fail(location, CBImpressionError.ImpressionAlreadyVisible);
				return;
			}
			if (!cached.Contains(location))
			{
				fail(location, CBImpressionError.NoAdFound);
				return;
			}
			if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
			{
				return;
			}
			cached.Remove(location);
			visible = location;
			if (didDisplayInterstitial != null)
			{
				didDisplayInterstitial(location);
			}
		}

		static void fail(CBLocation location, CBImpressionError error)
		{
			if (didFailToLoadInterstitial != null)
			{
				didFailToLoadInterstitial(location, error);
			}
		}

		// ---- host side: only the host or a test calls these ----

		/// <summary>
		/// Host side: the player closes the visible ad (didDismiss then didClose); with auto-caching
		/// on, a new ad is cached for that location.
		/// </summary>
		public static void CloseInterstitial()
		{
			CBLocation location = visible;
			if (location == null)
			{
				return;
			}
			visible = null;
			if (didDismissInterstitial != null)
			{
				didDismissInterstitial(location);
			}
			if (didCloseInterstitial != null)
			{
				didCloseInterstitial(location);
			}
			if (autoCacheAds)
			{
				cacheInterstitial(location);
			}
		}

		/// <summary>
		/// Host side: forgets cached and visible ads and the flags (the handlers stay).
		/// </summary>
		public static void ResetForTest()
		{
			cached.Clear();
			visible = null;
			autoCacheAds = false;
		}
	}
}
