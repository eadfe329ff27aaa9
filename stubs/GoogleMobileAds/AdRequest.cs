// Stand-in for Google Mobile Ads (AdMob) API: the request, sizes, positions and event arguments.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		AdRequest () {
		}

		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize (320, 50);
		public static readonly AdSize MediumRectangle = new AdSize (300, 250);

		readonly int width;
		readonly int height;

		AdSize (int width, int height) {
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return width + "x" + height;
		}
	}

	public enum AdPosition {
		Bottom,
		Center
	}

	public class Reward : EventArgs {
		public double Amount { get; set; }
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}
}
