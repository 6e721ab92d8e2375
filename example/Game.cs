/*
 * Runs the game one text command at a time on top of Engine. Start makes Scenes.Build the scene
 * builder, loads build index 0 and runs one frame. Command splits a verb from its argument and
 * acts through Engine, or by reflection on active objects. For most verbs it then calls Frame,
 * which steps once more after a scene load so that the new scene's Start has run. Show prints the
 * current state without advancing time.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The engine's part: the build list, frames of 1/30 s, and the user's clicks and keys as typed
/// commands.
/// </summary>
public static class Game {
	public const float Dt = 1f / 30;

	public static void Start () {
		// Start loads index 0, so MainMenu must stay first. Scenes.Build gives every name except
		// MainMenu, LevelSelection and Loading the city layout.
		Engine.buildList = new[] { "MainMenu", "SniperCity", "Sniper City2", "LevelSelection", "Loading", "sniper City3", "sniper City4", "sniper City5", "sniper City6", "sniper City8", "sniper City9" };
		Engine.builder = Scenes.Build;
		Engine.LoadScene (Engine.buildList[0]);
		Frame ();
	}

	/// <summary>One frame; when it loads a scene, one more, so the new scene has started.</summary>
	static void Frame () {
		// Engine.loads grows with each LoadScene, so a changed count means this frame ended by
		// swapping scenes.
		int loads = Engine.loads;
		Engine.Frame (Dt);
		if (Engine.loads != loads && !Engine.quitRequested) Engine.Frame (Dt);
	}

	static GameObject[] Active () { return Engine.Objects.Where (g => g.activeInHierarchy).ToArray (); }

	public static void Command (string line) {
		// Splits only at the first run of spaces: "grenade 1 2 3" gives the verb grenade and the
		// argument "1 2 3". A blank line has an empty verb and falls to default.
		string[] words = line.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "", arg = words.Length > 1 ? words[1].Trim () : "";
		switch (verb) {
		case "click":
			string[] parts = arg.Split ('.');
			// Takes the first match in object order by exact class name. Disabled Behaviours are
			// skipped; plain Components such as Transform always qualify.
			Component target = Active ().SelectMany (g => g.GetComponents<Component> ()).FirstOrDefault (c => c.GetType ().Name == parts[0] && (!(c is Behaviour) || ((Behaviour)c).enabled));
			MethodInfo method = parts.Length == 2 && target != null ? target.GetType ().GetMethod (parts[1], BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) : null;
			if (method == null) { Console.WriteLine ("no active " + arg + " to click"); return; }
			method.Invoke (target, null);
			Frame ();
			return;
		case "gui":
			// Only stores the label. OnGUI in the next frame sees it, and then Engine.Frame clears
			// it.
			Engine.ClickGui (arg);
			Frame ();
			return;
		case "key":
			KeyCode key;
			if (!Enum.TryParse (arg, out key)) { Console.WriteLine ("unknown key " + arg); return; }
			// The key is down for the next frame only, because Engine.Frame clears held keys at
			// its end.
			Engine.HoldKey (key);
			Frame ();
			return;
		case "wait":
			float seconds;
			if (!float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0) { Console.WriteLine ("wait takes seconds"); return; }
			// Rounds to whole frames: 0.1 s gives 3 frames and 0.01 s gives 0. A scene load during
			// the wait gets no extra frame, and quitting stops the loop early.
			for (int i = (int)Math.Round (seconds / Dt); i > 0 && !Engine.quitRequested; i--) Engine.Frame (Dt);
			return;
		case "destroy":
			GameObject victim = Active ().FirstOrDefault (g => g.name == arg);
			if (victim == null) { Console.WriteLine ("no active object " + arg); return; }
			Object.Destroy (victim);
			Frame ();
			return;
		case "grenade":
			float[] xyz = arg.Split (' ', StringSplitOptions.RemoveEmptyEntries).Select (s => float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray ();
			// The template is the inactive Grenade object that Scenes builds; copies that are
			// already active are skipped.
			GameObject grenade = Engine.Objects.FirstOrDefault (g => g.GetComponent<Grenade> () != null && !g.activeSelf);
			if (xyz.Length != 3 || xyz.Any (float.IsNaN)) { Console.WriteLine ("grenade takes X Y Z"); return; }
			if (grenade == null) { Console.WriteLine ("no grenade in this scene"); return; }
			((GameObject)Object.Instantiate (grenade, new Vector3 (xyz[0], xyz[1], xyz[2]), Quaternion.identity)).SetActive (true);
			Frame ();
			return;
		case "show":
			Show ();
			return;
		default:
			Console.WriteLine ("unknown command: " + line.Trim () + " (click, gui, key, wait, destroy, grenade, show, quit)");
			return;
		}
	}

	/// <summary>Scene, timeScale, the active objects as a tree, what OnGUI drew and the PlayerPrefs.</summary>
	public static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
		foreach (GameObject g in Active ().Where (g => g.transform.parent == null)) Show (g.transform, "");
		foreach (string item in Engine.drawn) Console.WriteLine ("gui " + item);
		Console.WriteLine ("prefs " + string.Join (", ", Engine.Prefs.Select (p => p.Key + "=" + p.Value)));
	}

	static void Show (Transform t, string indent) {
		Text text = t.GetComponent<Text> ();
		Slider slider = t.GetComponent<Slider> ();
		Button button = t.GetComponent<Button> ();
		// A Text adds its string in quotes and a Slider adds its value. A disabled level button
		// prints as, for example, Level3 (off).
		Console.WriteLine (indent + t.name + (text != null ? " \"" + text.text + "\"" : "") + (slider != null ? " " + slider.value : "")
			+ (button != null && !button.enabled ? " (off)" : ""));
		foreach (Transform child in Enumerable.Range (0, t.childCount).Select (t.GetChild))
			if (child.gameObject.activeSelf) Show (child, indent + "  ");
	}
}
