/*
 * Runs the store scene. The buy buttons pass an item id from SoomlaTest.goods to
 * StoreInventory.BuyItem: index 0 removes ads and indexes 1 and 2 unlock levels. Both back buttons
 * load GameManager.i_SceneNo, the scene that last recorded itself. The banner is hidden once
 * "removeads" turns false, checked in Start and again every frame.
 */
using UnityEngine;
using AmpYourApp;
using Soomla;
using Soomla.Store;

public class SSTouchScript : MonoBehaviour
{

	bool once = false;
	GameObject bgSoundObject = null;
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("First");
		// MainMenu records 1 and SelectionScene records 2, so the store music is removed when the
		// store is entered from the selection scene.
		if (GameManager.Instance.i_SceneNo > 1) {
			Destroy (GameObject.Find ("StoreSound"));
		}

		if (!PlayerPrefsX.GetBool ("removeads", true) && !once) {
			once = true;
			GSSdk.Instance.HideBanner ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {
		}
		
		
		if (!PlayerPrefsX.GetBool ("removeads", true) && !once) {
			once = true;
			GSSdk.Instance.HideBanner ();
		}
	}
	
	
	public void backButton ()
	{
		Debug.Log ("Back button called ..! ");
		// Goes back to scene 1 or 2, whichever opened the store.
		Application.LoadLevel (GameManager.Instance.i_SceneNo);
		
		
	}
	public void Buy_All_ButtonClick ()
	{
		Debug.Log ("All Buy");
		

		GSSdk.Instance.LogScreen ("All Unlock");

	}

	//level 2
	public void BuySecondLevel ()
	{
		StoreInventory.BuyItem (SoomlaTest.goods [1].ItemId);
		FlurryAgent.Instance.logEvent("Second Shop Scene");
	}

	//level 4
	public void BuyForthLevel ()
	{
		StoreInventory.BuyItem (SoomlaTest.goods [2].ItemId);
		FlurryAgent.Instance.logEvent("Forth Shop Scene");
	}

	//remove ads	
	public void onRemoveAds ()
	{
		StoreInventory.BuyItem (SoomlaTest.goods [0].ItemId);
		FlurryAgent.Instance.logEvent("removeAds");
	}

	public void onBackButton ()
	{
		Application.LoadLevel (GameManager.Instance.i_SceneNo);
	}
	

}
