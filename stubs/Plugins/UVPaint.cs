// Stand-in for the UVPaint plugin (paints decals into the textures of a character's meshes): counts the decals
// painted on each object in UVPaint.Painted; FullRestore wipes them off.
using System.Collections.Generic;
using UnityEngine;

public class Decal { }

public static class UVPaint
{
	public static readonly Dictionary<GameObject, int> Painted = new Dictionary<GameObject, int>();

	public static void Create(GameObject target, Vector3 position, Quaternion rotation, Decal decal)
	{
		Painted.TryGetValue(target, out int n);
		Painted[target] = n + 1;
	}

	public static void FullRestore(GameObject target) { Painted.Remove(target); }
}
