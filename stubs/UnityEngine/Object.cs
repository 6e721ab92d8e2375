// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with Unity's lifetime rules (a destroyed object compares equal to null).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		/// <summary>Copies a GameObject (or a component's object) with its children and field values.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = source.CloneTree (null, map);
			// The copy's name has a space, as in "Grenade (Clone)", where Unity appends "(Clone)"
			// without one.
			copy.name = source.name + " (Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component) Remap ((Component)pair.Value, map);
			Engine.Wake (copy);
			return original is Component ? map[original] : copy;
		}

		static void Remap (Component c, Dictionary<Object, Object> map) {
			for (System.Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					Object o = v as Object;
					if (!ReferenceEquals (o, null) && map.ContainsKey (o)) f.SetValue (c, map[o]);
					System.Array array = v as System.Array;
					if (array != null && typeof (Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
						array = (System.Array)array.Clone ();
						for (int i = 0; i < array.Length; i++) {
							Object e = array.GetValue (i) as Object;
							if (!ReferenceEquals (e, null) && map.ContainsKey (e)) array.SetValue (map[e], i);
						}
						f.SetValue (c, array);
					}
				}
		}

		public static void Destroy (Object obj) { Destroy (obj, 0); }

		/// <summary>Goes at the end of the frame once t scaled seconds have passed; a later call never puts off an earlier one.</summary>
		public static void Destroy (Object obj, float t) {
			if (obj == null) return;
			double due = Engine.time + t;
			double earlier;
			if (!Engine.dueDestroys.TryGetValue (obj, out earlier) || due < earlier) Engine.dueDestroys[obj] = due;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			components.Add (new Transform { go = this });
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			Engine.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof (T)); }

		/// <summary>Adds the types that [RequireComponent] names first.</summary>
		public Component AddComponent (System.Type type) {
			foreach (RequireComponent need in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (need.type) == null) AddComponent (need.type);
			Component c = (Component)System.Activator.CreateInstance (type);
			c.go = this;
			components.Add (c);
			Engine.Wake (this);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }
		internal Component GetComponent (System.Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// Any tag string is accepted; Unity throws for a tag that is not defined in its tag
			// list.
			return Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls that method, private too, on each of this object's MonoBehaviours.</summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && Engine.Call (c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.log.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject CloneTree (Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.SetParent (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Skip (1)) {
				Component k = c.Copy ();
				k.go = copy;
				copy.components.Add (k);
				map[c] = k;
			}
			foreach (Transform child in transform.children.ToArray ()) child.gameObject.CloneTree (copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started, live;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T> () where T : Component { return go.GetComponent<T> (); }
		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { go.SendMessage (methodName, value, options); }
		public Animation animation { get { return go.GetComponent<Animation> (); } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody> (); } }
		public Collider collider { get { return go.GetComponent<Collider> (); } }

		internal virtual Component Copy () {
			// Copies every field, private and unserialized ones too, and shares any referenced
			// lists; Unity copies only serialized fields, and copies those deeply.
			Component c = (Component)MemberwiseClone ();
			c.awoken = c.started = c.live = false;
			return c;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; Engine.Wake (go); }
		}
		internal bool IsLive { get { return awoken && !destroyed && isEnabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs to the first yield at once; the engine resumes it in later frames.</summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Engine.Routine { owner = this, body = routine }); }
		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		Quaternion local = Quaternion.identity;

		public Quaternion localRotation { get { return local; } set { local = value.Normalized (); } }
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler (value.x, value.y, value.z); } }

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		/// <summary>Keeps the world pose.</summary>
		internal void SetParent (Transform value) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null) value.children.Add (this);
			position = p;
			rotation = r;
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public bool IsChildOf (Transform parent) { return this == parent || parentTransform != null && parentTransform.IsChildOf (parent); }
		static Quaternion Inverse (Quaternion q) { return Quaternion.From (System.Numerics.Quaternion.Inverse (q.N)); }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? local : parentTransform.rotation * local; }
			set { localRotation = parentTransform == null ? value : Inverse (parentTransform.rotation) * value.Normalized (); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate (Vector3 translation) { position = position + rotation * translation; }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = local * Quaternion.Euler (xAngle, yAngle, zAngle); }
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation (d);
		}
	}
}
