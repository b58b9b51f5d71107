// Stand-in for Prime31's TransitionKit: the wind transition is printed, and a transition that names
// a scene loads it.
using UnityEngine;

namespace Prime31.TransitionKit
{
	public class WindTransition
	{
		public int nextScene;
		public float duration, size;
	}

	public class TransitionKit
	{
		public static readonly TransitionKit instance = new TransitionKit ();

		public void transitionWithDelegate (WindTransition transition)
		{
			Debug.Log ("Wind transition of " + transition.duration + " s");
			if (transition.nextScene >= 0) Application.LoadLevel (transition.nextScene);
		}
	}
}
