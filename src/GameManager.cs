using UnityEngine;
using Soomla.Store;

/// <summary>
/// State that lives across scenes. Instance makes it on first use, on an object of its own that
/// is kept across scene loads, so no scene has to hold it.
/// </summary>
public class GameManager : MonoBehaviour {

	public int i_SceneNo;
	public int characterNo;
	public string characterName;
	public bool istouchUp = true;
	public bool b_IsDialogClicked;
	public string s_DialogObjectName;
	public bool restoreButtonClicked;
	public AndroidJavaObject obj;

	private static GameManager instance;
	public static GameManager Instance
	{
		get
		{
			if (!instance) {
				GameObject managerObject = new GameObject ("GameManager");
				instance = managerObject.AddComponent<GameManager> ();
				DontDestroyOnLoad (managerObject);
			}
			return instance;
		}
	}

	// The store's purchases are handled once for the whole run.
	static GameManager ()
	{
		StoreEvents.OnMarketPurchase += SoomlaTest.onMarketPurchase;
	}

	/// <summary>
	/// Makes the native plugin object that shows the Android alert and toast.
	/// </summary>
	public void loadAndroidNative ()
	{
		obj = new AndroidJavaObject ("com.example.nosesurgery.NativePlugin");
	}
}
