/*
 * Plays the surgery scene through its tools with drags, sends and waits, and checks where each
 * tool stands, which spots are finished and which scene comes next. Each tool appears at y -3.74,
 * except waxRemover at -7.3, once the previous tool's spots are done. A finished spot carries the
 * tag "100" and is hidden, and a later spot captured before a drag shows that one drag can finish
 * the whole group. One test calls the mouse handlers directly with Engine.Send and sets
 * Input.mousePosition, and another sets clamp1's tag by hand to pick the dialog's branch.
 */
using UnityEngine;
using Xunit;

public class SurgeryTests
{
	static float ToolY (string name) { return Play.At (name).y; }

	[Fact]
	public void WholeTreatmentBringsEachToolInTurnAndEndsInTheFinalScene ()
	{
		// ToClampDialog drags the clamp onto wideNoseRect for 0.3 seconds and waits a second,
		// which opens the dressing dialog.
		Play.From (Play.ToClampDialog);
		Assert.Null (Play.Find ("kitty1"));
		Assert.True (Play.Saw ("Ad sequence 2"));
		Assert.True (Play.Find ("wideNose").activeSelf && Play.Find ("dust1").renderer.enabled);
		Assert.Contains (Engine.log, l => l.StartsWith ("Sound painSound"));
		Play.Then ("send dressupDialog onItemSelected 1", "wait 1", "drag raizerTool hair1 1", "wait 0.6");
		Assert.Null (Play.Find ("raizerTool"));
		Assert.Equal (-3.74f, ToolY ("qtipTool"), 3);
		Play.Then ("send SurgeryScene onQtip qtipTool", "wait 4", "drag qtip booger1 1", "wait 0.6");
		Assert.Null (Play.Find ("QtipObject"));
		Assert.Equal (-3.74f, ToolY ("dropper"), 3);
		// Each dropper spot needs its own short drag and a long wait; after the second, the
		// dropper and injury2 are gone.
		Play.Then ("drag dropper injury1 0.2", "wait 6", "drag dropper injury2 0.2", "wait 6.5");
		Assert.Null (Play.Find ("dropper"));
		Assert.Null (Play.Find ("injury2"));
		Assert.Equal (-3.74f, ToolY ("laserTool"), 3);
		Play.Then ("send SurgeryScene onLaser laserTool", "drag germKiller germ1 1", "wait 0.6");
		Assert.Null (Play.Find ("GermKillerObject"));
		Assert.Equal (-7.3f, ToolY ("waxRemover"), 3);
		Play.Then ("drag waxRemover wax1 1", "wait 0.6");
		Assert.Null (Play.Find ("waxRemover"));
		Assert.Equal (-3.74f, ToolY ("injectionTool"), 3);
		// Four short injection drags, one per spot, leave clamp1 with the tag "2".
		for (int shot = 1; shot <= 4; shot++) Play.Then ("drag injectionTool inj" + shot + " 0.2", "wait 1");
		Assert.Equal ("2", Play.Find ("clamp1").tag);
		// waxItem6 is captured first: it is removed from the scene's names, but one drag on
		// waxItem1 still finishes it and closes the wax mini game.
		GameObject waxItem = Play.Find ("waxItem6");
		Play.Then ("drag waxGun waxItem1 1");
		Assert.True (waxItem.GetComponent<tk2dSprite> ().color.a >= 1f && waxItem.tag == "100" && !waxItem.renderer.enabled);
		Assert.Null (Play.Find ("WaxRemoverMiniGame"));
		Play.Then ("wait 1");
		Assert.False (Play.Find ("wideNose"));
		Assert.Equal (-3.74f, ToolY ("bandage"), 3);
		// The forward button stays disabled until the bandage is placed and the dialog has moved
		// onto it.
		Assert.False (Play.Find ("fwd").GetComponent<tk2dButton> ().enabled);
		Play.Then ("drag bandage bandageInjury 0.2", "wait 0.1");
		Assert.Equal (Play.At ("bandageInjury"), Play.At ("dressupDialog"));
		Assert.True (Play.Find ("fwd").renderer.enabled && Play.Find ("fwd").GetComponent<tk2dButton> ().enabled);
		Play.Then ("send dressupDialog onItemSelected 3");
		Assert.Equal ("stick3", Play.Sprite ("bandageInjury"));
		Play.Then ("send SurgeryScene onBack 5", "wait 0.1");
		Assert.True (Play.Saw ("Scene 5 loaded"));
		Assert.DoesNotContain (Engine.log, l => l.StartsWith ("Exception"));
	}

