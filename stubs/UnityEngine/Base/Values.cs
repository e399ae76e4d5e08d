// Stand-in for the Unity engine (headless, no rendering): Color, Rect, Ray and Plane value types.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color white => new Color(1, 1, 1);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
		/// <summary>
		/// Compares each channel exactly; Unity's Color == compares the two colors as Vector4
		/// values within a small tolerance.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && c == this;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin => o;
		public Vector3 direction => d;
		public override string ToString() => "Origin: " + o + ", Dir: " + d;
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;
	}
}
