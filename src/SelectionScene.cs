/*
 * Runs character selection. Start records scene index 2 for the store's back button, moves the
 * three characters to their markers and then shows the title. It also hides the lock once the
 * second level is unlocked and plays an ad sequence while ads remain. levelSelection stores the
 * choice in GameManager, which later scenes read, and then loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using AmpYourApp;

public class SelectionScene : MonoBehaviour
{
	// Use this for initialization
	ArrayList buttonsArray;
	bool isStop;

	void Start ()
	{
		GameManager.Instance.i_SceneNo = 2;
		StartCoroutine (postSetUpScene ());

		// The default is true, so the character stays locked until a purchase stores false.
		if (!PlayerPrefsX.GetBool ("seconed_level_lock", true)) {
			GameObject.Find ("lock").SetActive (false);
		}

		FlurryAgent.Instance.logEvent("selectionScene");
		if (PlayerPrefsX.GetBool ("removeads", true)) {
			GSSdk.Instance.ShowSequence (1);
		}

	}
	
	IEnumerator postSetUpScene ()
	{
		// All three tweens last 1 s and run together, so the 1 s wait shows the title as they
		// land.
		iTween.MoveTo (GameObject.Find ("kitty1"), iTween.Hash ("position", GameObject.Find ("c1").transform.position, "time", 1f, "easeType", iTween.EaseType.easeInOutElastic));
		iTween.MoveTo (GameObject.Find ("kitty2"), iTween.Hash ("position", GameObject.Find ("c2").transform.position, "time", 1f, "easeType", iTween.EaseType.easeInOutElastic));
		iTween.MoveTo (GameObject.Find ("kitty3"), iTween.Hash ("position", GameObject.Find ("c3").transform.position, "time", 1f, "easeType", iTween.EaseType.easeInOutElastic));
		yield return new WaitForSeconds (1f);
		GameObject.Find ("tittle").renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// The Android back key does the same as onBack.
		if (Application.platform==RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) {
			Destroy(GameObject.Find("bgSound"));
			Application.LoadLevel(1);
		}
	}

	IEnumerator levelSelection (int i)
	{
		yield return new WaitForSeconds (.5f);
                GameManager.Instance.characterNo = i;
		// Character 2 is "girl" and 1 and 3 are "boy"; FinalScene uses characterNo to hide the
		// others.
		if (i == 2)
			GameManager.Instance.characterName = "girl";
		else
			GameManager.Instance.characterName = "boy";

		// Only character 3 is gated: with the lock still set, i = 3 goes to scene 6, the store;
		// otherwise scene 3.
		if (i == 3) {
			if (PlayerPrefsX.GetBool ("seconed_level_lock", true)) {
				Application.LoadLevel (6);
			} else {
				Application.LoadLevel (3);
			}
		} else {
			Application.LoadLevel (3);
		}
		// The event name is the character name plus "scene", such as "girlscene".
		FlurryAgent.Instance.logEvent(GameManager.Instance.characterName+"scene");
		
	}

	void onBack ()
	{
		Destroy (GameObject.Find ("bgSound"));
		Application.LoadLevel (1);
	}

}
