// Stand-in for the Batch Unity plugin (namespace Batch): unlock (in-app offers and restore) and
// push. It is a purchase service and answers unpaid: a restore finds only what a test granted,
// and no offer is redeemed unless a test hands one over.
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public class Config
	{
		public string AndroidAPIKey;
	}

	public enum FailReason
	{
		NotStarted
	}

	public class Feature
	{
		public string Reference;
		public string Value;
	}

	public class Offer
	{
		public List<Feature> Features = new List<Feature>();
	}

	public delegate void RedeemAutomaticOfferHandler(Offer offer);
	public delegate void RestoreSuccessHandler(List<Feature> features);
	public delegate void RestoreFailedHandler(FailReason reason);

	public class UnlockModule
	{
		public event RedeemAutomaticOfferHandler RedeemAutomaticOffer;
		public event RestoreSuccessHandler RestoreSuccess;
		public event RestoreFailedHandler RestoreFailed;

		internal bool started;
		readonly List<Feature> owned = new List<Feature>();

		/// <summary>
		/// Reports the features already unlocked on this account (none unless a test granted some).
		/// </summary>
		public void Restore()
		{
			if (!started)
			{
				if (RestoreFailed != null)
				{
					RestoreFailed(FailReason.NotStarted);
				}
				return;
			}
			if (RestoreSuccess != null)
			{
				RestoreSuccess(new List<Feature>(owned));
			}
		}

		/// <summary>
		/// Host side: only a test calls this. The service redeems the offer: its features are now
		/// owned (a later Restore reports them) and RedeemAutomaticOffer is raised.
		/// </summary>
		public void GrantOfferForTest(Offer offer)
		{
			owned.AddRange(offer.Features);
			if (RedeemAutomaticOffer != null)
			{
				RedeemAutomaticOffer(offer);
			}
		}
	}

	public class PushModule
	{
		public string GCMSenderID;
	}

	/// <summary>
	/// The plugin's component, on the "BatchUnityPlugin" prefab.
	/// </summary>
	public class BatchPlugin : MonoBehaviour
	{
		public readonly UnlockModule Unlock = new UnlockModule();
		public readonly PushModule Push = new PushModule();

		public void StartPlugin(Config config)
		{
			Unlock.started = true;
		}
	}
}
