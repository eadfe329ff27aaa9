// Stand-in for Google Mobile Ads (AdMob) API: BannerView, a banner or rectangle that stays until hidden or destroyed.
namespace GoogleMobileAds.Api {
	public class BannerView : Ad {
		readonly AdSize adSize;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) : base ("banner", adUnitId) {
			this.adSize = adSize;
			this.position = position;
		}

		// a banner may be hidden and shown again without a new request
		protected override bool KeptAfterShow {
			get { return true; }
		}

		protected override string Placement {
			get { return " " + adSize + " at " + position; }
		}

		public void Hide () {
			Print ("hidden");
		}

		public void Destroy () {
			loaded = false;
		}
	}
}
