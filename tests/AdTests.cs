using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	/// <summary>
	/// There is no Retry after the third clear, so the result page of stage 2 is still shown when
	/// the test checks it.
	/// </summary>
	void ClearThreeTimes () {
		PlayStage (2);
		for (int clear = 1; clear <= 3; clear++) {
			DrawAndStart (2f);
			ReachGoal ();
			Do ("wait 1");
			if (clear < 3) {
				Do ("click Canvas/Result/Retry\nwait 1");
			}
		}
	}

	[Fact]
	public void TheLosingInterstitialShowsEverySecondEndOfPlayAndTheRectangleEveryThirdResult () {
		ClearThreeTimes ();
		// Three ends of play give one losing interstitial (the second) and one failure rectangle
		// (the third).
		Assert.Equal (1, Count ("[Ad] interstitial ADMOB_LOSING_INTERSTITIAL_ID_PLACEHOLDER shown"));
		Assert.Equal (1, Count ("[Ad] banner ADMOB_FAILURE_RECTANGLE_ID_PLACEHOLDER shown"));
		Assert.Equal (5, Count ("[Ad] banner ADMOB_BANNER_ID_PLACEHOLDER shown"));
		Assert.Equal ("Stage 2", Do ("text Canvas/Result/Title"));
	}

	[Fact]
	public void NoAdIsShownOnceNoAdsIsOwned () {
		// This is set before any play, so none of the three results may show an interstitial or a
		// rectangle.
		PlayerPrefs.SetInt ("NO_ADD_NON_CONSUMABLE", 1);
		ClearThreeTimes ();
		Do ("click Canvas/Header/Back\nwait 1\nclick Canvas/Footer/Category\nwait 1\nclick Canvas/Faces/Content/face_01-0-1\nwait 1");
		// only the home page's, shown before no-ads was owned
		Assert.Equal (1, Count ("[Ad] banner ADMOB_BANNER_ID_PLACEHOLDER shown"));
		Assert.Equal (0, Count ("[Ad] interstitial"));
		Assert.Equal (0, Count ("ADMOB_FAILURE_RECTANGLE"));
	}
}
