// Stand-in for Unity's math types (Vector3, Quaternion, Mathf, Random, Color, Rect, Bounds):
// left-handed, Y up, Z forward; System.Numerics does the arithmetic.
using SN = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public void Set (float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public float magnitude { get { return (float)System.Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		internal SN.Vector3 N { get { return new SN.Vector3 (x, y, z); } }
		internal static Vector3 From (SN.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		internal SN.Quaternion N { get { return new SN.Quaternion (x, y, z, w); } }
		internal static Quaternion From (SN.Quaternion q) { return new Quaternion (q.X, q.Y, q.Z, q.W); }

		/// <summary>Unit length; an all-zero quaternion counts as identity.</summary>
		internal Quaternion Normalized () {
			SN.Quaternion q = N;
			return q.Length () < 1e-6f ? identity : From (SN.Quaternion.Normalize (q));
		}

		/// <summary>Z, then X, then Y, in degrees.</summary>
		internal static Quaternion Euler (float ex, float ey, float ez) {
			float r = (float)System.Math.PI / 180;
			return From (SN.Quaternion.CreateFromAxisAngle (SN.Vector3.UnitY, ey * r) * SN.Quaternion.CreateFromAxisAngle (SN.Vector3.UnitX, ex * r) * SN.Quaternion.CreateFromAxisAngle (SN.Vector3.UnitZ, ez * r));
		}

		public static Quaternion LookRotation (Vector3 forward) {
			SN.Vector3 f = forward.N;
			if (f.Length () < 1e-6f) return identity;
			f = SN.Vector3.Normalize (f);
			SN.Vector3 r = SN.Vector3.Cross (SN.Vector3.UnitY, f);
			r = r.Length () < 1e-6f ? SN.Vector3.UnitX : SN.Vector3.Normalize (r);
			SN.Vector3 u = SN.Vector3.Cross (f, r);
			// Columns right, up, forward; rows of a System.Numerics matrix hold the basis vectors.
			SN.Matrix4x4 m = new SN.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return From (SN.Quaternion.Normalize (SN.Quaternion.CreateFromRotationMatrix (m)));
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			return From (SN.Quaternion.Normalize (SN.Quaternion.Lerp (a.N, b.N, Mathf.Clamp01 (t))));
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float dot = System.Math.Min (System.Math.Abs (SN.Quaternion.Dot (from.N, to.N)), 1f);
			float angle = (float)(System.Math.Acos (dot) * 2 * 180 / System.Math.PI);
			if (angle < 1e-3f) return to;
			return From (SN.Quaternion.Slerp (from.N, to.N, System.Math.Min (1f, maxDegreesDelta / angle)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) { return From (a.N * b.N); }
		public static Vector3 operator * (Quaternion q, Vector3 v) { return Vector3.From (SN.Vector3.Transform (v.N, q.N)); }
	}

	public static class Mathf {
		public static float Floor (float f) { return (float)System.Math.Floor (f); }
		internal static float Clamp01 (float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run draws the same numbers; Unity seeds its generator
		/// differently at each start.
		/// </summary>
		internal static System.Random source = new System.Random (1);
		public static int Range (int min, int max) { return max <= min ? min : source.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)source.NextDouble () * (max - min); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		/// <summary>
		/// Prints plain numbers such as RGBA(1, 0, 0, 1), where Unity prints three decimals, as in
		/// RGBA(1.000, 0.000, 0.000, 1.000).
		/// </summary>
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// Prints plain numbers, where Unity prints two decimals, as in (x:0.00, y:0.00,
		/// width:1.00, height:1.00).
		/// </summary>
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height); }
	}

	public struct Bounds {
		public Vector3 center;
		internal Vector3 extents;
		internal Bounds (Vector3 center, Vector3 extents) { this.center = center; this.extents = extents; }
		internal Vector3 min { get { return center - extents; } }
		internal Vector3 max { get { return center + extents; } }
	}
}
