/*
 * Covers the guided first stage and the rewards offered after a three-star clear. These include
 * the rewarded video, the roulette, and the gacha shown on every fifth such win. Prizes are
 * checked against the saved coin total, which is 30 after a stage 2 clear.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void StageOneGuidesTheLineTheStartAndThenTheCostumes () {
		PlayStage (1);
		Assert.Equal ("Draw a line from the character to the treasure", Do ("text Canvas/GamePanel/TutorialManager(Clone)/DrawLine/Guide"));
		// During the stage 1 guide the coin button is greyed. The header and footer clicks that
		// follow change no scene and open no store.
		Assert.Equal (Color.gray, Find ("Canvas/Header/Coins").GetComponent<UnityEngine.UI.Image> ().color);
		Do ("click Canvas/Header/Refresh\nclick Canvas/Header/Coins\nclick Canvas/Footer/Shop\nclick Canvas/Footer/Stage\nclick Canvas/Footer/NoAds\nwait 1");
		Assert.Equal ("LineRiderGame", Do ("scene"));
		Assert.Equal (0, Count ("[Store]"));
		Draw (1f);
		Assert.Equal (ConstantsManager.GAME_TUTORIAL_STATE.TAP_START, GameEventManager.Instance.GetTutorialRunning ());
		Assert.True (Find ("Canvas/Start/Hand").activeSelf);
		// The hand sits at child index 4 of the game panel.
		Assert.Equal ("TutorialHand(Clone)", Find ("Canvas/GamePanel").transform.GetChild (4).name);
		Do ("click Canvas/Start");
		ReachGoal ();
		// Reaching the goal moves the guide on to the costume step, which then carries over into
		// the category scene.
		Assert.Equal (ConstantsManager.GAME_TUTORIAL_STATE.TAP_COSTUME, GameEventManager.Instance.GetTutorialRunning ());
		Assert.True (Find ("Canvas/Footer/Category/Hint").activeSelf);
		Assert.Equal ("LineRiderGame", Do ("click Canvas/Result/Next\nclick Canvas/Header/Back\nwait 1\nscene"));
		Do ("click Canvas/Footer/Category\nwait 1");
		Assert.Equal ("CategoryScene", Do ("scene"));
		Assert.True (Find ("Canvas/TutorialHand").activeSelf);
		Do ("click Canvas/Tabs/Hair\nclick Canvas/Faces/Content/face_01-0-1");
		Assert.False (Find ("Canvas/TutorialHand").activeSelf);
	}

	[Fact]
	public void AThreeStarClearOffersAVideoThenTheRouletteWhoseCoinsAreAdded () {
		PlayStage (2);
		DrawAndStart (2f);
		ReachGoal ();
		Assert.False (Find ("Canvas/Result/FreeCoin/Gacha").activeSelf);
		Do ("click Canvas/Result/FreeCoin\nwait 0.5");
		// The first three-star clear shows FreeCoin without the gacha badge, and clicking it plays
		// one rewarded video.
		Assert.Equal (1, Count ("[Ad] rewarded video ADMOB_ROULETTE_VIDEO_ID_PLACEHOLDER shown"));
		Assert.False (Find ("Canvas/Result/FreeCoin").activeSelf);
		Assert.Equal ("SPIN", Do ("text Canvas/Gacha/Spin/Text"));
		Do ("wait 2");
		// The roulette waits for Spin, so two seconds without a click leave the coins at 30.
		Assert.Equal (30, Pref ("CURRENT_COINS"));
		Do ("click Canvas/Gacha/Spin");
		Host.Run ("click Canvas/Gacha/Spin");
		Do ("wait 1.6");
		int won = int.Parse (Do ("text Canvas/Gacha/Result/Coins"));
		Assert.Contains (won, new[] { 25, 50, 100, 150, 200, 250, 300 });
		Assert.Equal (30 + won, Pref ("CURRENT_COINS"));
		Do ("wait 2");
		Assert.False (Find ("Canvas/Gacha/Result").activeSelf);
		Assert.Equal (Vector3.zero, Find ("Canvas/Gacha").transform.localScale);
	}

	[Fact]
	public void TheRouletteAndTheGachaCanGiveTheirLastPrize () {
		PlayStage (2);
		DrawAndStart (2f);
		ReachGoal ();
		Do ("click Canvas/Result/FreeCoin\nwait 0.5");
		SkeletonGraphic roulette = Find ("Canvas/Gacha/Roulette").GetComponent<SkeletonGraphic> ();
		bool last = false;
		// Init picks the roulette prize again on each call, so up to 100 calls should reach the
		// top prize, roulette_300.
		for (int i = 0; i < 100 && !last; i++) {
			GachaPage.Instance.Init ();
			last = roulette.startingAnimation == "roulette_300";
		}
		Assert.True (last);
		// Four more IsGachaShow(true) calls, after the one real clear, stand in for the five
		// three-star wins the next test needs before the gacha appears.
		for (int win = 2; win <= 5; win++) {
			CommonObjectManager.Instance.IsGachaShow (true);
		}
		last = false;
		for (int i = 0; i < 80 && !last; i++) {
			GachaPage.Instance.Init ();
			last = Do ("wait 1.6\ntext Canvas/Gacha/Result/Coins") == "300";
		}
		Assert.True (last);
	}

	[Fact]
	public void EveryFifthThreeStarWinShowsTheGachaThatPlaysByItself () {
		PlayStage (2);
		for (int win = 1; win <= 5; win++) {
			DrawAndStart (2f);
			ReachGoal ();
			// Only the fifth win shows the gacha badge, and each earlier win retries the stage.
			Assert.Equal (win == 5, Find ("Canvas/Result/FreeCoin/Gacha").activeSelf);
			if (win < 5) {
				Do ("click Canvas/Result/Retry\nwait 1");
			}
		}
		Do ("click Canvas/Result/FreeCoin\nwait 0.5");
		// The gacha spins by itself, so there is no Spin button. Its result text may carry commas,
		// which are stripped before parsing.
		Assert.False (Find ("Canvas/Gacha/Spin").activeSelf);
		int coins = Pref ("CURRENT_COINS");
		Do ("wait 1.6");
		Assert.Equal (coins + int.Parse (Do ("text Canvas/Gacha/Result/Coins").Replace (",", "")), Pref ("CURRENT_COINS"));
	}

	[Fact]
	public void TappingTheGachaPageClosesItWithoutCoins () {
		PlayStage (2);
		DrawAndStart (2f);
		ReachGoal ();
		Do ("click Canvas/Result/FreeCoin\nwait 0.5\nclick Canvas/Gacha\nwait 0.5");
		// Tapping the page shrinks it to zero scale. Three seconds later the coins are still the
		// 30 from the clear.
		Assert.Equal (Vector3.zero, Find ("Canvas/Gacha").transform.localScale);
		Do ("wait 3");
		Assert.Equal (30, Pref ("CURRENT_COINS"));
	}
}
