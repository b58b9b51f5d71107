/*
 * Checks the menu's moving effects and the lifetime of the background music object, driving the
 * game with typed commands through Play and reading positions, scales, rotations and sprite
 * colours. Range samples a value once per simulated step, so its assertions bound how far an
 * effect travels rather than one moment. In the cloud test each step starts from where the
 * previous tilt left the cloud.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests
{
	// The lowest and highest value seen over some seconds of play.
	static (float, float) Range (float seconds, Func<float> value)
	{
		// Starting low at MaxValue and high at MinValue lets the first sample set both; if seconds
		// is zero or less no step runs and the pair comes back unchanged.
		float low = float.MaxValue, high = float.MinValue;
		// The bound uses Time.deltaTime while each pass waits 0.02 seconds; when the two match, 4
		// seconds gives 4 / 0.02 = 200 samples.
		for (int frame = 0; frame < seconds / Time.deltaTime; frame++) {
			Play.Then ("wait 0.02");
			// value is read twice per step, once per bound, so it must not change between the two
			// reads.
			low = Math.Min (low, value ());
			high = Math.Max (high, value ());
		}
		return (low, high);
	}

	[Fact]
	public void TiltMovesTheCloudOnceAFrameInsideItsRangesAndItDriftsBackAcross ()
	{
		Play.From (Play.ToMenu, "tilt 1 0 0", "wait 1");
		Assert.Equal (-1f, Play.At ("cloud").x, 3);
		// A tilt of 10 held for 0.36 seconds pushes x past 6; with tilt back at zero the cloud
		// then drifts back to between 5.9 and 6.
		Play.Then ("tilt 10 0 0", "wait 0.36", "tilt 0 0 0");
		Assert.True (Play.At ("cloud").x > 6f);
		Play.Then ("wait 1");
		Assert.InRange (Play.At ("cloud").x, 5.9f, 6f);
		// One 0.02 second step at a y tilt of 1.5 moves the cloud to y 5.06.
		Play.Then ("tilt 0 1.5 0", "wait 0.02");
		Assert.Equal (5.06f, Play.At ("cloud").y, 3);
		Play.Then ("wait 1");
		Assert.InRange (Play.At ("cloud").y, 6.99f, 7.06f);
		Play.Then ("tilt 0 0 0", "wait 1");
		Assert.InRange (Play.At ("cloud").y, 6.99f, 7f);
	}

	[Fact]
	public void BackgroundMusicLivesOnAndALaterCopyGoes ()
	{
		Play.From (Play.ToMenu);
		GameObject first = Play.Find ("bgSound");
		Play.Then ("send MainMenu onBtnEvents 6", "wait 1", "send SSTouchScript backButton", "wait 0.1");
		Assert.Same (first, Play.Find ("bgSound"));
		Assert.Single (Engine.objects, o => o.name == "bgSound");
		// A trip through the selection scene leaves a new bgSound, and the first one compares
		// equal to null, as a destroyed Unity object does.
		Play.Then ("send MainMenu onBtnEvents 2", "wait 1", "send SelectionScene onBack", "wait 0.1");
		GameObject second = Play.Find ("bgSound");
		Assert.True (first == null && second);
		Play.Then ("send MainMenu onBtnEvents 6", "wait 1", "send SSTouchScript backButton", "wait 0.1");
		Assert.Same (second, BgSoundController.Instance.gameObject);
	}

	[Fact]
	public void EffectsBlinkSwingPulseAndPop ()
	{
		Play.From (Play.ToMenu);
		Assert.Equal ((0f, 1f), Range (4f, () => Play.Find ("sparkle").GetComponent<tk2dSprite> ().color.a));
		(float low, float high) = Range (1f, () => Play.Find ("playBtn").transform.eulerAngles.z);
		Assert.True (low < -4.9f && high > 4.9f && low >= -5f && high <= 5f);
		// Item1 is the lowest sample, so Rate must shrink to between 0.98 and 0.99 within half a
		// second.
		Assert.InRange (Range (0.5f, () => Play.Find ("Rate").transform.localScale.x).Item1, 0.98f, 0.99f);
		Play.Then ("send MainMenu onBtnEvents 2", "wait 1");
		Assert.InRange (Range (0.5f, () => Play.Find ("arrow").transform.localScale.x).Item1, 0.98f, 0.99f);
		Play.Then ("send SelectionScene levelSelection 1", "wait 6", "send SurgeryScene onQtip qtipTool", "wait 4");
		Assert.All (Enumerable.Range (1, 7), i => Assert.Equal (1f, Play.Find ("booger" + i).transform.localScale.x, 3));
	}
}
