/*
 * Runs the settings screen. On start it leaves only a back button in the shared header and shows a
 * footer banner ad. Each public button handler first passes the click gate, then goes to the start
 * page, starts a restore, buys product "005" or opens the app URL. A restore subscribes to the
 * purchase manager's success and failure events before it starts. Either event handler removes
 * both subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class SettingEnvironment : SingletonMonoBehaviour<SettingEnvironment>
{
    public GameObject restoreButton;
    void Start()
    {
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        // Turning the back button off and then on with BackButtonAction leaves the header with
        // this screen's handler attached.
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(true, BackButtonAction, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.RefreshButtonSwitch(false, null, false);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(false, null, null);
        SingletonMonoBehaviour<GoogleAdMob>.Instance.ShowFooterBanner();
    }
    void BackButtonAction()
    {
        // When isClickEvent returns false the tap is ignored; the same gate guards every button
        // handler here.
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToStartPage();
    }
 
    public void RestorePurchase()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        
        // The handlers are attached before RestorePurchases runs, so a result raised during that
        // call still reaches them.
        SingletonMonoBehaviour<PurchaseManager>.Instance.OnPurchaseFailedEvent += OnPurchaseFailedEvent;
        SingletonMonoBehaviour<PurchaseManager>.Instance.OnPurchaseSuccessEvent += OnPurchaseSuccessEvent;
        if(restoreButton != null)
        {
            // Child 0 is shown while the restore runs; failure hides it again, while success hides
            // the whole button.
            restoreButton.transform.GetChild(0).gameObject.SetActive(true);
        }
        SingletonMonoBehaviour<PurchaseManager>.Instance.RestorePurchases();
    }

    public void RemoveADS()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;

        }
        // A pref value of 0 buys product "005"; any other value shows the NoADSEligibity popup
        // instead.
        if (SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref("NO_ADD_NON_CONSUMABLE") == 0)
        {
            SingletonMonoBehaviour<PurchaseManager>.Instance.BuyProductID("005");
        }
        else
        {
            SingletonMonoBehaviour<PopupPanel>.Instance.Init(ConstantsManager.POPUP_Message.NoADSEligibity);
        }
    }
    public void RateUS()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        Application.OpenURL(ConstantsManager.appUrl);
    }

    void RestoreButton()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            restoreButton.SetActive(true);
            // On iPhone and macOS the button shows until this pref reaches 1; on other platforms
            // it stays hidden.
            if(SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref("complete_Restore_purchase_prefs") == 1)
            {
                restoreButton.SetActive(false);
            }
            
        }
        else
        {
            restoreButton.SetActive(false);
        }
    }

    private void OnPurchaseFailedEvent(System.Object sender, EventArgs e)
    {
        SingletonMonoBehaviour<PurchaseManager>.Instance.OnPurchaseFailedEvent -= OnPurchaseFailedEvent;
        SingletonMonoBehaviour<PurchaseManager>.Instance.OnPurchaseSuccessEvent -= OnPurchaseSuccessEvent;
        if (restoreButton != null)
        {
            restoreButton.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    private void OnPurchaseSuccessEvent(System.Object sender, EventArgs e)
    {
        SingletonMonoBehaviour<PurchaseManager>.Instance.OnPurchaseFailedEvent -= OnPurchaseFailedEvent;
        SingletonMonoBehaviour<PurchaseManager>.Instance.OnPurchaseSuccessEvent -= OnPurchaseSuccessEvent;
        if (restoreButton != null)
        {
            restoreButton.SetActive(false);
        }
        SingletonMonoBehaviour<PopupPanel>.Instance.Init(ConstantsManager.POPUP_Message.RestoreStarted);
        // RestoreButton reads this pref and hides the button once it is 1.
        SingletonMonoBehaviour<CommonObjectManager>.Instance.SetIntToPref("complete_Restore_purchase_prefs", 1);
    }
}
