/*
 * Checks the final scene and the store against the game's saved flags. ToFinal reaches the final
 * scene by choosing patient 2 and sending onBack 5 straight from the surgery. Two tests call
 * Host.Begin and set a saved flag before any command runs, so the game reads that value from its
 * first scene on. StoreInventory.marketPays decides whether a purchase goes through; it is turned
 * on only after the store has opened.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class FinalAndStoreTests
{
	/// <summary>
	/// ToFinal holds its own "wait 6" for the splash, so it is used in place of Play.ToMenu.
	/// </summary>
	static readonly string[] ToFinal = { "wait 6", "send MainMenu onBtnEvents 2", "wait 1", "send SelectionScene levelSelection 2", "wait 6", "send SurgeryScene onBack 5" };

	[Fact]
	public void FinalSceneCheersAndLeadsHome ()
	{
		// Only kitty2 is left, matching patient 2 chosen in ToFinal.
		Play.From (ToFinal, "wait 2.1");
		Assert.Null (Play.Find ("kitty1"));
		Assert.NotNull (Play.Find ("kitty2"));
		Assert.Null (Play.Find ("kitty3"));
		Assert.True (Play.Saw ("Ad sequence 3"));
		Assert.Equal (0f, Play.At ("RatingDialog").x, 3);
		Play.Then ("send FinalScene onNext", "wait 0.8");
		Assert.Null (Play.Find ("nextBtn"));
		Assert.Null (Play.Find ("dressUpBtns"));
		Assert.True (Play.Saw ("Sound male_nice_job"));
		foreach (string button in new[] { "capture", "fb", "home", "restart" }) Assert.Equal (-4.31f, Play.At (button).y, 3);
		GameObject bgSound = Play.Find ("bgSound");
		// eventHandler 1 removes bgSound and loads scene 1 again, making a second "Scene 1 loaded"
		// after the one from the splash.
		Play.Then ("send FinalScene eventHandler 1");
		Assert.True (bgSound == null);
		Assert.Equal (2, Engine.log.FindAll (l => l == "Scene 1 loaded").Count);
	}

	[Fact]
	public void FinalSceneKeepsTheMusicForOtherScenesAndAsksNoRatingOnceRated ()
	{
		Host.Begin ();
		// With RatingDialogs already true the dialog stays off screen at x 16 in the final scene.
		PlayerPrefsX.SetBool ("RatingDialogs", true);
		Play.Then (ToFinal);
		Play.Then ("wait 2.1");
		Assert.Equal (16f, Play.At ("RatingDialog").x);
		GameObject bgSound = Play.Find ("bgSound");
		Play.Then ("send FinalScene eventHandler 2");
		Assert.True (bgSound);
		Assert.True (Play.Saw ("Scene 2 loaded"));
	}

	[Fact]
	public void UnpaidStoreChangesNothingAndGoesBack ()
	{
		// Four purchases are sent without payment; three log "not paid", and GetBool with a
		// default of true shows that neither flag was set to false.
		Play.From (Play.ToMenu, "send MainMenu onBtnEvents 6", "wait 1", "send SSTouchScript BuySecondLevel", "send SSTouchScript BuyForthLevel", "send SSTouchScript onRemoveAds", "send SSTouchScript Buy_All_ButtonClick");
		Assert.NotNull (Play.Find ("StoreSound"));
		Assert.Equal (3, Engine.log.FindAll (l => l.EndsWith (" not paid")).Count);
		Assert.True (PlayerPrefsX.GetBool ("removeads", true) && PlayerPrefsX.GetBool ("seconed_level_lock", true));
		Assert.False (Play.Saw ("Ad banner hidden"));
		Assert.True (Play.Saw ("Ad screen log All Unlock"));
		Play.Then ("send SSTouchScript onBackButton");
		Assert.Equal (2, Engine.log.FindAll (l => l == "Scene 1 loaded").Count);
	}

	[Fact]
	public void PaidStoreRemovesAdsAndUnlocksTheThirdPatient ()
	{
		Play.From (Play.ToMenu, "send MainMenu onBtnEvents 6", "wait 1");
		// Set after the store opens, so only the purchases sent after this line are paid.
		StoreInventory.marketPays = true;
		Play.Then ("send SSTouchScript onRemoveAds");
		Assert.True (Play.Saw ("Ad banner hidden"));
		Play.Then ("send SSTouchScript BuySecondLevel", "send SSTouchScript backButton", "send MainMenu onBtnEvents 2", "wait 1");
		Assert.Null (Play.Find ("lock"));
		Assert.False (Play.Saw ("Ad sequence 1"));
		Play.Then ("send SelectionScene levelSelection 3", "wait 0.5");
		Assert.True (Play.Saw ("Scene 3 loaded"));
	}
}
