using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game from scene 0 through the host, as a player types it.
/// </summary>
static class Play
{
	public static readonly string[] ToMenu = { "wait 6" };
	public static readonly string[] ToSelection = { "wait 6", "send MainMenu onBtnEvents 2", "wait 1" };
	public static readonly string[] ToSurgery = { "wait 6", "send MainMenu onBtnEvents 2", "wait 1", "send SelectionScene levelSelection 2", "wait 6" };
	public static readonly string[] ToClampDialog = ToSurgery.Concat (new[] { "drag clamp wideNoseRect 0.3", "wait 1" }).ToArray ();

	public static void From (string[] start, params string[] commands)
	{
		Host.Begin ();
		Then (start);
		Then (commands);
	}

	public static void Then (params string[] commands)
	{
		foreach (string command in commands) Host.Command (command);
	}

	public static bool Saw (string line) { return Engine.log.Contains (line); }

	public static GameObject Find (string name) { return GameObject.Find (name); }

	public static Vector3 At (string name) { return GameObject.Find (name).transform.position; }

	public static string Sprite (string name) { return GameObject.Find (name).GetComponent<tk2dSprite> ().spriteName; }
}
