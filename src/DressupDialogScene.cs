using UnityEngine;

/// <summary>
/// The dress-up dialog of the surgery. SurgeryScene names the item's category in
/// s_DialogObjectName, passes the item to itemPosition and sets b_IsDialogClicked; the dialog then
/// opens at the item with the choices of that category, one child each.
/// </summary>
public class DressupDialogScene : MonoBehaviour {

	private static GameObject item;
	private Vector3 closedPosition;

	void Start ()
	{
		closedPosition = transform.position;
	}

	public static void itemPosition (GameObject obj)
	{
		item = obj;
	}

	void Update ()
	{
		if (GameManager.Instance.b_IsDialogClicked) {
			GameManager.Instance.b_IsDialogClicked = false;
			transform.position = item.transform.position;
			for (int index = 0; index < transform.childCount; index++) {
				GameObject choices = transform.GetChild (index).gameObject;
				choices.SetActive (choices.name == GameManager.Instance.s_DialogObjectName);
			}
		}
	}

	/// <summary>
	/// A choice button sends the number of its style: the item wears it and the dialog closes. A
	/// clamp chosen brings in the next tool.
	/// </summary>
	void onItemSelected (int i)
	{
		string category = GameManager.Instance.s_DialogObjectName;
		item.GetComponent<tk2dSprite> ().SetSprite (item.GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName (category + i));
		transform.position = closedPosition;
		if (category == "clothes") {
			SurgeryScene.onClampDone ();
		}
	}
}
