// Stand-in for the Unity player loop: the host calls that drive the engine (build list, scene
// builder, frames, held keys, GUI clicks) and the frame in Unity's order.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Scene names in build index order.</summary>
		public static string[] buildList = new string[0];
		/// <summary>Makes the named scene's objects.</summary>
		public static System.Action<string> builder;
		/// <summary>Where Debug output goes.</summary>
		public static TextWriter log = System.Console.Error;
		public static bool quitRequested;
		/// <summary>How many scenes have loaded so far.</summary>
		public static int loads;
		/// <summary>What OnGUI drew in the last frame, one line an item.</summary>
		public static readonly List<string> drawn = new List<string> ();
		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static IDictionary<string, int> Prefs { get { return PlayerPrefs.values; } }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly Dictionary<Object, double> dueDestroys = new Dictionary<Object, double> ();
		internal static double time, unscaledTime;
		internal static int frame;
		internal static float deltaTime, timeScale = 1;
		internal static string sceneName = "", pendingScene;
		internal static AsyncOperation loading;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static string clickedLabel;
		static List<Routine> routines = new List<Routine> ();
		static bool building;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>Forgets every object, setting and clock, as a new run of the game would.</summary>
		public static void Reset () {
			Clear ();
			PlayerPrefs.values.Clear ();
			time = unscaledTime = 0;
			frame = 0;
			timeScale = 1;
			deltaTime = 0;
			sceneName = "";
			pendingScene = null;
			quitRequested = false;
			AudioListener.pause = false;
			Random.source = new System.Random (1);
		}

		static void Clear () {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear ();
			dueDestroys.Clear ();
			routines.Clear ();
			Physics.touching.Clear ();
			loading = null;
			keys.Clear ();
			clickedLabel = null;
			drawn.Clear ();
		}

		/// <summary>Replaces every scene object with the named scene's, then wakes them.</summary>
		public static void LoadScene (string name) {
			Clear ();
			loads++;
			sceneName = name;
			building = true;
			try { builder (name); } finally { building = false; }
			Wake (null);
		}

		public static void HoldKey (KeyCode key) { keys.Add (key); }
		public static void ClickGui (string label) { clickedLabel = label; }

		/// <summary>One frame of dt unscaled seconds, in Unity's order.</summary>
		public static void Frame (float dt) {
			frame++;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			Wake (null);
			ForEach<MonoBehaviour> (b => { if (!b.started && b.IsLive) { b.started = true; Call (b, "Start", null); } });
			Physics.Step (deltaTime);
			ForEach<MonoBehaviour> (b => { if (b.started && b.IsLive) Call (b, "Update", null); });
			routines.RemoveAll (r => r.owner.destroyed);
			foreach (Routine r in routines.ToArray ())
				if (r.frame < frame && r.until <= time) Resume (r);
			ForEach<NavMeshAgent> (a => { if (a.IsLive) a.Walk (deltaTime); });
			// Each call gets two new empty RenderTextures, where Unity passes the camera's
			// rendered image and the destination.
			foreach (GameObject g in objects.Where (g => g.activeInHierarchy && (g.GetComponent<Camera> ()?.enabled ?? false)).ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour && ((MonoBehaviour)c).IsLive) Call (c, "OnRenderImage", new RenderTexture (), new RenderTexture ());
			drawn.Clear ();
			ForEach<MonoBehaviour> (b => { if (b.started && b.IsLive) Call (b, "OnGUI", null); });
			clickedLabel = null;
			// Held keys are cleared every frame, so a key counts as down for one frame only; in
			// Unity a key stays down until it is released.
			keys.Clear ();
			foreach (KeyValuePair<Object, double> due in dueDestroys.ToArray ())
				if (due.Value <= time) { dueDestroys.Remove (due.Key); DestroyNow (due.Key); }
			if (loading != null) {
				// A load finishes after one second of unscaled time whatever the scene, unlike
				// Unity, where it takes as long as the loading does.
				loading.progress = System.Math.Min (1f, (float)(unscaledTime - loading.startedAt));
				if (loading.progress >= 1) pendingScene = loading.scene;
			}
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadScene (next);
			}
		}

		static void ForEach<T> (System.Action<T> act) where T : Component {
			foreach (GameObject g in objects.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is T) act ((T)c);
		}

		/// <summary>
		/// Neither a destroyed component nor a destroyed object gets OnDisable or OnDestroy here,
		/// unlike Unity, which calls both.
		/// </summary>
		static void DestroyNow (Object obj) {
			Component c = obj as Component;
			if (c != null && !(c is Transform)) { c.destroyed = true; c.go.components.Remove (c); return; }
			GameObject g = c != null ? c.gameObject : (GameObject)obj;
			g.transform.SetParent (null);
			Drop (g);
		}

		static void Drop (GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove (g);
			foreach (Transform child in g.transform.children) Drop (child.gameObject);
		}

		/// <summary>Awake then OnEnable for each component of g's tree (every object when null) that has just become live.</summary>
		internal static void Wake (GameObject g) {
			if (building) return;
			foreach (GameObject o in (g == null ? objects : Tree (g)).ToArray ()) {
				bool active = o.activeInHierarchy;
				foreach (Component c in o.components.ToArray ()) {
					// A behaviour that goes inactive or disabled just stops being live; Unity
					// would call its OnDisable.
					if (!active) { c.live = false; continue; }
					if (!c.awoken) { c.awoken = true; Call (c, "Awake", null); }
					Behaviour b = c as Behaviour;
					if (b == null || !b.enabled) { c.live = false; continue; }
					if (!c.live) { c.live = true; Call (c, "OnEnable", null); }
				}
			}
		}

		static IEnumerable<GameObject> Tree (GameObject g) {
			return new[] { g }.Concat (g.transform.children.SelectMany (t => Tree (t.gameObject)));
		}

		/// <summary>Calls a message method, private too, with one or no argument; an exception is logged and the frame goes on.</summary>
		internal static bool Call (Component c, string name, params object[] args) {
			if (args == null || args.Length == 1 && args[0] == null) args = new object[0];
			string key = c.GetType ().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (System.Type t = c.GetType (); m == null && t != null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args.Length);
				if (m == null && args.Length > 0) return Call (c, name, null);
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				object result = m.Invoke (c, args);
				if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine ((IEnumerator)result);
			} catch (TargetInvocationException e) {
				log.WriteLine (e.InnerException);
			}
			return true;
		}

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		internal static void Resume (Routine r) {
			routines.Remove (r);
			bool more;
			try { more = r.body.MoveNext (); } catch (System.Exception e) { log.WriteLine (e); more = false; }
			if (!more) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.until = wait == null ? 0 : time + wait.seconds;
			routines.Add (r);
		}
	}
}
