/*
 * Loads and shows one Google Mobile Ads interstitial for the unit a subclass names.
 * StartInterstitial destroys any earlier ad and loads a new one. ShowInterstitial shows it only
 * while CommonObjectManager reports the ad network valid and the ad has loaded. When an ad closes,
 * listeners hear of it and the next ad starts loading. A failed load only notifies listeners and
 * does not load again.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/*Shared by the interstitials: each names its ad unit*/
public abstract class AdmobInterstitial<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour {
	private InterstitialAd _interstitial;

	public event EventHandler<EventArgs> InterstitialOnAdClosed;
	public event EventHandler<EventArgs> InterstitialOnAdFailedToLoad;

	protected abstract string AdUnitId { get; }

	bool IsAdValid(){
		return SingletonMonoBehaviour<CommonObjectManager>.Instance.CheckForAdnetworkValidity ();
	}

	public void StartInterstitial(){
		if (!IsAdValid ()) {
			return;
		}
		// The old ad is destroyed before its reference is replaced.
		if (_interstitial != null) {
			_interstitial.Destroy ();
		}
		_interstitial = new InterstitialAd (AdUnitId);
		_interstitial.OnAdClosed += HandleOnAdClosed;
		_interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		_interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public bool CanShowInterstitial(){
		return _interstitial != null && _interstitial.IsLoaded ();
	}

	/// <summary>
	/// Virtual so that a subclass can add its own condition before base is called.
	/// </summary>
	public virtual bool ShowInterstitial(){
		if (IsAdValid () && CanShowInterstitial ()) {
			_interstitial.Show ();
			return true;
		}
		return false;
	}

	void HandleOnAdClosed(object sender, EventArgs args){
		if (InterstitialOnAdClosed != null) {
			InterstitialOnAdClosed (this, args);
		}
		StartInterstitial ();
	}

	void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		if (InterstitialOnAdFailedToLoad != null) {
			InterstitialOnAdFailedToLoad (this, args);
		}
	}
}
