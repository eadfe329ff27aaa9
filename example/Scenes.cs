/*
 * Builds every scene in code instead of from scene files: Register hands each scene name its
 * builder, and Host.Start calls it before the first scene loads. Every builder first calls Page,
 * which adds the shared managers when there are none yet, plus a camera and a canvas with the
 * header, footer and popup. The builder then adds that scene's own objects under the returned
 * canvas and binds its buttons to the components just made. Objects are found later by their names
 * and tags, so the names chosen here are the paths Host.Find takes, such as
 * Canvas/Popup/Gift/Code.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Spine.Unity;
using uTools;

// The host's part of the six scenes: the objects, tags, components, children and button wiring that Unity's scene
// files and inspector would hold. The canvas is scaled 0.01, so its local units are the pixels of the 1080 x 1920 screen
// around its centre.
public static class Scenes
{
	/// <summary>
	/// Register must run before any of these scenes loads, so that each scene name already has a
	/// builder.
	/// </summary>
	public static void Register () {
		EngineHost.RegisterScene (SceneHandler.SceneName.StartPage, StartPage);
		EngineHost.RegisterScene (SceneHandler.SceneName.StagePage, StagePage);
		EngineHost.RegisterScene (SceneHandler.SceneName.GameScene, GameScene);
		EngineHost.RegisterScene (SceneHandler.SceneName.CategoryScene, CategoryScene);
		EngineHost.RegisterScene (SceneHandler.SceneName.CoinShopScene, CoinShopScene);
		EngineHost.RegisterScene (SceneHandler.SceneName.SettingsScene, SettingsScene);
	}

	/// <summary>
	/// The components come as Types, so the generic AddComponent&lt;T&gt; is closed over each one
	/// by reflection and invoked in the order given. Passing false to SetParent keeps the local
	/// position, rotation and scale, so the positions set later are in the parent's units.
	/// </summary>
	static GameObject Make (GameObject parent, string name, params Type[] components) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform, false);
		}
		foreach (Type type in components) {
			typeof(GameObject).GetMethod ("AddComponent", Type.EmptyTypes).MakeGenericMethod (type).Invoke (go, null);
		}
		return go;
	}

	/// <summary>
	/// A null onClick leaves the button with no listener, so a tap on it only steps frames; many
	/// header, footer and popup buttons are made this way.
	/// </summary>
	static GameObject Button (GameObject parent, string name, UnityAction onClick) {
		GameObject go = Make (parent, name, typeof(Button), typeof(Image));
		if (onClick != null) {
			go.GetComponent<Button> ().onClick.AddListener (onClick);
		}
		return go;
	}

	/// <summary>
	/// It returns the object it hides so that it can wrap a call in place. Host's Tap rejects such
	/// an object as not shown, and Text prefixes "(hidden) " to what it shows.
	/// </summary>
	static GameObject Hidden (GameObject go) {
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// The tweener is added disabled, so it does not play on its own and stays still until
	/// something enables it.
	/// </summary>
	static T Tween<T> (GameObject go) where T : Tweener {
		T tween = go.AddComponent<T> ();
		tween.enabled = false;
		return tween;
	}

	// A panel that pops up: scaled to nothing until UIAnimationHandler pops it.
	static GameObject Popup (GameObject parent, string name, params Type[] components) {
		// The scale is zero rather than the object being inactive, so the popup stays active in
		// the hierarchy while it cannot be seen.
		GameObject go = Make (parent, name, components);
		Tween<TweenScale> (go);
		go.transform.localScale = Vector3.zero;
		return go;
	}

	/// <summary>
	/// The animation is frozen and the component disabled. The roulette passes null and so has no
	/// starting animation.
	/// </summary>
	static SkeletonGraphic Skeleton (GameObject parent, string name, string animation) {
		SkeletonGraphic skeleton = Make (parent, name).AddComponent<SkeletonGraphic> ();
		skeleton.startingAnimation = animation;
		skeleton.freeze = true;
		skeleton.enabled = false;
		return skeleton;
	}

	// What every page holds: the managers (made once and kept), the camera, the header, the footer and the popup.
	static GameObject Page (bool settingsButton) {
		// SceneHandler is added here, and the settings button below reads its Instance, so this
		// must come before the header is built. Later pages skip it because the
		// CommonObjectManager Instance is no longer null.
		if (SingletonMonoBehaviour<CommonObjectManager>.Instance == null) {
			Make (null, "Managers", typeof(CommonObjectManager), typeof(SceneHandler), typeof(ClickManager), typeof(UIAnimationHandler),
				typeof(PurchaseManager), typeof(GoogleAdMob), typeof(AdmobLosingInterstitial), typeof(AdmobCategoryInterstitial),
				typeof(AdmobRouleteVideo), typeof(AdMobShopVideo));
		}
		GameObject camera = Make (null, "Camera", typeof(Camera));
		camera.tag = "MainCamera";
		// 1920 screen pixels times the canvas scale of 0.01 make 19.2 world units, and an
		// orthographic size of 9.6 is half of that, so the view is exactly as tall as the screen.
		// A z of -10 puts the camera in front of the canvas at z 0.
		camera.GetComponent<Camera> ().orthographicSize = 9.6f;
		camera.transform.localPosition = new Vector3 (0f, 0f, -10f);
		GameObject canvas = Make (null, "Canvas");
		canvas.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);

		HeaderPanel header = Make (canvas, "Header", typeof(HeaderPanel)).GetComponent<HeaderPanel> ();
		// With the screen's half-height at 960 pixels, y 860 places the header near the top, and
		// the footer's -880 places it near the bottom.
		header.transform.localPosition = new Vector3 (0f, 860f, 0f);
		header._backButton = Hidden (Button (header.gameObject, "Back", null));
		Make (header._backButton, "Home", typeof(Image));
		Make (header._backButton, "Arrow", typeof(Image));
		header._coinButton = Button (header.gameObject, "Coins", null);
		header._coinButton.transform.localPosition = new Vector3 (350f, 0f, 0f);
		Make (header._coinButton, "Value", typeof(Text));
		Make (header._coinButton, "Count", typeof(Text));
		// Only the home page passes true, which binds the button to SceneHandler.GoToSettingsPage.
		// Every other page gets an inactive button with no listener. The cast gives both branches
		// of the conditional the same type.
		header._settingButton = Button (header.gameObject, "Settings", settingsButton ? SingletonMonoBehaviour<SceneHandler>.Instance.GoToSettingsPage : (UnityAction)null);
		header._settingButton.SetActive (settingsButton);
		header._refreshButton = Hidden (Button (header.gameObject, "Refresh", null));
		Make (header._refreshButton, "Icon", typeof(Image));
		Make (header._refreshButton, "Retry", typeof(Image));
		header._headerTitle = Make (header.gameObject, "Title", typeof(Text)).GetComponent<Text> ();

		GameObject footer = Make (canvas, "Footer", typeof(FooterOptionsHandler));
		footer.transform.localPosition = new Vector3 (0f, -880f, 0f);
		Button (footer, "NoAds", null);
		Button (footer, "Stage", null);
		// Make returns the Hint child, so Hidden hides the hint image while the Category button
		// itself stays shown.
		Hidden (Make (Button (footer, "Category", null), "Hint", typeof(Image)));
		Button (footer, "Shop", null);

		// The popup holds four panels, Message, Gift, Reward and Confirm, each hidden. Its buttons
		// get no listeners here.
		GameObject popup = Popup (canvas, "Popup", typeof(PopupPanel));
		GameObject message = Hidden (Make (popup, "Message"));
		Make (message, "Text", typeof(Text));
		Button (message, "OK", null);
		GameObject gift = Hidden (Make (popup, "Gift"));
		Make (gift, "Bg", typeof(Image));
		Make (gift, "Title", typeof(Text));
		Make (gift, "Error", typeof(Text));
		Make (gift, "Code", typeof(InputField));
		GameObject giftButtons = Make (gift, "Buttons");
		Button (giftButtons, "Cancel", null);
		Button (giftButtons, "Send", null);
		GameObject reward = Hidden (Make (popup, "Reward"));
		Skeleton (reward, "Animation", "bonus_coin");
		Make (reward, "Coins", typeof(Text));
		GameObject confirm = Hidden (Make (popup, "Confirm"));
		Make (confirm, "Bg", typeof(Image));
		Make (confirm, "Text", typeof(Text));
		GameObject confirmButtons = Make (confirm, "Buttons");
		Button (confirmButtons, "No", null);
		Button (confirmButtons, "Yes", null);
		// The canvas is returned so that each scene's builder adds its own objects under it.
		return canvas;
	}

	static void StartPage () {
		GameObject canvas = Page (true);
		// The gift code button of the home page.
		Button (canvas, "Gift", () => SingletonMonoBehaviour<PopupPanel>.Instance.InitForReferelCode (ConstantsManager.POPUP_Message.GetYourGiftTitle,
			result => SingletonMonoBehaviour<PopupPanel>.Instance.Hide ()));
	}

	static void StagePage () {
		GameObject canvas = Page (false);
		// The stage page is given a Groups parent holding ten group buttons and a Details panel.
		StageEnvironment stage = Make (canvas, "Stage", typeof(StageEnvironment)).GetComponent<StageEnvironment> ();
		stage._stageParentPanel = Make (canvas, "Groups");
		// The group buttons are named 0 to 9. Group is declared inside the loop, so each listener
		// passes its own group to StageDetailsOpen. The title adds level ranges to TEXT_LV: i = 0
		// gives 1-10 and i = 9 gives 91-100.
		for (int i = 0; i < 10; i++) {
			GameObject group = Button (stage._stageParentPanel, i.ToString (), null);
			group.GetComponent<Button> ().onClick.AddListener (() => stage.StageDetailsOpen (group));
			GameObject frame = Make (group, "Frame");
			Make (frame, "Bg", typeof(Image));
			Make (frame, "Title", typeof(Text)).GetComponent<Text> ().text = ConstantsManager.TITLE.TEXT_LV + (i * 10 + 1) + "-" + (i * 10 + 10);
			Make (frame, "Frame", typeof(Image));
			Hidden (Make (frame, "Lock", typeof(Image)));
		}
		stage._stageDetailsPanel = Make (canvas, "Details", typeof(StageDetails));
		TweenPosition slide = Tween<TweenPosition> (stage._stageDetailsPanel);
		// x 2000 is far beyond the screen's half-width of 540, so the panel starts off screen.
		// Setting from and to to that same point keeps the tween from moving it until they change.
		slide.from = slide.to = stage._stageDetailsPanel.transform.localPosition = new Vector3 (2000f, 1f, 1f);
		StageDetails details = stage._stageDetailsPanel.GetComponent<StageDetails> ();
		// Resources.Load gives null when nothing sits at that path, and the field is then left
		// null.
		details._stageItem = Resources.Load<GameObject> ("Prefab/StagePage/StageItem");
		details._content = Make (stage._stageDetailsPanel, "Content");
	}

	static void GameScene () {
		GameObject canvas = Page (false);
		// The tag lets other code find the panel by tag rather than by name. The star bar, the
		// start button and the rain below are tagged the same way.
		Make (canvas, "GamePanel", typeof(GamePanel), typeof(Image)).tag = ConstantsManager.TAG_GAME_PANEL;

		StarProgressBarHandler bar = Make (canvas, "StarBar", typeof(StarProgressBarHandler)).GetComponent<StarProgressBarHandler> ();
		bar.gameObject.tag = ConstantsManager.TAG_STAR_BAR_HANDLER;
		bar.transform.localPosition = new Vector3 (0f, 760f, 0f);
		bar._starLoadBar = Make (bar.gameObject, "Bar", typeof(Image), typeof(StarLoadBar)).GetComponent<StarLoadBar> ();
		bar._stageText = Make (bar.gameObject, "Stage", typeof(Text)).GetComponent<Text> ();
		bar._timerText = Make (bar.gameObject, "Timer", typeof(Text)).GetComponent<Text> ();

		// The game managers sit at the scene root, outside the canvas. Events must exist before
		// the start button and the popups are wired to it.
		GameObject manager = Make (null, "GameManager", typeof(GameEventManager), typeof(GameModelManager), typeof(LineCreator));
		GameEventManager events = manager.GetComponent<GameEventManager> ();
		manager.GetComponent<LineCreator> ().linePrefab = Resources.Load<GameObject> ("Prefab/GameScene/Line/Line");

		GameObject start = Button (canvas, "Start", events.StartButtonAction);
		start.tag = ConstantsManager.TAG_Start_Button;
		start.transform.localPosition = new Vector3 (0f, -700f, 0f);
		Hidden (Make (start, "Hand", typeof(Image)));

		// The result and gacha popups are handed to GameEventManager through its _resultPanel and
		// _gachaPanel fields.
		ResultPanel result = Popup (canvas, "Result", typeof(ResultPanel)).GetComponent<ResultPanel> ();
		events._resultPanel = result.gameObject;
		result._headerText = Make (result.gameObject, "Title", typeof(Text)).GetComponent<Text> ();
		result._starPanel = Make (result.gameObject, "Stars", typeof(StarRatingHandler));
		// This makes Star1 to Star3, each holding a disabled TweenScale.
		for (int i = 1; i <= 3; i++) {
			Tween<TweenScale> (Make (result._starPanel, "Star" + i, typeof(Image)));
		}
		result._freeCoinButton = Hidden (Button (result.gameObject, "FreeCoin", result.FreeCoinButtonAction));
		Hidden (Make (result._freeCoinButton, "Gacha", typeof(Image)));
		result._nextButton = Button (result.gameObject, "Next", result.NextButtonAction);
		Tween<TweenAlpha> (result._nextButton);
		result._retryButton = Button (result.gameObject, "Retry", result.RetryButtonAction);
		Tween<TweenAlpha> (result._retryButton);
		result._pinCategoryPoint = Make (result.gameObject, "CategoryPin");
		result._pinCategoryPoint.transform.localPosition = new Vector3 (0f, -760f, 0f);

		GachaPage gacha = Popup (canvas, "Gacha", typeof(GachaPage)).GetComponent<GachaPage> ();
		events._gachaPanel = gacha.gameObject;
		gacha._spinRoulette = Skeleton (gacha.gameObject, "Roulette", null).gameObject;
		gacha._resultPanel = Hidden (Make (gacha.gameObject, "Result"));
		Skeleton (gacha._resultPanel, "Animation", "bonus_coin");
		Make (gacha._resultPanel, "Coins", typeof(Text));
		gacha._spinbutton = Hidden (Button (gacha.gameObject, "Spin", null));
		Make (gacha._spinbutton, "Text", typeof(Text));
		gacha._nothanksbutton = Hidden (Button (gacha.gameObject, "NoThanks", null));

		// The rain is a root object outside the canvas, tagged with the stage water tag.
		GameObject rain = Make (null, "Rain", typeof(DigitalRuby.RainMaker.RainScript2D), typeof(AudioSource));
		rain.tag = ConstantsManager.TAG_Stage_Water;
	}

	static void CategoryScene () {
		GameObject canvas = Page (false);
		CategoryPageEnviroment category = Make (canvas, "Category", typeof(CategoryPageEnviroment)).GetComponent<CategoryPageEnviroment> ();
		GameObject tabs = Make (canvas, "Tabs");
		// Each tab button calls the matching Show method of the category component made just
		// above.
		Button (tabs, "Face", category.FacePanelShow);
		Button (tabs, "Hair", category.HairPanelShow);
		Button (tabs, "Wear", category.WearPanelShow);
		category._face_Panel = CostumeList<CostumeFacePanel> (canvas, "Faces");
		category._hair_Panel = CostumeList<CostumeHairPanel> (canvas, "Hairs");
		category._wear_Panel = CostumeList<CostumeWearPanel> (canvas, "Wears");
		category._tutorial_Hand = Hidden (Make (canvas, "TutorialHand", typeof(Image)));
		Tween<TweenPosition> (category._tutorial_Hand);
	}

	/// <summary>
	/// T is known here, so AddComponent&lt;T&gt; is called directly. The item prefab and an empty
	/// Content object are set for CostumePanel.Init to fill.
	/// </summary>
	static GameObject CostumeList<T> (GameObject canvas, string name) where T : CostumePanel {
		T panel = Make (canvas, name).AddComponent<T> ();
		panel._costumeItem = Resources.Load<GameObject> ("Prefab/CategoryScene/CostumeItem");
		panel._content = Make (panel.gameObject, "Content");
		return panel.gameObject;
	}

	static void CoinShopScene () {
		GameObject canvas = Page (false);
		CoinShopEnvironment shop = Make (canvas, "Shop", typeof(CoinShopEnvironment)).GetComponent<CoinShopEnvironment> ();
		// Each shop button calls the CoinShopEnvironment method for its pack.
		Button (shop.gameObject, "Coins900", shop.Coin900Coins);
		Button (shop.gameObject, "Coins5000", shop.Coin5000Coins);
		Button (shop.gameObject, "Coins11000", shop.Coin11000Coins);
		Button (shop.gameObject, "Coins24000", shop.Coin24000Coins);
		Button (shop.gameObject, "NoAds7000", shop.CoinAdExclusion7000Coins);
		Button (shop.gameObject, "Free100", shop.CoinFree100Coins);
	}

	static void SettingsScene () {
		GameObject canvas = Page (false);
		SettingEnvironment settings = Make (canvas, "Settings", typeof(SettingEnvironment)).GetComponent<SettingEnvironment> ();
		Button (settings.gameObject, "RemoveAds", settings.RemoveADS);
		// The restore button is kept on the settings component along with its hidden Loading
		// child, which carries a LoadingTimer.
		settings.restoreButton = Button (settings.gameObject, "Restore", settings.RestorePurchase);
		Hidden (Make (settings.restoreButton, "Loading", typeof(Image), typeof(LoadingTimer)));
		Button (settings.gameObject, "RateUs", settings.RateUS);
	}
}
