// Stand-in for the Unity engine (headless, no rendering): Bounds, an axis-aligned box.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 size => extents * 2f;
		public override string ToString() => "Center: " + center + ", Extents: " + extents;
	}
}
