// Stand-in for the iTween tweening library: MoveTo, MoveFrom, ScaleTo and RotateTo really move,
// scale and rotate the transform over simulated time, after the delay, by "time" or by "speed".
// Every ease is linear. LoopType loop restarts and pingPong swings back, until Stop or the object
// goes. A new tween of the same kind on an object replaces the one running there.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInOutBack, easeInOutElastic, easeOutBounce }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	Vector3 from, to;
	float delay, duration, elapsed;
	bool running, backwards;

	public static Hashtable Hash (params object[] pairs)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < pairs.Length; i += 2) hash [pairs [i]] = pairs [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Add (target, "move", args); }
	public static void MoveFrom (GameObject target, Hashtable args) { Add (target, "move", args).backwards = true; }
	public static void ScaleTo (GameObject target, Hashtable args) { Add (target, "scale", args); }
	public static void RotateTo (GameObject target, Hashtable args) { Add (target, "rotate", args); }

	public static void Stop (GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween> ()) tween.Finish ();
	}

	static iTween Add (GameObject target, string kind, Hashtable args)
	{
		foreach (iTween tween in target.components.OfType<iTween> ().Where (t => t.kind == kind)) tween.Finish ();
		iTween added = target.AddComponent<iTween> ();
		added.kind = kind;
		added.args = args;
		added.delay = Number (args, "delay", 0f);
		return added;
	}

	static float Number (Hashtable args, string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise; }
	float Number (string key, float otherwise) { return Number (args, key, otherwise); }

	Vector3 Value {
		get { return kind == "scale" ? transform.localScale : kind == "rotate" ? transform.eulerAngles : transform.position; }
		set {
			if (kind == "scale") transform.localScale = value;
			else if (kind == "rotate") transform.eulerAngles = value;
			else transform.position = value;
		}
	}

	void Finish ()
	{
		enabled = false;
		Destroy (this);
	}

	void Update ()
	{
		if (!running) {
			delay -= Time.deltaTime;
			if (delay > 0) return;
			running = true;
			Vector3 now = Value;
			Vector3 goal = args.ContainsKey ("position") ? (Vector3)args ["position"] : new Vector3 (Number ("x", now.x), Number ("y", now.y), Number ("z", now.z));
			from = backwards ? goal : now;
			to = backwards ? now : goal;
			duration = args.ContainsKey ("speed") ? (to - from).magnitude / Number ("speed", 1f) : Number ("time", 1f);
		}
		elapsed += Time.deltaTime;
		float part = duration > 0 ? Math.Min (elapsed / duration, 1f) : 1f;
		Value = from + (to - from) * part;
		if (part < 1f) return;
		LoopType loop = args.ContainsKey ("loopType") ? (LoopType)args ["loopType"] : LoopType.none;
		if (loop == LoopType.none) {
			Finish ();
		} else {
			elapsed = 0;
			if (loop == LoopType.pingPong) (from, to) = (to, from);
		}
	}
}
