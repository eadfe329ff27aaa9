// Stand-in for Google Mobile Ads (AdMob) API: InterstitialAd, a full-screen ad that is closed a frame after it shows.
using System;

namespace GoogleMobileAds.Api {
	public class InterstitialAd : Ad {
		public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable 67 // never raised: ads load at once here
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore 67

		public InterstitialAd (string adUnitId) : base ("interstitial", adUnitId) {
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Destroy () {
			loaded = false;
		}

		protected override void Shown () {
			if (OnAdClosed != null)
				OnAdClosed (this, EventArgs.Empty);
		}
	}
}
