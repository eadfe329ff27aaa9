/*
 * Shows the end-of-stage result and records progress in player preferences. UpdateStar opens the
 * panel: it reads the current stage, shows the stars, shows the free-coin button only for three
 * stars, fades in the buttons and then advances the stored stage. The button handlers ignore taps
 * until the panel is showing. Next and retry restart only when no tutorial is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour
{
    [SerializeField]
    public GameObject _starPanel;
    [SerializeField]
    public GameObject _freeCoinButton;
    [SerializeField]
    public GameObject _nextButton;
    [SerializeField]
    public GameObject _retryButton;
    [SerializeField]
    public Text _headerText;
    [SerializeField]
    public GameObject _pinCategoryPoint;

    /// <summary>
    /// Gate for all button actions; set by UpdateStar and not cleared in this class.
    /// </summary>
    public bool isShowing = false;

    /// <summary>
    /// Stage that was current when the panel opened, read before StageChange moves the stored
    /// current stage forward.
    /// </summary>
    private int _currentPlayingStage;

    public GameObject GetPinCategoryPoint()
    {

        return _pinCategoryPoint;
    }

    public void NextButtonAction()
    {
        if (!isShowing)
        {
            return;
        }

        if (GameEventManager.Instance.GetTutorialRunning() == ConstantsManager.GAME_TUTORIAL_STATE.NULL)
        {
            GameEventManager.Instance.Restart();
        }
    }

    /// <summary>
    /// StageChange has already advanced CURRENT_STAGE, so retry writes the played stage back before
    /// restarting, while Next restarts on the advanced one.
    /// </summary>
    public void RetryButtonAction()
    {

        if (!isShowing)
        {
            return;
        }

        if (GameEventManager.Instance.GetTutorialRunning() == ConstantsManager.GAME_TUTORIAL_STATE.NULL)
        {
            CommonObjectManager.Instance.SetIntToPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE, _currentPlayingStage);
            GameEventManager.Instance.Restart();
        }
    }

    public void FreeCoinButtonAction()
    {
        if (!isShowing)
        {
            return;
        }

        GameEventManager.Instance.TapFreeCoinPanel();
    }
    /// <summary>
    /// update the star state initiated at the beginning for the event of
    /// clear the screen, manage the stage and set each coin 
    /// </summary>
    public void UpdateStar(int starCount)
    {

        isShowing = true;
        // InitializeVariable must run before StageChange, because it reads the current stage
        // before StageChange increments it.
        InitializeVariable(starCount);
        FreeCoinButton(starCount);
        ButtonAnimation();
        StageChange(starCount);
    }
    private void InitializeVariable(int starCount )
    {
        _currentPlayingStage = CommonObjectManager.Instance.GetIntFromPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE);
        _headerText.text = ConstantsManager.TITLE.TEXT_LV + _currentPlayingStage;
        if (_starPanel != null)
        {
            _starPanel.GetComponent<StarRatingHandler>().Init(starCount, true);
        }
    }

    /// <summary>
    /// Delays build on each other: Next fades in at 0.4 s unless this is the highest stage. Retry
    /// follows at 0.6 s, or at 0.4 s when Next is skipped, and only if its button is active. Invoke
    /// finds the methods by name, so renaming them breaks the animations.
    /// </summary>
    private void ButtonAnimation()
    {

        float delay = 0.2f;
        if (_currentPlayingStage != ConstantsManager.HEIGHTEST_STAGE_NUMBER)
        {

            delay += 0.2f;
            Invoke("NextButtonAnimation", delay);
        }
        if (_retryButton.activeSelf)
        {
            delay += 0.2f;
            Invoke("RetryButtonAnimation", delay);

        }

    }
    private void NextButtonAnimation()
    {
        UIAnimationHandler.Instance.EnableAlphaAnimation(_nextButton, 0, 1);
    }
    private void RetryButtonAnimation()
    {
        UIAnimationHandler.Instance.EnableAlphaAnimation(_retryButton, 0, 1);
    }

    private void FreeCoinButton(int starCount)
    {
        // The child marker is only switched on here, never off.
        if (starCount == 3)
        {
            if (CommonObjectManager.Instance.IsGachaShow(true))
            {
                _freeCoinButton.transform.GetChild(0).gameObject.SetActive(true);
            }
            _freeCoinButton.SetActive(true);
        }
        else
        {
            _freeCoinButton.SetActive(false);
        }
    }

    private void StageChange(int starCount)
    {
        // Highest completed stage read from preferences, despite the local's name.
        int currentStage = CommonObjectManager.Instance.GetIntFromPref(CommonObjectManager.PLAYER_PREF_KEY.COMPLETE_STAGE);
        string prefName = CommonObjectManager.PLAYER_PREF_KEY.current_stage_ratings + _currentPlayingStage;
        // The stored rating per stage only ever rises, so a worse replay keeps the best count.
        if (CommonObjectManager.Instance.GetIntFromPref(prefName) < starCount)
        {
            CommonObjectManager.Instance.SetIntToPref(prefName, starCount);
        }
        // Completion advances only when the played stage is exactly one past the last completed
        // stage, so replaying an earlier stage does not move it. Every tenth stage also records
        // its segment, e.g. stage 20 stores segment 2.
        if (currentStage + 1 == _currentPlayingStage)
        {
            CommonObjectManager.Instance.SetIntToPref(CommonObjectManager.PLAYER_PREF_KEY.COMPLETE_STAGE, _currentPlayingStage);
            if (_currentPlayingStage % 10 == 0)
            {
                CommonObjectManager.Instance.SetIntToPref(CommonObjectManager.PLAYER_PREF_KEY.complete_stage_segment, _currentPlayingStage / 10);
            }
        }

        // Always moves the current stage one past the one played, even when progress did not
        // advance.
        CommonObjectManager.Instance.SetIntToPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE, _currentPlayingStage + 1);
    }

}
