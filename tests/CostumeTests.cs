using UnityEngine;
using Xunit;

public class CostumeTests : GameTest
{
	[Fact]
	public void ABoughtCostumeIsPaidWornAndDressesTheCharacter () {
		// Coins fall from 1000 to 800 below, so hair_03 costs 200.
		PlayerPrefs.SetInt ("CURRENT_COINS", 1000);
		Do ("click Canvas/Footer/Category\nwait 1");
		Assert.Equal (13, Find ("Canvas/Faces/Content").transform.childCount);
		Assert.True (Find ("Canvas/Faces/Content/face_01-0-1/Frame/Body/Worn").activeSelf);
		Do ("click Canvas/Tabs/Hair\nclick Canvas/Hairs/Content/hair_03-1-3");
		Assert.Equal ("Do you want to use this?", Do ("text Canvas/Popup/Confirm/Text"));
		Do ("click Canvas/Popup/Confirm/Buttons/Yes\nwait 0.5");
		Assert.Equal ("800", Do ("text Canvas/Header/Coins/Value"));
		// The key ends in the item's number: hair_03 is saved under CHARA_HAIR_PREF3.
		Assert.Equal (1, Pref ("CHARA_HAIR_PREF3"));
		Assert.True (Find ("Canvas/Hairs/Content/hair_03-1-3/Frame/Body/Worn").activeSelf);
		Assert.False (Find ("Canvas/Hairs/Content/hair_03-1-3/Frame/Body/Price").activeSelf);
		Assert.Equal (1, Count ("[Ad] interstitial ADMOB_CATEGORY_INTERSTITIAL_ID_PLACEHOLDER shown"));
		Do ("click Canvas/Tabs/Wear");
		Assert.Equal (8, Find ("Canvas/Wears/Content").transform.childCount);
		Do ("click Canvas/Wears/Content/wear_02-2-2\nclick Canvas/Popup/Confirm/Buttons/Yes\nwait 0.5\nclick Canvas/Header/Back\nwait 1");
		PlayStage (2);
		Assert.Equal ("sprite hair_03", Do ("text Canvas/GamePanel/Player(Clone)/Body/Head/Hair"));
		Assert.Equal ("sprite wear_02", Do ("text Canvas/GamePanel/Player(Clone)/Body/Wear/Cloth"));
		Assert.Equal ("sprite wear_02_Walk", Do ("text Canvas/GamePanel/Player(Clone)/Body/Wear/Cloth/ClothWalk"));
		Assert.Equal ("sprite face_01", Do ("text Canvas/GamePanel/Player(Clone)/Body/Head/Face"));
	}

	[Fact]
	public void AnOwnedCostumeIsWornFreeTheWornOneAsksNothingAndNoChangesNothing () {
		PlayerPrefs.SetInt ("CURRENT_COINS", 50);
		PlayerPrefs.SetInt ("CHARA_FACE_PREF5", 1);
		Do ("click Canvas/Footer/Category\nwait 1");
		Do ("click Canvas/Faces/Content/face_01-0-1\nwait 0.5");
		// Picking the face already worn opens no confirmation: the popup's scale stays zero.
		Assert.Equal (Vector3.zero, Find ("Canvas/Popup").transform.localScale);
		Do ("click Canvas/Faces/Content/face_05-0-5\nclick Canvas/Popup/Confirm/Buttons/No\nwait 0.5");
		// Answering No saves nothing, so the pref stays at its default empty string.
		Assert.Equal ("", PlayerPrefs.GetString ("CHARA_FACE_PREF"));
		Do ("click Canvas/Faces/Content/face_05-0-5\nclick Canvas/Popup/Confirm/Buttons/Yes\nwait 0.5");
		Assert.Equal ("face_05", PlayerPrefs.GetString ("CHARA_FACE_PREF"));
		// An owned face is free: the coins stay at 50.
		Assert.Equal (50, Pref ("CURRENT_COINS"));
		Assert.True (Find ("Canvas/Faces/Content/face_05-0-5/Frame/Body/Worn").activeSelf);
		Assert.False (Find ("Canvas/Faces/Content/face_01-0-1/Frame/Body/Worn").activeSelf);
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinShopWhoseBackReturnsToTheCostumes () {
		PlayerPrefs.SetInt ("CURRENT_COINS", 50);
		// 50 coins are too few for face_03, so the click opens the coin shop and buys nothing.
		Do ("click Canvas/Footer/Category\nwait 1\nclick Canvas/Faces/Content/face_03-0-3\nwait 1");
		Assert.Equal ("CoinShopScene", Do ("scene"));
		Assert.Equal (0, Pref ("CHARA_FACE_PREF3"));
		Assert.Equal ("CategoryScene", Do ("click Canvas/Header/Back\nwait 1\nscene"));
	}

	[Fact]
	public void AConfirmationShownAgainAnswersOnceAndAMessageHidesIt () {
		PlayerPrefs.SetInt ("CHARA_FACE_PREF5", 1);
		Do ("click Canvas/Footer/Category\nwait 1\nclick Canvas/Faces/Content/face_05-0-5\nclick Canvas/Popup/Confirm/Buttons/No");
		int answers = 0;
		// This opens the confirmation a second time while one is up. A single Yes must call this
		// handler exactly once.
		PopupPanel.Instance.InitConfirmation ("", result => answers++);
		Do ("click Canvas/Popup/Confirm/Buttons/Yes");
		Assert.Equal (1, answers);
		Do ("click Canvas/Footer/NoAds\nwait 0.5");
		Assert.Equal ("Purchanse Failed!", Do ("text Canvas/Popup/Message/Text"));
		// The message shown by NoAds replaces the confirmation.
		Assert.False (Find ("Canvas/Popup/Confirm").activeSelf);
	}

	[Fact]
	public void TheCoinButtonsShopGoesBackToTheCostumes () {
		Do ("click Canvas/Footer/Category\nwait 1\nclick Canvas/Header/Coins\nwait 1");
		Assert.Equal ("CoinShopScene", Do ("scene"));
		Assert.Equal ("CategoryScene", Do ("click Canvas/Header/Back\nwait 1\nscene"));
		// The coin shop was opened from the costumes, so only the second Back goes home.
		Assert.Equal ("StartPage", Do ("click Canvas/Header/Back\nwait 1\nscene"));
	}
}
