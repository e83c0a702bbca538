// Stand-in for the engine's math types (UnityEngine): vectors, rotations, matrices, rectangles and rays,
// with the left-handed conventions the scripts rely on (Euler angles applied z, then x, then y).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }
		public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion Axis (Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis (Vector3.up, y) * Axis (Vector3.right, x) * Axis (Vector3.forward, z);
		}

		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public Vector3 eulerAngles {
			get {
				Vector3 r = this * Vector3.right, u = this * Vector3.up, f = this * Vector3.forward;
				// The rotation matrix's columns are r, u and f.
				double ax = Math.Asin (Math.Max (-1, Math.Min (1, -f.y)));
				double ay, az;
				if (Math.Abs (f.y) < 0.9999) {
					ay = Math.Atan2 (f.x, f.z);
					az = Math.Atan2 (r.y, u.y);
				} else {
					ay = Math.Atan2 (-r.z, r.x);
					az = 0;
				}
				return new Vector3 (Degrees (ax), Degrees (ay), Degrees (az));
			}
		}

		static float Degrees (double rad)
		{
			double d = rad * 180 / Math.PI;
			// Angles are rounded to three decimals before being wrapped into 0 to 360, which
			// Unity's eulerAngles does not do.
			return (float)((Math.Round (d, 3) % 360 + 360) % 360);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (p.x, p.y, p.z);
		}
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// While this is null the matrix reads as the identity, so new Matrix4x4 () is the identity
		/// here, unlike Unity, where the default matrix is all zeros.
		/// </summary>
		float[] m;

		public float this [int row, int column] {
			get { return m == null ? (row == column ? 1 : 0) : m [row * 4 + column]; }
			set {
				if (m == null)
					m = new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
				m [row * 4 + column] = value;
			}
		}

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 r = new Matrix4x4 ();
			Vector3[] axes = { q * Vector3.right * s.x, q * Vector3.up * s.y, q * Vector3.forward * s.z, pos };
			for (int c = 0; c < 4; c++) {
				r [0, c] = axes [c].x;
				r [1, c] = axes [c].y;
				r [2, c] = axes [c].z;
			}
			return r;
		}

		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = new Matrix4x4 ();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++) {
					float sum = 0;
					for (int k = 0; k < 4; k++)
						sum += a [i, k] * b [k, j];
					r [i, j] = sum;
				}
			return r;
		}

		public Vector3 MultiplyPoint (Vector3 p)
		{
			return MultiplyVector (p) + new Vector3 (this [0, 3], this [1, 3], this [2, 3]);
		}

		public Vector3 MultiplyVector (Vector3 v)
		{
			return new Vector3 (
				this [0, 0] * v.x + this [0, 1] * v.y + this [0, 2] * v.z,
				this [1, 0] * v.x + this [1, 1] * v.y + this [1, 2] * v.z,
				this [2, 0] * v.x + this [2, 1] * v.y + this [2, 2] * v.z);
		}

		/// <summary>Gauss-Jordan inverse; a singular matrix (a zero scale) gives all zeros.</summary>
		public Matrix4x4 inverse {
			get {
				double[,] a = new double[4, 8];
				for (int i = 0; i < 4; i++) {
					for (int j = 0; j < 4; j++)
						a [i, j] = this [i, j];
					a [i, 4 + i] = 1;
				}
				for (int c = 0; c < 4; c++) {
					int p = c;
					for (int r = c + 1; r < 4; r++)
						if (Math.Abs (a [r, c]) > Math.Abs (a [p, c]))
							p = r;
					if (Math.Abs (a [p, c]) < 1e-9) {
						Matrix4x4 zero = new Matrix4x4 ();
						for (int i = 0; i < 16; i++)
							zero [i / 4, i % 4] = 0;
						return zero;
					}
					for (int j = 0; j < 8; j++) {
						double t = a [c, j];
						a [c, j] = a [p, j];
						a [p, j] = t;
					}
					double d = a [c, c];
					for (int j = 0; j < 8; j++)
						a [c, j] /= d;
					for (int r = 0; r < 4; r++)
						if (r != c && a [r, c] != 0) {
							double f = a [r, c];
							for (int j = 0; j < 8; j++)
								a [r, j] -= f * a [c, j];
						}
				}
				Matrix4x4 inv = new Matrix4x4 ();
				for (int i = 0; i < 4; i++)
					for (int j = 0; j < 4; j++)
						inv [i, j] = (float)a [i, 4 + j];
				return inv;
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public struct Bounds
	{
		public Vector3 min, max;

		public Vector3 center { get { return (min + max) * 0.5f; } }
	}
}
