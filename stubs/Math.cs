// Stand-in for the Unity engine's value types and maths, with the members the scripts use.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		/// <summary>
		/// Any index other than 0 or 1 gives z here, where Unity's indexer throws for an index
		/// outside 0 to 2.
		/// </summary>
		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		internal Vector3 normalized { get { return magnitude < 1e-5f ? zero : this / magnitude; } }

		internal static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Angle(Vector3 from, Vector3 to) {
			return (float)(Math.Acos(Math.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * Mathf.Rad2Deg);
		}

		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) {
			return from + (to - from) * Mathf.Clamp01(t);
		}

		/// <summary>
		/// Prints two decimals, where Unity 4's Vector3.ToString prints one.
		/// </summary>
		public override string ToString() {
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			Quaternion q = rotation * new Quaternion(point.x, point.y, point.z, 0) * Inverse(rotation);
			return new Vector3(q.x, q.y, q.z);
		}

		internal static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// As the engine's: z degrees about z, then x about x, then y about y.
		internal static Quaternion Euler(Vector3 euler) {
			return Axis(euler.y, Vector3.up) * Axis(euler.x, -Vector3.left) * Axis(euler.z, Vector3.forward);
		}

		static Quaternion Axis(float degrees, Vector3 axis) {
			float half = degrees * Mathf.Deg2Rad / 2, sin = (float)Math.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(half));
		}

		// Read back in 0..360; with x at 90 or 270 the turn about y takes z's part.
		public Vector3 eulerAngles {
			get {
				float sinX = -2 * (y * z - w * x);
				if (Math.Abs(sinX) > 0.9999f)
					return Degrees(Math.Sign(sinX) * Math.PI / 2, Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)), 0);
				return Degrees(Math.Asin(sinX), Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)), Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)));
			}
		}

		static Vector3 Degrees(double x, double y, double z) {
			return new Vector3(Wrap(x), Wrap(y), Wrap(z));
		}

		static float Wrap(double radians) {
			double degrees = radians * Mathf.Rad2Deg % 360;
			return (float)(degrees < 0 ? degrees + 360 : degrees);
		}

		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			return Euler(Degrees(-Math.Asin(f.y), Math.Atan2(f.x, f.z), 0));
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Quaternion look = LookRotation(forward);
			double roll = Math.Atan2(Vector3.Dot(upwards, look * Vector3.left), Vector3.Dot(upwards, look * Vector3.up));
			return look * Euler(new Vector3(0, 0, (float)(roll * Mathf.Rad2Deg)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double angle = Math.Acos(Math.Min(dot, 1)), sin = Math.Sin(angle);
			float wa = (float)(sin < 1e-4 ? 1 - t : Math.Sin((1 - t) * angle) / sin);
			float wb = (float)(sin < 1e-4 ? t : Math.Sin(t * angle) / sin);
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// Holds the translation, rotation and scale it is made of.
	public struct Matrix4x4 {
		public Vector3 position, scale;
		public Quaternion rotation;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			Matrix4x4 m = new Matrix4x4();
			m.position = position;
			m.rotation = rotation;
			m.scale = scale;
			return m;
		}
	}

	public static class Mathf {
		internal const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}

		public static float Ceil(float f) {
			return (float)Math.Ceiling(f);
		}

		public static float Clamp01(float value) {
			return Math.Clamp(value, 0, 1);
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, whose generator starts
		/// from a different seed each run.
		/// </summary>
		static System.Random source = new System.Random(0);

		// The upper bound is left out.
		public static int Range(int min, int max) {
			return source.Next(min, max);
		}

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
		/// which can return max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)source.NextDouble() * (max - min);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (v.magnitude > 1);
				return v;
			}
		}
	}
}
