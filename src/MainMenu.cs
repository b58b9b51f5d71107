/*
 * Runs the main menu. Start records scene index 1 in GameManager so the store's back button
 * returns here. It also starts the title and character tweens and a looping sprite swap, counts
 * visits in "rating_dialog", may show the rating dialog, and shows ads unless they were removed.
 * Update sends the Android back key to a native exit alert and hides the banner once ads are
 * removed. onBtnEvents sends menu buttons to a store page, the selection scene or the store scene.
 */
using UnityEngine;
using System.Collections;
using Prime31.TransitionKit;
using AmpYourApp;

public class MainMenu : MonoBehaviour
{
	// Use this for initialization
	bool once = false, onstart = false, onstop = false;
	
	void Start ()
	{
		GameManager.Instance.i_SceneNo = 1;


		iTween.MoveTo (GameObject.Find ("title"), iTween.Hash (
				"x", 0.13f, 
				"time", 0.5f, 
				"easeType", iTween.EaseType.easeInOutBack, 
				"delay", 0.5f));
		iTween.ScaleTo (GameObject.Find ("nossy"), iTween.Hash (
				"x", 1f, 
				"y", 1f, 
				"time", 5f, 
				"easeType", iTween.EaseType.linear, 
				"loopType", iTween.LoopType.loop, 
				"delay", 0.5));
		StartCoroutine (exp ());
		
		
		// Splash increments the same counter, so a launch that reaches the menu raises it by two.
		int i = PlayerPrefs.GetInt ("rating_dialog", 0);
		i++;
		PlayerPrefs.SetInt ("rating_dialog", i);
		StartCoroutine (ShowRateUsDialog ());

		if (PlayerPrefsX.GetBool ("removeads", true)) {
			StartCoroutine (adds ());
		}
		FlurryAgent.Instance.logEvent("MainMenu Scene");
	}
	
	IEnumerator adds ()
	{
		GSSdk.Instance.ShowBanner ();



		// The banner appears at once and ad sequence 0 follows 5 s later.
		yield return new WaitForSeconds (5f);
		GSSdk.Instance.ShowSequence (0);
	}

	/// <summary>
	/// Shows "exp-2" at 5.25 s and "exp-1" 0.25 s later, then restarts itself, so the swap repeats
	/// every 5.5 s while this object lives.
	/// </summary>
	IEnumerator exp ()
	{
		yield return new WaitForSeconds (5.25f);
		GameObject.Find ("exp").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("exp").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("exp-2"));
		yield return new WaitForSeconds (0.25f);
		GameObject.Find ("exp").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("exp").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("exp-1"));
		StartCoroutine (exp ());

	}
	
	public IEnumerator ShowRateUsDialog ()
	{
		if (!PlayerPrefsX.GetBool ("RatingDialogs") && PlayerPrefsX.GetBool ("isRatingFirstTime")) {
			

 
			yield return new WaitForSeconds (1f);
			
			iTween.MoveTo (GameObject.Find ("RatingDialog"),iTween.Hash( 
				"position", new Vector3 (0f, 0f, 0f), 
				"easeType", iTween.EaseType.easeOutBounce,
				"time", 1.0f,
				"oncompletetarget",this.transform.gameObject));
		
		}
		PlayerPrefsX.SetBool ("isRatingFirstTime", true);

	}
	
	public void exitGame (string message)
	{
		Application.Quit ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("hiiiii");
			GameManager.Instance.loadAndroidNative ();
			// The native alert gets the callback method name, the target object name and the text;
			// exitGame takes one string to match that callback and ignores it.
			GameManager.Instance.obj.Call ("showAlert", "exitGame", "MainMenu", "Are you sure you want to exit ?");
		}
		
		// Polled every frame so a purchase made while the menu is open still hides the banner.
		if (!PlayerPrefsX.GetBool ("removeads", true) && !once) {
			once = true;
			GSSdk.Instance.HideBanner ();



		}
	}
	
	IEnumerator loadtitle ()
	{
		// The coroutine reruns itself after 1.5 + 5.5 s, so the wind transition repeats every 7 s.
		WindTransition wind = new WindTransition{
			nextScene = -1,
			duration = 1f,
			size = .5f
		};
		TransitionKit.instance.transitionWithDelegate (wind);
		yield return new WaitForSeconds (1.5f);
		yield return new WaitForSeconds (5.5f);
		StartCoroutine (loadtitle ());
	}
	
	IEnumerator loadButton ()
	{

		yield return new WaitForSeconds (.9f);

	}
	void onLetters (int i)
	{
		StartCoroutine (letterAction (GameObject.Find ("s" + i)));
	}
	
	IEnumerator letterAction (GameObject obj)
	{
		// MoveFrom starts the letter at the height of "pos" and brings it back to where it stands
		// over 0.8 s.
		iTween.MoveFrom (obj, iTween.Hash ("y", GameObject.Find ("pos").transform.position.y, "time", .8f));
		yield return new WaitForSeconds (.3f);
	}
	
	IEnumerator onBtnEvents (int i)
	{
		// Case 2 opens the selection scene and case 6 opens scene 6, the store. Both wait 0.9 s
		// first. Any other value does nothing.
		switch (i) {
		case 1: //more fun Button
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
			FlurryAgent.Instance.logEvent("MOreFun Clicked");
			break;

		case 2: //level Selction
			yield return new WaitForSeconds (.9f);
			Application.LoadLevel (2);
			FlurryAgent.Instance.logEvent("Play Button Pressed");
			break;

		case 6: //Store Button
			yield return new WaitForSeconds (.9f);
			Application.LoadLevel (i);
			FlurryAgent.Instance.logEvent("store Button Pressed");
			break;
			
		}		
	}
	//restore purchase button
	void restore ()
	{
		// The restored flag and the toast come right after the call, without waiting for it to
		// finish.
		SoomlaStore.RestoreTransactions();
		GameManager.Instance.restoreButtonClicked = true;
		GameManager.Instance.loadAndroidNative ();
		GameManager.Instance.obj.Call ("showToast", "Restore Completed");
		
	}

}
