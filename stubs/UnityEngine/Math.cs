// Stand-in for the Unity engine: vectors, rotations, colours and the small maths helpers.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float) Math.Sqrt (sqrMagnitude); } }
		/// <summary>
		/// Here a zero vector gives NaN parts, since the code divides by the magnitude; Unity
		/// returns the zero vector when the magnitude is below 1e-5.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		internal N.Vector3 n { get { return new N.Vector3 (x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		// Equal when closer than 1e-5, as in the engine.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return n.GetHashCode (); }
	}

	public struct Quaternion {
		internal N.Quaternion q;

		Quaternion (N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }

		// a * b turns by b first, then by a.
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.q * b.q); }
		public static Vector3 operator * (Quaternion a, Vector3 v) { return Vector3.From (N.Vector3.Transform (v.n, a.q)); }

		public static Quaternion Inverse (Quaternion a) { return new Quaternion (N.Quaternion.Inverse (a.q)); }

		public static Quaternion AngleAxis (float degrees, Vector3 axis) {
			return new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis.n), degrees * Mathf.Deg2Rad));
		}

		// Turns about z, then x, then y.
		public static Quaternion Euler (Vector3 degrees) {
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (degrees.y * Mathf.Deg2Rad, degrees.x * Mathf.Deg2Rad, degrees.z * Mathf.Deg2Rad));
		}

		// Turns +z onto forward, keeping +y as near to up as it can.
		public static Quaternion LookRotation (Vector3 forward) {
			N.Vector3 f = N.Vector3.Normalize (forward.n);
			N.Vector3 r = N.Vector3.Cross (N.Vector3.UnitY, f);
			r = r.LengthSquared () < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize (r);
			N.Vector3 u = N.Vector3.Cross (f, r);
			N.Matrix4x4 m = new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion (N.Quaternion.Normalize (N.Quaternion.CreateFromRotationMatrix (m)));
		}

		internal static Quaternion From (float x, float y, float z, float w) { return new Quaternion (new N.Quaternion (x, y, z, w)); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		/// <summary>
		/// Colours compare exactly here; Unity's Color == compares them approximately, as four-part
		/// vectors.
		/// </summary>
		public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator != (Color x, Color y) { return !(x == y); }
		public override bool Equals (object o) { return o is Color c && this == c; }
		public override int GetHashCode () { return HashCode.Combine (r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct LayerMask {
		public int value;
	}

	public enum Space { World, Self }

	public enum KeyCode { Alpha0 = 48 }

	public static class Mathf {
		public const float Deg2Rad = (float) Math.PI / 180;

		public static float Round (float f) { return (float) Math.Round (f); }
		public static float Floor (float f) { return (float) Math.Floor (f); }
		public static int FloorToInt (float f) { return (int) Math.Floor (f); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp (int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		// Either order of bounds.
		public static float Range (float min, float max) { return min + (float) random.NextDouble () * (max - min); }

		// max is left out.
		public static int Range (int min, int max) { return min < max ? random.Next (min, max) : min; }

		public static Vector3 onUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				} while (v.sqrMagnitude > 1 || v.sqrMagnitude < 1e-6f);
				return v.normalized;
			}
		}

		// Uniform over all rotations.
		public static Quaternion rotation {
			get {
				double u = random.NextDouble (), a = 2 * Math.PI * random.NextDouble (), b = 2 * Math.PI * random.NextDouble ();
				double s = Math.Sqrt (1 - u), t = Math.Sqrt (u);
				return Quaternion.From ((float) (s * Math.Sin (a)), (float) (s * Math.Cos (a)), (float) (t * Math.Sin (b)), (float) (t * Math.Cos (b)));
			}
		}
	}
}
