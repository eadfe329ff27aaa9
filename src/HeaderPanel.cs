/*
 * Drives the shared header bar: back, coin, settings and refresh buttons plus a title text, all
 * assigned in the Inspector. Each switch method adds the given action as a click listener when
 * turned on, removes all listeners when turned off, and sets the button's active state. The coin
 * text is filled from the saved CURRENT_COINS balance, either at once or letter by letter through
 * a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class HeaderPanel : SingletonMonoBehaviour<HeaderPanel> {

	[SerializeField]
	public GameObject _backButton;

	[SerializeField]
	public GameObject _coinButton;

	[SerializeField]
	public GameObject _settingButton;

	[SerializeField]
	public GameObject _refreshButton;

	[SerializeField]
	public Text _headerTitle;

	void Start () {
		ShowHeaderCoins (false);
	}

	/// <summary>
	/// Turning the button on again without turning it off first adds the action a second time, so
	/// it runs twice per click. This variant shows child 0 and hides child 1;
	/// BackButtonSwitchWithBackImage does the reverse.
	/// </summary>
	public void BackButtonSwitch(bool isOn, UnityAction ActEvent = null, string title = null){
		if (isOn) {
			_backButton.GetComponent<Button> ().onClick.AddListener(ActEvent);
			_backButton.transform.GetChild (0).gameObject.SetActive (true);
			_backButton.transform.GetChild (1).gameObject.SetActive (false);
		} else if(!isOn) {
			_backButton.GetComponent<Button> ().onClick.RemoveAllListeners();
		}
		_backButton.SetActive (isOn);
	}

	public void BackButtonSwitchWithBackImage(bool isOn, UnityAction ActEvent = null, string title = null){
		if (isOn) {
			_backButton.GetComponent<Button> ().onClick.AddListener(ActEvent);
			_backButton.transform.GetChild (0).gameObject.SetActive (false);
			_backButton.transform.GetChild (1).gameObject.SetActive (true);
		} else if(!isOn) {
			_backButton.GetComponent<Button> ().onClick.RemoveAllListeners();
		}
		_backButton.SetActive (isOn);
	}

	public void HeaderTextChange(string title){
		// A null title leaves the current text unchanged.
		if (title != null && _headerTitle != null) {
			_headerTitle.text = title;
		}
	}

	public void CoinButtonSwitch(bool isOn, UnityAction ActEvent = null, string coinCount = null){
		if (coinCount != null && _coinButton != null) {
			// coinCount must be an integer string, because int.Parse throws otherwise. For
			// example, "12345" is shown with group separators as "12,345". This method writes to
			// child 1, while ShowHeaderCoins writes to child 0.
			_coinButton.gameObject.transform.GetChild (1).GetComponent<Text>().text = string.Format("{0:#,#}", int.Parse(coinCount));
		}
		if (isOn) {
			_coinButton.GetComponent<Button> ().onClick.AddListener(ActEvent);
		} else if(!isOn) {
			_coinButton.GetComponent<Button> ().onClick.RemoveAllListeners();
		}
		_coinButton.SetActive (isOn);
	}

	public void SettingButtonSwitch(bool isOn, UnityAction ActEvent = null){
		if (isOn) {
			_settingButton.GetComponent<Button> ().onClick.AddListener(ActEvent);
		} else if(!isOn) {
			_settingButton.GetComponent<Button> ().onClick.RemoveAllListeners();
		}
		_settingButton.SetActive (isOn);
	}

	public void RefreshButtonSwitch(bool isOn, UnityAction ActEvent = null, bool showRefreshImage = false){
		if (isOn) {
			_refreshButton.GetComponent<Button> ().onClick.AddListener(ActEvent);
			// True shows child 1 and hides child 0; false shows child 0 and hides child 1.
			if (showRefreshImage) {
				_refreshButton.transform.GetChild (0).gameObject.SetActive (false);
				_refreshButton.transform.GetChild (1).gameObject.SetActive (true);
			} else {
				_refreshButton.transform.GetChild (0).gameObject.SetActive (true);
				_refreshButton.transform.GetChild (1).gameObject.SetActive (false);
			}
		} else if(!isOn) {
			_refreshButton.GetComponent<Button> ().onClick.RemoveAllListeners();
		}
		_refreshButton.SetActive (isOn);
	}

	public void ShowHeaderCoins(bool showAnimation){
		int checkCoins = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.CURRENT_COINS);
		// The "#,#" format prints nothing for 0, so a zero balance is shown as "0000". A balance
		// of 1234 becomes "1,234", using the current culture's separator.
		string  coinString = (checkCoins == 0) ? "0000" : checkCoins.ToString("#,#");
		if (coinString != null && _coinButton != null) {
			GameObject coinObj = _coinButton.gameObject.transform.GetChild (0).gameObject;
			coinObj.GetComponent<Text> ().text = string.Empty;
			// The text is cleared first so that the letters the coroutine appends build the whole
			// string up from empty.
			if (showAnimation) {
				coinObj.GetComponent<Text> ().text = string.Empty;
				StartCoroutine (TypeText (coinString, coinObj));
			} else {
				coinObj.GetComponent<Text> ().text = coinString;
			}
		}
	}

	IEnumerator TypeText(string message, GameObject coinObj){
		// Each character waits one frame and then 0.1 seconds, so "1,234" takes at least half a
		// second to appear in full.
		foreach (char letter in message.ToCharArray()) {
			coinObj.GetComponent<Text>().text += letter;
			yield return 0;
			yield return new WaitForSeconds (.1f);
		}
	}

	/// <summary>
	/// Greys the back button's first image, the coin button and the refresh button's second image,
	/// skipping any that are not assigned.
	/// </summary>
	public void ColorFromTutorial(){
		Color butt = Color.gray;
		if (_backButton != null) {
			_backButton.transform.GetChild (0).GetComponent<Image> ().color = butt;
		}
		if (_coinButton != null) {
			_coinButton.GetComponent<Image> ().color = butt;
		}
		if (_refreshButton != null){
			_refreshButton.transform.GetChild (1).GetComponent<Image> ().color = butt;
		}
	}
}
