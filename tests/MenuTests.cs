/*
 * Checks the main menu: its letter animation, the store page link, the delayed ad, the rating
 * dialog, the Android back key and restoring purchases. Each test starts the game afresh with
 * Play.From and then reads the engine log for lines such as "Ad sequence 0", "Scene N loaded" or a
 * native plugin call. Timings are pinned between two waits, one where the event has not yet
 * happened and one where it has.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuAnimatesOpensTheStorePageAndLoadsTheStoreAndTheSelection ()
	{
		// onLetters 3 lifts letter s3 above y 6; after a second it has settled back at exactly 6.
		Play.From (Play.ToMenu, "send MainMenu onLetters 3");
		Assert.True (Play.At ("s3").y > 6f);
		Assert.True (Play.Saw ("Ad banner shown"));
		Play.Then ("wait 1", "send MainMenu onBtnEvents 1");
		Assert.Equal (6f, Play.At ("s3").y, 3);
		Assert.Equal (0.13f, Play.At ("title").x, 3);
		Assert.True (Play.Saw ("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
		// Pins the first ad between 3.4 and 3.8 seconds after onBtnEvents 1.
		Play.Then ("wait 3.4");
		Assert.False (Play.Saw ("Ad sequence 0"));
		Play.Then ("wait 0.4");
		Assert.True (Play.Saw ("Ad sequence 0"));
		Assert.Equal ("exp-2", Play.Sprite ("exp"));
		// The store scene loads after more than 0.8 seconds but within 0.9.
		Play.Then ("send MainMenu onBtnEvents 6", "wait 0.8");
		Assert.False (Play.Saw ("Scene 6 loaded"));
		Play.Then ("wait 0.1", "send SSTouchScript backButton", "send MainMenu onBtnEvents 2", "wait 0.9");
		Assert.True (Play.Saw ("Scene 6 loaded"));
		Assert.True (Play.Saw ("Scene 2 loaded"));
	}

	[Fact]
	public void RatingDialogSlidesInOnALaterMenuVisitUntilThePlayerRates ()
	{
		// On the first menu visit the dialog stays off screen at x 16; it slides to x 0 only on a
		// return visit, and after rateUs it stays off again.
		Play.From (Play.ToMenu, "wait 2");
		Assert.Equal (16f, Play.At ("RatingDialog").x);
		Play.Then ("send MainMenu onBtnEvents 6", "wait 1", "send SSTouchScript backButton", "wait 2.1");
		Assert.Equal (0f, Play.At ("RatingDialog").x, 3);
		Play.Then ("send RatingDialog rateUs", "send MainMenu onBtnEvents 6", "wait 1", "send SSTouchScript backButton", "wait 2.1");
		Assert.Equal (16f, Play.At ("RatingDialog").x);
	}

	[Fact]
	public void BackKeyOnAndroidAsksBeforeTheGameQuits ()
	{
		Play.From (Play.ToMenu);
		// On a platform other than Android the back key logs nothing.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Play.Then ("back");
		Assert.False (Play.Saw ("hiiiii"));
		Application.platform = RuntimePlatform.Android;
		Play.Then ("back");
		Assert.True (Play.Saw ("Native com.example.nosesurgery.NativePlugin.showAlert(exitGame, MainMenu, Are you sure you want to exit ?)"));
		// A second back press half a second later shows the alert again but does not quit; only
		// exitGame quits.
		Play.Then ("back 0.5");
		Assert.Equal (2, Engine.log.FindAll (l => l.Contains ("showAlert")).Count);
		Assert.False (Play.Saw ("Application.Quit"));
		Play.Then ("send MainMenu exitGame");
		Assert.True (Play.Saw ("Application.Quit"));
	}

	[Fact]
	public void RestoreAsksTheStoreAndShowsTheToast ()
	{
		Play.From (Play.ToMenu, "send MainMenu restore");
		Assert.True (Play.Saw ("Restoring purchases"));
		Assert.True (Play.Saw ("Native com.example.nosesurgery.NativePlugin.showToast(Restore Completed)"));
	}

	[Fact]
	public void RatingDialogRatesMailsAndGoesAway ()
	{
		// rateUs saves the rated flag and a RatingDate, opens the store page and slides the dialog
		// out to x -16.
		Play.From (Play.ToMenu, "send RatingDialog rateUs", "wait 0.5");
		Assert.True (PlayerPrefsX.GetBool ("RatingDialogs"));
		Assert.True (PlayerPrefs.all.ContainsKey ("RatingDate"));
		Assert.True (Play.Saw ("OpenURL https://play.google.com/store/apps/details?id=com.example.nosesurgery.simulator"));
		Assert.Equal (-16f, Play.At ("RatingDialog").x, 3);
		Play.Then ("send RatingDialog SendEmail");
		Assert.True (Play.Saw ("OpenURL mailto:feedback@studio.example?subject=Feeback%3A%20Nose%20Surgery%20Simulator%20%7C%20v1.0.2%20%7C%20Android&body="));
		Play.Then ("send RatingDialog destroyDialog");
		Assert.Null (Play.Find ("RatingDialog"));
	}
}
