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
	public static void From (params string[] commands)
	{
		Host.Begin ();
		Then (commands);
	}

	public static void Then (params string[] commands)
	{
		foreach (string command in commands) Host.Command (command);
	}

	public static bool Saw (string line) { return Engine.log.Contains (line); }

	public static int Count (string line) { return Engine.log.Count (l => l == line); }
}
