/*
 * Runs a surgery scene as a chain of mini-games, in which finishing one stage brings up the next
 * tool. Update polls collider overlaps for the clamp, dropper, bandage and injection steps, and
 * the on/post methods count completions of the other stages. All stages share objCounter and reset
 * it at their own threshold, so stages must run one at a time. Completions raise, in turn,
 * qtipTool, the dropper, laserTool, waxRemover and injectionTool, then open the wax mini-game,
 * then raise the bandage. The bandage step finally enables the forward button. Tags act as
 * per-object locks, with "1" meaning ready.
 */
using UnityEngine;
using System.Collections;

public class SurgeryScene : MonoBehaviour {

	public GameObject wideNose;
	public GameObject camera2;
	public GameObject QtipObject;
	public GameObject camera3;
	public GameObject GermKillerObject;
	public GameObject injectionTool;
	public GameObject camera4;
	public GameObject WaxRemoverMiniGame;
	private ArrayList injectionObjects;
	/// <summary>
	/// Progress count for whichever stage is running. Thresholds are 2, 4, 6, 7, 10 or 14 depending
	/// on the stage.
	/// </summary>
	private int objCounter;
		// Use this for initialization
	void Start () {

		// Marks scene 4 in GameManager and deactivates kitty1 to kitty3 except the one matching
		// characterNo. With characterNo 2, kitty1 and kitty3 are hidden.
		GameManager.Instance.i_SceneNo = 4;
		for (int index = 1; index <= 3; index++) {
			if(index == GameManager.Instance.characterNo){
				continue;
			}
			GameObject.Find("kitty"+index).SetActive(false);
		}

		// The children are stored in index order so they can still be reached after being
		// deactivated, because GameObject.Find does not return inactive objects.
		injectionObjects = new ArrayList ();
		for (int index = 0; index < GameObject.Find("injectionObjects").transform.childCount ; index++) {
			GameObject objTmp = GameObject.Find("injectionObjects").transform.GetChild(index).gameObject; 
			injectionObjects.Add(objTmp);
			objTmp.SetActive(false);
		}

		GameObject.Find ("Sparks").renderer.sortingOrder = 30;

		// The removeads preference defaults to true when unset, so the ad sequence shows unless
		// the preference was saved as false.
		if (PlayerPrefsX.GetBool("removeads", true)) {
			GSSdk.Instance.ShowSequence(2);
		}

		FlurryAgent.Instance.logEvent ("Surgery Scene");
	}
	
