using System.Globalization;
using UnityEngine;
using Xunit;

public class FailTests : GameTest
{
	[Fact]
	public void AShotKillsTheWalkingPlayerAndTheStageRestarts () {
		PlayStage (3);
		DrawAndStart (2f);
		Do ("wait 3");
		GameObject player = Find ("Canvas/GamePanel/Player(Clone)");
		// A shot that touches the walking player kills it.
		Do ("touch Canvas/GamePanel/FireShoot(Clone) Canvas/GamePanel/Player(Clone)");
		Assert.Equal ("animation Die", Do ("text Canvas/GamePanel/Player(Clone)"));
		Do ("wait 3");
		Assert.Equal ("LineRiderGame", Do ("scene"));
		// Unity's == on a destroyed object is true, so this proves the stage was reloaded rather
		// than reset in place.
		Assert.True (player == null);
		Assert.Equal ("animation ", Do ("text Canvas/GamePanel/Player(Clone)"));
		Assert.False (GameEventManager.Instance.GetPause ());
	}

	[Fact]
	public void EachShooterFiresItsShotTowardThePlayerOnlyWhileTheGameRuns () {
		PlayStage (3);
		foreach (int stage in new[] { 3, 4, 5, 6, 7, 8 }) {
			PlayerPrefs.SetInt ("CURRENT_STAGE", stage);
			Do ("click Canvas/Header/Refresh\nwait 1");
			// The shot's name is indexed by stage - 3. Stages 6 and 8 both fire WaterShoot.
			string shot = new[] { "FireShoot", "GhoostShoot", "EatingShoot", "WaterShoot", "WindShoot", "WaterShoot" } [stage - 3];
			// While paused, 3.5 seconds pass without any shot appearing.
			GameEventManager.Instance.SetPause (true);
			Do ("wait 3.5");
			Assert.Throws<Host.CommandError> (() => Find ("Canvas/GamePanel/" + shot + "(Clone)"));
			GameEventManager.Instance.SetPause (false);
			Do ("wait 3.5");
			Transform fired = Find ("Canvas/GamePanel/" + shot + "(Clone)").transform;
			Vector3 player = Find ("Canvas/GamePanel/Player(Clone)").transform.position;
			// The fired shot must now be nearer the player than the panel's child at index 3, so
			// it moved toward the player.
			Assert.True (Vector3.Distance (fired.position, player) < Vector3.Distance (Find ("Canvas/GamePanel").transform.GetChild (3).position, player));
			GameEventManager.Instance.SetPause (true);
			Do ("wait 0.1");
			GameEventManager.Instance.SetPause (false);
			Do ("wait 0.1");
			// A pause and resume must leave the shot's body Kinematic.
			Assert.Equal (RigidbodyType2D.Kinematic, fired.GetComponent<Rigidbody2D> ().bodyType);
		}
	}

	[Fact]
	public void AStageReadsItsDecimalsInAnyLanguage () {
		CultureInfo language = CultureInfo.CurrentCulture;
		// German writes decimals with a comma. The stage still has to load here, which the fired
		// shot shows.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		try {
			PlayStage (3);
			Do ("wait 3.5");
			Find ("Canvas/GamePanel/FireShoot(Clone)");
		} finally {
			// Tests share one process, so the culture is restored even when the test fails.
			CultureInfo.CurrentCulture = language;
		}
	}

	[Fact]
	public void AShotGoesOnALineOrABarOrOnThePlayerBeforeItWalks () {
		PlayStage (4);
		Do ("down 300 1300\nmove 300 1200\nup 300 1200\nwait 3");
		Do ("touch Canvas/GamePanel/GhoostShoot(Clone) Line(Clone)\nwait 0.1");
		Assert.Throws<Host.CommandError> (() => Find ("Canvas/GamePanel/GhoostShoot(Clone)"));
		Do ("wait 3\ntouch Canvas/GamePanel/GhoostShoot(Clone) Canvas/GamePanel/FloorHorizontal(Clone)\nwait 0.1");
		Assert.Throws<Host.CommandError> (() => Find ("Canvas/GamePanel/GhoostShoot(Clone)"));
		Do ("wait 3\ntouch Canvas/GamePanel/GhoostShoot(Clone) Canvas/GamePanel/Player(Clone)\nwait 0.1");
		Assert.Throws<Host.CommandError> (() => Find ("Canvas/GamePanel/GhoostShoot(Clone)"));
		Assert.False (GameEventManager.Instance.GetPause ());
	}

	[Fact]
	public void StandingStillCountsDownThenEndsTheTry () {
		PlayStage (2);
		DrawAndStart (2f);
		WaitFor ("Canvas/StarBar/Timer", "00:10");
		// The countdown appears at 00:03. About 1.6 seconds after it shows 3 it reads 1, and the
		// player still counts as moving.
		WaitFor ("Canvas/StarBar/Timer", "00:03");
		WaitFor ("Canvas/GamePanel/Countdown(Clone)/Number", "3");
		Do ("wait 1.6");
		Assert.Equal ("1", Do ("text Canvas/GamePanel/Countdown(Clone)/Number"));
		Assert.True (GameEventManager.Instance.GetPlayerMoving ());
		Do ("wait 1.5");
		// About 1.5 seconds later the try has ended and the player stands idle.
		Assert.False (GameEventManager.Instance.GetPlayerMoving ());
		Assert.Equal ("animation ", Do ("text Canvas/GamePanel/Player(Clone)"));
	}

	[Fact]
	public void RunningOutOfInkAsksOnceForAVideoThatRefillsIt () {
		PlayStage (2);
		// A 25-unit line uses up the ink, which pauses the game and hides the player behind the
		// video offer.
		Draw (25f);
		Assert.Equal ("Do you want 3 star by watching a video?", Do ("text Canvas/Popup/Confirm/Text"));
		Assert.True (GameEventManager.Instance.GetPause ());
		Assert.False (Find ("Canvas/GamePanel/Player(Clone)").activeSelf);
		Do ("click Canvas/Popup/Confirm/Buttons/Yes\nwait 0.5");
		Assert.Equal (1, Count ("[Ad] rewarded video"));
		Assert.Equal (3, GameEventManager.Instance.GetStarCount ());
		Assert.False (GameEventManager.Instance.GetPause ());
		Assert.True (Find ("Canvas/GamePanel/Player(Clone)").activeSelf);
		Do ("down 300 1300");
		// After the refill, another 25 units in 100-pixel steps (y 1300 down to -1200) empties the
		// ink again. The stars fall to 0 and the popup stays closed, so the offer comes only once.
		for (int i = 1; i <= 25; i++) {
			Do ("move 300 " + (1300 - i * 100));
		}
		Do ("up 300 0\nwait 0.5");
		Assert.Equal (0, GameEventManager.Instance.GetStarCount ());
		Assert.Equal (new Vector3 (0f, 0f, 0f), Find ("Canvas/Popup").transform.localScale);
	}

	[Fact]
	public void SayingNoToTheVideoGoesOnWithoutInk () {
		PlayStage (2);
		Draw (25f);
		Do ("click Canvas/Popup/Confirm/Buttons/No\nwait 0.5");
		// Saying No shows no video, leaves the stars at 0 and resumes the game.
		Assert.Equal (0, Count ("[Ad] rewarded video"));
		Assert.Equal (0, GameEventManager.Instance.GetStarCount ());
		Assert.False (GameEventManager.Instance.GetPause ());
		Assert.True (Find ("Canvas/GamePanel/Player(Clone)").activeSelf);
	}
}
