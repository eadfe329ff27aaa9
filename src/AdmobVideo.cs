/*
 * Wraps one rewarded Google Mobile Ads video for the unit a subclass names. StartVideoShop builds
 * and loads a new ad. ShowVideoVideo does nothing until the ad has loaded. Reward and close events
 * are passed on to listeners, and a close then starts loading the next video. There is no ad
 * network validity check here.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/*Shared by the rewarded videos: each names its ad unit. They show even without ads: the user asks for them*/
public abstract class AdmobVideo<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour {
	private RewardedAd _rewardedAd;

	public event EventHandler<EventArgs> VideoOnAdClosed;
	public event EventHandler<Reward> VideoOnAdRewarded;

	protected abstract string AdUnitId { get; }

	public void StartVideoShop(){
		_rewardedAd = new RewardedAd (AdUnitId);
		_rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
		_rewardedAd.OnAdClosed += HandleOnAdClosed;
		_rewardedAd.LoadAd (new AdRequest.Builder ().Build ());
	}

	public bool CanShowVideoShop(){
		return _rewardedAd != null && _rewardedAd.IsLoaded ();
	}

	public void ShowVideoVideo(){
		if (CanShowVideoShop ()) {
			_rewardedAd.Show ();
		}
	}

	void HandleUserEarnedReward(object sender, Reward args){
		if (VideoOnAdRewarded != null) {
			VideoOnAdRewarded (this, args);
		}
	}

	void HandleOnAdClosed(object sender, EventArgs args){
		if (VideoOnAdClosed != null) {
			VideoOnAdClosed (this, args);
		}
		StartVideoShop ();
	}
}
