/*
 * Runs a bottom banner and a medium-rectangle ad through Google Mobile Ads, both gated by
 * CommonObjectManager's ad network check. The footer banner is made and loaded once, then shown.
 * When ads are not valid, it is destroyed. The rectangle is loaded hidden at a chosen position and
 * shown later by ShowFailureRectengle.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdMob : SingletonMonoBehaviour<GoogleAdMob> {
	private BannerView _footerBanner;
	private BannerView _failureRectangle;

	// the home page has no script of its own to ask for the banner
	void Start () {
		ShowFooterBanner ();
	}

	bool IsAdValid(){
		return SingletonMonoBehaviour<CommonObjectManager>.Instance.CheckForAdnetworkValidity ();
	}

	public void ShowFooterBanner(){
		if (!IsAdValid ()) {
			// The reference is cleared so that a later call while ads are valid makes a new
			// banner.
			if (_footerBanner != null) {
				_footerBanner.Destroy ();
				_footerBanner = null;
			}
			return;
		}
		if (_footerBanner == null) {
			_footerBanner = new BannerView (ConstantsManager.adBannerId, AdSize.Banner, AdPosition.Bottom);
			_footerBanner.LoadAd (new AdRequest.Builder ().Build ());
		}
		_footerBanner.Show ();
	}

	public bool NotNullFailureRectangle(){
		return _failureRectangle != null;
	}

	public void StartFailureRectangle(AdPosition position){
		if (!IsAdValid ()) {
			return;
		}
		_failureRectangle = new BannerView (ConstantsManager.adRectengleFailureId, AdSize.MediumRectangle, position);
		_failureRectangle.LoadAd (new AdRequest.Builder ().Build ());
		// Hidden right after loading, so it is ready but not seen until shown.
		_failureRectangle.Hide ();
	}

	public void ShowFailureRectengle(){
		if (IsAdValid () && _failureRectangle != null) {
			_failureRectangle.Show ();
		}
	}
}
