using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine is global state.
[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the game afresh through the example's scenes and commands.</summary>
static class Play {
	static StringWriter output;

	/// <summary>A new run at the main menu; with a scene, that scene is built and not yet started.</summary>
	public static void Start (string scene = null) {
		Engine.Reset ();
		Engine.log = TextWriter.Null;
		Console.SetOut (output = new StringWriter ());
		EnemyInteligence.GetIntelligent = false;
		Game.Start ();
		if (scene != null) Engine.LoadScene (scene);
	}

	/// <summary>Runs the commands and returns what they wrote.</summary>
	public static string Do (params string[] commands) {
		int from = output.GetStringBuilder ().Length;
		foreach (string command in commands) Game.Command (command);
		return output.ToString ().Substring (from);
	}

	/// <summary>Runs frames until done, for at most that many seconds.</summary>
	public static bool Until (Func<bool> done, float seconds) {
		for (int i = 0; i < seconds / Game.Dt && !done (); i++) Engine.Frame (Game.Dt);
		return done ();
	}

	public static GameObject Obj (string name) { return Engine.Objects.First (g => g.name == name); }
	public static T Get<T> (string name = null) where T : Component { return Engine.Objects.Where (g => name == null || g.name == name).Select (g => g.GetComponent<T> ()).First (c => c != null); }
	public static bool On (string name) { return Engine.Objects.Any (g => g.name == name && g.activeInHierarchy); }
	public static int Count (string name) { return Engine.Objects.Count (g => g.name == name); }
	public static float Facing (Transform t, Vector3 to) { Vector3 f = t.forward, d = (to - t.position).normalized; return f.x * d.x + f.y * d.y + f.z * d.z; }
}
