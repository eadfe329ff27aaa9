using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
	[Fact]
	public void AWrongCommandOrPathSaysSoAndTheRunGoesOn () {
		// Host.Run is used here because Do would fail the test on these errors. The last line
		// shows the run still works after them.
		Assert.StartsWith ("error: unknown command jump", Host.Run ("jump"));
		Assert.Equal ("error: no object at Canvas/Nothing", Host.Run ("click Canvas/Nothing"));
		Assert.Equal ("error: Back is not shown", Host.Run ("click Canvas/Header/Back"));
		Assert.Equal ("error: wait needs 1 argument", Host.Run ("wait"));
		Assert.Equal ("error: x is not a number", Host.Run ("down x 3"));
		Assert.Equal ("StagePage", Do ("click Canvas/Footer/Stage\nwait 1\nscene"));
	}

	[Fact]
	public void ProgressOutlivesARestart () {
		PlayStage (2);
		DrawAndStart (2f);
		ReachGoal ();
		// The prefs file is kept, so the restarted program reads the saved progress.
		EngineHost.Reset ();
		Host.Start ();
		// 30 coins is what one three-star clear pays.
		Assert.Equal ("30", Do ("text Canvas/Header/Coins/Value"));
		Do ("click Canvas/Footer/Stage\nwait 1\nclick Canvas/Groups/0");
		Assert.True (Find ("Canvas/Details/Content/2/Frame/Body/Stars/Star3").activeSelf);
	}
}
