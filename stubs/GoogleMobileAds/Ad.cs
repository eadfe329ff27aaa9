// Stand-in for Google Mobile Ads (AdMob) API: what every ad shares here (it loads at once; a shown ad answers a frame later).
using UnityEngine;

namespace GoogleMobileAds.Api {
	public abstract class Ad {
		readonly string kind;
		readonly string adUnitId;
		protected bool loaded;

		internal Ad (string kind, string adUnitId) {
			this.kind = kind;
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = true;
		}

		public void Show () {
			if (!loaded)
				return;
			loaded = KeptAfterShow;
			Debug.Log ("[Ad] " + kind + " " + adUnitId + " shown" + Placement);
			Engine.Later (Shown);
		}

		protected void Print (string what) {
			Debug.Log ("[Ad] " + kind + " " + adUnitId + " " + what);
		}

		protected virtual bool KeptAfterShow {
			get { return false; }
		}

		protected virtual string Placement {
			get { return ""; }
		}

		// raises the ad's events, on the frame after Show
		protected virtual void Shown () {
		}
	}
}
