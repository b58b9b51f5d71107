// Stand-in for the Unity engine: a host with no rendering, only the members the game calls.
// It keeps the loaded scene's objects and runs frames at a fixed step: Awake once an object is
// active, Start before the first Update, Update on enabled behaviours of active objects, then the
// coroutines that are due; Destroy and LoadLevel take effect at the end of the frame. What a player
// would see or hear, or what leaves the game, is printed as one line through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object equals null and is false, as in Unity.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals (a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object b ? this == b : o == null && !this; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object o) { if (o) Engine.doomed.Add (o); }
		public static void DontDestroyOnLoad (GameObject o) { o.kept = true; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>
	/// Setting enabled here only changes whether Frame calls Start and Update. Unity would also
	/// call OnEnable or OnDisable, which this stub never calls.
	/// </summary>
	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine (IEnumerator routine) { Engine.StartRoutine (this, routine); }
	}

	public class Transform : Component
	{
		internal Vector3 localPosition, localScale = new Vector3 (1f, 1f, 1f), eulerAngles;
		internal Transform parent;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 position {
			// World position is the parent's position plus the local one, ignoring the parent's
			// rotation and scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public void DetachChildren () { foreach (Transform child in children.ToList ()) child.SetParent (null); }
		internal void SetParent (Transform newParent)
		{
			Vector3 kept = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			position = kept;
		}
		public void Translate (float x, float y, float z, Space relativeTo = Space.Self)
		{
			// Self space turns the step by the z angle only, while Unity uses the full rotation.
			double angle = relativeTo == Space.Self ? eulerAngles.z * Math.PI / 180 : 0;
			position += new Vector3 ((float)(x * Math.Cos (angle) - y * Math.Sin (angle)), (float)(x * Math.Sin (angle) + y * Math.Cos (angle)), z);
		}
		public void Rotate (Vector3 eulers) { eulerAngles += eulers; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		// Centred on the object and sized by its scale.
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}

	public class BoxCollider : Collider { }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public bool Intersects (Bounds other)
		{
			Vector3 gap = center - other.center, reach = (size + other.size) * 0.5f;
			return Math.Abs (gap.x) <= reach.x && Math.Abs (gap.y) <= reach.y && Math.Abs (gap.z) <= reach.z;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false once the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; Debug.Log ("Sound " + gameObject.name); }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// As with AudioSource, isPlaying stays true until Stop, while Unity clears it when the
		/// system finishes.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleEmitter : Component { public bool emit; }

	public class Rigidbody : Component { public bool isKinematic; }

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag, so the tags "1" and "2" the scenes use need no
		/// definition. Unity throws on a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;
		internal bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value)
		{
			// Unity runs Awake and OnEnable at once when an object is first switched on. Here
			// Awake waits for the next Frame, and OnEnable is never called.
			activeSelf = value;
			Engine.Prune ();
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof (T)); }
		internal Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			component.name = name;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value)
		{
			if (!Engine.Send (this, methodName, value)) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Sees only active objects, children included.
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
	}

	/// <summary>
	/// What Unity's player loop does, and what the host and the tests drive it with.
	/// </summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public double wake; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> doomed = new List<Object> ();
		internal static readonly List<string> log = new List<string> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static Action<int> sceneBuilder;
		internal static int nextLevel = -1;
		internal static double time;

		/// <summary>
		/// Starts over from nothing: no objects, prefs, input or pending load.
		/// </summary>
		public static void Reset ()
		{
			foreach (GameObject o in objects.ToList ()) Kill (o);
			doomed.Clear ();
			log.Clear ();
			PlayerPrefs.all.Clear ();
			Input.acceleration = Input.mousePosition = new Vector3 ();
			Input.key = Input.keyBefore = KeyCode.None;
			Application.platform = RuntimePlatform.LinuxPlayer;
			nextLevel = -1;
			time = 0;
		}

		public static void Run (float seconds, Action beforeFrame = null)
		{
			for (int n = (int)Math.Round (seconds / Time.deltaTime); n > 0; n--) {
				beforeFrame?.Invoke ();
				Frame ();
			}
		}

		public static void Frame ()
		{
			time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in live.Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake", null);
			}
			foreach (MonoBehaviour b in live.Where (b => !b.started && Runs (b))) {
				b.started = true;
				Call (b, "Start", null);
			}
			foreach (MonoBehaviour b in live.Where (Runs)) Call (b, "Update", null);
			foreach (Routine r in routines.Where (r => r.wake <= time + 1e-6).ToList ()) {
				if (routines.Contains (r)) Step (r);
			}
			foreach (Object o in doomed.ToList ()) Kill (o);
			doomed.Clear ();
			Input.keyBefore = Input.key;
			if (nextLevel >= 0) {
				int level = nextLevel;
				nextLevel = -1;
				foreach (GameObject o in objects.Where (o => !o.kept).ToList ()) Kill (o);
				Debug.Log ("Scene " + level + " loaded");
				sceneBuilder (level);
			}
		}

		static bool Runs (MonoBehaviour b) { return b.enabled && b && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// Calls the named method, of any access, on each behaviour of an active object; a method that
		/// returns IEnumerator runs as a coroutine. False when nothing receives it.
		/// </summary>
		internal static bool Send (GameObject target, string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in target.activeInHierarchy ? target.components.OfType<MonoBehaviour> ().ToList () : new List<MonoBehaviour> ()) {
				received |= Call (b, methodName, value);
			}
			return received;
		}

		static bool Call (MonoBehaviour b, string methodName, object value)
		{
			MethodInfo method = b.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			try {
				object result = method.Invoke (b, method.GetParameters ().Length == 0 ? null : new[] { value });
				if (result is IEnumerator steps) b.StartCoroutine (steps);
			} catch (Exception e) {
				Debug.Log ("Exception in " + b.GetType ().Name + "." + methodName + ": " + (e.InnerException ?? e).Message);
			}
			return true;
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add (r);
			Step (r);
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts simulated time.
		static void Step (Routine r)
		{
			bool more = false;
			try {
				more = r.steps.MoveNext ();
			} catch (Exception e) {
				Debug.Log ("Exception in " + r.owner.GetType ().Name + " coroutine: " + e.Message);
			}
			if (more) {
				r.wake = time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			} else {
				routines.Remove (r);
			}
		}

		// Coroutines stop with their object, when it is destroyed or switched off.
		internal static void Prune () { routines.RemoveAll (r => !r.owner || !r.owner.gameObject.activeInHierarchy); }

		static void Kill (Object o)
		{
			if (o is GameObject go) {
				for (int index = go.transform.childCount - 1; index >= 0; index--) Kill (go.transform.GetChild (index).gameObject);
				go.transform.SetParent (null);
				go.components.ForEach (c => c.destroyed = true);
				objects.Remove (go);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
			Prune ();
		}
	}

	public enum Space { World, Self }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Input
	{
		public static Vector3 acceleration, mousePosition;
		internal static KeyCode key, keyBefore;
		/// <summary>
		/// Only one key is held at a time: GetKey is true only for the key last set, unlike Unity,
		/// which tracks every held key.
		/// </summary>
		public static bool GetKey (KeyCode code) { return code == key; }
		public static bool GetKeyDown (KeyCode code) { return code == key && code != keyBefore; }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s per frame, where Unity measures each frame, so Engine.Run(1) gives 50
		/// frames.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Random
	{
		static readonly System.Random numbers = new System.Random ();
		public static int Range (int min, int max) { return numbers.Next (min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, while Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)numbers.NextDouble () * (max - min); }
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static void LoadLevel (int index) { Engine.nextLevel = index; }
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
		public static void Quit () { Debug.Log ("Application.Quit"); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> all = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue) { return all.TryGetValue (key, out object value) ? (int)value : defaultValue; }
		public static void SetInt (string key, int value) { all [key] = value; }
		public static void SetString (string key, string value) { all [key] = value; }
	}

	public static class Debug
	{
		public static void Log (string message)
		{
			Engine.log.Add (message);
			Console.WriteLine ("[" + Engine.time.ToString ("0.00") + "] " + message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class WWW
	{
		public static string EscapeURL (string s) { return Uri.EscapeDataString (s).Replace ("%20", "+"); }
	}

	public static class Handheld
	{
		public static void Vibrate () { Debug.Log ("Vibrate"); }
	}

	// The device's native plugin: a call is printed.
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject (string className) { this.className = className; }
		public void Call (string methodName, params object[] args) { Debug.Log ("Native " + className + "." + methodName + "(" + string.Join (", ", args) + ")"); }
	}

	// The screen is the world: a touch is where the finger is.
	public class Camera
	{
		public static readonly Camera main = new Camera ();
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	}
}
