/*
 * Connects the footer's four child buttons, by child index, to the no-ads purchase, stage,
 * category and shop actions. Each handler first has to pass ClickManager's gate. In the game
 * scene, while a tutorial state other than NULL is running, the no-ads, stage and shop handlers
 * stop. The category handler instead records the game page as the coin shop's back target and
 * carries on. Stage, category and shop clear the pending purchase before changing scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FooterOptionsHandler : SingletonMonoBehaviour<FooterOptionsHandler> {

	void Start () {
		gameObject.transform.GetChild (0).GetComponent<Button>().onClick.AddListener (delegate { NoAdds(); });
		gameObject.transform.GetChild (1).GetComponent<Button>().onClick.AddListener (delegate { Stage(); });
		// When child 2's own Button is disabled, the listener goes on that child's second child
		// instead, so the category action can still be reached.
		if (gameObject.transform.GetChild (2).GetComponent<Button> ().enabled) {
			gameObject.transform.GetChild (2).GetComponent<Button>().onClick.AddListener (delegate { Category(); });
		} else {
			gameObject.transform.GetChild (2).GetChild (1).GetComponent<Button>().onClick.AddListener (delegate { Category(); });
		}
		gameObject.transform.GetChild (3).GetComponent<Button>().onClick.AddListener (delegate { Shop(); });
	}

	/*Top down sequenciel*/
	void NoAdds(){
		if (!ClickManager.Instance.isClickEvent ()) {
			return;
		}

		if (SceneManager.GetActiveScene ().name == SceneHandler.SceneName.GameScene && GameEventManager.Instance.GetTutorialRunning () != ConstantsManager.GAME_TUTORIAL_STATE.NULL) {
			return;
		}

		// Only the remove-ads-only flag is checked. A value of 0, which includes a flag that was
		// never saved, starts the REMOVEADS240 purchase; any other value shows the eligibility
		// popup.
		if (CommonObjectManager.Instance.GetIntFromPref(CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_NON_CONSUMABLE) == 0) {
			PurchaseManager.Instance.BuyProductID (ConstantsManager.IAP_PRODUCT_ID.REMOVEADS240);
		} else {
			PopupPanel.Instance.Init (ConstantsManager.POPUP_Message.NoADSEligibity);
		}
	}

	void Stage(){
		if (!ClickManager.Instance.isClickEvent ()) {
			return;
		}

		if (SceneManager.GetActiveScene ().name == SceneHandler.SceneName.GameScene && GameEventManager.Instance.GetTutorialRunning () != ConstantsManager.GAME_TUTORIAL_STATE.NULL) {
			return;
		}

		PurchaseManager.Instance.RemovePurchase ();
		SceneHandler.Instance.GoToStagePage ();
	}

	void Category(){
		if (!ClickManager.Instance.isClickEvent ()) {
			return;
		}

		if (SceneManager.GetActiveScene ().name == SceneHandler.SceneName.GameScene && GameEventManager.Instance.GetTutorialRunning () != ConstantsManager.GAME_TUTORIAL_STATE.NULL) {
			CommonObjectManager.Instance.SetCoinShopBackButtonActivity (ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_GAME);
		}
		PurchaseManager.Instance.RemovePurchase ();
		SceneHandler.Instance.GoToCategoryScene ();
	}

	void Shop(){
		if (!ClickManager.Instance.isClickEvent ()) {
			return;
		}

		if (SceneManager.GetActiveScene ().name == SceneHandler.SceneName.GameScene && GameEventManager.Instance.GetTutorialRunning () != ConstantsManager.GAME_TUTORIAL_STATE.NULL) {
			return;
		}

		PurchaseManager.Instance.RemovePurchase ();
		SceneHandler.Instance.GoToShopScene ();
	}

	/// <summary>
	/// Greys the shop button and activates the first child of child 2.
	/// </summary>
	public void ColorFromTutorial(){
		Color butt = Color.gray;
		gameObject.transform.GetChild (3).GetComponent<Image>().color = butt;
		gameObject.transform.GetChild (2).GetChild(0).gameObject.SetActive(true);
	}
}
