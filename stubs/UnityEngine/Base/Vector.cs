// Stand-in for the Unity engine (headless, no rendering): Vector2 and Vector3 value types with real math.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector3 : IEquatable<Vector3>
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = (float)Math.Sqrt(a.sqrMagnitude * b.sqrMagnitude);
			return d < 1e-15f ? 0f : (float)Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}
		// Spherical: direction turns along the arc, length goes linearly.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-5f || mb < 1e-5f) return Lerp(a, b, t);
			Vector3 na = a / ma, nb = b / mb;
			float ang = Angle(na, nb);
			Vector3 axis = Cross(na, nb);
			if (ang < 1e-3f) return Lerp(a, b, t);
			if (axis.sqrMagnitude < 1e-12f) { axis = Cross(na, Math.Abs(na.x) < 0.9f ? right : up); }
			return Quaternion.AngleAxis(ang * t, axis) * na * Mathf.Lerp(ma, mb, t);
		}
		public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// Approximate, as the engine's: equal when closer than 1e-5.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public bool Equals(Vector3 o) => x == o.x && y == o.y && z == o.z;
		public override bool Equals(object o) => o is Vector3 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	/// <summary>
	/// Defines no == or != operator, unlike Unity's Vector2, so Vector2 values compare only through
	/// Equals, which is exact.
	/// </summary>
	[Serializable]
	public struct Vector2 : IEquatable<Vector2>
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public bool Equals(Vector2 o) => x == o.x && y == o.y;
		public override bool Equals(object o) => o is Vector2 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}
}
