using UnityEngine;
using System.Collections;

public class MedicalReports : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only the chosen character is shown; characterNo must name an existing kittyN.
		GameObject.Find("kitty"+GameManager.Instance.characterNo).renderer.enabled =true;	
		StartCoroutine (postToSurgerScene ());
		FlurryAgent.Instance.logEvent("Medical Report Scene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	IEnumerator postToSurgerScene()
	{
		// After 5 s the report moves on to scene 4.
		yield return new WaitForSeconds (5);
		Application.LoadLevel(4);	
	}
}
