using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void TheFooterOpensEachPageThroughTheFadeAndEveryHeaderShowsTheCoins () {
		PlayerPrefs.SetInt ("CURRENT_COINS", 1200);
		Assert.Equal ("CategoryScene", Do ("click Canvas/Footer/Category\nwait 1\nscene"));
		// Coins are shown with a thousands separator.
		Assert.Equal ("1,200", Do ("text Canvas/Header/Coins/Value"));
		// Right after the click, the scene is unchanged and the fade object is visible. The new
		// scene comes within 0.3 s, and the fade object is gone 0.5 s later.
		Assert.Equal ("CategoryScene", Do ("click Canvas/Footer/Shop\nscene"));
		Assert.True (Find ("Managers/TransitionObject(Clone)").GetComponent<UnityEngine.UI.Image> ().color.a > 0f);
		Assert.Equal ("CoinShopScene", Do ("wait 0.3\nscene"));
		Do ("wait 0.5");
		Assert.Throws<Host.CommandError> (() => Find ("Managers/TransitionObject(Clone)"));
		Assert.Equal ("1,200", Do ("text Canvas/Header/Coins/Value"));
		// A footer page goes back home, unlike a shop opened from a header's Coins button.
		Assert.Equal ("StartPage", Do ("click Canvas/Header/Back\nwait 1\nscene"));
		Assert.Equal ("1,200", Do ("text Canvas/Header/Coins/Value"));
	}

	[Fact]
	public void EveryPackIsDeclinedHereAndSaysSo () {
		Do ("click Canvas/Footer/Shop\nwait 1");
		foreach (string pack in new[] { "Coins900", "Coins5000", "Coins11000", "Coins24000", "NoAds7000" }) {
			Do ("click Canvas/Shop/" + pack);
			Assert.Equal ("Purchanse Failed!", Do ("text Canvas/Popup/Message/Text"));
			Do ("click Canvas/Popup/Message/OK");
		}
		// Every declined pack prints a "[Store] purchase 00..." line.
		Assert.Equal (5, Count ("[Store] purchase 00"));
		Assert.Equal (0, Pref ("CURRENT_COINS"));
		// Once this pack is owned, NoAds7000 answers with a message and never reaches the store:
		// the count stays at 5.
		PlayerPrefs.SetInt ("NO_ADD_AND_COINS_NON_CONSUMABLE", 1);
		Do ("click Canvas/Shop/NoAds7000");
		Assert.Equal (ConstantsManager.POPUP_Message.NoADSANDBigEligibity, Do ("text Canvas/Popup/Message/Text"));
		Assert.Equal (5, Count ("[Store] purchase 00"));
	}

	[Fact]
	public void AnApprovedPurchaseCreditsItsCoinsAndNoAdsGoesHome () {
		Do ("click Canvas/Footer/Shop\nwait 1");
		// The next purchase is approved instead of declined.
		UnityPurchasing.ApproveNextPurchase ();
		Do ("click Canvas/Shop/Coins5000\nwait 0.5");
		Assert.Equal (5000, Pref ("CURRENT_COINS"));
		UnityPurchasing.ApproveNextPurchase ();
		Do ("click Canvas/Shop/NoAds7000\nwait 1");
		// 5000 from the first pack plus 7000 from this one gives 12000. Buying NoAds7000 also sets
		// its owned flag and returns home.
		Assert.Equal (12000, Pref ("CURRENT_COINS"));
		Assert.Equal (1, Pref ("NO_ADD_AND_COINS_NON_CONSUMABLE"));
		Assert.Equal ("StartPage", Do ("scene"));
	}

	[Fact]
	public void TheFreeCoinsVideoAddsAHundred () {
		Do ("click Canvas/Footer/Shop\nwait 1\nclick Canvas/Shop/Free100\nwait 1");
		Assert.Equal (1, Count ("[Ad] rewarded video ADMOB_SHOP_VIDEO_ID_PLACEHOLDER shown"));
		Assert.Equal (100, Pref ("CURRENT_COINS"));
		Assert.Equal ("100", Do ("text Canvas/Header/Coins/Value"));
	}

	[Fact]
	public void TheShopOpenedInTheGameGoesBackToTheGame () {
		PlayStage (2);
		Do ("click Canvas/Header/Coins\nwait 1");
		Assert.Equal ("CoinShopScene", Do ("scene"));
		Assert.Equal ("LineRiderGame", Do ("click Canvas/Header/Back\nwait 1\nscene"));
		Assert.Equal ("Stage 2", Do ("text Canvas/StarBar/Stage"));
	}

	[Fact]
	public void SettingsRemoveAdsRestoreAndRate () {
		Do ("click Canvas/Header/Settings\nwait 1");
		Assert.Equal ("SettingsScene", Do ("scene"));
		Do ("click Canvas/Settings/Restore");
		// Restore answers with a message, and its loading mark is hidden again.
		Assert.Equal (ConstantsManager.POPUP_Message.RestoreFailureNotSupported, Do ("text Canvas/Popup/Message/Text"));
		Assert.False (Find ("Canvas/Settings/Restore/Loading").activeSelf);
		Do ("click Canvas/Popup/Message/OK\nclick Canvas/Settings/RemoveAds\nwait 0.5");
		Assert.Equal (1, Count ("[Store] purchase 005 declined"));
		PlayerPrefs.SetInt ("NO_ADD_NON_CONSUMABLE", 1);
		Do ("click Canvas/Settings/RemoveAds");
		Assert.Equal (ConstantsManager.POPUP_Message.NoADSEligibity, Do ("text Canvas/Popup/Message/Text"));
		Do ("click Canvas/Settings/RateUs");
		Assert.Equal (1, Count ("[Open URL] " + ConstantsManager.appUrl));
		Assert.Equal ("StartPage", Do ("click Canvas/Header/Back\nwait 1\nscene"));
	}

	[Fact]
	public void TheNoAdsButtonAsksTheStoreOnceItIsReadyUntilNoAdsIsOwned () {
		Do ("click Canvas/Footer/NoAds");
		// The first click comes before any wait and gets the init-failed message. The click after
		// OK reaches the store.
		Assert.Equal (ConstantsManager.POPUP_Message.OnInitializeFailed, Do ("text Canvas/Popup/Message/Text"));
		Do ("click Canvas/Popup/Message/OK\nclick Canvas/Footer/NoAds\nwait 0.5");
		Assert.Equal (1, Count ("[Store] purchase 005 declined"));
		PlayerPrefs.SetInt ("NO_ADD_NON_CONSUMABLE", 1);
		Do ("click Canvas/Footer/NoAds\nwait 0.5");
		// The count stays at 1: owning no-ads stops the click before the store.
		Assert.Equal (1, Count ("[Store] purchase 005"));
		Assert.Equal (ConstantsManager.POPUP_Message.NoADSEligibity, Do ("text Canvas/Popup/Message/Text"));
	}

	[Fact]
	public void TheRightGiftCodeGivesCoinsAndAWrongOrEmptyOneSaysSo () {
		// Sending an empty code gives the failure message.
		Do ("click Canvas/Gift\nclick Canvas/Popup/Gift/Buttons/Send");
		Assert.Equal (ConstantsManager.POPUP_Message.OnGiftFailure, Do ("text Canvas/Popup/Gift/Error"));
		Do ("click Canvas/Popup/Gift/Buttons/Cancel\nclick Canvas/Gift");
		// With a second argument, text fills the code field.
		Do ("text Canvas/Popup/Gift/Code 12345\nclick Canvas/Popup/Gift/Buttons/Send");
		Assert.Equal (ConstantsManager.POPUP_Message.OnGiftFailure, Do ("text Canvas/Popup/Gift/Error"));
		Assert.Equal (0, Pref ("CURRENT_COINS"));
		Do ("text Canvas/Popup/Gift/Code sd23kjh9s6\nclick Canvas/Popup/Gift/Buttons/Send");
		// The right code gives 5000 coins. The reward closes by itself within two seconds.
		Assert.Equal ("5000", Do ("text Canvas/Popup/Reward/Coins"));
		Assert.Equal (5000, Pref ("CURRENT_COINS"));
		Do ("wait 2");
		Assert.False (Find ("Canvas/Popup/Reward").activeSelf);
		Assert.Equal (Vector3.zero, Find ("Canvas/Popup").transform.localScale);
		Assert.Equal ("5,000", Do ("text Canvas/Header/Coins/Value"));
	}
}
