// Stand-in for the Flurry analytics agent: an event is printed, nothing is sent.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent ();

	public void logEvent (string eventName) { Debug.Log ("Analytics event " + eventName); }
}
