// Stand-in for Google Mobile Ads (AdMob) API: RewardedAd, a video that rewards 1 and closes a frame after it shows.
using System;

namespace GoogleMobileAds.Api {
	public class RewardedAd : Ad {
		public event EventHandler<Reward> OnUserEarnedReward;
		public event EventHandler<EventArgs> OnAdClosed;

		public RewardedAd (string adUnitId) : base ("rewarded video", adUnitId) {
		}

		public bool IsLoaded () {
			return loaded;
		}

		protected override void Shown () {
			if (OnUserEarnedReward != null)
				OnUserEarnedReward (this, new Reward { Amount = 1 });
			if (OnAdClosed != null)
				OnAdClosed (this, EventArgs.Empty);
		}
	}
}
