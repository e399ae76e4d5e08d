// Stand-in for the Unity engine (headless, no rendering): Quaternion (x, y, z, w; Euler angles in degrees, applied Z, then X, then Y).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Quaternion : IEquatable<Quaternion>
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Euler(float ex, float ey, float ez)
		{
			float d = Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion((float)Math.Sin(ex * d), 0, 0, (float)Math.Cos(ex * d));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(ey * d), 0, (float)Math.Cos(ey * d));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(ez * d), (float)Math.Cos(ez * d));
			return qy * qx * qz;
		}
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		[Obsolete("Use Quaternion.Euler (degrees)")]
		public static Quaternion EulerAngles(float rx, float ry, float rz) => Euler(rx * Mathf.Rad2Deg, ry * Mathf.Rad2Deg, rz * Mathf.Rad2Deg);

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x), m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float ax, ay, az;
				if (Math.Abs(m12) < 0.99999f)
				{
					ax = (float)Math.Asin(-m12); ay = (float)Math.Atan2(m02, m22); az = (float)Math.Atan2(m10, m11);
				}
				else
				{
					float m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - w * y);
					ax = (float)(m12 < 0 ? Math.PI / 2 : -Math.PI / 2); ay = (float)Math.Atan2(-m20, m00); az = 0f;
				}
				return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}
		static float Wrap(float a) { a %= 360f; if (a < 0f) a += 360f; return a >= 359.9999f ? 0f : a + 0f; }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			// A near-zero forward vector gives identity here with no message; Unity also returns
			// identity but logs that the look rotation viewing vector is zero.
			if (forward.sqrMagnitude < 1e-12f) return identity;
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f);
			if (r.sqrMagnitude < 1e-12f) return FromToRotation(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}
		// Rotation whose matrix has columns r, u, f.
		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
		{
			float tr = r.x + u.y + f.z;
			Quaternion q;
			if (tr > 0f) { float s = (float)Math.Sqrt(tr + 1f) * 2f; q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s); }
			else if (r.x > u.y && r.x > f.z) { float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f; q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s); }
			else if (u.y > f.z) { float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f; q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s); }
			else { float s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f; q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s); }
			return q.Normalized();
		}
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized, axis = Vector3.Cross(a, b);
			if (axis.sqrMagnitude < 1e-12f)
			{
				if (Vector3.Dot(a, b) > 0f) return identity;
				axis = Vector3.Cross(a, Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
				return AngleAxis(180f, axis);
			}
			return AngleAxis(Vector3.Angle(a, b), axis);
		}
		public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
		static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static float Angle(Quaternion a, Quaternion b)
		{
			float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return d > 0.999999f ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
		}
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
		static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized();
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => SlerpUnclamped(a, b, Mathf.Clamp01(t));
		static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float d = Dot(a, b);
			if (d < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
			if (d > 0.9995f) return LerpUnclamped(a, b, t);
			float th = (float)Math.Acos(d), s = (float)Math.Sin(th);
			float wa = (float)Math.Sin((1f - t) * th) / s, wb = (float)Math.Sin(t * th) / s;
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).Normalized();
		}
		Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(Dot(this, this));
			return m < 1e-12f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public bool Equals(Quaternion o) => x == o.x && y == o.y && z == o.z && w == o.w;
		public override bool Equals(object o) => o is Quaternion q && Equals(q);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}
}
