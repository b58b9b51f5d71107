/*
 * Runs the closing scene. Start hides every character except the one chosen earlier, starts the
 * rating-dialog coroutine, plays an ad sequence while ads have not been removed, and logs an
 * analytics event. eventHandler leaves for a scene by index, and onNext swaps the dress-up
 * controls for four buttons that slide in.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using AmpYourApp;

public class FinalScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Deactivates each of kitty1..kitty3 except the chosen one; with characterNo 2, kitty1 and
		// kitty3 are hidden.
		for (int i=1; i<=3; i++) {
			if (i == GameManager.Instance.characterNo) {
				continue;
			} else {
				GameObject.Find ("kitty" + i).SetActive (false);
			}
		}	
		StartCoroutine (ShowRateUsDialog ());
		
		
		if (PlayerPrefsX.GetBool ("removeads", true)) {
			GSSdk.Instance.ShowSequence (3);
		}
		FlurryAgent.Instance.logEvent("Final Scene");
		
	}
	
	public IEnumerator ShowRateUsDialog ()
	{
		// The dialog slides in only until Rating.rateUs stores "RatingDialogs" as true.
		if (!PlayerPrefsX.GetBool ("RatingDialogs")) {
			


 
			yield return new WaitForSeconds (1f);
			
			iTween.MoveTo (GameObject.Find ("RatingDialog"),iTween.Hash( 
				"position", new Vector3 (0f, 0f, 0f), 
				"easeType", iTween.EaseType.easeOutBounce,
				"time", 1.0f,
				"oncompletetarget",this.transform.gameObject));
		
		}
		// Set even when the dialog is skipped; MainMenu's dialog check requires this flag.
		PlayerPrefsX.SetBool ("isRatingFirstTime", true);

	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	void eventHandler (int i)
	{
		// Scene 1 is the main menu, so the background music is removed before returning there.
		if (i == 1) {
			Destroy (GameObject.Find ("bgSound"));
		}
		Application.LoadLevel (i);
	}

	void onNext()
	{
				GameObject.Find ("nextBtn").SetActive(false);
				GameObject.Find ("dressUpBtns").SetActive(false);
				GameObject.Find ("male_nice_job").audio.Play ();
				// All four buttons go to y -4.31 with times rising from 0.5 to 0.8 s, so they land
				// one after another.
				iTween.MoveTo(GameObject.Find("capture"),iTween.Hash("y" , -4.31f , "time" , 0.5f));
				iTween.MoveTo(GameObject.Find("fb"),iTween.Hash("y" , -4.31f , "time" , 0.6f));
				iTween.MoveTo(GameObject.Find("home"),iTween.Hash("y" , -4.31f , "time" , 0.7f));
				iTween.MoveTo(GameObject.Find("restart"),iTween.Hash("y" , -4.31f , "time" , 0.8f));
				FlurryAgent.Instance.logEvent("Final Scene");
	}


}