	[Fact]
	public void ClampDialogOpensAtTheClampDressesItAndReopensWhileItsTagIsOne ()
	{
		Play.From (Play.ToClampDialog);
		Assert.Equal (Play.At ("clamp1"), Play.At ("dressupDialog"));
		Assert.NotNull (Play.Find ("clothes"));
		Assert.Null (Play.Find ("stick"));
		// Choosing item 2 dresses the clamp, moves the dialog off to y 20 and brings the razor in.
		Play.Then ("send dressupDialog onItemSelected 2", "wait 0.5");
		Assert.Equal ("clothes2", Play.Sprite ("clamp1"));
		Assert.Equal (20f, Play.At ("dressupDialog").y);
		Assert.Equal (-3.74f, Play.At ("raizerTool").y, 3);
		Play.Then ("send SurgeryScene onClamp clamp1");
		Assert.Equal (Play.At ("clamp1"), Play.At ("dressupDialog"));
		Play.Then ("send dressupDialog onItemSelected 1");
		// With the tag set to "2" by hand, onClamp leaves the dialog closed and the clamp keeps
		// clothes1.
		Play.Find ("clamp1").tag = "2";
		Play.Then ("send SurgeryScene onClamp clamp1");
		Assert.Equal (20f, Play.At ("dressupDialog").y);
		Assert.Equal ("clothes1", Play.Sprite ("clamp1"));
	}

	[Fact]
	public void DraggedToolFollowsTheFingerAndGoesBackWhenLetGo ()
	{
		Play.From (Play.ToSurgery);
		GameObject clamp = Play.Find ("clamp");
		Vector3 start = clamp.transform.position;
		Engine.Send (clamp, "OnMouseDown", null);
		Input.mousePosition = new Vector3 (3f, 2f, 9f);
		Engine.Send (clamp, "OnMouseDrag", null);
		// The drag copies the mouse x and y but keeps the tool's own z; after a press, istouchUp
		// stays false until the mouse is released.
		Assert.Equal (new Vector3 (3f, 2f, start.z), clamp.transform.position);
		Assert.False (GameManager.Instance.istouchUp);
		Engine.Send (clamp, "OnMouseUp", null);
		Assert.Equal (start, clamp.transform.position);
		Assert.True (GameManager.Instance.istouchUp);
		// After a drag onto bandageInjury, wideNoseRect has the tag "1" and the clamp is back at
		// its start.
		Play.Then ("drag clamp bandageInjury");
		Assert.Equal ("1", Play.Find ("wideNoseRect").tag);
		Assert.Equal (start, clamp.transform.position);
	}

	[Fact]
	public void SpotsFadeUnderTheToolKeepAPartialFadeAndReportWhenFinished ()
	{
		// A drag of 0.2 seconds fades hair1 only part way, and the fade stays the same through the
		// half second wait.
		Play.From (Play.ToClampDialog, "send dressupDialog onItemSelected 1", "wait 1", "drag raizerTool hair1 0.2");
		GameObject hair = Play.Find ("hair1");
		float alpha = hair.GetComponent<tk2dSprite> ().color.a;
		Assert.InRange (alpha, 0.3f, 0.7f);
		Assert.False (Play.Find ("scrape").audio.isPlaying);
		Play.Then ("wait 0.5");
		Assert.Equal (alpha, hair.GetComponent<tk2dSprite> ().color.a);
		Play.Then ("drag raizerTool hair1 1");
		Assert.Equal ("100", hair.tag);
		Assert.False (hair.renderer.enabled);
		Assert.True (Play.Saw ("Sound pop"));
		// Finishing a group places the Sparks effect on hair10.
		Assert.Equal (Play.At ("hair10"), Play.At ("Sparks"));
		Play.Then ("send SurgeryScene onQtip qtipTool", "wait 4");
		GameObject booger = Play.Find ("booger7");
		Play.Then ("drag qtip booger1 1");
		Assert.Equal ("100", booger.tag);
		// Besides exceptions, a log line ending "has no receiver!" fails the test.
		Assert.DoesNotContain (Engine.log, l => l.StartsWith ("Exception") || l.EndsWith ("has no receiver!"));
	}
}
