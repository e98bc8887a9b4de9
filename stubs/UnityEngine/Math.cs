// Stand-in for the Unity engine written for this project: vectors, quaternions, colours and the
// math helpers the game's scripts call, with Unity's conventions (left-handed, degrees, ZXY Euler order).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? new Vector3 (x / m, y / m, z / m) : zero;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0)
				return target;
			return current + d * (maxDistanceDelta / m);
		}

		internal static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		internal static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }

		public override string ToString ()
		{
			return "(" + F (x) + ", " + F (y) + ", " + F (z) + ")";
		}

		static string F (float f)
		{
			return f.ToString ("F2", CultureInfo.InvariantCulture);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		internal Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion Axis (float degrees, float ax, float ay, float az)
		{
			double h = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
		}

		/// <summary>Unity's order: z first, then x, then y.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return Mul (Axis (y, 0, 1, 0), Mul (Axis (x, 1, 0, 0), Axis (z, 0, 0, 1)));
		}

		internal static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				Quaternion q = this;
				Normalize (ref q);
				float x = q.x, y = q.y, z = q.z, w = q.w;
				float m12 = 2 * (y * z - w * x);
				float ex, ey, ez;
				if (Math.Abs (m12) < 0.99999f) {
					ex = (float)Math.Asin (-m12);
					ey = (float)Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					ex = (float)(m12 < 0 ? Math.PI / 2 : -Math.PI / 2);
					ey = (float)Math.Atan2 (-(2 * (x * z - w * y)), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3 (Wrap (ex), Wrap (ey), Wrap (ez));
			}
		}

		static float Wrap (float radians)
		{
			float d = (float)(radians * 180.0 / Math.PI) % 360f;
			if (d < 0)
				d += 360f;
			return d >= 360f ? 0 : d;
		}

		static void Normalize (ref Quaternion q)
		{
			float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (m < 1e-6f) {
				q = identity;
				return;
			}
			q = new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude == 0)
				r = new Vector3 (1, 0, 0);
			Vector3 u = Vector3.Cross (f, r);
			// columns r, u, f form the rotation matrix
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0) {
				float s = (float)Math.Sqrt (tr + 1) * 2;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt (1 + m00 - m11 - m22) * 2;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt (1 + m11 - m00 - m22) * 2;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt (1 + m22 - m00 - m11) * 2;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			Normalize (ref q);
			return q;
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			if (Dot (a, b) < 0)
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			Quaternion q = new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			Normalize (ref q);
			return q;
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle (from, to);
			if (angle == 0 || maxDegreesDelta >= angle)
				return to;
			return Lerp (from, to, maxDegreesDelta / angle);
		}

		static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		static float Angle (Quaternion a, Quaternion b)
		{
			float d = Math.Min (Math.Abs (Dot (a, b)), 1f);
			return d > 0.999999f ? 0 : (float)(Math.Acos (d) * 2 * 180 / Math.PI);
		}

		internal static Quaternion Mul (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		internal static Vector3 Rotate (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		internal Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>Approximate, as Unity compares colours: the squared distance under 1e-10.</summary>
		public static bool operator == (Color l, Color r)
		{
			float dr = l.r - r.r, dg = l.g - r.g, db = l.b - r.b, da = l.a - r.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}

		public static bool operator != (Color l, Color r) { return !(l == r); }

		public override bool Equals (object o) { return o is Color c && r == c.r && g == c.g && b == c.b && a == c.a; }

		public override int GetHashCode () { return HashCode.Combine (r, g, b, a); }

		public static implicit operator Color (Vector4 v) { return new Color (v.x, v.y, v.z, v.w); }

		public override string ToString ()
		{
			return "RGBA(" + r.ToString ("F3", CultureInfo.InvariantCulture) + ", " + g.ToString ("F3", CultureInfo.InvariantCulture) + ", "
				+ b.ToString ("F3", CultureInfo.InvariantCulture) + ", " + a.ToString ("F3", CultureInfo.InvariantCulture) + ")";
		}
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		/// <summary>As Unity computes it, also for a negative length.</summary>
		public static float PingPong (float t, float length)
		{
			float l2 = length * 2;
			float m = t - (float)Math.Floor (t / l2) * l2;
			m = m < 0 ? 0 : (m > l2 ? l2 : m);
			return length - Math.Abs (m - length);
		}

		/// <summary>Banker's rounding, as Unity's Round.</summary>
		public static float Round (float f) { return (float)Math.Round (f); }

		internal static float Clamp01 (float t) { return t < 0 ? 0 : (t > 1 ? 1 : t); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();

		public static void InitState (int seed) { rng = new System.Random (seed); }

		public static float value { get { return (float)rng.NextDouble (); } }

		/// <summary>Both ends included.</summary>
		public static float Range (float min, float max) { return min + (max - min) * (float)rng.NextDouble (); }

		/// <summary>The maximum is excluded; an empty range gives min.</summary>
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
	}

	public static class ColorUtility
	{
		/// <summary>Reads "#RRGGBB" or "#RRGGBBAA"; anything else gives false and a cleared colour.</summary>
		public static bool TryParseHtmlString (string html, out Color color)
		{
			color = new Color ();
			if (html == null || !html.StartsWith ("#") || (html.Length != 7 && html.Length != 9))
				return false;
			uint v;
			if (!uint.TryParse (html.Substring (1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
				return false;
			if (html.Length == 7)
				v = (v << 8) | 0xFF;
			color = new Color (((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
			return true;
		}
	}
}
