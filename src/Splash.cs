/*
 * Runs the splash screen. postToMain grows sp1..sp5 one after another and then loads the main
 * menu. Start also raises the rating counter that MainMenu shares, hides the banner when ads were
 * removed, and logs the screen. Start does not begin the camera pan, the zoom, the falling-object
 * coroutine or the colour helper.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using AmpYourApp;

public class Splash : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{


		StartCoroutine (postToMain ());

		
		// Shares the "rating_dialog" counter with MainMenu.
		int i = PlayerPrefs.GetInt ("rating_dialog", 0);
		i++;
		PlayerPrefs.SetInt ("rating_dialog", i);


		if (!PlayerPrefsX.GetBool ("removeads", true)) {
			GSSdk.Instance.HideBanner ();

		}

		GSSdk.Instance.LogScreen ("SplashScreen");

		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	IEnumerator callCamerZooming ()
	{
		yield return new WaitForSeconds (2f);
		// Pans the camera to x 1.35 over 3.5 s while CAMERZOOMING raises the zoom.
		iTween.MoveTo (GameObject.Find ("tk2dCamera"),iTween.Hash("x", 1.35f, "time" , 3.5f , "easeType" ,iTween.EaseType.linear));
		StartCoroutine (CAMERZOOMING ());
	}
	
	IEnumerator postToMain ()
	{
		// Delays of 0.5 to 4.5 s, one second apart, with 0.3 s each, so the last one ends at 4.8
		// s, before the 5.5 s scene change.
		iTween.ScaleTo (GameObject.Find ("sp1"), iTween.Hash ("x", 1f, "y", 1f, "time", .3f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
		iTween.ScaleTo (GameObject.Find ("sp2"), iTween.Hash ("x", 1f, "y", 1f, "time", .3f, "easeType", iTween.EaseType.linear, "delay", 1.5f));
		iTween.ScaleTo (GameObject.Find ("sp3"), iTween.Hash ("x", 1f, "y", 1f, "time", .3f, "easeType", iTween.EaseType.linear, "delay", 2.5f));
		iTween.ScaleTo (GameObject.Find ("sp4"), iTween.Hash ("x", 1f, "y", 1f, "time", .3f, "easeType", iTween.EaseType.linear, "delay", 3.5f));
		iTween.ScaleTo (GameObject.Find ("sp5"), iTween.Hash ("x", 1f, "y", 1f, "time", .3f, "easeType", iTween.EaseType.linear, "delay", 4.5f));
		yield return new WaitForSeconds (5.5f);
		Application.LoadLevel (1);
	}
	
	IEnumerator postObjectFall (GameObject obj)
	{
		Handheld.Vibrate ();
		// Turning off kinematic lets physics drop the object, and making the collider a trigger
		// keeps it from colliding.
		obj.GetComponent<Rigidbody> ().isKinematic = false;
		obj.GetComponent<BoxCollider> ().isTrigger = true;
		iTween.RotateTo (obj, iTween.Hash ("z", 500,  "speed", 80f, "loopType", iTween.LoopType.loop));
		yield return new WaitForSeconds (0.5f);
	}
	
	/// <summary>
	/// Takes 0–255 channels and scales them to 0–1, with alpha 1 from the three-value Color
	/// constructor; 255, 128, 0 becomes 1, about 0.502, 0.
	/// </summary>
	public static void changeSpriteColor (tk2dSprite sprite, float rValue, float gValue, float bValue)
	{
		float red = rValue / 255.0f;
		float green = gValue / 255.0f;
		float blue = bValue / 255.0f;
		
		sprite.color = new Color (red, green, blue);
	}

	/// <summary>
	/// Each pass adds 0.005 and starts again below 1.9; going from 1.0 to 1.9 takes 180 passes,
	/// each waiting at least one frame.
	/// </summary>
	IEnumerator CAMERZOOMING ()
	{
		yield return new WaitForSeconds (0.01f);
		GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>().ZoomFactor += 0.005f;
		if(GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>().ZoomFactor <1.9f) StartCoroutine(CAMERZOOMING());
	}
}
