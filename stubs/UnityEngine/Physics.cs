// Stand-in for Unity's physics and navigation: box bounds, gravity, a CharacterController that
// lands on colliders, trigger enters, OverlapSphere, Raycast, and a NavMeshAgent that walks
// straight to its destination (there is no navmesh).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Stands in for Unity physics with axis-aligned boxes and no real solver. Gravity pulls each
	/// active Rigidbody down onto a non-trigger collider below it. Step sends OnTriggerEnter only
	/// when a pair of colliders starts overlapping, and never sends Stay or Exit messages.
	/// NavMeshAgent ignores obstacles.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
		public override Bounds bounds { get { return Physics.Box (transform, center, size * 0.5f); } }
	}

	public class CharacterController : Collider {
		public bool isGrounded;

		/// <summary>Moves by motion and stops on top of another object's non-trigger collider below.</summary>
		public void Move (Vector3 motion) {
			Bounds before = bounds;
			transform.position = transform.position + motion;
			float? top = Physics.Support (gameObject, before);
			isGrounded = top.HasValue && motion.y <= 0 && bounds.min.y <= top.Value;
			if (isGrounded) transform.position = transform.position + new Vector3 (0, top.Value - bounds.min.y, 0);
		}

		/// <summary>2 high, 0.5 radius, centred on the object.</summary>
		public override Bounds bounds { get { return new Bounds (transform.position, new Vector3 (0.5f, 1, 0.5f)); } }
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		internal float fallSpeed;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static IEnumerable<Collider> Colliders () {
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ());
		}

		internal static Bounds Box (Transform t, Vector3 center, Vector3 half) {
			Quaternion r = t.rotation;
			Vector3 a = r * new Vector3 (half.x, 0, 0), b = r * new Vector3 (0, half.y, 0), c = r * new Vector3 (0, 0, half.z);
			Vector3 e = new Vector3 (System.Math.Abs (a.x) + System.Math.Abs (b.x) + System.Math.Abs (c.x),
				System.Math.Abs (a.y) + System.Math.Abs (b.y) + System.Math.Abs (c.y),
				System.Math.Abs (a.z) + System.Math.Abs (b.z) + System.Math.Abs (c.z));
			return new Bounds (t.position + r * center, e);
		}

		static bool Overlap (Bounds a, Bounds b, bool ignoreY) {
			return System.Math.Abs (a.center.x - b.center.x) <= a.extents.x + b.extents.x
				&& (ignoreY || System.Math.Abs (a.center.y - b.center.y) <= a.extents.y + b.extents.y)
				&& System.Math.Abs (a.center.z - b.center.z) <= a.extents.z + b.extents.z;
		}

		/// <summary>The highest top of another object's non-trigger collider under box b.</summary>
		internal static float? Support (GameObject self, Bounds b) {
			float? top = null;
			foreach (Collider c in Colliders ())
				if (c.gameObject != self && !c.isTrigger && Overlap (c.bounds, b, true) && c.bounds.max.y <= b.min.y + 0.05f)
					top = System.Math.Max (top ?? float.MinValue, c.bounds.max.y);
			return top;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			// Tests the sphere against each collider's axis-aligned bounds, not its shape, so a
			// rotated box can count as hit where Unity, which uses the real geometry, would not.
			return Colliders ().Where (c => {
				Bounds b = c.bounds;
				Vector3 d = position - b.center;
				Vector3 o = new Vector3 (System.Math.Max (0, System.Math.Abs (d.x) - b.extents.x), System.Math.Max (0, System.Math.Abs (d.y) - b.extents.y), System.Math.Max (0, System.Math.Abs (d.z) - b.extents.z));
				return o.magnitude <= radius;
			}).ToArray ();
		}

		/// <summary>The nearest collider the ray enters within maxDistance, leaving out those that hold the origin.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Colliders ()) {
				Bounds b = c.bounds;
				float near = float.MinValue, far = float.MaxValue;
				bool inside = true;
				float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				for (int i = 0; i < 3; i++) {
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (System.Math.Abs (d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) far = -1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = System.Math.Max (near, System.Math.Min (t1, t2));
					far = System.Math.Min (far, System.Math.Max (t1, t2));
				}
				if (inside || near > far || near < 0 || near > maxDistance || near >= best) continue;
				best = near;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}

		/// <summary>Gravity, then trigger enters.</summary>
		internal static void Step (float dt) {
			foreach (GameObject g in Engine.objects.Where (g => g.activeInHierarchy).ToArray ()) {
				Rigidbody body = g.GetComponent<Rigidbody> ();
				if (body != null && body.useGravity) {
					Collider own = g.GetComponent<Collider> ();
					Bounds before = own != null ? own.bounds : new Bounds (g.transform.position, Vector3.zero);
					body.fallSpeed += 9.81f * dt;
					float drop = body.fallSpeed * dt;
					float? top = Support (g, before);
					if (top.HasValue && before.min.y - drop <= top.Value) { drop = before.min.y - top.Value; body.fallSpeed = 0; }
					g.transform.position = g.transform.position - new Vector3 (0, drop, 0);
				}
			}
			Collider[] all = Colliders ().ToArray ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			foreach (Collider a in all.Where (c => c.rigidbody != null))
				foreach (Collider b in all)
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && !now.Contains ((b, a)) && Overlap (a.bounds, b.bounds, false)) {
						now.Add ((a, b));
						if (touching.Contains ((a, b)) || touching.Contains ((b, a))) continue;
						a.gameObject.SendMessage ("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage ("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
			touching.Clear ();
			touching.UnionWith (now);
		}
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public bool autoBraking = true;
		Vector3? target;
		float remaining;

		public Vector3 destination { get { return target ?? transform.position; } set { target = value; pathPending = true; } }
		public bool SetDestination (Vector3 target) { destination = target; return true; }
		/// <summary>True from a new destination until the agent's next update finds the path.</summary>
		public bool pathPending { get; private set; }
		/// <summary>Distance left as of the agent's last update, 0 before its first path.</summary>
		public float remainingDistance { get { return remaining; } }

		/// <summary>After the scripts' Update and coroutines: finds the path, then goes straight toward the destination at speed, facing the way it goes.</summary>
		internal void Walk (float dt) {
			if (!target.HasValue) return;
			pathPending = false;
			Vector3 way = target.Value - transform.position;
			float step = speed * dt;
			transform.position = way.magnitude <= step ? target.Value : transform.position + way.normalized * step;
			Vector3 level = new Vector3 (way.x, 0, way.z);
			if (level.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation (level);
			remaining = Vector3.Distance (transform.position, target.Value);
		}
	}
}
