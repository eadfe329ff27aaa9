/*
 * Drives the game through text commands sent with Do, which takes newline-separated steps and
 * returns the last one's output, and reads state back with Find and Pref. Each test covers the
 * stage path: picking a stage from its group, what the stage loads, the coins and stars a clear
 * pays, the saved progress, and the line that must be drawn before Start shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	[Fact]
	public void TheStageButtonLeadsToAStageWhoseObjectsComeFromItsCsv () {
		Assert.Equal ("StartPage", Do ("scene"));
		Assert.Equal ("StagePage", Do ("click Canvas/Footer/Stage\nwait 1\nscene"));
		// Group 0 then entry 4 opens stage 4, which the later StarBar text confirms.
		Do ("click Canvas/Groups/0\nclick Canvas/Details/Content/4\nwait 1");
		Assert.Equal ("LineRiderGame", Do ("scene"));
		Transform panel = Find ("Canvas/GamePanel").transform;
		// The countdown is left out because it is not one of the stage's listed objects, so only
		// the four loaded objects are compared, in child order.
		string[] objects = Enumerable.Range (0, panel.childCount).Select (i => panel.GetChild (i).name).Where (n => n != "Countdown(Clone)").ToArray ();
		Assert.Equal (new[] { "Player(Clone)", "Goal(Clone)", "Ghost(Clone)", "FloorHorizontal(Clone)" }, objects);
		Assert.Equal (new Vector3 (-300f, 500f, 0f), Find ("Canvas/GamePanel/Player(Clone)").transform.localPosition);
		Assert.Equal ("Stage 4", Do ("text Canvas/StarBar/Stage"));
	}

	[Fact]
	public void AGroupListsItsStagesWithTheirSavedStarsAndBackClosesItThenGoesHome () {
		PlayerPrefs.SetInt ("current_stage_rating_prefs12", 2);
		Do ("click Canvas/Footer/Stage\nwait 1\nclick Canvas/Groups/1\nwait 1");
		Transform content = Find ("Canvas/Details/Content").transform;
		// Group 1 lists stages 11 to 20, ten children named by stage number.
		Assert.Equal (Enumerable.Range (11, 10).Select (n => n.ToString ()), Enumerable.Range (0, 10).Select (i => content.GetChild (i).name));
		Assert.Equal (Vector3.zero, Find ("Canvas/Details").transform.localPosition);
		// The saved rating of 2 for stage 12 lights Star2 but not Star3.
		Assert.True (Find ("Canvas/Details/Content/12/Frame/Body/Stars/Star2").activeSelf);
		Assert.False (Find ("Canvas/Details/Content/12/Frame/Body/Stars/Star3").activeSelf);
		Assert.False (Find ("Canvas/Details/Content/20/Frame/Body/Lock").activeSelf);
		Do ("click Canvas/Header/Back\nwait 1");
		// The first Back slides the details panel out to x = 2000 and stays on the stage page;
		// only the second Back returns to the start page.
		Assert.Equal (2000f, Find ("Canvas/Details").transform.localPosition.x);
		Assert.Equal ("StartPage", Do ("click Canvas/Header/Back\nwait 1\nscene"));
	}

	[Fact]
	public void TheCoinShopOpenedFromTheStagePageGoesBackThere () {
		Do ("click Canvas/Footer/Stage\nwait 1\nclick Canvas/Header/Coins\nwait 1");
		Assert.Equal ("CoinShopScene", Do ("scene"));
		Assert.Equal ("StagePage", Do ("click Canvas/Header/Back\nwait 1\nscene"));
	}

	[Fact]
	public void AClearPaysCoinsByStarsAndSavesProgress () {
		PlayStage (2);
		DrawAndStart (2f);
		Do ("touch Canvas/GamePanel/Player(Clone) Canvas/GamePanel/Goal(Clone)\nwait 0.6");
		Transform panel = Find ("Canvas/GamePanel").transform;
		// During the flight a coin label reads 30 before the header total catches up after the
		// remaining 4.4 seconds.
		Assert.Contains ("30", Enumerable.Range (0, panel.childCount).Select (i => panel.GetChild (i))
			.Where (t => t.name == "FlyCoin(Clone)" && t.GetChild (0).gameObject.activeSelf).Select (t => EngineHost.Describe (t.GetChild (0).gameObject)));
		Do ("wait 4.4");
		Assert.Equal ("30", Do ("text Canvas/Header/Coins/Value"));
		Assert.Equal ("Stage 2", Do ("text Canvas/Result/Title"));
		Assert.Equal (Vector3.one, Find ("Canvas/Result").transform.localScale);
		Assert.True (Find ("Canvas/Result/Stars/Star3").activeSelf);
		Assert.Equal (3, Pref ("current_stage_rating_prefs2"));
		// After clearing stage 2, the current stage is saved as 3.
		Assert.Equal (3, Pref ("CURRENT_STAGE"));
		Assert.Equal (30, Pref ("CURRENT_COINS"));
	}

	[Fact]
	public void AShorterLineEarnsMoreStarsAndTheBestIsKept () {
		PlayStage (2);
		Do ("down 300 1300\nmove 300 1200\nwait 0.1");
		// A stroke from y 1300 to 1200 already drops the star bar to 0.95.
		Assert.Equal ("fill 0.95", Do ("text Canvas/StarBar/Bar"));
		Do ("up 300 1200\nclick Canvas/Header/Refresh\nwait 1");
		DrawAndStart (8f);
		Assert.Equal (2, GameEventManager.Instance.GetStarCount ());
		ReachGoal ();
		Assert.Equal (2, Pref ("current_stage_rating_prefs2"));
		Do ("click Canvas/Result/Retry\nwait 1");
		DrawAndStart (14f);
		Assert.Equal (1, GameEventManager.Instance.GetStarCount ());
		ReachGoal ();
		// The one-star retry leaves the saved best at 2, and the two clears together still total
		// 30 coins.
		Assert.Equal (2, Pref ("current_stage_rating_prefs2"));
		Assert.Equal (30, Pref ("CURRENT_COINS"));
	}

	[Fact]
	public void OnlyTheStageAfterTheLastClearedOneMovesProgressAndEveryTenthCompletesASegment () {
		// With 9 saved as cleared, stage 10 is the next one, so clearing it raises the count to 10
		// and completes segment 1.
		PlayerPrefs.SetInt ("COMPLETE_STAGE", 9);
		PlayStage (10);
		DrawAndStart (2f);
		ReachGoal ();
		Assert.Equal (10, Pref ("COMPLETE_STAGE"));
		Assert.Equal (1, Pref ("complete_stage_segment_prefs"));
		Assert.Equal ("Stage 11", Do ("click Canvas/Result/Next\nwait 1\ntext Canvas/StarBar/Stage"));
		Do ("click Canvas/Header/Back\nwait 1");
		PlayStage (13);
		DrawAndStart (2f);
		ReachGoal ();
		// Clearing stage 13 skips ahead, so the cleared count stays at 10, while the current stage
		// still moves to 14.
		Assert.Equal (10, Pref ("COMPLETE_STAGE"));
		Assert.Equal (14, Pref ("CURRENT_STAGE"));
	}

	[Fact]
	public void ADotIsNoLineAndShowsNoStartButton () {
		PlayStage (2);
		Do ("down 300 1300\nup 300 1300\nwait 0.1");
		// Find throws when nothing matches, so this proves a press and release in one spot made no
		// line.
		Assert.Throws<Host.CommandError> (() => Find ("Line(Clone)"));
		Assert.False (Find ("Canvas/Start").activeSelf);
		Do ("down 300 1300\nmove 300 1200\nup 300 1200");
		Assert.True (Find ("Canvas/Start").activeSelf);
		// The player has no animation until Start is clicked, and then it walks as a dynamic body.
		Assert.Equal ("animation ", Do ("text Canvas/GamePanel/Player(Clone)"));
		Do ("click Canvas/Start");
		Assert.Equal ("animation Walk", Do ("text Canvas/GamePanel/Player(Clone)"));
		Assert.Equal (RigidbodyType2D.Dynamic, Find ("Canvas/GamePanel/Player(Clone)").GetComponent<Rigidbody2D> ().bodyType);
	}
}
