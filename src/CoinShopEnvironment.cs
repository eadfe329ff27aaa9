/*
 * Runs the coin shop scene. Start reads the previous-page marker set by the scene that opened the
 * shop, binds the back button to return there, and then resets the marker to PAGE_HOME. Paid packs
 * go through PurchaseManager.BuyProductID. The free pack plays a rewarded video, and its reward
 * event grants 100 coins. Each back handler calls RemovePurchase before changing scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;

public class CoinShopEnvironment : SingletonMonoBehaviour<CoinShopEnvironment>
{
    // Use this for initialization
    void Start()
    {
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        // The marker has to be read here, before it is reset below. PAGE_GAME, PAGE_STAGE and
        // PAGE_COSTUME get a back-image button that returns to that scene; any other value falls
        // back to the start page.
        if (SingletonMonoBehaviour<CommonObjectManager>.Instance.GetCoinShopBackButtonActivity() == ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_GAME)
        {
            SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitchWithBackImage(true, BackToGameSceneButtonAction, null);
        }
        else if (SingletonMonoBehaviour<CommonObjectManager>.Instance.GetCoinShopBackButtonActivity() == ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_STAGE)
        {
            SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitchWithBackImage(true, BackToStageSceneButtonAction, null);
        }
        else if (SingletonMonoBehaviour<CommonObjectManager>.Instance.GetCoinShopBackButtonActivity() == ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_COSTUME)
        {
            SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitchWithBackImage(true, BackToCostumeSceneButtonAction, null);
        }
        else
        {
            SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(true, BackButtonAction, null);
        }
        // Resetting after the branch means a later visit that did not set a marker goes back to
        // the start page.
        SingletonMonoBehaviour<CommonObjectManager>.Instance.SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_HOME);
        SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins(false);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(true, CoinButtonAction, null);
        SingletonMonoBehaviour<GoogleAdMob>.Instance.ShowFooterBanner();
        // Video loading starts only when no rewarded video is ready yet.
        if (!SingletonMonoBehaviour<AdMobShopVideo>.Instance.CanShowVideoShop())
        {
            SingletonMonoBehaviour<AdMobShopVideo>.Instance.StartVideoShop(); //Video Load
        }

    }

    void CoinButtonAction()
    {

    }

    //----------------------------------Header-----------------------------------
    void BackButtonAction()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // Each of the four back handlers calls RemovePurchase before leaving the shop.
        SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToStartPage();
    }
    void BackToGameSceneButtonAction()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToGameScene();
    }

    void BackToStageSceneButtonAction()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToStagePage();
    }
    void BackToCostumeSceneButtonAction()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToCategoryScene();
    }
    //--------------------------Body-------------------------
    public void CoinAdExclusion7000Coins()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // A zero value under NO_ADD_AND_COINS_NON_CONSUMABLE allows buying this pack. Any other
        // value shows the eligibility popup instead.
        if (SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref("NO_ADD_AND_COINS_NON_CONSUMABLE") == 0)
        {
            SingletonMonoBehaviour<PurchaseManager>.Instance.BuyProductID("006");
        }
        else
        {
            SingletonMonoBehaviour<PopupPanel>.Instance.Init(ConstantsManager.POPUP_Message.NoADSANDBigEligibity);
            return;
        }
    }

    public void Coin24000Coins()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // Each paid-pack button passes its own product ID string to BuyProductID after the click
        // gate.
        SingletonMonoBehaviour<PurchaseManager>.Instance.BuyProductID("004");
    }

    public void Coin11000Coins()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.BuyProductID("003");
    }

    public void Coin5000Coins()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.BuyProductID("002");
    }

    public void Coin900Coins()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.BuyProductID("001");
    }

    public void CoinFree100Coins()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        if (SingletonMonoBehaviour<AdMobShopVideo>.Instance.CanShowVideoShop())
        {
            // The close and reward handlers are attached right after ShowVideoVideo. Each handler
            // detaches both, so whichever event fires first removes the pair.
            SingletonMonoBehaviour<AdMobShopVideo>.Instance.ShowVideoVideo();
            SingletonMonoBehaviour<AdMobShopVideo>.Instance.VideoOnAdClosed += OnClosedAd;
            SingletonMonoBehaviour<AdMobShopVideo>.Instance.VideoOnAdRewarded += OnRewardAd;
        }
        else
        {
            SingletonMonoBehaviour<PopupPanel>.Instance.Init(ConstantsManager.POPUP_Message.NoVideoLoaded);
        }

    }

    /// <summary>
    /// Closing the video only unsubscribes here; coins are granted only through OnRewardAd.
    /// </summary>
    private void OnClosedAd(System.Object sender, EventArgs args)
    {
        SingletonMonoBehaviour<AdMobShopVideo>.Instance.VideoOnAdClosed -= OnClosedAd;
        SingletonMonoBehaviour<AdMobShopVideo>.Instance.VideoOnAdRewarded -= OnRewardAd;
    }
    private void OnRewardAd(System.Object sender, Reward args)
    {
        SingletonMonoBehaviour<AdMobShopVideo>.Instance.VideoOnAdClosed -= OnClosedAd;
        SingletonMonoBehaviour<AdMobShopVideo>.Instance.VideoOnAdRewarded -= OnRewardAd;
        double amount = args.Amount;

        // Coins are granted only for a positive reward amount, and the credit is delayed 0.5
        // seconds through Invoke.
        if (amount > 0)
        {
            // Invoke looks the method up by name, so this string must match UpdateRewardCoin.
            Invoke("UpdateRewardCoin", 0.5f);
        }
    }

    private void UpdateRewardCoin()
    {
        // Passes a fixed 100 coins and an empty string to UpdateIAPCoins, whatever reward amount
        // the ad reported.
        SingletonMonoBehaviour<CommonObjectManager>.Instance.UpdateIAPCoins(100, string.Empty);
    }
}