	// Update is called once per frame
	void Update () {
	
		/***************			miniGame 1 collider		*************/
		if(GameObject.Find("wideNoseRect").collider.bounds.Intersects (GameObject.Find("clamp").collider.bounds) && GameObject.Find("wideNoseRect").tag == "1")
		{
			// This runs when the clamp overlaps wideNoseRect while its tag is "1". The clamp is
			// hidden and stops colliding, and the tag becomes "2" so the block runs only once.
			GameObject.Find("clamp").renderer.enabled = false;
			GameObject.Find("clamp").collider.enabled = false;
			// Integer Random.Range excludes its upper bound, so one of painSound1 to painSound4
			// plays.
			GameObject.Find("painSound"+Random.Range(1,5)).audio.Play();
			GameObject.Find("wideNoseRect").tag = "2";
			wideNose.SetActive(true);
			// The hairs, the wide nose and the injection targets all travel to wideNosePos over
			// one second while wideNoseRect scales to 1.
			iTween.MoveTo(GameObject.Find("hairs"), iTween.Hash("position",GameObject.Find("wideNosePos").transform.position, "time",1f, "easeType",iTween.EaseType.linear));
			iTween.MoveTo(wideNose, iTween.Hash("position",GameObject.Find("wideNosePos").transform.position, "time",1f, "easeType",iTween.EaseType.linear));
			iTween.ScaleTo(GameObject.Find("wideNoseRect"), iTween.Hash("x",1f, "y",1f, "time",1f, "easeType",iTween.EaseType.linear));
			StartCoroutine(postClamp());

			GameObject.Find("dust1").renderer.enabled = true; 
			GameObject.Find("dust2").renderer.enabled = true; 
			GameObject.Find("dust3").renderer.enabled = true; 
			GameObject.Find("dust4").renderer.enabled = true; 

			StartCoroutine(changeExpression());
			iTween.MoveTo(GameObject.Find("injectionObjects"), iTween.Hash("position",GameObject.Find("wideNosePos").transform.position, "time",1f, "easeType",iTween.EaseType.linear));
			// The injection targets hidden in Start are shown again now that the nose is widened.
			for (int index = 0; index < GameObject.Find("injectionObjects").transform.childCount ; index++) {
				GameObject objTmp = (GameObject)injectionObjects[index]; 
				objTmp.SetActive(true); 
			}
		}


		/***************			miniGame 1 droppersss		*************/
		if(GameObject.Find("injury1") != null)
		{
			// injury1 sends the dropper to the left position and injury2 to the right. The null
			// checks matter because each injury is deactivated after treatment, and Find then
			// returns null.
			if(GameObject.Find("dropper").collider.bounds.Intersects (GameObject.Find("injury1").collider.bounds) && GameObject.Find("dropper").tag == "1")
			{
				// Tag "2" and a disabled collider stop further hits until postDropperAdjust
				// unlocks the dropper.
				GameObject.Find("dropper").tag = "2";
				GameObject.Find("dropper").collider.enabled = false;
				iTween.MoveTo(GameObject.Find("dropper"), iTween.Hash("position",GameObject.Find("dropperPosL").transform.position, "time",1f, "easeType",iTween.EaseType.linear));
				iTween.RotateTo(GameObject.Find("dropper"), iTween.Hash("z",180, "speed",90f, "easeType",iTween.EaseType.linear));
				StartCoroutine(postDropperAdjust(GameObject.Find("injury1")));
			}
		}

		if(GameObject.Find("injury2") != null)
		{
			if(GameObject.Find("dropper").collider.bounds.Intersects (GameObject.Find("injury2").collider.bounds) && GameObject.Find("dropper").tag == "1")
			{
				GameObject.Find("dropper").tag = "2";
				GameObject.Find("dropper").collider.enabled = false;
				iTween.MoveTo(GameObject.Find("dropper"), iTween.Hash("position",GameObject.Find("dropperPosR").transform.position, "time",1f, "easeType",iTween.EaseType.linear));
				iTween.RotateTo(GameObject.Find("dropper"), iTween.Hash("z",180, "speed",90f, "easeType",iTween.EaseType.linear));
				StartCoroutine(postDropperAdjust(GameObject.Find("injury2")));
			}
		}

		/***************			miniGame 1 yellow stick		*************/
		if(GameObject.Find("bandage").collider.bounds.Intersects (GameObject.Find("bandageInjury").collider.bounds) && GameObject.Find("bandage").tag == "2")
		{
			// The bandage only counts once its tag is "2", which this class never sets. Tag "3"
			// then keeps the block from repeating.
			GameObject.Find("bandage").tag = "3";
			GameObject.Find("bandage").renderer.enabled = false;
			GameManager.Instance.b_IsDialogClicked = true;
			GameManager.Instance.s_DialogObjectName = "stick";
			DressupDialogScene.itemPosition(GameObject.Find("bandageInjury"));
			StartCoroutine(changeExpressionToSmile());
			GameObject.Find ("fwd").renderer.enabled = true;
			GameObject.Find ("fwd").GetComponent<tk2dButton> ().enabled = true;
		}

		/***************			miniGame 2 collider		*************/
		for (int index = 0; index < GameObject.Find("injectionObjects").transform.childCount ; index++) {
			GameObject objTmp = (GameObject)injectionObjects[index]; 
			// Only the tool's first child is tested, so the tool's tip must touch a target tagged
			// "1".
			if(injectionTool.transform.GetChild(0).gameObject.collider.bounds.Intersects (objTmp.collider.bounds) && objTmp.tag == "1")
			{
				StartCoroutine(changeExpression());
				GameObject.Find("painSound"+Random.Range(1,5)).audio.Play();
				injectionTool.renderer.enabled = false;
				injectionTool.collider.enabled = false;
				// The tool is hidden, returned to Drag.setPosOnUP and stripped of Drag, so it
				// cannot be dragged until postInjection adds Drag back.
				injectionTool.transform.position = Drag.setPosOnUP;
				Destroy(injectionTool.GetComponent<Drag>());
				objTmp.tag = "2";
				objTmp.transform.GetChild(0).gameObject.renderer.enabled = true;
				GameObject animObj = objTmp.transform.GetChild(0).gameObject;
				// The animation is detached before its parent shrinks to zero, so it plays at full
				// size instead of scaling down with the target.
				objTmp.transform.DetachChildren();
				animObj.GetComponent<tk2dSpriteAnimator>().Play();
				iTween.ScaleTo(objTmp, iTween.Hash("x",0f, "y",0f, "time",1f, "easeType",iTween.EaseType.linear));
				StartCoroutine(postInjection(objTmp, animObj));
			}
		}
	}
	
