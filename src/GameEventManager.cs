/*
 * Runs one round of the game scene. It holds the pause and player-moving flags that projectiles
 * and other scripts read, wires the header buttons, and routes the end of a stage. StageClear and
 * StageFailedAndPlayerDie set those flags, stop or start a countdown, and after fixed delays call
 * ShowInterstitial. That call either waits for the ad's closed or failed event, or goes straight
 * on: it opens the result panel on a win or restarts the scene on a loss. UpdateTagsVariable must
 * run before StartButtonAction or StageClear, because both use the cached player without a null
 * check.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Events;

public class GameEventManager : SingletonMonoBehaviour<GameEventManager>
{
    /// <summary>
    /// Assigned in the inspector: the result panel pops up after a win, and the gacha panel pops up
    /// after a rewarded video, or directly in the editor.
    /// </summary>
    [SerializeField]
    public GameObject _resultPanel;
    [SerializeField]
    public GameObject _gachaPanel;
    
    /// <summary>
    /// Cached by UpdateTagsVariable from scene tags, so both stay null until it has run.
    /// </summary>
    GameObject player;
    GameObject _startButton;

    /// <summary>
    /// Set by StageClear (true) and StageFailedAndPlayerDie (false). It is read after the
    /// interstitial to choose between the result panel and a restart, and it starts as false.
    /// </summary>
    [HideInInspector]
    public bool _isWinning;

    //As we are playing with the game or not
    bool _pauseGame;
    /// <summary>
    /// Changed only through SetPlayerMoving. The projectile scripts and StartButtonAction read it
    /// to tell whether the player is currently running.
    /// </summary>
    bool _playerMoving;
    /// <summary>
    /// Holds the last value passed to InactivityTrackerShowCountdown. The delayed
    /// InactivityInvokeMethod checks it again, so hiding the countdown within 2.3 s cancels the
    /// forced stop.
    /// </summary>
    bool isCountDownWayToGo;

    public GameObject GetPlayer()
    {
        return player;
    }

    public GameObject GetStartButton()
    {
        return _startButton;
    }

    public void SetPause(bool flag)
    {
        _pauseGame = flag;
    }

    public bool GetPause()
    {
        return _pauseGame;
    }

    public void SetPlayerMoving(bool flag)
    {
        _playerMoving = flag;
    }

    public bool GetPlayerMoving()
    {
        return _playerMoving;
    }

    /// <summary>
    /// Unpauses, sets up the header, and defers ShowTutorial by 0.1 s. It then shows the footer
    /// banner and starts loading each of the three ads only when that ad reports it is not already
    /// loaded.
    /// </summary>
    void Start()
    {
        SetPause(false);
        GameHeader();
        Invoke("ShowTutorial", 0.1f);
        SingletonMonoBehaviour<GoogleAdMob>.Instance.ShowFooterBanner();
        if (!SingletonMonoBehaviour<GoogleAdMob>.Instance.NotNullFailureRectangle())
        {
            SingletonMonoBehaviour<GoogleAdMob>.Instance.StartFailureRectangle(AdPosition.Center);
        }
        if (!SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.CanShowInterstitial())
        {
            SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.StartInterstitial();
        }
        if (!SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.CanShowVideoShop())
        {
            SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.StartVideoShop();
        }
    }

    /// <summary>
    /// Hides the start button as soon as it is found, then shows the current stage number from
    /// player prefs on the star bar, if one exists.
    /// </summary>
    public void UpdateTagsVariable()
    {
        player = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_PLAYER_CHARA);
        _startButton = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_Start_Button);
        StartButtonShow(false);
        GameObject _starProgress = GetStarProgress();
        if (_starProgress != null)
        {
            _starProgress.GetComponent<StarProgressBarHandler>().ShowStageNumber(SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE));
        }
    }

    /// <summary>
    /// Ignored unless ClickManager accepts the click and no tutorial is running, meaning the state
    /// is NULL. Purchase state is removed before the scene changes.
    /// </summary>
    void GoToTheHome()
    {
        if (SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent() == false) return;
        if (GetTutorialRunning() == ConstantsManager.GAME_TUTORIAL_STATE.NULL)
        {
            SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
            SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneHandler.SceneName.StartPage);
        }
    }

    /// <summary>
    /// ShowInterstitial also calls this after a loss, so the scene reloads only if ClickManager
    /// accepts the call and the tutorial state is NULL at that moment.
    /// </summary>
    public void Restart()
    {
        if (SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent() == false) return;
        if (GetTutorialRunning() == ConstantsManager.GAME_TUTORIAL_STATE.NULL)
        {
            SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
            SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneHandler.SceneName.GameScene);
        }
    }

    /// <summary>
    /// Records the game page as the target of the coin shop's back button before switching to the
    /// shop scene.
    /// </summary>
    void GoToCoinShop()
    {
        if (SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent() == false) return;
        if (GetTutorialRunning() == ConstantsManager.GAME_TUTORIAL_STATE.NULL)
        {
            SingletonMonoBehaviour<PurchaseManager>.Instance.RemovePurchase();
            SingletonMonoBehaviour<CommonObjectManager>.Instance.SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_GAME);
            SingletonMonoBehaviour<SceneHandler>.Instance.GoToShopScene();
        }
    }

    /// <summary>
    /// Acts only while the player is idle and the game is not paused. It hides the tutorials and
    /// the button, then hands control to Player.updatePlayerDynamic.
    /// </summary>
    public  void StartButtonAction()
    {
        if (SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent() == false) return;
        if (!GetPlayerMoving() && !GetPause())
        {
            HideTutorials();
            StartButtonShow(false);
            player.GetComponent<Player>().updatePlayerDynamic();
        }
    }

    /// <summary>
    /// Does nothing when no start button was cached. Showing the button registers it as a temporary
    /// object, so ClearEveryTemporayObjectsFromGameScene removes it later. While a tutorial exists,
    /// ShowNextTutorial advances it and the button's first child is enabled.
    /// </summary>
    public void StartButtonShow(bool isActive)
    {
        if (_startButton != null)
        {
            _startButton.SetActive(isActive);
            if (isActive)
            {
                SingletonMonoBehaviour<GameModelManager>.Instance.AddTemporayObjects(_startButton);
                HideTutorials();
                if(ShowNextTutorial())
                {
                    _startButton.transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Timeline: at 0 s the game pauses, the countdown is hidden and the goal motion plays. At 1 s
    /// coins are awarded, for example 3 stars gives 30 coins. At 2 s ShowInterstitial runs, and at
    /// 2 s ClearGameObject also runs, scheduled by GiveCoinDependsOnStar.
    /// </summary>
    public void StageClear()
    {
        SetPause(true);
        _isWinning = true;
        CountDownHandlerMethod(false, false);
        player.GetComponent<Player>().GoalReactionMotion();
        Invoke("GiveCoinDependsOnStar", 1f);
        Invoke("ShowInterstitial", 2f);
    }

    /// <summary>
    /// With playerDie the death motion plays and the interstitial follows after 2.3 s. Otherwise
    /// FinishWithCountDown(false) schedules it after 0.1 s.
    /// </summary>
    public void StageFailedAndPlayerDie(bool playerDie)
    {
        SetPause(true);
        SetPlayerMoving(false);
        _isWinning = false;
        if (playerDie)
        {
            FinishWithPlayerDeathAnimation();
        }
        else
        {
            FinishWithCountDown(false);
        }
    }

    /// <summary>
    /// Awards 10 coins per star, so 0 stars gives 0 coins. Temporary scene objects are cleared one
    /// second later.
    /// </summary>
    void GiveCoinDependsOnStar()
    {
        SingletonMonoBehaviour<CommonObjectManager>.Instance.UpdateIAPCoins(GetStarCount() * 10, string.Empty);
        Invoke("ClearGameObject", 1f);
    }

    void ClearGameObject()
    {
        SingletonMonoBehaviour<GameModelManager>.Instance.ClearEveryTemporayObjectsFromGameScene();
    }

    /// <summary>
    /// Passing true starts the countdown in inactivity mode, and the check is scheduled 2.3 s later
    /// only if it actually started. Passing false disables the countdown, which returns false, so
    /// nothing is scheduled.
    /// </summary>
    public void InactivityTrackerShowCountdown(bool show)
    {
        isCountDownWayToGo = show;
        if (CountDownHandlerMethod(isCountDownWayToGo, isCountDownWayToGo))
        {
            Invoke("InactivityInvokeMethod", 2.3f);
        }
    }

    /// <summary>
    /// Stops the run only if the player is still moving, the game is unpaused and the countdown
    /// flag is still set. The interstitial then follows the current _isWinning, which is false
    /// unless StageClear ran.
    /// </summary>
    void InactivityInvokeMethod()
    {
        if (!GetPause() && GetPlayerMoving() && isCountDownWayToGo)
        {
            SetPause(true);
            SetPlayerMoving(false);
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Forwards the timer text to the star bar. It is skipped when no star bar is tagged in the
    /// scene.
    /// </summary>
    public void InactivityTrackerTimerUpdate(string _timer)
    {
        GameObject _starProgress = GetStarProgress();
        if (_starProgress != null)
        {
            _starProgress.GetComponent<StarProgressBarHandler>().CountDownTimerUpdate(_timer);
        }
    }

    /// <summary>
    /// Returns the star bar's percentage, or 0 when no star bar exists.
    /// </summary>
    public int GetProgressValue()
    {
        GameObject _starProgress = GetStarProgress();
        if (_starProgress != null)
        {
            return _starProgress.GetComponent<StarProgressBarHandler>().GetPercentage();
        }
        return 0;
    }

    /// <summary>
    /// Clears temporary objects and turns off the refresh button before the popup animation. The
    /// star count is filled in one second later.
    /// </summary>
    void OpenResultPanel()
    {
        RemoveViewForResultPanel();
        SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupAnimate(_resultPanel);
        Invoke("ResultPanelShowComplete", 1f);
    }

    /// <summary>
    /// When a tutorial exists, the footer takes its tutorial colouring. Otherwise, after 0.5 s, a
    /// rectangle ad may be shown.
    /// </summary>
    void ResultPanelShowComplete()
    {
        _resultPanel.GetComponent<ResultPanel>().UpdateStar(GetStarCount());
        if (ShowNextTutorial())
        {
            if (SingletonMonoBehaviour<FooterOptionsHandler>.Instance != null)
            {
                SingletonMonoBehaviour<FooterOptionsHandler>.Instance.ColorFromTutorial();
            }
        }
        else
        {
            Invoke("CunningTapRectengleWaitShow", 0.5f);
        }
    }

    /// <summary>
    /// The rectangle ad is shown only when the prefs setting allows it and a GoogleAdMob instance
    /// exists.
    /// </summary>
    void CunningTapRectengleWaitShow()
    {
        if (SingletonMonoBehaviour<CommonObjectManager>.Instance.IsResultRectangleShow()
            && SingletonMonoBehaviour<GoogleAdMob>.Instance!=null)
        {
            SingletonMonoBehaviour<GoogleAdMob>.Instance.ShowFailureRectengle();
        }
    }

    /// <summary>
    /// Returns 0 when no star bar is tagged in the scene.
    /// </summary>
    public int GetStarCount()
    {
        int _starCount = 0;
        GameObject _starProgress = GetStarProgress();
        if (_starProgress != null)
        {
            _starCount = _starProgress.GetComponent<StarProgressBarHandler>().GetStarCount();
        }
        return _starCount;
    }

    /// <summary>
    /// Looks up the star bar by tag on every call without caching, and returns null if it is
    /// absent.
    /// </summary>
    GameObject GetStarProgress()
    {
        GameObject _starProgress = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_STAR_BAR_HANDLER);
        return _starProgress;
    }

    /// <summary>
    /// Unlike StageClear, this checks player for null. The countdown is disabled either way, and
    /// the interstitial follows 2.3 s later.
    /// </summary>
    void FinishWithPlayerDeathAnimation()
    {
        if (player != null)
        {
            player.GetComponent<Player>().DeathReactionMotion();
        }
        CountDownHandlerMethod(false, false);
        Invoke("ShowInterstitial", 2.3f);
    }

    /// <summary>
    /// With true, the interstitial is scheduled only if the countdown really started. If
    /// StartCountDown returns false, nothing follows. With false, it runs after 0.1 s.
    /// </summary>
    void FinishWithCountDown(bool showCountDown)
    {
        if (showCountDown)
        {
            if (CountDownHandlerMethod(true, false))
            {
                Invoke("ShowInterstitial", 2.3f);
            }
        }
        else
        {
            Invoke("ShowInterstitial", 0.1f);
        }
    }

    /// <summary>
    /// When the ad shows and this is not the editor, both handlers are attached and the flow
    /// continues only when the ad closes or fails to load. In the editor, or when the ad does not
    /// show, the next step runs at once.
    /// </summary>
    void ShowInterstitial()
    {
        if (SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.ShowInterstitial() && !Application.isEditor)
        {
            SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.InterstitialOnAdClosed += OnClosedInterstitial;
            SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.InterstitialOnAdFailedToLoad += OnFailedInterstitial;
        }
        else
        {
            if (_isWinning)
            {
                OpenResultPanel();
            }
            else
            {
                Restart();
            }
        }
    }

    /// <summary>
    /// Detaches both handlers, so a later ad does not run this flow again, then continues with the
    /// result panel or a restart.
    /// </summary>
    void OnClosedInterstitial(object sender, System.EventArgs args)
    {
        SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.InterstitialOnAdClosed -= OnClosedInterstitial;
        SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.InterstitialOnAdFailedToLoad -= OnFailedInterstitial;
        if (_isWinning)
        {
            OpenResultPanel();
        }
        else
        {
            Restart();
        }
    }

    /// <summary>
    /// Same as a normal close: both handlers are detached so only one of them ever continues the
    /// flow, then the win or loss branch runs.
    /// </summary>
    void OnFailedInterstitial(object sender, System.EventArgs args)
    {
        SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.InterstitialOnAdClosed -= OnClosedInterstitial;
        SingletonMonoBehaviour<AdmobLosingInterstitial>.Instance.InterstitialOnAdFailedToLoad -= OnFailedInterstitial;
        if (_isWinning)
        {
            OpenResultPanel();
        }
        else
        {
            Restart();
        }
    }

    /// <summary>
    /// Each header button is first switched with null arguments and false, then switched on with
    /// this class's handler. Refresh calls Restart, back calls GoToTheHome, and coin calls
    /// GoToCoinShop.
    /// </summary>
    void GameHeader()
    {
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(true, GoToTheHome, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.RefreshButtonSwitch(false, null, false);
        SingletonMonoBehaviour<HeaderPanel>.Instance.RefreshButtonSwitch(true, Restart, true);
        SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins(false);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(false, null, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(true, GoToCoinShop, null);
    }

    /// <summary>
    /// The StarProgressBarHandler singleton is checked for null before it switches to its
    /// result-menu view.
    /// </summary>
    void RemoveViewForResultPanel()
    {
        SingletonMonoBehaviour<GameModelManager>.Instance.ClearEveryTemporayObjectsFromGameScene();
        SingletonMonoBehaviour<HeaderPanel>.Instance.RefreshButtonSwitch(false, null, false);
        if (SingletonMonoBehaviour<StarProgressBarHandler>.Instance != null)
        {
            SingletonMonoBehaviour<StarProgressBarHandler>.Instance.ResultMenuVisible();
        }
    }

    // controll the game scene tutorial
    void ShowTutorial()
    {
        // GetTutorial may create the tutorial on stage 1. When one exists, the header takes its
        // tutorial colouring.
        GameObject _tutorialManager = GetTutorial();
        if (_tutorialManager != null)
        {
            SingletonMonoBehaviour<HeaderPanel>.Instance.ColorFromTutorial();
        }
    }
    /// <summary>
    /// Returns true only when a tutorial object exists and has been advanced. Because it goes
    /// through GetTutorial, calling it on stage 1 can create the tutorial.
    /// </summary>
    bool ShowNextTutorial()
    {
        GameObject _tutorialObject = GetTutorial();
        if (_tutorialObject != null)
        {
            TutorialManager.Instance.ShowNextTutorial();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns NULL when no tutorial exists. Navigation methods accept clicks only in that state.
    /// </summary>
    public ConstantsManager.GAME_TUTORIAL_STATE GetTutorialRunning()
    {
        GameObject _tutorialObject = GetTutorial();
        if (_tutorialObject != null)
        {
            return TutorialManager.Instance.GetRunningState();
        }
        return ConstantsManager.GAME_TUTORIAL_STATE.NULL;
    }

    /// <summary>
    /// Hides the tutorial through TutorialManager only when a tutorial object is found or created.
    /// </summary>
    public void HideTutorials()
    {
        GameObject _tutorialObject = GetTutorial();
        if (_tutorialObject != null)
        {
            TutorialManager.Instance.HideTutorial();
        }
    }

    /// <summary>
    /// Creates the tutorial manager only when none is tagged, the stored current stage equals 1,
    /// and the player is not moving. It is parented under the surface panel with its local
    /// transform kept, and not stored as a temporary object.
    /// </summary>
    GameObject GetTutorial()
    {
        GameObject _tutorialObject = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_tutorial);
        if (_tutorialObject == null
            && SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE) == 1
            && !GetPlayerMoving())
        {
            _tutorialObject = SingletonMonoBehaviour<GameModelManager>.Instance.InstantiateGameObjectFromPrefebWithoutStore(ConstantsManager.GamePrefab.TUTORIAL_MANAGER);
            _tutorialObject.transform.SetParent(SingletonMonoBehaviour<GameModelManager>.Instance.GetSurfacePanel().transform, false);
        }
        return _tutorialObject;
    }

    void OpenGachaPanel()
    {
        SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupAnimate(_gachaPanel);
    }

    /// <summary>
    /// On a device with a loaded video, the video plays and the reward and close handlers are
    /// attached. In the editor, the gacha panel opens directly without any ad and the free coin
    /// button is hidden. Otherwise a no-video popup appears.
    /// </summary>
    public void TapFreeCoinPanel()
    {
        if (SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent() == false) return;
        if (SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.CanShowVideoShop() && !Application.isEditor)
        {
            SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.ShowVideoVideo();
            SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.VideoOnAdClosed += OnClosedAd;
            SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.VideoOnAdRewarded += OnRewardAd;
        }
        else if (Application.isEditor)
        {
            _gachaPanel.GetComponent<GachaPage>().Init();
            SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupAnimate(_gachaPanel);
            if (_resultPanel != null)
            {
                _resultPanel.GetComponent<ResultPanel>()._freeCoinButton.gameObject.SetActive(false);
            }
        }
        else
        {
            SingletonMonoBehaviour<PopupPanel>.Instance.Init(ConstantsManager.POPUP_Message.NoVideoLoaded);
        }
    }
    /// <summary>
    /// Detaches both video handlers. Closing the video this way opens nothing.
    /// </summary>
    private void OnClosedAd(object sender, System.EventArgs args)
    {
        SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.VideoOnAdClosed -= OnClosedAd;
        SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.VideoOnAdRewarded -= OnRewardAd;
    }
    /// <summary>
    /// Detaches both handlers first, so a later close event does nothing. Only a reward amount
    /// above 0 hides the free coin button and opens the gacha panel.
    /// </summary>
    private void OnRewardAd(object sender, Reward args)
    {
        SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.VideoOnAdClosed -= OnClosedAd;
        SingletonMonoBehaviour<AdmobRouleteVideo>.Instance.VideoOnAdRewarded -= OnRewardAd;
        double amount = args.Amount;
        if (amount > 0)
        {
            if (_resultPanel != null)
            {
                _resultPanel.GetComponent<ResultPanel>()._freeCoinButton.gameObject.SetActive(false);
            }
            _gachaPanel.GetComponent<GachaPage>().Init();
            SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupAnimate(_gachaPanel);
        }
    }

    /// <summary>
    /// Finds the countdown by tag, or creates it under the surface panel at local z −12 as the
    /// first sibling. Returns true only when isActive is true and StartCountDown reports it
    /// started. Disabling the countdown, or finding none, returns false.
    /// </summary>
    bool CountDownHandlerMethod(bool isActive, bool isComingFromInactivity)
    {
        GameObject _countDownHandler = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_CountDown);
        if (_countDownHandler == null)
        {
            _countDownHandler = SingletonMonoBehaviour<GameModelManager>.Instance.InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.COUNTDOWN);
            if (_countDownHandler != null)
            {
                _countDownHandler.transform.SetParent(SingletonMonoBehaviour<GameModelManager>.Instance.GetSurfacePanel().transform, false);
                _countDownHandler.transform.localPosition = new Vector3(0, 0, -12f);
                _countDownHandler.transform.SetSiblingIndex(0);
            }
        }
        bool _started = false;
        if (_countDownHandler != null)
        {
            if (!isActive)
            {
                _countDownHandler.GetComponent<CountDownHandler>().DisableCountDown();
            }
            else
            {
                _started = _countDownHandler.GetComponent<CountDownHandler>().StartCountDown(isComingFromInactivity);
            }
        }
        return _started;
    }
}
