// Stand-in for Unity's runtime services: Time, Application and scenes, PlayerPrefs, Input, Screen,
// GUI, Debug, audio, animation, rendering types and the script attributes.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Fakes Unity runtime services in memory so that scripts can run without a player. Much of the
	/// output, such as drawn GUI, log lines and URLs, is written out as text instead.
	/// </summary>
	public static class Time {
		/// <summary>The frame's dt times timeScale.</summary>
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public static class Application {
		public static string loadedLevelName { get { return Engine.sceneName; } }
		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingScene = name; }
		public static void LoadLevel (int index) { LoadLevel (Engine.buildList[index]); }
		/// <summary>progress rises from 0 to 1 over one second of unscaled time, then the scene loads.</summary>
		public static AsyncOperation LoadLevelAsync (string name) {
			Engine.loading = new AsyncOperation { scene = name, startedAt = Engine.unscaledTime };
			return Engine.loading;
		}
		/// <summary>
		/// Prints the URL where Unity would open it in the browser.
		/// </summary>
		public static void OpenURL (string url) { System.Console.WriteLine ("open URL " + url); }
		public static void Quit () { Engine.quitRequested = true; }
	}

	public class AsyncOperation {
		public float progress;
		internal string scene;
		internal double startedAt;
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> ();
		public static int GetInt (string key) { int v; return values.TryGetValue (key, out v) ? v : 0; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void Save () { }
	}

	public enum KeyCode { Escape }

	public static class Input {
		/// <summary>True in the frame the host holds that key.</summary>
		public static bool GetKey (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed sizes here; Unity reports the real window or display size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class GUI {
		/// <summary>True in the frame the host clicks that label.</summary>
		public static bool Button (Rect position, string text) {
			Engine.drawn.Add ("button \"" + text + "\" " + position);
			return Engine.clickedLabel == text;
		}
		public static void DrawTexture (Rect position, Texture image) { Engine.drawn.Add ("texture " + image.name + " " + position); }
	}

	public static class Debug {
		public static void Log (object message) { Engine.log.WriteLine (message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { Engine.log.WriteLine ("ray " + start + " " + dir + " " + color); }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// Unlike Unity, isPlaying never turns false again, because there is no clip end and no
		/// Stop.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> flags = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { flags[name] = value; }
		public bool GetBool (string name) { bool v; return flags.TryGetValue (name, out v) && v; }
		internal override Component Copy () {
			Animator a = (Animator)base.Copy ();
			a.flags = new Dictionary<string, bool> (flags);
			return a;
		}
	}

	public class Animation : Behaviour {
		string playing;
		/// <summary>
		/// Switches to the new animation at once and ignores fadeLength, where Unity blends over
		/// that time.
		/// </summary>
		public void CrossFade (string animation, float fadeLength) { playing = animation; }
		public bool Play (string animation) { playing = animation; return true; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class Camera : Behaviour { }

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }
	public class Shader : Object { }

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		public Material (Shader shader) { }
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue (name, out v) ? v : 0; }
	}

	public static class Graphics {
		/// <summary>There is no renderer: nothing is drawn.</summary>
		public static void Blit (Texture source, RenderTexture dest, Material mat) { }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class ExecuteInEditMode : System.Attribute { }

	public sealed class AddComponentMenu : System.Attribute {
		public AddComponentMenu (string menuName) { }
	}

	[System.AttributeUsage (System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute {
		internal readonly System.Type type;
		public RequireComponent (System.Type type) { this.type = type; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Button : Behaviour { }
}
