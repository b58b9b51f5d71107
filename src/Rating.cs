/*
 * Runs the rating dialog's buttons. Start finds the dialog and makes the "Rate" button pulse.
 * SendEmail and rateUs both slide this object off to x -16 and then open a mail draft or the store
 * page. rateUs also stores the flag that both ShowRateUsDialog coroutines check, so the dialog
 * stops appearing.
 */
using UnityEngine;
using Prime31.TransitionKit;

public class Rating : MonoBehaviour
{



	GameObject rateUsDialog;
	// Use this for initialization
	void Start ()
	{
		
		rateUsDialog = GameObject.Find ("RatingDialog");
		// Ping-pongs the x scale toward 0.98 without end to make the button pulse.
		iTween.ScaleTo(GameObject.Find("Rate") , iTween.Hash("x" , 0.98  , "loopType" , iTween.LoopType.pingPong , "speed" , 0.1f , "easeType" , iTween.EaseType.linear));

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void SendEmail ()
	{

		iTween.MoveTo (this.gameObject,iTween.Hash(
			"position", new Vector3 (-16f,this.gameObject.transform.position.y,0f), 
			"easeType", iTween.EaseType.linear,
			"time", 0.5f,
			"oncompletetarget",this.transform.gameObject));

		string email = "feedback@studio.example";
		string subject = MyEscapeURL ("Feeback: Nose Surgery Simulator | v1.0.2 | Android");
		string body = MyEscapeURL ("");
		Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url){

		return WWW.EscapeURL(url).Replace("+","%20");


	}
	
	public void rateUs ()
	{


		iTween.MoveTo (this.gameObject,iTween.Hash(
			"position", new Vector3 (-16f,this.gameObject.transform.position.y,0f), 
			"easeType", iTween.EaseType.linear,
			"time", 0.5f,
			"oncompletetarget",this.transform.gameObject));
		
		// Stored for good, so FinalScene and MainMenu skip the dialog from now on; RatingDate
		// keeps the current local time as text.
		PlayerPrefsX.SetBool ("RatingDialogs", true);
		PlayerPrefs.SetString ("RatingDate", System.DateTime.Now.ToString ());
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.nosesurgery.simulator");
	}
	public void destroyDialog ()
	{
		Destroy (GameObject.Find ("RatingDialog"));
	}
		
		
}
