/*
 * Runs a reward popup that plays one Spine animation on the roulette object and then grants coins.
 * Init picks the mode from CommonObjectManager.IsGachaShow. In gacha mode the animation plays at
 * once. Otherwise it stays paused until the spin button is pressed. In both modes the animation's
 * Complete event leads to ShowResultPageFromGacha, which credits the coins and shows the result
 * panel. When the result panel's own animation completes, ResultPanelTapDown closes everything.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using Spine;

public class GachaPage : SingletonMonoBehaviour<GachaPage>, IPointerDownHandler {

	// SpineSKeketonAnimation
	[SerializeField]
	public	GameObject		_resultPanel;
	[SerializeField]
	public	GameObject		_spinRoulette;

	// button
	[SerializeField]
	public	GameObject		_spinbutton;
	[SerializeField]
	public	GameObject		_nothanksbutton;

	/// <summary>
	/// Reward amount chosen by UpdateAnimationName together with animationName; both are later
	/// passed to UpdateIAPCoins and shown on the result panel.
	/// </summary>
	int coins;
	string animationName;

	SkeletonGraphic			skeletonGraphic;
	bool					ShowGacha;

	/// <summary>
	/// In gacha mode the animation is always "gacha" and the amount is a random entry of
	/// GACHA_LIST. In roulette mode a random ROULETTE_ANIMATION name is picked and the amount is
	/// read from that name itself.
	/// </summary>
	void UpdateAnimationName () {
		if (ShowGacha) {
			animationName = "gacha";
			coins = ConstantsManager.GACHA_LIST [UnityEngine.Random.Range (0, ConstantsManager.GACHA_LIST.Length)];
		} else {
			int tAnimaiton = UnityEngine.Random.Range(0, ConstantsManager.ROULETTE_ANIMATION.Length);
			animationName = ConstantsManager.ROULETTE_ANIMATION[tAnimaiton];
			// The text after the last underscore becomes the amount, so a name ending in "_500"
			// yields 500. Int32.Parse throws FormatException if that part is not an integer.
			string[] array = animationName.Split ('_');
			if (array.Length > 0) {
				string tTemporayCoinValue = array [array.Length - 1];
				coins = Int32.Parse (tTemporayCoinValue);
			} else {
				coins = ConstantsManager.GACHA_LIST [UnityEngine.Random.Range (0, ConstantsManager.GACHA_LIST.Length)];
			}
		}
	}

	// Create Spine Animation
	void CreateSkGraphic () {
		skeletonGraphic = _spinRoulette.GetComponent<SkeletonGraphic> ();
		skeletonGraphic.timeScale = 1f;
		skeletonGraphic.startingLoop = false;
		skeletonGraphic.startingAnimation = animationName;
		// Initialize(true) rebuilds the skeleton with startingAnimation, so animationName must
		// already be set when this runs. Init therefore calls UpdateAnimationName first.
		skeletonGraphic.Initialize (true);
		skeletonGraphic.AnimationState.SetAnimation (0, animationName, false);
		// Paused on the first frame; Init (gacha mode) or Spin unfreezes it to start playback.
		skeletonGraphic.freeze = true;
		skeletonGraphic.enabled = true;

	}

	// initialize methods
	public	void	Init() {
		// get current gacha status
		ShowGacha	= SingletonMonoBehaviour<CommonObjectManager>.Instance.IsGachaShow(false);
		_spinbutton.SetActive (false);
		_nothanksbutton.SetActive (false);
		_resultPanel.SetActive (false);
		// The button setup above hides everything first, so only the controls for the chosen mode
		// become visible afterwards.
		UpdateAnimationName ();
		CreateSkGraphic ();
		// Gacha status ON -> start animation
		if (this.ShowGacha) {
			if (skeletonGraphic != null) {
				// Track 0 is set with loop false, so Complete fires when the single playback ends
				// and moves straight to the result panel.
				skeletonGraphic.AnimationState.Complete += delegate(TrackEntry a) {
					this.ShowResultPageFromGacha();
				};
				skeletonGraphic.freeze = false;
			}
		}
		// gacha status OFF -> show spin button
		else {
			_spinbutton.SetActive (true);
			_spinbutton.gameObject.transform.GetChild(0).GetComponent<Text>().text = "SPIN";
			_spinbutton.gameObject.GetComponent<Button> ().onClick.AddListener (Spin);
			_nothanksbutton.gameObject.GetComponent<Button> ().onClick.AddListener (NoThanks);
		}
	}


	//When animation is complete, button will show
	void ShowResultPageFromGacha() {

		SingletonMonoBehaviour<CommonObjectManager>.Instance.UpdateIAPCoins (coins, animationName);
		_resultPanel.SetActive (true);
		// coins value change
		_resultPanel.gameObject.transform.GetChild(1).GetComponent<Text>().text = coins.ToString ("#,#");
		// The result panel expects child 0 to hold a SkeletonGraphic and child 1 a Text. The "#,#"
		// format above shows 1500 as "1,500", and a value of 0 produces empty text.
		_resultPanel.gameObject.transform.GetChild(0).GetComponent<SkeletonGraphic>().enabled = true;
		_resultPanel.gameObject.transform.GetChild (0).GetComponent<SkeletonGraphic> ().freeze = false;

		// close the result panel when its animation is complete
		_resultPanel.gameObject.transform.GetChild (0).GetComponent<SkeletonGraphic> ().AnimationState.Complete +=  delegate(TrackEntry a) {
			// The result panel closes itself when its animation ends, with no tap needed.
			ResultPanelTapDown();
		};
	}

	//click panel, and game will not move on the mode
	public void OnPointerDown (PointerEventData eventData) {
		// Any pointer press on this page's object closes the popup, whatever state it is in.
		NoThanks();
	}

	//最後にSTARティーブの表示
	public	void	ResultPanelTapDown() {
		// The panel is reset before the popup close animation, and the header coins are shown
		// last.
		DisableResultPanel ();
		NoThanks();
		SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins (true);
	}

	//クリックしたら結果ペイジを閉じる
	private	void	DisableResultPanel() {
		_resultPanel.gameObject.transform.GetChild (0).GetComponent<SkeletonGraphic> ().freeze = true;
		_resultPanel.gameObject.transform.GetChild (0).GetComponent<SkeletonGraphic> ().enabled = false;
		// Rewinds the result animation to "bonus_coin" on track 0 while it is frozen, so the next
		// showing starts from the beginning.
		_resultPanel.gameObject.transform.GetChild (0).GetComponent<SkeletonGraphic> ().AnimationState.SetAnimation(0, "bonus_coin", false);
		_resultPanel.SetActive (false);
	}

	//スピンボタンクリック
	void	Spin() {
		_spinbutton.SetActive (false);
		if (skeletonGraphic != null) {
			skeletonGraphic.freeze = false;
			// In roulette mode the Complete handler is attached here rather than in Init, just
			// before playback is unfrozen.
			skeletonGraphic.AnimationState.Complete += delegate(TrackEntry a) {
				this.ShowResultPageFromGacha();
			};
		}
	}

	//NO Thanksボタンクリックはホームページに戻る
	void	NoThanks() {
		SingletonMonoBehaviour<UIAnimationHandler>.Instance.PanelPopupCloseAnimate(this.gameObject);
	}
		
}
