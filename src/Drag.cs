using UnityEngine;

/// <summary>
/// Lets the player drag a tool. While held it follows the finger; let go, it goes back to where it
/// was picked up.
/// </summary>
public class Drag : MonoBehaviour {

	// Where the tool picked up last goes back to; SurgeryScene returns tools there too.
	public static Vector3 setPosOnUP;

	void OnMouseDown ()
	{
		setPosOnUP = transform.position;
		GameManager.Instance.istouchUp = false;
	}

	void OnMouseDrag ()
	{
		Vector3 finger = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (finger.x, finger.y, transform.position.z);
	}

	void OnMouseUp ()
	{
		GameManager.Instance.istouchUp = true;
		transform.position = setPosOnUP;
	}
}
