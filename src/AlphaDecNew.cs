/*
 * Fades a numbered set of sprites while a dragged tool rectangle overlaps them, plays feedback
 * effects during the fade, and reports each finished sprite to a target object. Start collects the
 * sprites by name once. Update then walks them every frame in fade-out mode, fade-in mode, or
 * both. Each sprite's tag holds its state: "1" untouched, "2" being faded, "100" finished, and
 * only tags "1" and "2" get faded. On finishing, the sprite's renderer is hidden and actionName is
 * sent to TargetObject.
 */
using UnityEngine;
using System.Collections;

public class AlphaDecNew : MonoBehaviour {
	
	public int numberOfObjects;
	public string ObjectsNameInitial = "null";
	public GameObject toolObject;
	public GameObject toolRect;
	private ArrayList objectsArray;
	public float alphaValue = 0.01f;
	public float lastAlphaValue = 0.01f;
	public GameObject TargetObject;
	public string actionName;
	
	public GameObject particlesOnAlphaDec;
	public GameObject completionParticles;
	public GameObject soundOnAlphaDec;
	public GameObject completeionSound;
	
	public bool isAlphaDec;
	public bool isAlphaInc;
	
	public bool objSend;
	
	// Use this for initialization
	void Start () {
		objectsArray = new ArrayList ();
		// Names are ObjectsNameInitial followed by 1 to numberOfObjects. With a count of 3 the
		// names end in "1", "2" and "3", and the one ending in "1" is stored at array index 0.
		for (int index = 1; index <= numberOfObjects; index++) {
			GameObject objTmp = GameObject.Find(ObjectsNameInitial + index); 
			objectsArray.Add( objTmp );
		}
		// Sorting order 22 draws these particle renderers above renderers with lower orders.
		if (completionParticles) {
			completionParticles.renderer.sortingOrder = 22;
		}
		if (particlesOnAlphaDec) {
			particlesOnAlphaDec.renderer.sortingOrder = 22;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isAlphaDec) {
			for (int index = 0; index < numberOfObjects; index++) {
				GameObject objTmp = (GameObject)objectsArray[index]; 
				if(objTmp.activeSelf)
				{
					if(objTmp.collider.bounds.Intersects(toolRect.collider.bounds) && (objTmp.tag.Equals("1") || objTmp.tag.Equals("2")))
					{
						// Each overlapping frame subtracts alphaValue, and this is not scaled by
						// time. Starting from alpha 1 with both values at 0.01, about 99 frames
						// pass before alpha reaches 0.01 and the sprite finishes.
						if(objTmp.GetComponent<tk2dSprite>().color.a <= lastAlphaValue)
						{
							// Tag "100" excludes the sprite from both loops, so the completion
							// effects and the message happen once per sprite.
							objTmp.tag = "100";
							if(particlesOnAlphaDec != null){
								if(particlesOnAlphaDec.particleSystem.isPlaying){
									particlesOnAlphaDec.particleSystem.Stop();
								}
							}
							if(soundOnAlphaDec != null){
								if(soundOnAlphaDec.audio.isPlaying){
									soundOnAlphaDec.audio.Stop();
								}
							}
							if(completionParticles != null){
								completionParticles.transform.position = objTmp.transform.position;
								completionParticles.particleSystem.Play();
							}
							if(completeionSound != null){
								completeionSound.audio.Play();
							}
							objTmp.renderer.enabled = false;
							if(TargetObject && !actionName.Equals(string.Empty))
							{
								// The finished object is passed only when objSend is set.
								if(objSend)
								{
									TargetObject.SendMessage(actionName, objTmp);
								}else{
									TargetObject.SendMessage(actionName);
								}
							}
						}else{
							objTmp.tag = "2";
							// The colour is rebuilt as white with the lowered alpha, so any tint
							// on the sprite is replaced.
							objTmp.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, objTmp.GetComponent<tk2dSprite>().color.a - alphaValue);
							if(particlesOnAlphaDec != null){
								if(!particlesOnAlphaDec.particleSystem.isPlaying){
									particlesOnAlphaDec.particleSystem.Play();
								}
							}
							if(soundOnAlphaDec != null){
								if(!soundOnAlphaDec.audio.isPlaying){
									soundOnAlphaDec.audio.Play();
								}
							}
						}
						
					}else if(GameManager.Instance.istouchUp)
					{
						if(particlesOnAlphaDec != null){
							if(particlesOnAlphaDec.particleSystem.isPlaying){
								particlesOnAlphaDec.particleSystem.Stop();
							}
						}
						if(soundOnAlphaDec != null){
							if(soundOnAlphaDec.audio.isPlaying){
								soundOnAlphaDec.audio.Stop();
							}
						}
					}else if(!objTmp.collider.bounds.Intersects(toolRect.collider.bounds) && objTmp.tag.Equals("2"))
					{
						// A sprite that stops overlapping mid-fade returns to tag "1", and its
						// looping effects stop. Its partly faded alpha is kept.
						objTmp.tag = "1";
						if(particlesOnAlphaDec != null){
							if(particlesOnAlphaDec.particleSystem.isPlaying){
								particlesOnAlphaDec.particleSystem.Stop();
							}
						}
						if(soundOnAlphaDec != null){
							if(soundOnAlphaDec.audio.isPlaying){
								soundOnAlphaDec.audio.Stop();
							}
						}
					}
				}
			}
		}
		
		
		// Fade-in mirrors fade-out with these differences. It adds alphaValue until alpha reaches
		// lastAlphaValue. It does not skip inactive objects. The completion particles play where
		// they already are rather than at the sprite. And actionName is always sent without an
		// argument.
		if (isAlphaInc) {
			for (int index = 0; index < numberOfObjects; index++) {
				GameObject objTmp = (GameObject)objectsArray[index]; 
				if(objTmp.collider.bounds.Intersects(toolRect.collider.bounds) && (objTmp.tag.Equals("1") || objTmp.tag.Equals("2")))
				{
					if(objTmp.GetComponent<tk2dSprite>().color.a >= lastAlphaValue)
					{
						objTmp.tag = "100";
						if(particlesOnAlphaDec != null){
							if(particlesOnAlphaDec.particleSystem.isPlaying){
								particlesOnAlphaDec.particleSystem.Stop();
							}
						}
						if(soundOnAlphaDec != null){
							if(soundOnAlphaDec.audio.isPlaying){
								soundOnAlphaDec.audio.Stop();
							}
						}
						if(completionParticles != null){
							completionParticles.particleSystem.Play();
						}
						if(completeionSound != null){
							completeionSound.audio.Play();
						}	
						objTmp.renderer.enabled = false;
						if(TargetObject &&!actionName.Equals(string.Empty))
						{
							TargetObject.SendMessage(actionName);
						}
					}else{
						objTmp.tag = "2";
						objTmp.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, objTmp.GetComponent<tk2dSprite>().color.a + alphaValue);
						if(particlesOnAlphaDec != null){
							if(!particlesOnAlphaDec.particleSystem.isPlaying){
								particlesOnAlphaDec.particleSystem.Play();
							}
						}
						if(soundOnAlphaDec != null){
							if(!soundOnAlphaDec.audio.isPlaying){
								soundOnAlphaDec.audio.Play();
							}
						}
					}
					
				}else if(GameManager.Instance.istouchUp)
				{
					if(particlesOnAlphaDec != null){
						if(particlesOnAlphaDec.particleSystem.isPlaying){
							particlesOnAlphaDec.particleSystem.Stop();
						}
					}
					if(soundOnAlphaDec != null){
						if(soundOnAlphaDec.audio.isPlaying){
							soundOnAlphaDec.audio.Stop();
						}
					}
				}else if(!objTmp.collider.bounds.Intersects(toolRect.collider.bounds) && objTmp.tag.Equals("2"))
				{
					objTmp.tag = "1";
					if(particlesOnAlphaDec != null){
						if(particlesOnAlphaDec.particleSystem.isPlaying){
							particlesOnAlphaDec.particleSystem.Stop();
						}
					}
					if(soundOnAlphaDec != null){
						if(soundOnAlphaDec.audio.isPlaying){
							soundOnAlphaDec.audio.Stop();
						}
					}
				}
			}
		}
	}
}
