using UnityEngine;

public class SplashRemover : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The seven booger objects pop to full size after random delays of 1 to 3.5 s, so they
		// appear in no fixed order.
		for(int i=1;i<=7;i++)
		{
			GameObject obj=GameObject.Find("booger"+i);
			iTween.ScaleTo(obj,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easeType",iTween.EaseType.easeOutBack,"delay",Random.Range(1f,3.5f)));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
