/*
 * Turns mouse or touch input into drawn lines and runs an inactivity countdown while the player
 * walks. Each frame, when the game is not paused, a press instantiates a new Line from linePrefab
 * and a release hands it to MouseUp, which either destroys it or registers it as a temporary scene
 * object. While a line is being drawn, the star bar is consulted; running out of stars ends the
 * line and offers a refill popup. The popup leads to rewarded video, interstitial or decline
 * callbacks, which all converge on MoviePopupManager. The touchUp flag and inactivityInterval are
 * shared between the input path and the once-per-second UpdateEverySecond tick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class LineCreator : SingletonMonoBehaviour<LineCreator>
{
    public GameObject linePrefab;
    private GameObject player;

    private Line activeLine;
    private bool touchUp;
    private GameObject evulationBar;

    /// <summary>
    /// Number of whole-second ticks counted since the timer was last reset, advanced only while the
    /// player is moving and the game is unpaused.
    /// </summary>
    private int inactivityInterval;
    private float inactivityTimerMaximumSecond = 60;
    /// <summary>
    /// Set the first time stars run out mid-draw and never cleared in this class, so the refill
    /// popup is offered at most once per instance.
    /// </summary>
    private bool invalidStarRefileChance;
    /// <summary>
    /// Next whole second of Time.time at which the idle tick runs.
    /// </summary>
    private int nextUpdate = 1;

    void Start()
    {
        touchUp = false;
        inactivityInterval = 0;
        player = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_PLAYER_CHARA);
        evulationBar = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_STAR_BAR_HANDLER);
    }

    /// <summary>
    /// Acts only while the player reference is null; once Start has found the player, later calls
    /// change nothing. The effector speed is written to the prefab, so it applies to lines
    /// instantiated afterwards.
    /// </summary>
    public void UpdatePlayer(float playerSpeed, float playerFrameAnimationSpeed)
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_PLAYER_CHARA);
            player.GetComponent<Player>()._frame_animation_max = playerFrameAnimationSpeed;
            evulationBar = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_STAR_BAR_HANDLER);
            linePrefab.GetComponent<SurfaceEffector2D>().speed = playerSpeed;
        }
    }

    public void UpdateInactivityMaxValue(float _inactivityValue)
    {
        // The stored maximum is one more than the given value, e.g. 30 becomes 31; the displayed
        // text is cleared straight away.
        inactivityTimerMaximumSecond = _inactivityValue + 1;
        GameEventManager.Instance.InactivityTrackerTimerUpdate(String.Empty);
    }

    /// <summary>
    /// Update : this monobehaviour method managing the LINE events (including the update of evulation bar (drain score) and inactivity mechanism)
    /// </summary>
    void Update()
    {
        UpdateLineTouch();
    }

    private void UpdateLineTouch()
    {
        if (!GameEventManager.Instance.GetPause())
        {
            // A press passes false, so the inactivity timer is reset and stays off while drawing.
            if (Input.GetMouseButtonDown(0))
            {
                MouseDown(false);
            }
            if (Input.GetMouseButtonUp(0))
            {
                // A release passes true, which re-enables inactivity counting after the line is
                // finalised.
                MouseUp(true);
            }


            if (activeLine != null)
            {

                // The main camera converts the pointer's screen position to world space for the
                // line's next point.
                Vector2 lineposition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                activeLine.UpdateLine(lineposition, evulationBar);
                var _stateTutorial = GameEventManager.Instance.GetTutorialRunning();
                if (_stateTutorial != ConstantsManager.GAME_TUTORIAL_STATE.NULL)
                {

                    // During a tutorial, drawing is only allowed in the DRAW_LINE step; in any
                    // other step the line is ended at once without starting the inactivity timer.
                    if (_stateTutorial != ConstantsManager.GAME_TUTORIAL_STATE.DRAW_LINE)
                    {

                        MouseUp(false);

                    }

                }
                else
                {

                    // With no stars left the line is cut short; false keeps the inactivity timer
                    // off while the popup is open.
                    if (evulationBar.GetComponent<StarProgressBarHandler>().GetStarCount() <= 0)
                    {

                        MouseUp(false);
                        if (!invalidStarRefileChance)
                        {

                            invalidStarRefileChance = true;
                            ShowRefileHealthBarForcePopUp();

                        }

                    }

                }

            }
            else
            {
                // With no line in progress the tick runs at most once per whole second, e.g. at
                // Time.time 5.3 the next tick is scheduled for 6.
                if (Time.time >= nextUpdate)
                {
                    nextUpdate = Mathf.FloorToInt(Time.time) + 1;
                    UpdateEverySecond();
                }
            };
        }
    }

    void MouseDown( bool _inactivityTimerEnable)
    {

        touchUp = _inactivityTimerEnable;


        // Each press creates a fresh line object; the previous one was already handed off or
        // destroyed by MouseUp.
        GameObject newline = Instantiate(linePrefab);
        activeLine = newline.GetComponent<Line>();
        // With touchUp false this call hides the countdown and resets the interval to zero.
        UpdateEverySecond();
    }

    void MouseUp( bool _inactivityTimerEnable)
    {
        touchUp = _inactivityTimerEnable;

        // The start button is offered only for a valid line drawn while the player is still and
        // the game is unpaused.
        bool isNotPlayerMoving = !GameEventManager.Instance.GetPlayerMoving();
        bool isPauseFalse = !GameEventManager.Instance.GetPause();
        if (activeLine != null)
            if (activeLine.GetPointValidation() && isNotPlayerMoving && isPauseFalse)
        {

            GameEventManager.Instance.StartButtonShow(true);

        }



        // Invalid lines are destroyed; valid ones are handed to GameModelManager as temporary
        // objects so they can be hidden and shown with the scene.
        if (activeLine != null)
            if (!activeLine.GetPointValidation())
            {

                Destroy(activeLine.gameObject);

            }
            else if (activeLine != null)
            {

                GameModelManager.Instance.AddTemporayObjects(activeLine.gameObject);

            }

        // Clearing the reference makes later release events, such as the one after a forced
        // MouseUp, only update touchUp and the timer.
        activeLine = null;
        UpdateEverySecond();
    }

    /// <summary>
    /// Once per second while touchUp is set, the game is unpaused and the player is moving, shows
    /// the remaining time and the final countdown. Trace with a maximum of 60: at interval 0 the
    /// remaining 60 equals the maximum, so the text is cleared; at 1 it shows 59; at 57 it shows 3.
    /// At 58 the remaining 2 is below 3, so the text is cleared and, since 58 is greater than 57,
    /// the countdown is shown.
    /// </summary>
    private void UpdateEverySecond()
    {
        if (touchUp)
        {
            var _isPaused = GameEventManager.Instance.GetPause();
            var _isPlayerMoving = GameEventManager.Instance.GetPlayerMoving();

            // When paused or the player is not moving, nothing changes: the interval is neither
            // advanced nor reset.
            if (!_isPaused && _isPlayerMoving )
            {
                var ValueCountDown = 3;

                var remainingSeconds = inactivityTimerMaximumSecond - inactivityInterval;

                if (remainingSeconds >= ValueCountDown && (int)inactivityTimerMaximumSecond != (int)remainingSeconds )
                {
                    GameEventManager.Instance.InactivityTrackerTimerUpdate
                    (CommonObjectManager.Instance.FloatToTime(remainingSeconds));
                }
                else
                {
                    GameEventManager.Instance.InactivityTrackerTimerUpdate
                       (String.Empty);
                }
                if (inactivityInterval > (inactivityTimerMaximumSecond - ValueCountDown))
                {
                    GameEventManager.Instance.InactivityTrackerShowCountdown(true);
                }
                inactivityInterval++;
            }

        }
        else
        {
            // Without touchUp the whole tracker is reset, hiding the countdown and clearing the
            // text.
            GameEventManager.Instance.InactivityTrackerShowCountdown(false);
            inactivityInterval = 0;
            GameEventManager.Instance.InactivityTrackerTimerUpdate(String.Empty);
        }
    }





    /// <summary>
    /// Pauses the game and hides temporary objects before asking whether to refill stars by
    /// watching a video. Each outcome later restores the scene through MoviePopupManager.
    /// </summary>
    public void ShowRefileHealthBarForcePopUp()
    {

        GameEventManager.Instance.SetPause(true);
        GameModelManager.Instance.VisibilityEveryTemporayObjectsFromGameScene(false);

        PopupPanel.Instance.InitConfirmation(ConstantsManager.POPUP_Message.Do_you_want_to_star_by_watching_video, (bool result) =>
        {

            PopupPanel.Instance.Hide();

            // Accepting tries a rewarded video first, then an interstitial; in the editor it
            // refills directly without any ad.
            if (result)
            {

                if (AdmobRouleteVideo.Instance.CanShowVideoShop() && !Application.isEditor)
                {

                    AdmobRouleteVideo.Instance.ShowVideoVideo();

                    // Both handlers are attached together, and each handler detaches both, so
                    // whichever ad event fires first decides the outcome.
                    AdmobRouleteVideo.Instance.VideoOnAdClosed += ForceFullyOnCloseAd;
                    AdmobRouleteVideo.Instance.VideoOnAdRewarded += ForceFullyOnRewardAd;

                }
                else if (AdmobLosingInterstitial.Instance.CanShowInterstitial())
                {

                    AdmobLosingInterstitial.Instance.ShowInterstitial();
                    AdmobLosingInterstitial.Instance.InterstitialOnAdClosed += OnCloseInterstitial;

                }
                else if (Application.isEditor)
                {

                    MoviePopupManager(false);

                }
                else
                {

                    // Unlike the other branches, this one does not call MoviePopupManager, so the
                    // pause and hidden objects set above remain in place.
                    PopupPanel.Instance.Init(ConstantsManager.POPUP_Message.NoVideoLoaded);

                }

            }
            else
            {

                // Declining resumes the game without refilling stars.
                MoviePopupManager(true);

            }

        });

    }


    /// <summary>
    /// Closing an interstitial refills stars, since only its close event is handled.
    /// </summary>
    private void OnCloseInterstitial(object sender, EventArgs args)
    {
        AdmobLosingInterstitial.Instance.InterstitialOnAdClosed -= OnCloseInterstitial;
        MoviePopupManager(false);
    }

    /// <summary>
    /// Closing the video before a reward arrives resumes the game without a refill.
    /// </summary>
    private void ForceFullyOnCloseAd(object sender, EventArgs args)
    {

        AdmobRouleteVideo.Instance.VideoOnAdClosed -= ForceFullyOnCloseAd;
        AdmobRouleteVideo.Instance.VideoOnAdRewarded -= ForceFullyOnRewardAd;

        MoviePopupManager(true);

    }

    private void ForceFullyOnRewardAd(object sender, GoogleMobileAds.Api.Reward args)
    {

        AdmobRouleteVideo.Instance.VideoOnAdClosed -= ForceFullyOnCloseAd;
        AdmobRouleteVideo.Instance.VideoOnAdRewarded -= ForceFullyOnRewardAd;

        // A positive reward amount refills the stars; zero or less resumes the game without one.
        double count = args.Amount;

        if (count > 0)
        {

            MoviePopupManager(false);

        }
        else
        {

            MoviePopupManager(true);

        }

    }

    /// <summary>
    /// Passing true restores the scene without a refill. Passing false refills the star bar and,
    /// with the default _startGameInstantly, also restores it. Restoring shows the temporary
    /// objects, unpauses and calls MouseUp(true), which drops any active line and restarts
    /// inactivity counting.
    /// </summary>
    private void MoviePopupManager ( bool _close ,  bool  _startGameInstantly = true )
    {

        if (_close)
        {
            GameModelManager.Instance.VisibilityEveryTemporayObjectsFromGameScene(true);
            GameEventManager.Instance.SetPause(false);
            MouseUp(true);
        }
        else
        {

            if (evulationBar != null)
            {

                evulationBar.GetComponent<StarProgressBarHandler>().RefileFull();

            }

            if (_startGameInstantly)
            {

                GameModelManager.Instance.VisibilityEveryTemporayObjectsFromGameScene(true);
                GameEventManager.Instance.SetPause(false);
                MouseUp(true);
            }

        }

    }

}
