// Stand-in for 2D Toolkit. Nothing is drawn: a sprite keeps its colour and knows, by name, which
// sprite of its collection it shows; the collection holds every sprite name it is asked for.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	readonly List<string> names = new List<string> ();

	public int GetSpriteIdByName (string name)
	{
		if (!names.Contains (name)) names.Add (name);
		return names.IndexOf (name);
	}

	internal string NameOf (int spriteId) { return names [spriteId]; }
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color (1f, 1f, 1f, 1f);
	public readonly tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData ();
	internal string spriteName;

	public void SetSprite (int spriteId)
	{
		spriteName = Collection.NameOf (spriteId);
		Debug.Log (gameObject.name + " shows " + spriteName);
	}
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}

public class tk2dButton : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour
{
	public void Play () { Debug.Log (gameObject.name + " animation plays"); }
}
