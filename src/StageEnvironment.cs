/*
 * Runs the stage select scene. Start loads the parent-stage CSV and sets up the header.
 * StageDetailsOpen fills and animates the details panel for a tapped stage, and GoToGamePlay
 * records the chosen stage and loads the game scene. The back button calls GoToHomePage on the
 * list and StageDetailsClose while the details are open.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class StageEnvironment : SingletonMonoBehaviour<StageEnvironment>
{
    [SerializeField]
    public GameObject _stageParentPanel;
    [SerializeField]
    public GameObject _stageDetailsPanel;

    Dictionary<int, List<string[]>> _parentStageDataList;

    /// <summary>
    /// ElementAt selects by enumeration position, not by key, and it needs LoadParentStageCSV to
    /// have run first.
    /// </summary>
    public List<string[]> GetStageData(int index)
    {
        List<string[]> stageData = _parentStageDataList.ElementAt(index).Value;
        return stageData;
    }

    public Dictionary<int, List<string[]>> GetStageDataList()
    {
        return _parentStageDataList;
    }

    public void LoadParentStageCSV()
    {
        // Unlike the category CSV, this reloads on every call.
        _parentStageDataList = SingletonMonoBehaviour<CommonObjectManager>.Instance.LoadDataCSV(ConstantsManager.RESOURCES_CSV_STAGE_PARENT);
    }

    void Start()
    {
        LoadParentStageCSV();
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(true, GoToHomePage, ConstantsManager.TITLE.STAGE);
        SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins(false);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(false, null, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(true, GoShopScene, null);
        SingletonMonoBehaviour<GoogleAdMob>.Instance.ShowFooterBanner();
    }

    //--------Stage Page-------
    public void StageDetailsOpen(GameObject buttonObj)
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // An active child 3 under child 0 of the stage button makes the tap do nothing.
        if (buttonObj.gameObject.transform.GetChild(0).GetChild(3).gameObject.activeSelf)
        {
            return;
        }
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        // While the details are open, the back button closes them instead of leaving the scene.
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitchWithBackImage(true, StageDetailsClose, ConstantsManager.TITLE.STAGE_DETAILS);
        // The button name is parsed as a position in the stage list, so a button named "2" shows
        // the third entry. A name that is not numeric throws FormatException.
        _stageDetailsPanel.GetComponent<StageDetails>().Init(GetStageData(int.Parse(buttonObj.name)));
        SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelOpenAnimate(_stageDetailsPanel);
        
    }

    //---------------------Header------------------------
    void GoShopScene()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<CommonObjectManager>.Instance.SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_STAGE);
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToShopScene();
    }

    /// <summary>
    /// This handler has no isClickEvent gate. It restores the list header and closes the panel with
    /// an animation.
    /// </summary>
    void StageDetailsClose()
    {
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(true, GoToHomePage, ConstantsManager.TITLE.STAGE);
        SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelCloseAnimate(_stageDetailsPanel);
    }
    void GoToHomePage()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneHandler.SceneName.StartPage);
    }

    public void GoToGamePlay(GameObject buttonObj)
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // An active child 4 under path 0/0 of the button stops the stage from starting.
        if (buttonObj.gameObject.transform.GetChild(0).GetChild(0).GetChild(4).gameObject.activeSelf)
        {
            return;
        }
        // The button name is kept as a string on SceneHandler and saved as an integer under
        // CURRENT_STAGE, and then the game scene loads.
        SingletonMonoBehaviour<SceneHandler>.Instance.CurrentStageNumber = buttonObj.name;
        SingletonMonoBehaviour<CommonObjectManager>.Instance.SetIntToPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE, int.Parse(buttonObj.name));
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneHandler.SceneName.GameScene);
    }

}
