/*
 * Drives the costume category scene. Start sets up the header buttons and ads, loads and caches
 * the costume CSV, then shows the face panel. GetCostumeInfomationByType turns the CSV rows of one
 * category into models that carry the saved purchase flags and the saved selection. The GoToBuy
 * handlers parse the tapped button's name and pass it to OpenShop, which confirms a purchase,
 * opens the coin shop, or switches the equipped item. When the stored previous-page marker is
 * PAGE_GAME, a tutorial hand appears and blocks panel switching until GoToBuyFace hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class CategoryPageEnviroment : SingletonMonoBehaviour<CategoryPageEnviroment>
{
    [SerializeField]
    public GameObject _face_Panel;
    [SerializeField]
    public GameObject _hair_Panel;
    [SerializeField]
    public GameObject _wear_Panel;
    [SerializeField]
    public GameObject _tutorial_Hand;
    /// <summary>
    /// Costume CSV rows as returned by LoadDataCSV. LoadCategoryCSV fills them once, and
    /// GetItemFromCategoryCSV reads them by position.
    /// </summary>
    Dictionary<int, List<string[]>> _categoryCSVList;

    // Use this for initialization

    void Start()
    {
        //Header panel settings
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(false, null, null);
        // The back button is cleared first and then BackButtonAction is registered, so any handler
        // left by another scene is replaced. The coin button is reset the same way below.
        SingletonMonoBehaviour<HeaderPanel>.Instance.BackButtonSwitch(true, BackButtonAction, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins(false);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(false, null, null);
        SingletonMonoBehaviour<HeaderPanel>.Instance.CoinButtonSwitch(true, ShopButtonAction, null);
        // The CSV must be loaded before FacePanelShow, because GetCostumeInfomationByType reads
        // _categoryCSVList without loading it itself.
        LoadCategoryCSV();
        FacePanelShow();
        SingletonMonoBehaviour<GoogleAdMob>.Instance.ShowFooterBanner();
        // Loading starts only when no interstitial is ready, so an ad that is already loaded is
        // not requested again.
        if (!SingletonMonoBehaviour<AdmobCategoryInterstitial>.Instance.CanShowInterstitial())
        {
            SingletonMonoBehaviour<AdmobCategoryInterstitial>.Instance.StartInterstitial(); //Interstitial video Load
        }
        //<!START> PURCHASE BACK BUTTON HANDLER
        if (SingletonMonoBehaviour<CommonObjectManager>.Instance.GetCoinShopBackButtonActivity() == ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_GAME)
        {
            // The marker is set back to PAGE_HOME, so later visits that were not opened from the
            // game do not show the hand again.
            SingletonMonoBehaviour<CommonObjectManager>.Instance.SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_HOME);
            // FacePanelShow has already run above, so the face panel is set up before the hand
            // becomes active. From then on the panel show methods return early until GoToBuyFace
            // hides the hand.
            if (_tutorial_Hand != null)
            {
                _tutorial_Hand.SetActive(true);
                SingletonMonoBehaviour<UIAnimationHandler>.Instance.EnablePositionAnimation(_tutorial_Hand);
            }
        }
        //<!END> PURCHASE BACK BUTTON HANDLER
    }


    public void SpriteLoadFromFolder()
    {
        Sprite[] spriteWearList = Resources.LoadAll<Sprite>(ConstantsManager.SpriteLoad.CHARA_BODY_FOLDER);
        Sprite[] spriteFaceList = Resources.LoadAll<Sprite>(ConstantsManager.SpriteLoad.CHARA_FACE_FOLDER);
        Sprite[] spriteHairList = Resources.LoadAll<Sprite>(ConstantsManager.SpriteLoad.CHARA_HAIR_FOLDER);
    }

    /// <summary>
    /// ElementAt picks the entry by enumeration position, not by dictionary key, so index 0 is the
    /// first entry in the dictionary's order. An index at or beyond Count throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public List<string[]> GetItemFromCategoryCSV(int index)
    {
        List<string[]> itemDetails = _categoryCSVList.ElementAt(index).Value;
        return itemDetails;
    }

    public void LoadCategoryCSV()
    {
        // The CSV is loaded only when nothing is cached, so repeated calls keep the rows already
        // loaded.
        if (_categoryCSVList == null || _categoryCSVList.Count == 0)
        {
            _categoryCSVList = SingletonMonoBehaviour<CommonObjectManager>.Instance.LoadDataCSV(ConstantsManager.RESOURCES_CSV_COSTUME_LIST);
        }
    }

    /// <summary>
    /// Builds the models for one category. Each CSV row whose first record has column 1 equal to
    /// categoryType becomes a model, with the image name from column 2 and the price from column 3.
    /// idx counts matches from 1 and picks the purchase flag at idx - 1, while trackSortIndex
    /// counts from 0 and becomes the dictionary key. Example: rows of types 1, 2, 1 with
    /// categoryType 1 give keys 0 and 1, listIndex 1 and 2, and purchase flags [0] and [1]. The
    /// purchase list needs at least as many entries as there are matching rows.
    /// </summary>
    public Dictionary<int, CategoryModel> GetCostumeInfomationByType(int categoryType, string cKey, int arraySize)
    {
        Dictionary<int, CategoryModel> _categoryInfomation = new Dictionary<int, CategoryModel>();
        List<int> categoryPurchaseList = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetCategoryPurchaseListFromPref(cKey, arraySize);
        int idx = 1;
        int trackSortIndex = 0;
        for (int itemIndex = 0; itemIndex < _categoryCSVList.Keys.Count; itemIndex++)
        {
            List<string[]> _data = GetItemFromCategoryCSV(itemIndex);
            // A type or price that is not numeric makes int.Parse throw FormatException.
            int tempCategoryType = int.Parse(_data[0][1]);
            if (tempCategoryType == categoryType)
            {
                CategoryModel _model = new CategoryModel();
                _model.listIndex = idx;
                _model.categoryType = (ENUM_CATEGORY_TYPE)tempCategoryType;
                _model.categoryImage = _data[0][2];
                _model.categoryPrice = int.Parse(_data[0][3]);
                _model.categorySoled = categoryPurchaseList[idx - 1] != 0;
                string _nameWithIndex = GetImageName(cKey, categoryType);
                // An item is marked used when its image name equals the saved selection for cKey,
                // or the category default when nothing is saved.
                _model.categoryUsed = _model.categoryImage.Equals(_nameWithIndex);
                _categoryInfomation.Add(trackSortIndex, _model);
                trackSortIndex++;
                idx++;
            }
        }
        return _categoryInfomation;
    }

    //-------------------------------------UIConfiguration-----------------------------------------

    void BackButtonAction()
    {
        // isClickEvent gates each tap handler; when it returns false, the tap is dropped.
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToStartPage();
    }

    void ShopButtonAction()
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // Setting PAGE_COSTUME lets the coin shop's Start bind its back button to return to this
        // category scene.
        SingletonMonoBehaviour<CommonObjectManager>.Instance.SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_COSTUME);
        SingletonMonoBehaviour<SceneHandler>.Instance.GoToShopScene();
    }

    /// <summary>
    /// Returns the saved image name for cKey. When the saved string is empty, it falls back to the
    /// default sprite name for FACE, HAIR or WEAR; any other type keeps the empty string.
    /// </summary>
    private string GetImageName(string cKey, int type)
    {
        string imageName = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetStringFromPref(cKey);
        if (imageName.Length == 0)
        {
            switch (type)
            {
                case (int)ENUM_CATEGORY_TYPE.FACE:
                    imageName = ConstantsManager.SpriteLoad.DEFAULT_FACE;
                    break;
                case (int)ENUM_CATEGORY_TYPE.HAIR:
                    imageName = ConstantsManager.SpriteLoad.DEFAULT_HAIR;
                    break;
                case (int)ENUM_CATEGORY_TYPE.WEAR:
                    imageName = ConstantsManager.SpriteLoad.DEFAULT_WEAR;
                    break;
            }
        }
        return imageName;
    }

    public void FacePanelShow()
    {
        // While the tutorial hand is visible, this returns without switching panels. HairPanelShow
        // and WearPanelShow have the same guard.
        if (_tutorial_Hand != null && _tutorial_Hand.activeSelf)
        {
            return;
        }
        HidePanel((int)ENUM_CATEGORY_TYPE.FACE);
        _face_Panel.GetComponent<CostumeFacePanel>().Init();
    }

    public void HairPanelShow()
    {
        if (_tutorial_Hand != null && _tutorial_Hand.activeSelf)
        {
            return;
        }
        HidePanel((int)ENUM_CATEGORY_TYPE.HAIR);
        _hair_Panel.GetComponent<CostumeHairPanel>().Init();
    }

    public void WearPanelShow()
    {
        if (_tutorial_Hand != null && _tutorial_Hand.activeSelf)
        {
            return;
        }
        HidePanel((int)ENUM_CATEGORY_TYPE.WEAR);
        _wear_Panel.GetComponent<CostumeWearPanel>().Init();
    }

    /// <summary>
    /// Activates only the panel that matches showingPanel and hides the other two. Example: for
    /// HAIR, the face and wear panels are deactivated and the hair panel is activated.
    /// </summary>
    void HidePanel(int showingPanel)
    {
        _face_Panel.SetActive(showingPanel == (int)ENUM_CATEGORY_TYPE.FACE);
        _hair_Panel.SetActive(showingPanel == (int)ENUM_CATEGORY_TYPE.HAIR);
        _wear_Panel.SetActive(showingPanel == (int)ENUM_CATEGORY_TYPE.WEAR);
    }

    //-------Face panel---------
    public void GoToBuyFace(GameObject buttonObj)
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        // GoToBuyFace is where the tutorial hand is dismissed: its animation is stopped before it
        // is deactivated, and this frees the panel show methods again.
        if (_tutorial_Hand != null && _tutorial_Hand.activeSelf)
        {
            SingletonMonoBehaviour<UIAnimationHandler>.Instance.DisablePositionAnimation(_tutorial_Hand);
            _tutorial_Hand.SetActive(false);
        }
        // The button name is split on CATEGORY_HEAD_SEPARATOR. Field 0 is the image name and field
        // 2 is the item index, counted from 1; a name with fewer than three fields throws
        // IndexOutOfRangeException. Example: fields "X", "Y", "3" give imageName "X" and index
        // "3", which OpenShop maps to purchase flag [2].
        string[] buttonData = buttonObj.name.Split(ConstantsManager.CATEGORY_HEAD_SEPARATOR);
        string imageName = buttonData[0];
        string imageIndex = buttonData[2];
        OpenShop(imageIndex, imageName, CommonObjectManager.PLAYER_PREF_KEY.CHARA_FACE, CommonObjectManager.Category_Resource_Size.CHARA_FACE, buttonObj, (int)ENUM_CATEGORY_TYPE.FACE);
    }

    //------Hair panel---------
    public void GoToBuyHair(GameObject buttonObj)
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        string[] buttonData = buttonObj.name.Split(ConstantsManager.CATEGORY_HEAD_SEPARATOR);
        string imageName = buttonData[0];
        string imageIndex = buttonData[2];
        OpenShop(imageIndex, imageName, CommonObjectManager.PLAYER_PREF_KEY.CHARA_HAIR, CommonObjectManager.Category_Resource_Size.CHARA_HAIR, buttonObj, (int)ENUM_CATEGORY_TYPE.HAIR);
    }

    //------Wear panel---------
    public void GoToBuyBody(GameObject buttonObj)
    {
        if (!SingletonMonoBehaviour<ClickManager>.Instance.isClickEvent())
        {
            return;
        }
        string[] buttonData = buttonObj.name.Split(ConstantsManager.CATEGORY_HEAD_SEPARATOR);
        string imageName = buttonData[0];
        string imageIndex = buttonData[2];
        OpenShop(imageIndex, imageName, CommonObjectManager.PLAYER_PREF_KEY.CHARA_BODY, CommonObjectManager.Category_Resource_Size.CHARA_BODY, buttonObj, (int)ENUM_CATEGORY_TYPE.WEAR);
    }

    /// <summary>
    /// Decides what a costume tap does, using the saved purchase flags for key and whether
    /// imageName is already selected. An empty purchase list does nothing. An item that is
    /// unpurchased but affordable, or already purchased, asks for confirmation unless it is already
    /// selected; an unaffordable item opens the coin shop. track picks which panel is set up again
    /// afterwards.
    /// </summary>
    void OpenShop(string imageIndex, string imageName, string key, int arraySize, GameObject buttonObj, int track)
    {
        List<int> categoryPurchaseList = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetCategoryPurchaseListFromPref(key, arraySize);
        bool IsSameDress = imageName.Equals(GetImageName(key, track)) ? true : false;
        if (categoryPurchaseList.Count > 0)
        {
            // imageIndex counts from 1, so it is shifted down by one to index the purchase list.
            int purchased = categoryPurchaseList[int.Parse(imageIndex) - 1];
            if (purchased == 0)
            {
                // The price is read from the Text at child path 0/0/2/1 of the button. Commas are
                // stripped first, so "1,200" parses as 1200.
                string needCoin = buttonObj.gameObject.transform.GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text.Replace(",", string.Empty);
                int needed = int.Parse(needCoin);
                int coins = SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref("CURRENT_COINS");
                // Example: 1500 coins and a price of 1200 pass this check, and on confirmation the
                // balance becomes 300.
                if (coins >= needed)
                {
                    if(IsSameDress)
                    {
                        return;
                    }
                    SingletonMonoBehaviour<PopupPanel>.Instance.InitConfirmation(ConstantsManager.POPUP_Message.Do_you_want_to_use_this, (result) => {
                        SingletonMonoBehaviour<PopupPanel>.Instance.Hide();
                        if (result)
                        {
                            // coins was read when the popup opened, so the new balance is that
                            // captured value minus the price. The purchase flag is then stored
                            // under key followed by the index string, and the selection is saved
                            // under key.
                            SingletonMonoBehaviour<CommonObjectManager>.Instance.SetIntToPref("CURRENT_COINS", coins - needed);
                            SingletonMonoBehaviour<CommonObjectManager>.Instance.SetIntToPref(key + imageIndex, 1);
                            SingletonMonoBehaviour<CommonObjectManager>.Instance.SetStringToPref(key, imageName);
                            SingletonMonoBehaviour<HeaderPanel>.Instance.ShowHeaderCoins(false);
                            // The panel that matches track is set up again so it shows the new
                            // purchase and selection.
                            switch (track)
                            {
                                case (int)ENUM_CATEGORY_TYPE.FACE:
                                    _face_Panel.GetComponent<CostumeFacePanel>().Init();
                                    break;
                                case (int)ENUM_CATEGORY_TYPE.HAIR:
                                    _hair_Panel.GetComponent<CostumeHairPanel>().Init();
                                    break;
                                case (int)ENUM_CATEGORY_TYPE.WEAR:
                                    _wear_Panel.GetComponent<CostumeWearPanel>().Init();
                                    break;
                            }
                            SingletonMonoBehaviour<AdmobCategoryInterstitial>.Instance.ShowInterstitial();
                        }
                    });
                }
                else
                {
                    // Without enough coins, the marker is set so that the shop's back button
                    // returns here, and then the shop scene loads.
                    SingletonMonoBehaviour<CommonObjectManager>.Instance.SetCoinShopBackButtonActivity(ConstantsManager.PAGE_PREVIOUS_NAVIGTION.PAGE_COSTUME);
                    SingletonMonoBehaviour<SceneHandler>.Instance.GoToShopScene();
                }
            }
            else
            {
                if(IsSameDress)
                {
                    return;
                }
                SingletonMonoBehaviour<PopupPanel>.Instance.InitConfirmation(ConstantsManager.POPUP_Message.Do_you_want_to_use_this, (result) => {
                    SingletonMonoBehaviour<PopupPanel>.Instance.Hide();
                    if (result)
                    {

                        SingletonMonoBehaviour<CommonObjectManager>.Instance.SetStringToPref(key, imageName);
                        // Child 3 under path 0/0 of the tapped button is activated before the
                        // panel is set up again.
                        buttonObj.gameObject.transform.GetChild(0).GetChild(0).GetChild(3).gameObject.SetActive(true);
                        switch (track)
                        {
                            case (int)ENUM_CATEGORY_TYPE.FACE:
                                _face_Panel.GetComponent<CostumeFacePanel>().Init();
                                break;
                            case (int)ENUM_CATEGORY_TYPE.HAIR:
                                _hair_Panel.GetComponent<CostumeHairPanel>().Init();
                                break;
                            case (int)ENUM_CATEGORY_TYPE.WEAR:
                                _wear_Panel.GetComponent<CostumeWearPanel>().Init();
                                break;
                        }

                        SingletonMonoBehaviour<AdmobCategoryInterstitial>.Instance.ShowInterstitial();
                    }
                });
            }
        }
    }
}
