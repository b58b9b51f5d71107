// Stand-in for the GSSdk ad network: banners, ad sequences and screen logs are printed, no ad is
// fetched. The scripts name its namespace AmpYourApp.
using UnityEngine;

namespace AmpYourApp { }

public class GSSdk
{
	public static readonly GSSdk Instance = new GSSdk ();

	public void ShowBanner () { Debug.Log ("Ad banner shown"); }
	public void HideBanner () { Debug.Log ("Ad banner hidden"); }
	public void ShowSequence (int sequence) { Debug.Log ("Ad sequence " + sequence); }
	public void LogScreen (string screen) { Debug.Log ("Ad screen log " + screen); }
}
