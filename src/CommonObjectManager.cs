/*
 * Keeps app-wide game state: wrappers over PlayerPrefs for saved ints and strings, in-memory
 * counters that decide when a review prompt or ad should show, and the back-navigation target for
 * the coin shop. Purchases come in by product id through CheckingForPurchaseID. It adds coins to
 * the saved balance through UpdateIAPCoins and sets the no-ads flags that
 * CheckForAdnetworkValidity reads. It also groups the rows of a CSV resource by their first column
 * and supplies helpers for random numbers and time formatting.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonObjectManager : SingletonMonoBehaviour<CommonObjectManager> {
	/**************   Review Parameter   *************/
	private int _store3StarWinAmount = 0;

	/**************  Interstatial Parameter   *************/
	private int _storePlayingCount = 0;

	/**************   Tutorial Parameter  *************/
	/*Indicating for first time open*/
	private bool _first_timer_flag = false;

	/**************   Flow Parameter    *************/
	/*Managing Backbutton from GoAndGive*/
	private ConstantsManager.PAGE_PREVIOUS_NAVIGTION backGameSceneFromCoinShop = ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_HOME;

	public static class PLAYER_PREF_KEY{
		public const string CURRENT_STAGE = "CURRENT_STAGE";
		public const string CURRENT_COINS = "CURRENT_COINS";
		public const string current_stage_ratings = "current_stage_rating_prefs";
		public const string COMPLETE_STAGE = "COMPLETE_STAGE";
		public const string complete_stage_segment = "complete_stage_segment_prefs";
		public const string CHARA_FACE = "CHARA_FACE_PREF";
		public const string CHARA_HAIR = "CHARA_HAIR_PREF";
		public const string CHARA_BODY = "CHARA_BODY_PREF";
		public const string CHARA_GIFT_HAIR = "chara_gift_hair_prefs";

		public const string NO_ADD_NON_CONSUMABLE = "NO_ADD_NON_CONSUMABLE";
		public const string NO_ADD_AND_COINS_NON_CONSUMABLE = "NO_ADD_AND_COINS_NON_CONSUMABLE";
		public const string COMPLETE_Restore_purchase = "complete_Restore_purchase_prefs";
	}

	public static class Category_Resource_Size{
		public const int CHARA_FACE = 13;
		public const int CHARA_HAIR = 21;
		public const int CHARA_BODY = 8;	
	}

	public int GetIntFromPref(string Key){
		// PlayerPrefs returns 0 for a key that was never saved, so unset purchase flags and the
		// coin balance on a fresh install read as 0.
		return PlayerPrefs.GetInt (Key);
	}

	public void SetIntToPref(string Key, int Value){
		PlayerPrefs.SetInt (Key, Value);
	}

	public string GetStringFromPref(string Key){
		return PlayerPrefs.GetString (Key);
	}

	public void SetStringToPref(string Key, string Value){
		PlayerPrefs.SetString (Key, Value);
	}

	public void ClearPref(){
		PlayerPrefs.DeleteAll ();
	}

	#region FlowPref
	public ConstantsManager.PAGE_PREVIOUS_NAVIGTION GetCoinShopBackButtonActivity(){
		return this.backGameSceneFromCoinShop;
	}

	public void SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION uE){
		this.backGameSceneFromCoinShop = uE;
	}
	#endregion

	#region Tutorial
	public void SetIsNotFirstTimeLoad(bool _val){
		_first_timer_flag = _val;
	}

	public bool GetIsNotFirstTimeLoad(){
		return _first_timer_flag;
	}
	#endregion

	#region REVIEW_PIC
	/*Review Show on particular win*/
	public bool IsGachaShow(bool uEnable){
		// Only a true argument counts a win. Starting from 0, a false call returns true because 0
		// % 5 is 0. Five true calls return false four times, then true.
		if (uEnable) {
			_store3StarWinAmount += 1;
		}
		bool uRet = false;
		int remamainder = this._store3StarWinAmount % 5;
		if (remamainder == 0) {
			uRet = true;
		}
		return uRet;
	}
	#endregion

	#region InterstatialAds
	public bool IsResultInterstatialShow(int incrementedValue){
		// With increments of 1 from 0, the results go false, true, false, true. An increment of 0
		// re-tests the total without advancing it. IsResultRectangleShow reads this same total, so
		// at 6 both checks are true.
		this._storePlayingCount += incrementedValue;
		if (this._storePlayingCount % 2 == 0) {
			return true;
		}
		return false;
	}

	public bool IsResultRectangleShow(){
		/*Result Rectangle Ads of Every 3rd Game Exit*/
		if (this._storePlayingCount % 3 == 0) {
			return true;
		}
		return false;
	}
	#endregion

	#region IAP
	/// <summary>
	/// Ids are compared ordinally, so case matters. An unknown id changes nothing and returns
	/// false.
	/// </summary>
	public bool CheckingForPurchaseID(string definitionId){
		bool uCheckData = true;
		if (string.CompareOrdinal (definitionId, ConstantsManager.IAP_PRODUCT_ID.COINS11000) == 0) {
			UpdateIAPCoins (11000, ConstantsManager.IAP_PRODUCT_ID.COINS11000);
		} else if (string.CompareOrdinal (definitionId, ConstantsManager.IAP_PRODUCT_ID.COINS5000) == 0) {
			UpdateIAPCoins (5000, ConstantsManager.IAP_PRODUCT_ID.COINS5000);
		} else if (string.CompareOrdinal (definitionId, ConstantsManager.IAP_PRODUCT_ID.COINS24000) == 0) {
			UpdateIAPCoins (24000, ConstantsManager.IAP_PRODUCT_ID.COINS24000);
		} else if (string.CompareOrdinal (definitionId, ConstantsManager.IAP_PRODUCT_ID.COINS900) == 0) {
			UpdateIAPCoins (900, ConstantsManager.IAP_PRODUCT_ID.COINS900); 
		} else if (string.CompareOrdinal (definitionId, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS7000COINS) == 0) {
			// UpdateIAPCoins repeats this flag write and the start-page navigation for both
			// remove-ads ids.
			this.SetIntToPref (CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_AND_COINS_NON_CONSUMABLE, 1);
			UpdateIAPCoins (7000, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS7000COINS); 
			SceneHandler.Instance.GoToStartPage ();
		} else if(string.CompareOrdinal (definitionId, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS240) == 0){
			this.SetIntToPref (CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_NON_CONSUMABLE, 1);
			UpdateIAPCoins (0, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS240);
			SceneHandler.Instance.GoToStartPage ();
		} else {
			uCheckData = false;
		}
		return uCheckData;
	}



	/// <summary>
	/// The saved balance is read, added to and written back. Zero coins skips the write but still
	/// refreshes the header and applies the remove-ads steps.
	/// </summary>
	public void UpdateIAPCoins(int buyingCoins, string appStoreID){
		if (buyingCoins != 0) {
			int PrevCoins = this.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.CURRENT_COINS);
			PrevCoins += buyingCoins;
			this.SetIntToPref (CommonObjectManager.PLAYER_PREF_KEY.CURRENT_COINS, PrevCoins);
		}

		if (HeaderPanel.Instance != null) {
			HeaderPanel.Instance.ShowHeaderCoins (true);
		}

		if (string.Equals (appStoreID, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS7000COINS, System.StringComparison.Ordinal)
			|| string.Equals (appStoreID, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS240, System.StringComparison.Ordinal)) {
			if (string.Equals (appStoreID, ConstantsManager.IAP_PRODUCT_ID.REMOVEADS7000COINS, System.StringComparison.Ordinal)) {
				this.SetIntToPref (CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_AND_COINS_NON_CONSUMABLE, 1);
			} else {
				this.SetIntToPref (CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_NON_CONSUMABLE, 1);
			}
			SceneHandler.Instance.GoToStartPage ();
		}
	}

	public bool CheckForAdnetworkValidity(){
		// Ads are allowed unless either flag is exactly 1, so a fresh install returns true.
		int isNoAdsPurchased = this.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_NON_CONSUMABLE);
		if (isNoAdsPurchased == 1) {
			return false;
		}

		int isNoAdsBigPurchased = this.GetIntFromPref (CommonObjectManager.PLAYER_PREF_KEY.NO_ADD_AND_COINS_NON_CONSUMABLE);
		if (isNoAdsBigPurchased == 1) {
			return false;
		}

		return true;
	}
	#endregion

	#region Costume

	/// <summary>
	/// Reads keys built from Key plus a 1-based index. For example, "CHARA_FACE_PREF" with
	/// arraySize 13 reads CHARA_FACE_PREF1 through CHARA_FACE_PREF13. An arraySize of 0 or less
	/// gives an empty list.
	/// </summary>
	public List<int> GetCategoryPurchaseListFromPref(string Key, int arraySize){
		List<int> categoryDataList = new List<int> ();
		for (int i = 1; i <= arraySize; i++) {
			categoryDataList.Add (PlayerPrefs.GetInt (Key + i));
		}
		return categoryDataList;
	}
	#endregion

	void Start () {
		// Keeps this object and its in-memory counters alive across scene loads.
		DontDestroyOnLoad (gameObject);
	}

	void Update () {

	}

	/// <summary>
	/// Groups rows by the integer in their first column and keeps file order within each group.
	/// Each stored array still holds that key at index 0. Splitting on '\n' alone leaves any '\r'
	/// on the last field of a row.
	/// </summary>
	public Dictionary<int, List<string[]>> LoadDataCSV(string filename){
		Dictionary<int,List<string[]>> dictVal = new Dictionary<int, List<string[]>> ();
		TextAsset data=Resources.Load(ConstantsManager.RESOURCES_CSV+filename) as TextAsset;
		string dataString=data.text;
		string[] records=dataString.Split(new char[]{ '\n' });

		foreach (string record in records) {
			string[] fields = record.Split (new char[]{ ',' });
			if (fields.Length > 0) {
				// Skips blank lines such as a trailing newline. Every other first field must parse
				// as an int, or int.Parse throws.
				if (string.IsNullOrEmpty (fields [0])) {
					continue;
				}
				int keys = int.Parse (fields [0]);
				if (dictVal.ContainsKey(keys)) {
					dictVal [keys].Add (fields);
				} else {
					List<string[]> listData = new List<string[]> ();
					listData.Add (fields);
					dictVal.Add (keys, listData);
				}
			}
		}
		return dictVal;
	}

	public int CreateANumberBetweenRange(int from, int to)
	{
		// The int overload excludes the upper bound, so (0, 3) yields 0, 1 or 2.
		return UnityEngine.Random.Range(from, to);
	}

	public float CreateANumberBetweenRange(float from, float to)
	{
		return UnityEngine.Random.Range (from, to);
	}

	public string FloatToTime(float toConvert){
		// 125.7 gives floor(2.095) = 2 minutes and floor(5.7) = 5 seconds, so the result is
		// "02:05". The "00" format pads but does not cap, so 6000 gives "100:00".
		string minutes = Mathf.Floor(toConvert / 60).ToString("00");
		string seconds = Mathf.Floor(toConvert % 60).ToString ("00");
		return string.Format ("{0}:{1}", minutes, seconds);
	}
}
