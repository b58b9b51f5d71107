/*
 * Makes the sprite blink forever. It is hidden at zero alpha for a random time between timeMin and
 * timeMax, then fully shown for another random time, and each cycle starts a fresh coroutine.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour {
	
	public float timeMax;
	public float timeMin;
	
	// Use this for initialization
	void Start () {
		StartCoroutine (blinkEffect());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator blinkEffect()
	{
		this.gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0f);
		yield return new WaitForSeconds(Random.Range(timeMin, timeMax));
		this.gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
		yield return new WaitForSeconds(Random.Range(timeMin, timeMax));
		StartCoroutine (blinkEffect());
	}
}
