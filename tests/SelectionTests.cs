/*
 * Checks the patient selection scene: the patients slide into their places, choosing one records
 * its number and name, a locked patient leads to the store, and the report screen shows only the
 * chosen patient before the surgery opens. Load timings are pinned between two waits, and bgSound
 * is captured before leaving so its removal can be checked afterwards.
 */
using UnityEngine;
using Xunit;

public class SelectionTests
{
	[Fact]
	public void SelectionSlidesThePatientsInAndRecordsTheChosenOne ()
	{
		Play.From (Play.ToSelection, "wait 1");
		// After a second kitty3 stands exactly at its mark c3.
		Assert.Equal (Play.At ("c3").x, Play.At ("kitty3").x, 3);
		Assert.True (Play.Find ("tittle").renderer.enabled);
		Assert.NotNull (Play.Find ("lock"));
		// The surgery scene loads between 0.4 and 0.5 seconds after the choice; patient 2 is
		// recorded as "girl".
		Play.Then ("send SelectionScene levelSelection 2", "wait 0.4");
		Assert.False (Play.Saw ("Scene 3 loaded"));
		Play.Then ("wait 0.1");
		Assert.Equal (2, GameManager.Instance.characterNo);
		Assert.Equal ("girl", GameManager.Instance.characterName);
		Assert.True (Play.Saw ("Scene 3 loaded"));
	}

	[Fact]
	public void LockedPatientOpensTheStoreAndBackLeavesForTheMenu ()
	{
		// Patient 3 is still locked: the name "boy" is recorded, the store scene loads, and its
		// StoreSound object does not exist.
		Play.From (Play.ToSelection, "send SelectionScene levelSelection 3", "wait 0.5");
		Assert.Equal ("boy", GameManager.Instance.characterName);
		Assert.True (Play.Saw ("Scene 6 loaded"));
		Assert.Null (Play.Find ("StoreSound"));
		GameObject bgSound = Play.Find ("bgSound");
		Play.Then ("send SSTouchScript backButton", "send SelectionScene onBack");
		Assert.True (bgSound == null);
		Assert.Equal (2, Engine.log.FindAll (l => l == "Scene 1 loaded").Count);
		Play.Then ("send MainMenu onBtnEvents 2", "wait 1");
		bgSound = Play.Find ("bgSound");
		// The back key in the selection scene also removes bgSound and loads the menu a third
		// time.
		Play.Then ("back");
		Assert.True (bgSound == null);
		Assert.Equal (3, Engine.log.FindAll (l => l == "Scene 1 loaded").Count);
	}

	[Fact]
	public void ReportShowsOnlyTheChosenPatientThenOpensTheSurgery ()
	{
		Play.From (Play.ToSelection, "send SelectionScene levelSelection 1", "wait 0.6");
		Assert.True (Play.Find ("kitty1").renderer.enabled);
		Assert.False (Play.Find ("kitty2").renderer.enabled || Play.Find ("kitty3").renderer.enabled);
		// The surgery scene loads between 5.4 and 5.6 seconds after the choice.
		Play.Then ("wait 4.8");
		Assert.False (Play.Saw ("Scene 4 loaded"));
		Play.Then ("wait 0.2");
		Assert.True (Play.Saw ("Scene 4 loaded"));
	}
}
