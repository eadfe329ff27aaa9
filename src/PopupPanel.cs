/*
 * Drives one popup object whose four direct children are alternative layouts: a plain message with
 * an OK button, a referral-code form, a coin reward result and a yes/no confirmation. Each Init
 * method changes which children are active, fills in the text, rewires the buttons and then scales
 * the popup in through UIAnimationHandler. The confirmation and referral layouts share
 * _actionCallback, which gets false on cancel and true on confirm or once the reward animation
 * ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupPanel : SingletonMonoBehaviour<PopupPanel>
{
    #region PRIVATE
    /// <summary>
    /// Set by InitConfirmation and InitForReferelCode; Init does not clear it, so the last stored
    /// callback stays in place.
    /// </summary>
    private Action<bool> _actionCallback;
    #endregion

    #region PUBLIC
    /// <summary>
    /// Plain message layout: child 0 holds the text at its child 0 and the OK button at its child
    /// 1, and that button only hides the popup.
    /// </summary>
    public void Init(string message)
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(3).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = message;
        // Listeners are cleared before adding so that repeated Init calls do not stack handlers
        // that would fire several times per click.
        this.gameObject.transform.GetChild(0).GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
        this.gameObject.transform.GetChild(0).GetChild(1).GetComponent<Button>().onClick.AddListener(OkButtonAction);
        Show();
    }

    /// <summary>
    /// Child 3 layout: message at child 1, and under child 2 the cancel button at index 0 and the
    /// OK button at index 1.
    /// </summary>
    public void InitConfirmation(string message, Action<bool> actionCallback)
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(3).gameObject.SetActive(true);
        this.gameObject.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = message;
        this.gameObject.transform.GetChild(3).GetChild(2).GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.gameObject.transform.GetChild(3).GetChild(2).GetChild(0).GetComponent<Button>().onClick.AddListener(ConfirmationCancel);
        this.gameObject.transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
        this.gameObject.transform.GetChild(3).GetChild(2).GetChild(1).GetComponent<Button>().onClick.AddListener(ConfirmationOk);

        _actionCallback = actionCallback;
        Show();
    }

    /// <summary>
    /// Child 1 layout: message at child 1, error text at child 2, input field at child 3, and under
    /// child 4 the cancel button at 0 and the send button at 1.
    /// </summary>
    public void InitForReferelCode(string message, Action<bool> actionCallback)
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        this.gameObject.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = message;
        this.gameObject.transform.GetChild(1).GetChild(4).GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        this.gameObject.transform.GetChild(1).GetChild(4).GetChild(0).GetComponent<Button>().onClick.AddListener(ConfirmationCancel);
        this.gameObject.transform.GetChild(1).GetChild(4).GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
        this.gameObject.transform.GetChild(1).GetChild(4).GetChild(1).GetComponent<Button>().onClick.AddListener(SendButtonAction);

        _actionCallback = actionCallback;
        Show();
    }

    /// <summary>
    /// Neither this nor ConfirmationOk hides the popup, so closing after a choice is left to the
    /// callback; with no callback the click does nothing.
    /// </summary>
    private void ConfirmationCancel()
    {
        if(_actionCallback != null)
        {
            _actionCallback(false);
        }
    }

    private void ConfirmationOk()
    {
        if (_actionCallback != null)
        {
            _actionCallback(true);
        }
    }

    /// <summary>
    /// Clears any earlier error first. The input is trimmed, so surrounding spaces still match, and
    /// the comparison is exact and case-sensitive. A failure shows the ConstantsManager text and
    /// leaves the form open for another try.
    /// </summary>
    private void SendButtonAction()
    {
        this.gameObject.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = string.Empty;
        string referralCoder = this.gameObject.transform.GetChild(1).GetChild(3).GetComponent<InputField>().text;
        referralCoder = referralCoder.Trim();

        if(referralCoder.Equals("sd23kjh9s6"))
        {
            ShowCoinWinningAnimation();
        }
        else
        {
            this.gameObject.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = ConstantsManager.POPUP_Message.OnGiftFailure;
        }
    }

    private void OkButtonAction()
    {
        Hide();
    }

    public void Show()
    {
        SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupAnimate(this.gameObject);
    }

    public void Hide()
    {
        SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupCloseAnimate(this.gameObject);
    }

    /// <summary>
    /// Credits the coins through CommonObjectManager, then shows the result layout with the amount
    /// in its child 1 text and unfreezes the Spine graphic at child 0. The Complete handler is
    /// removed before it is added, so it stays attached once even if the reward is shown again.
    /// </summary>
    private void ShowCoinWinningAnimation()
    {
        int coins = 5000;
        SingletonMonoBehaviour<CommonObjectManager>.Instance.UpdateIAPCoins(coins, string.Empty);
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        GameObject Resultpanelobject = this.gameObject.transform.GetChild(2).gameObject;
        Resultpanelobject.SetActive(true);
        Resultpanelobject.transform.GetChild(1).GetComponent<Text>().text = (coins).ToString();
        Resultpanelobject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().enabled = true;
        Resultpanelobject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = false;
        Resultpanelobject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.Complete -= ResultAnimationComplete;
        Resultpanelobject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.Complete += ResultAnimationComplete;
    }

    private void ResultAnimationComplete(Spine.TrackEntry trackEntry)
    {
        ResultPanelClose();
    }

    /// <summary>
    /// Resets the animation, reports true to the stored callback, then asks HeaderPanel to show the
    /// header coins.
    /// </summary>
    public void ResultPanelClose()
    {
        DisableResultAnimation();
        ConfirmationOk();
        SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins(true);
    }

    /// <summary>
    /// Freezes and disables the graphic and sets track 0 to "bonus_coin" without looping, so the
    /// next reward starts that animation from its beginning.
    /// </summary>
    private void DisableResultAnimation()
    {
        GameObject Resultpanelobject = this.gameObject.transform.GetChild(2).gameObject;
        Resultpanelobject.gameObject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().freeze = true;
        Resultpanelobject.gameObject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().enabled = false;
        Resultpanelobject.gameObject.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(0, "bonus_coin", false);
        Resultpanelobject.SetActive(false);
    }
    #endregion
}
