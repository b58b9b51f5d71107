// The host example: does Unity's part for the game on this machine. It loads scene 0, then runs
// a player's input, one command a line, until the input ends:
//   wait SECONDS                  run the game for that long
//   send OBJECT METHOD [ARG]      what a button wired in the scene does (ARG: a number, else an object)
//   drag TOOL TARGET [SECONDS]    touch the tool, move it onto the target, hold (1 s), let go
//   back [SECONDS]                hold the Android back key, for a frame or that long
//   tilt X Y Z                    the device's tilt from now on
using System;
using System.Globalization;
using Soomla.Store;
using UnityEngine;

public static class Host
{
	public static void Main ()
	{
		Begin ();
		string line;
		while ((line = Console.ReadLine ()) != null) Command (line);
	}

	/// <summary>
	/// Starts over from nothing on an Android device, the store unpaid, and loads scene 0.
	/// </summary>
	public static void Begin ()
	{
		Engine.Reset ();
		StoreInventory.marketPays = false;
		StoreInventory.bought.Clear ();
		Engine.sceneBuilder = Scenes.Build;
		Application.platform = RuntimePlatform.Android;
		Application.LoadLevel (0);
		Engine.Frame ();
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.Length > 0 ? words [0] : "") {
			case "": break;
			case "wait": Engine.Run (Number (words [1])); break;
			case "send": Find (words [1]).SendMessage (words [2], words.Length > 3 ? Argument (words [3]) : null); Engine.Frame (); break;
			case "drag": Drag (Find (words [1]), Find (words [2]), words.Length > 3 ? Number (words [3]) : 1f); break;
			case "back": Input.key = KeyCode.Escape; Engine.Run (words.Length > 1 ? Number (words [1]) : Time.deltaTime); Input.key = Input.keyBefore = KeyCode.None; break;
			case "tilt": Input.acceleration = new Vector3 (Number (words [1]), Number (words [2]), Number (words [3])); break;
			default: throw new ArgumentException ("no such command");
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("Cannot do \"" + line + "\": " + e.Message);
		}
	}

	static void Drag (GameObject tool, GameObject target, float seconds)
	{
		Engine.Send (tool, "OnMouseDown", null);
		Input.mousePosition = target.transform.position;
		Engine.Run (seconds, () => Engine.Send (tool, "OnMouseDrag", null));
		Engine.Send (tool, "OnMouseUp", null);
		Engine.Frame ();
	}

	static GameObject Find (string name)
	{
		GameObject found = GameObject.Find (name.Replace ('~', ' '));
		if (found == null) throw new ArgumentException ("no active object " + name);
		return found;
	}

	static object Argument (string word) { return int.TryParse (word, out int number) ? number : Find (word); }

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }
}
