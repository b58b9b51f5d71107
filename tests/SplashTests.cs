/*
 * Checks the splash scene: its letters grow in one after another, the menu loads between 5.4 and
 * 5.6 seconds, and the banner is hidden only when ads were removed.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashScalesTheLettersInAndLoadsTheMenuAtFiveAndAHalfSeconds ()
	{
		Play.From (new[] { "wait 1" });
		// After one second the rating_dialog count is 1, sp1 is fully grown and sp2 has not
		// started.
		Assert.Equal (1, PlayerPrefs.GetInt ("rating_dialog", 0));
		Assert.Equal (1f, GameObject.Find ("sp1").transform.localScale.x, 3);
		Assert.Equal (0f, GameObject.Find ("sp2").transform.localScale.x);
		Play.Then ("wait 4");
		Assert.Equal (1f, GameObject.Find ("sp5").transform.localScale.y, 3);
		Play.Then ("wait 0.4");
		Assert.False (Play.Saw ("Scene 1 loaded"));
		Play.Then ("wait 0.2");
		Assert.True (Play.Saw ("Scene 1 loaded"));
		Assert.True (Play.Saw ("Ad screen log SplashScreen"));
		Assert.False (Play.Saw ("Ad banner hidden"));
	}

	[Fact]
	public void SplashAndMenuHideTheBannerAndShowNoAdOnceAdsWereRemoved ()
	{
		Host.Begin ();
		// Set after Host.Begin and before the first step, so the splash already reads ads as
		// removed.
		PlayerPrefsX.SetBool ("removeads", false);
		Play.Then ("wait 0.1");
		Assert.True (Play.Saw ("Ad banner hidden"));
		Play.Then ("wait 12");
		// Two hidden-banner lines: one from the splash and one from the menu.
		Assert.Equal (2, Engine.log.FindAll (l => l == "Ad banner hidden").Count);
		Assert.False (Play.Saw ("Ad banner shown"));
		Assert.False (Play.Saw ("Ad sequence 0"));
	}
}
