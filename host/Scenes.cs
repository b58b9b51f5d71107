// The scenes of build indexes 0 to 6, as blank placeholders: each object the scripts find by name,
// with the scripts attached and their public fields set. One object a line:
//   NAME [@X,Y] [off] [hid] [tag=T] [scale=S] [alpha=A] [+Script [field=value ...] ...]
// "parent/NAME" puts it under an object made before, X,Y from it; "NAME*N" makes NAME1 to NAMEN;
// "~" in a name is a space; off: inactive, hid: renderer off. A field of a GameObject names one.
// Every object has a renderer, a box collider, a sprite, an audio source and particles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Engine calls Build through sceneBuilder, which Host.Begin sets. It runs each time a LoadLevel
/// takes effect at the end of a frame, after the objects not kept across loads are destroyed.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// There is one array per build index, read top to bottom. A parent must be listed before its
	/// children. A name made twice replaces the earlier entry in the lookup, so later lines see the
	/// newer object.
	/// </summary>
	static readonly string[][] table = {
		new[] { "Splash +Splash", "sp*5 scale=0" },
		new[] {
			"MainMenu +MainMenu", "title @-10,8", "nossy scale=0.8", "exp @0,2", "s*5 @0,6", "pos @0,12",
			"RatingDialog @16,0 +Rating", "RatingDialog/Rate @0,-2", "bgSound +BgSoundController",
			"playBtn @0,-3 +ButtonEffect", "sparkle @3,3 +BlinkEffect timeMin=0.5 timeMax=2",
			"cloud @-3,5 +AccelerometerInput isHorizontal=true minX=-6 maxX=6 isVertical=true minY=3 maxY=7 speed=2",
		},
		new[] { "SelectionScene +SelectionScene", "kitty*3 @0,-12", "c1 @-5,0", "c2 @0,0", "c3 @5,0", "tittle @0,5 hid", "lock @5,1", "arrow @0,-4 +ArrowEffect" },
		new[] { "MedicalReports +MedicalReports", "kitty*3 hid" },
		new[] {
			"SurgeryScene +SurgeryScene wideNose=wideNose camera2=camera2 QtipObject=QtipObject camera3=camera3 GermKillerObject=GermKillerObject injectionTool=injectionTool camera4=camera4 WaxRemoverMiniGame=WaxRemoverMiniGame",
			"kitty*3", "exp @0,2", "Sparks", "smileSound", "painSound*4", "SPARKLE*4", "EYE~DROPPER", "scrape", "pop", "dust*4 hid",
			"wideNoseRect scale=0.25 tag=1", "wideNosePos @0,0.5", "wideNoseOrgPos @0,-1", "hairs @0,-1", "hairs/hair*10 tag=1",
			"wideNose @0,-1 off", "wideNose/clamp1 @-1,0 tag=1", "wideNose/clamp2 @1,0 tag=1", "wideNose/injury1 @-1,-0.5", "wideNose/injury2 @1,-0.5",
			"injectionObjects @0,-1", "injectionObjects/inj1 @-1.5,0 tag=1", "injectionObjects/inj2 @-0.5,0 tag=1", "injectionObjects/inj3 @0.5,0 tag=1", "injectionObjects/inj4 @1.5,0 tag=1",
			"inj1/shot1 hid +tk2dSpriteAnimator", "inj2/shot2 hid +tk2dSpriteAnimator", "inj3/shot3 hid +tk2dSpriteAnimator", "inj4/shot4 hid +tk2dSpriteAnimator",
			"wax*4 @1.5,-2 tag=1", "bandageInjury @0,-2 tag=1", "fwd @8,4 hid +tk2dButton enabled=false",
			"dropperPosL @-1,1.5", "dropperPosR @1,1.5", "drop @0,1.5 hid", "dropPos @0,0.5", "dropOgnlPos @0,1.5",
			"clamp @-8,-3.74 +Drag",
			"raizerTool @-6,-12 +Drag +AlphaDecNew numberOfObjects=10 ObjectsNameInitial=hair toolRect=raizerTool actionName=postRaiserDone objSend=true isAlphaDec=true alphaValue=0.05 TargetObject=SurgeryScene soundOnAlphaDec=scrape completionParticles=Sparks completeionSound=pop",
			"qtipTool @-4,-12", "dropper @-2,-12 tag=1 +Drag", "laserTool @0,-12",
			"waxRemover @2,-12 +Drag +AlphaDecNew numberOfObjects=4 ObjectsNameInitial=wax toolRect=waxRemover actionName=postWaxDone objSend=true isAlphaDec=true alphaValue=0.05 TargetObject=SurgeryScene soundOnAlphaDec=scrape completionParticles=Sparks completeionSound=pop",
			"injectionTool @4,-12 +Drag", "injectionTool/needle scale=0.5", "bandage @6,-12 tag=2 +Drag",
			"dressupDialog @0,20 +DressupDialogScene", "dressupDialog/clothes", "dressupDialog/stick",
			"camera2 off", "camera3 off", "camera4 off", "QtipObject off +SplashRemover", "QtipObject/booger*7 scale=0 tag=1",
			"QtipObject/qtip @6,-3.74 +Drag +AlphaDecNew numberOfObjects=7 ObjectsNameInitial=booger toolRect=qtip actionName=postBogerClean isAlphaDec=true alphaValue=0.05 TargetObject=SurgeryScene soundOnAlphaDec=scrape completionParticles=Sparks completeionSound=pop",
			"GermKillerObject off", "GermKillerObject/germ*14 tag=1",
			"GermKillerObject/germKiller @6,-3.74 +Drag +AlphaDecNew numberOfObjects=14 ObjectsNameInitial=germ toolRect=germKiller actionName=postGermKillingDone isAlphaDec=true alphaValue=0.05 TargetObject=SurgeryScene soundOnAlphaDec=scrape completionParticles=Sparks completeionSound=pop",
			"WaxRemoverMiniGame off", "WaxRemoverMiniGame/Water~Fountain", "WaxRemoverMiniGame/waxItem*6 alpha=0 tag=1",
			"WaxRemoverMiniGame/waxGun @6,-3.74 +Drag +AlphaDecNew numberOfObjects=6 ObjectsNameInitial=waxItem toolRect=waxGun actionName=postWaxMiniGameDone isAlphaInc=true alphaValue=0.05 lastAlphaValue=1 TargetObject=SurgeryScene soundOnAlphaDec=scrape completionParticles=Sparks completeionSound=pop",
		},
		new[] {
			"FinalScene +FinalScene", "kitty*3", "RatingDialog @16,0 +Rating", "RatingDialog/Rate @0,-2", "nextBtn", "dressUpBtns", "male_nice_job",
			"capture @-3,-12", "fb @-1,-12", "home @1,-12", "restart @3,-12",
		},
		new[] { "SSTouchScript +SSTouchScript", "StoreSound" },
	};

	/// <summary>
	/// These are added to every object before any script. A script's GetComponent for these types,
	/// or its renderer and collider properties, therefore finds one on each object made here.
	/// </summary>
	static readonly Type[] placeholder = { typeof (Renderer), typeof (BoxCollider), typeof (tk2dSprite), typeof (AudioSource), typeof (ParticleSystem), typeof (ParticleEmitter) };

	/// <summary>
	/// An index outside 0 to 6 throws IndexOutOfRangeException from the table lookup.
	/// </summary>
	public static void Build (int index)
	{
		// Keyed by final object name; used to find parents while building and to fill GameObject
		// fields afterwards.
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject> ();
		// Fields are set only after all lines are read, so a field may name an object listed
		// further down, as SurgeryScene's wideNose does.
		List<Action> links = new List<Action> ();
		foreach (string line in table [index]) {
			string[] words = line.Split (' ');
			// Only the first and last parts are used: the parent is path[0] and the name comes
			// from the last part. Deeper nesting is written with the direct parent's own name, as
			// inj1/shot1 does.
			string[] path = words [0].Replace ('~', ' ').Split ('/');
			string[] count = path [path.Length - 1].Split ('*');
			// "kitty*3" gives kitty1, kitty2 and kitty3, while a name without "*" runs once and is
			// kept as written. Each copy gets every word of the line, so copies share position,
			// tag and scripts.
			for (int n = 1; n <= (count.Length > 1 ? int.Parse (count [1]) : 1); n++) {
				GameObject obj = new GameObject (count [0] + (count.Length > 1 ? n.ToString () : ""));
				made [obj.name] = obj;
				foreach (Type type in placeholder) obj.AddComponent (type);
				// A parent name not made earlier throws KeyNotFoundException. SetParent keeps
				// world position, so the next line resets the local position to put the child on
				// its parent. For "wideNose @0,-1" then "wideNose/clamp1 @-1,0", clamp1 lands at
				// world (-1,-1).
				if (path.Length > 1) obj.transform.SetParent (made [path [0]].transform);
				obj.transform.localPosition = new Vector3 ();
				// Field words go to the last script added on the line, so each field=value word
				// must follow the +Script it belongs to.
				Component script = null;
				// Words apply in order, so of two @ words the last wins. Any word that is not @,
				// off, hid, +Script, tag, scale or alpha is taken as a field of the current
				// script. Scale sets x and y alike and keeps z at 1. Alpha makes the sprite colour
				// white at that opacity.
				foreach (string word in words.Skip (1)) {
					// A word that matches no keyword and has no "=" has no pair[1], so it throws
					// IndexOutOfRangeException when its link is built.
					string[] pair = word.Split ('=');
					// This is computed for every word but read only for an @ word, where "@-1.5,0"
					// splits into "-1.5" and "0".
					string[] at = word.Substring (1).Split (',');
					// @X,Y sets the local position, relative to the parent when there is one; z is
					// always 0.
					if (word [0] == '@') obj.transform.localPosition = new Vector3 (Number (at [0]), Number (at [1]), 0f);
					else if (word == "off") obj.SetActive (false);
					else if (word == "hid") obj.renderer.enabled = false;
					else if (word [0] == '+') script = obj.AddComponent (Type.GetType (word.Substring (1)));
					else if (pair [0] == "tag") obj.tag = pair [1];
					else if (pair [0] == "scale") obj.transform.localScale = new Vector3 (Number (pair [1]), Number (pair [1]), 1f);
					else if (pair [0] == "alpha") obj.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, Number (pair [1]));
					else links.Add (Link (script, pair [0], pair [1], made));
				}
			}
		}
		// Runs each deferred field assignment in line order, with made now holding every object of
		// the scene.
		links.ForEach (link => link ());
	}

	// Sets a script's field once every object of the scene is made.
	static Action Link (Component script, string field, string value, Dictionary<string, GameObject> made)
	{
		// The closure keeps the script current when the word was read. With two +Script words on
		// one line, each field goes to the script named just before it.
		return () => {
			// GetField with no binding flags finds only public fields. A name that matches none
			// gives null here, and SetValue then throws a NullReferenceException.
			System.Reflection.FieldInfo info = script.GetType ().GetField (field);
			// A GameObject field takes the object of that name from made. Any other type is
			// converted from text with the invariant culture, so "true" becomes a bool, "10" an
			// int and "0.05" a float.
			info.SetValue (script, info.FieldType == typeof (GameObject) ? made [value] : Convert.ChangeType (value, info.FieldType, CultureInfo.InvariantCulture));
		};
	}

	/// <summary>
	/// Uses the invariant culture, so "0.5" and "-3.74" parse with a dot whatever the machine's
	/// locale.
	/// </summary>
	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }
}
