/*
 * Changes scenes behind a fade. SceneChange builds a transition panel from a Resources prefab
 * under this object on first use, stores the target name and, a moment later, plays the panel's
 * color tween forward. When that tween finishes, the scene is loaded and the tween plays in
 * reverse. When the reverse finishes, the panel is destroyed, so the next change builds a new one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using uTools;

public class SceneHandler : SingletonMonoBehaviour<SceneHandler>
{
    #region PUBLIC
    /// <summary>
    /// Names passed to SceneManager.LoadScene; each must match a scene in the build settings.
    /// </summary>
    public static class SceneName
    {
        public const string GameScene = "LineRiderGame";
        public const string StagePage = "StagePage";
        public const string StartPage = "StartPage";
        public const string CategoryScene = "CategoryScene";
        public const string CoinShopScene = "CoinShopScene";
        public const string SettingsScene = "SettingsScene";
    }
    [HideInInspector]
    public string CurrentStageNumber = string.Empty;
    #endregion

    #region PRIVATE
    private string _changeSceneName = string.Empty;
    private GameObject _transitionPanelObject;
    #endregion

    #region PUBLIC
    /// <summary>
    /// A second call before the fade ends only replaces the stored name, so the last requested
    /// scene is the one loaded. Invoke finds SceneChangeFadeIn by its string name, so renaming that
    /// method breaks this call without an error.
    /// </summary>
    public void SceneChange(string scene_name)
    {
        if(_transitionPanelObject == null)
        {
            _transitionPanelObject = GameObject.Instantiate(Resources.Load(ConstantsManager.TRANSITION_PREFAB) as GameObject);
            // Passing false keeps the prefab's local layout instead of its world position; scale
            // and position are then reset to one and to the origin.
            _transitionPanelObject.transform.SetParent(this.transform, false);
            _transitionPanelObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _transitionPanelObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }

        _changeSceneName = scene_name;
        _transitionPanelObject.SetActive(true);
        Invoke("SceneChangeFadeIn", 0.01f);
    }

    private void SceneChangeFadeIn()
    {
        // If the panel no longer exists by now, the scene loads at once with no fade.
        if(_transitionPanelObject != null)
        {
            _transitionPanelObject.GetComponent<TweenColor>().enabled = true;
            _transitionPanelObject.GetComponent<TweenColor>().onFinished.RemoveAllListeners();
            _transitionPanelObject.GetComponent<TweenColor>().onFinished.AddListener(SceneChangeFadeOut);
            _transitionPanelObject.GetComponent<TweenColor>().Play(true);
        }
        else
        {
            SceneManager.LoadScene(_changeSceneName);
        }
    }

    /// <summary>
    /// Swapping the listener makes the next finish of the same tween, played backwards, destroy the
    /// panel instead of loading the scene again.
    /// </summary>
    private void SceneChangeFadeOut()
    {
        SceneManager.LoadScene(_changeSceneName);
        _transitionPanelObject.GetComponent<TweenColor>().onFinished.RemoveAllListeners();
        _transitionPanelObject.GetComponent<TweenColor>().onFinished.AddListener(DestroyFadePanel);
        _transitionPanelObject.GetComponent<TweenColor>().PlayReverse();
    }

    private void DestroyFadePanel()
    {
        if(_transitionPanelObject != null)
        {
            GameObject.Destroy(_transitionPanelObject);
            _transitionPanelObject = null;
        }
    }

    /// <summary>
    /// Each shortcut goes through the shared Instance rather than this, so it reaches the singleton
    /// even when called on another copy.
    /// </summary>
    public void GoToStartPage()
    {
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneName.StartPage);
    }

    public void GoToStagePage()
    {
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneName.StagePage);
    }

    public void GoToGameScene()
    {
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneName.GameScene);
    }

    public void GoToSettingsPage()
    {
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneName.SettingsScene);
    }

    public void GoToCategoryScene()
    {
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneName.CategoryScene);
    }

    public void GoToShopScene()
    {
        SingletonMonoBehaviour<SceneHandler>.Instance.SceneChange(SceneName.CoinShopScene);
    }
    #endregion
}