	/// <summary>
	/// After one second this hides the injection animation and sets the tool's sprite to "small 6".
	/// The fourth target opens camera4 and the wax mini-game and sets clamp1 and clamp2 to tag "2".
	/// Otherwise the tool becomes draggable and visible again.
	/// </summary>
	IEnumerator postInjection(GameObject obj, GameObject inj)
	{
		yield return new WaitForSeconds(1f);
		inj.SetActive(false);
		injectionTool.GetComponent<tk2dSprite>().SetSprite(injectionTool.GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("small 6"));
		StartCoroutine( startStars (obj));
		objCounter++;
		if(objCounter == 4){
			objCounter = 0;
			camera4.SetActive( true );
			WaxRemoverMiniGame.SetActive(true);
			GameObject.Find("Water Fountain").renderer.sortingOrder = 50;
			StartCoroutine(changeExpressionToSmile());
			GameObject.Find("clamp1").tag = "2";
			GameObject.Find("clamp2").tag = "2";
		}else{

			injectionTool.AddComponent<Drag>();
			injectionTool.renderer.enabled = true;
			injectionTool.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Treats one injury in about six seconds. First 2.5 s while the dropper travels and turns,
	/// then 2.5 s of looping drops while the injury shrinks to zero, then 1 s while the dropper
	/// returns to Drag.setPosOnUP and turns back.
	/// </summary>
	IEnumerator postDropperAdjust(GameObject obj)
	{
		yield return new WaitForSeconds(2.5f);
		StartCoroutine(changeExpression());
		GameObject.Find ("drop").renderer.enabled = true;
		GameObject.Find ("EYE DROPPER").audio.Play ();
		iTween.MoveTo(GameObject.Find ("drop"), iTween.Hash("y",GameObject.Find("dropPos").transform.position.y, "time",0.3f, "easeType",iTween.EaseType.linear, "loopType",iTween.LoopType.loop));
		iTween.ScaleTo(obj, iTween.Hash("x",0f, "y",0f, "time",2.5f, "easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(2.5f);
		GameObject.Find ("drop").renderer.enabled = false;
		GameObject.Find ("EYE DROPPER").audio.Stop ();
		// The drop is put back at dropOgnlPos and its looping tween is stopped explicitly, because
		// a looping tween never ends on its own.
		GameObject.Find ("drop").transform.position = GameObject.Find("dropOgnlPos").transform.position;
		iTween.Stop (GameObject.Find ("drop"));
		iTween.MoveTo(GameObject.Find("dropper"), iTween.Hash("position",Drag.setPosOnUP, "time",1f, "easeType",iTween.EaseType.linear));
		iTween.RotateTo(GameObject.Find("dropper"), iTween.Hash("z",0d, "speed",190f, "easeType",iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		objCounter++;
		StartCoroutine( startStars (obj));
		obj.SetActive(false);
		// After the second injury the dropper is deactivated and laserTool rises to y -3.74. After
		// the first injury the dropper is unlocked again with tag "1" and its collider.
		if(objCounter == 2){
			objCounter = 0;
			GameObject.Find("dropper").SetActive(false);
			iTween.MoveTo(GameObject.Find("laserTool"), iTween.Hash("y",-3.74f, "time",0.5f));
			StartCoroutine(changeExpressionToSmile());
		}else{
			GameObject.Find("dropper").tag = "1";
			GameObject.Find("dropper").collider.enabled = true;
		}
	}

	/// <summary>
	/// Opens the clothes dialog at clamp1 one second after the clamp step, when the nose tweens
	/// have finished.
	/// </summary>
	IEnumerator postClamp()
	{
		yield return new WaitForSeconds(1f);
		GameManager.Instance.b_IsDialogClicked = true;
		GameManager.Instance.s_DialogObjectName = "clothes";
		DressupDialogScene.itemPosition(GameObject.Find("clamp1"));
	}

	/// <summary>
	/// Opens the same dialog for a clamp only while its tag is "1". The injection stage sets clamp1
	/// and clamp2 to "2", which turns this off.
	/// </summary>
	void onClamp(GameObject obj)
	{
		if(obj.tag == "1")
		{
			GameManager.Instance.b_IsDialogClicked = true;
			GameManager.Instance.s_DialogObjectName = "clothes";
			DressupDialogScene.itemPosition(obj);
		}
	}

	/// <summary>
	/// Static, so it can be called without an instance. It raises raizerTool only if Find locates
	/// it.
	/// </summary>
	public static void onClampDone()
	{
		if (GameObject.Find ("raizerTool") != null) {
			iTween.MoveTo(GameObject.Find("raizerTool"), iTween.Hash("y",-3.74f, "time",0.5f));
		}
	}

	/// <summary>
	/// Takes a GameObject, the form AlphaDecNew sends when objSend is set, and shows sparks there.
	/// The tenth call removes raizerTool's Drag, BoxCollider and AlphaDecNew, hides it and raises
	/// qtipTool.
	/// </summary>
	void postRaiserDone(GameObject obj)
	{
		objCounter++;
		StartCoroutine(changeExpression());
		StartCoroutine( startStars (obj));
		if(objCounter == 10){
			objCounter = 0;
			Destroy(GameObject.Find("raizerTool").GetComponent<Drag>());
			Destroy(GameObject.Find("raizerTool").GetComponent<BoxCollider>());
			Destroy(GameObject.Find("raizerTool").GetComponent<AlphaDecNew>());
			GameObject.Find("raizerTool").SetActive(false);
			iTween.MoveTo(GameObject.Find("qtipTool"), iTween.Hash("y",-3.74f, "time",0.5f));
			StartCoroutine(changeExpressionToSmile());
		}
	}

	/// <summary>
	/// Same pattern for waxRemover: the fourth call finishes it and raises injectionTool.
	/// </summary>
	void postWaxDone(GameObject obj)
	{
		objCounter++;
		StartCoroutine(changeExpression());
		StartCoroutine( startStars (obj));
		if(objCounter == 4){
			objCounter = 0;
			Destroy(GameObject.Find("waxRemover").GetComponent<Drag>());
			Destroy(GameObject.Find("waxRemover").GetComponent<BoxCollider>());
			Destroy(GameObject.Find("waxRemover").GetComponent<AlphaDecNew>());
			GameObject.Find("waxRemover").SetActive(false);
			iTween.MoveTo(injectionTool, iTween.Hash("y",-3.74f, "time",0.5f));
			StartCoroutine(changeExpressionToSmile());
		}
	}

	/// <summary>
	/// Counts germ kills without an object. The fourteenth call closes camera3 and the germ killer
	/// and moves waxRemover to y -7.3.
	/// </summary>
	void postGermKillingDone()
	{
		objCounter++;
		GameObject.Find ("SPARKLE" + Random.Range (1, 5)).audio.Play ();
		StartCoroutine(changeExpression());
		if(objCounter == 14){
			objCounter = 0;
			camera3.SetActive( false );
			GermKillerObject.SetActive( false );
			iTween.MoveTo(GameObject.Find("waxRemover"), iTween.Hash("y",-7.3f, "time",0.5f));
			StartCoroutine(changeExpressionToSmile());
		}
	}

	/// <summary>
	/// The seventh call closes camera2 and QtipObject and raises the dropper.
	/// </summary>
	void postBogerClean()
	{
		objCounter++;
		GameObject.Find ("SPARKLE" + Random.Range (1, 5)).audio.Play ();
		StartCoroutine(changeExpression());
		if(objCounter == 7){
			objCounter = 0;
			camera2.SetActive( false );
			QtipObject.SetActive( false );
			iTween.MoveTo(GameObject.Find("dropper"), iTween.Hash("y",-3.74f, "time",0.5f));
			StartCoroutine(changeExpressionToSmile());
		}
	}

	/// <summary>
	/// Hides the triggering object and opens the camera2 close-up with QtipObject. postBogerClean
	/// closes both.
	/// </summary>
	void onQtip(GameObject obj)
	{
		obj.SetActive(false);
		camera2.SetActive( true );
		QtipObject.SetActive( true );
	}

	/// <summary>
	/// Opens camera3 with GermKillerObject, which postGermKillingDone closes.
	/// </summary>
	void onLaser(GameObject obj)
	{
		obj.SetActive(false);
		camera3.SetActive( true );
		GermKillerObject.SetActive( true );
	}

	/// <summary>
	/// Calls before the sixth only count. The sixth closes camera4, moves the wide nose back,
	/// shrinks wideNoseRect to 0.25, raises the bandage, and deactivates wideNose after 0.75 s,
	/// before its one-second move ends.
	/// </summary>
	IEnumerator postWaxMiniGameDone()
	{
		objCounter++;
		if(objCounter == 6){
			objCounter = 0;
			camera4.SetActive (false);
			WaxRemoverMiniGame.SetActive (false);
			StartCoroutine(changeExpressionToSmile());
			iTween.MoveTo(wideNose, iTween.Hash("position",GameObject.Find("wideNoseOrgPos").transform.position, "time",1f, "easeType",iTween.EaseType.linear));
			iTween.ScaleTo(GameObject.Find("wideNoseRect"), iTween.Hash("x",0.25f, "y",0.25f, "time",1f, "easeType",iTween.EaseType.linear));
			iTween.MoveTo(GameObject.Find("bandage"), iTween.Hash("y",-3.74f, "time",0.5f));
			yield return new WaitForSeconds(0.75f);
			wideNose.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the stick dialog at obj and sets the face to "happy", only while obj's tag is "1".
	/// </summary>
	void onBandageInjury(GameObject obj)
	{
		if(obj.tag == "1")
		{
			GameManager.Instance.b_IsDialogClicked = true;
			GameManager.Instance.s_DialogObjectName = "stick";
			DressupDialogScene.itemPosition(obj);
			GameObject.Find("exp").GetComponent<tk2dSprite>().SetSprite( GameObject.Find("exp").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("happy"));
		}
	}
	
	/// <summary>
	/// Plays a random sparkle sound and emits Sparks at itemObj for 0.7 s.
	/// </summary>
	IEnumerator startStars(GameObject itemObj)
	{
		GameObject.Find ("SPARKLE" + Random.Range (1, 5)).audio.Play ();
		GameObject.Find ("Sparks").transform.position = itemObj.transform.position;
		GameObject.Find ("Sparks").particleEmitter.emit = true;
		yield return new WaitForSeconds(0.7f);
		GameObject.Find ("Sparks").particleEmitter.emit = false;
	}
	
	IEnumerator changeExpression()
	{
		// The range 1 to 39 holds 19 even numbers. Both branches show "anger" for three seconds,
		// then an even draw picks "affraid" and an odd draw picks "sad".
		int number = Random.Range (1, 40);
		if (number % 2 == 0) {
			GameObject.Find ("exp").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("exp").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("anger"));
			yield return new WaitForSeconds (3f);
			GameObject.Find ("exp").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("exp").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("affraid"));
		}else {
			GameObject.Find ("exp").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("exp").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("anger"));
			yield return new WaitForSeconds (3f);
			GameObject.Find ("exp").GetComponent<tk2dSprite> ().SetSprite (GameObject.Find ("exp").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName ("sad"));
		}
	}

	/// <summary>
	/// Plays smileSound, shows "happy" for three seconds, then falls back to "affraid" or "sad" by
	/// the same even/odd draw.
	/// </summary>
	IEnumerator changeExpressionToSmile()
	{
		GameObject.Find ("smileSound").audio.Play ();
		int number = Random.Range (1, 40);
		if (number % 2 == 0) {
			GameObject.Find ("exp").GetComponent<tk2dSprite>().SetSprite( GameObject.Find ("exp").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("happy"));
			yield return new WaitForSeconds (3f);
			GameObject.Find("exp").GetComponent<tk2dSprite>().SetSprite( GameObject.Find ("exp").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("affraid"));
		}else {
			GameObject.Find ("exp").GetComponent<tk2dSprite>().SetSprite( GameObject.Find ("exp").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("happy"));
			yield return new WaitForSeconds (3f);
			GameObject.Find ("exp").GetComponent<tk2dSprite>().SetSprite( GameObject.Find ("exp").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName ("sad"));
		}
	}

	/// <summary>
	/// Loads the scene whose build index is i.
	/// </summary>
	void onBack(int i)
	{
		Application.LoadLevel (i);
	}

}
