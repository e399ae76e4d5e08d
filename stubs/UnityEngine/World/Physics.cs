// Stand-in for the Unity engine (headless, no rendering): colliders as simple world-space shapes, Rigidbody, CharacterController, Physics queries, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class PhysicMaterial : Object
	{
		/// <summary>
		/// These values are stored only: friction and bounciness change no motion here, unlike in
		/// Unity.
		/// </summary>
		public float staticFriction = 0.6f, dynamicFriction = 0.6f, bounciness;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only the built-in layer names are known, so any layer name defined by the project gives
		/// -1 here, where Unity looks up the project's layers.
		/// </summary>
		public static int NameToLayer(string n) => Array.IndexOf(names, n);
		public static int GetMask(params string[] n) { int m = 0; foreach (var s in n) { int l = NameToLayer(s); if (l >= 0) m |= 1 << l; } return m; }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) foreach (var c in t.gameObject.components) if (c is Rigidbody r && !r.destroyed) return r; return null; } }
		// World-space closest point of the shape to p (p itself when inside).
		internal abstract Vector3 Closest(Vector3 p);
		internal abstract Vector3 Center { get; }
		internal virtual float Reach => 0f; // radius of a sphere around Center holding the shape
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Cast(ray.origin, ray.direction, maxDistance, 0f, out hitInfo);
		// Sphere tracing against the shape; a ray starting inside the shape misses it.
		internal bool Cast(Vector3 o, Vector3 d, float max, float rad, out RaycastHit hit)
		{
			hit = default;
			d = d.normalized;
			// A shape whose bounding sphere lies off the swept segment can't be hit.
			Vector3 mid = Center;
			float along = Mathf.Clamp(Vector3.Dot(mid - o, d), 0f, max == float.PositiveInfinity ? float.MaxValue : max);
			if ((o + d * along - mid).magnitude > Reach + rad + 1e-3f) return false;
			Vector3 n = Vector3.up;
			float t = 0f;
			for (int i = 0; i < 128 && t <= max; i++)
			{
				Vector3 q = o + d * t, c = Closest(q), v = q - c;
				float e = v.magnitude - rad;
				if (e <= 0f && i == 0) return false;
				if (v.magnitude > 1e-6f) n = v / v.magnitude;
				if (e < 1e-4f) { hit.point = c; hit.normal = n; hit.distance = t; hit.collider = this; return true; }
				t += e;
			}
			return false;
		}
		internal static Vector3 SegmentClosest(Vector3 a, Vector3 b, float r, Vector3 p)
		{
			Vector3 ab = b - a;
			float s = ab.sqrMagnitude < 1e-12f ? 0f : Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
			Vector3 q = a + ab * s, v = p - q;
			return v.magnitude <= r ? p : q + v.normalized * r;
		}
		internal static float MaxAbs(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		internal Vector3 BoxClosest(Vector3 c, Vector3 size, Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p) - c, h = size * 0.5f;
			return transform.TransformPoint(c + new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Closest(Vector3 p) => BoxClosest(center, size, p);
		internal override Vector3 Center => transform.TransformPoint(center);
		internal override float Reach => Vector3.Scale(size, transform.lossyScale).magnitude * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Closest(Vector3 p) => SegmentClosest(Center, Center, Reach, p);
		internal override Vector3 Center => transform.TransformPoint(center);
		internal override float Reach => radius * MaxAbs(transform.lossyScale);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Vector3 Center => transform.TransformPoint(center);
		internal override float Reach => Math.Max(R, height * 0.5f * MaxAbs(transform.lossyScale));
		Vector3 Axis => direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
		float R { get { Vector3 s = transform.lossyScale; return radius * Math.Max(direction == 0 ? 0f : Math.Abs(s.x), Math.Max(direction == 1 ? 0f : Math.Abs(s.y), direction == 2 ? 0f : Math.Abs(s.z))); } }
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 s = transform.lossyScale;
			float r = R, h = Math.Max(0f, height * 0.5f * Math.Abs(direction == 0 ? s.x : direction == 2 ? s.z : s.y) - r);
			Vector3 a = transform.TransformDirection(Axis) * h;
			return SegmentClosest(Center - a, Center + a, r, p);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		/// <summary>
		/// The mesh is treated as its bounding box, where Unity tests the actual triangles or the
		/// convex hull.
		/// </summary>
		internal override Vector3 Closest(Vector3 p) => sharedMesh == null ? Center : BoxClosest(sharedMesh.bounds.center, sharedMesh.bounds.size, p);
		internal override Vector3 Center => transform.TransformPoint(sharedMesh == null ? Vector3.zero : sharedMesh.bounds.center);
		internal override float Reach => sharedMesh == null ? 0f : Vector3.Scale(sharedMesh.bounds.size, transform.lossyScale).magnitude * 0.5f;
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(1000f, 600f, 1000f);
		/// <summary>
		/// The normal is always straight up, where Unity interpolates it from the heightmap.
		/// </summary>
		public Vector3 GetInterpolatedNormal(float x, float y) => Vector3.up;
	}

	// A flat terrain: its top is at the object's height, spanning terrainData.size in x and z.
	public class TerrainCollider : Collider
	{
		public TerrainData terrainData = new TerrainData();
		Vector3 Size => new Vector3(terrainData.size.x, 1f, terrainData.size.z);
		internal override Vector3 Closest(Vector3 p) => BoxClosest(new Vector3(Size.x * 0.5f, -0.5f, Size.z * 0.5f), Size, p);
		internal override Vector3 Center => transform.TransformPoint(new Vector3(Size.x * 0.5f, -0.5f, Size.z * 0.5f));
		internal override float Reach => Size.magnitude * 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public RigidbodyConstraints constraints;
		bool sleeping;
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			sleeping = false;
			float dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Force ? f * (dt / mass) : mode == ForceMode.Acceleration ? f * dt : mode == ForceMode.Impulse ? f / mass : f;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			// This divides by mass instead of using the inertia tensor as Unity does, and it
			// leaves a sleeping body asleep.
			angularVelocity += mode == ForceMode.Force ? t * (dt / mass) : mode == ForceMode.Acceleration ? t * dt : mode == ForceMode.Impulse ? t / mass : t;
		}
		public void AddExplosionForce(float force, Vector3 pos, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = transform.position - pos;
			if (radius > 0f && d.magnitude > radius) return;
			d.y += upwardsModifier;
			AddForce(d.normalized * force * (radius > 0f ? 1f - d.magnitude / radius : 1f), mode);
		}
		/// <summary>
		/// The position is set at once, while Unity applies it at the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion r) => transform.rotation = r;
		public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() => sleeping = false;
		public bool IsSleeping() => sleeping;
		/// <summary>
		/// Only free flight is simulated: constraints are ignored, other colliders never stop the
		/// body, and a body with gravity lands on a fixed floor at y = 0 instead. Nothing falls
		/// asleep by itself as it does in Unity.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic || sleeping) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= 1f / (1f + drag * dt);
			angularVelocity *= 1f / (1f + angularDrag * dt);
			Vector3 p = transform.position + velocity * dt;
			if (useGravity && p.y < 0f) { p.y = 0f; if (velocity.y < 0f) velocity.y = 0f; }
			transform.position = p;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
		}
	}

	// A capsule standing on Y; the ground is at y = 0.
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public bool isGrounded;
		public Vector3 velocity;
		public CollisionFlags collisionFlags;
		float fall;
		internal override Vector3 Center => transform.TransformPoint(center);
		internal override float Reach => Math.Max(radius, height * 0.5f);
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 a = transform.TransformDirection(Vector3.up) * Math.Max(0f, height * 0.5f - radius);
			return SegmentClosest(Center - a, Center + a, radius, p);
		}
		/// <summary>
		/// Other colliders are ignored and only the y = 0 floor blocks motion, so Sides and Above
		/// are never set, whereas Unity slides the capsule along colliders.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			Vector3 old = transform.position, p = old + motion;
			collisionFlags = CollisionFlags.None;
			if (p.y <= 0f && motion.y <= 0f) { p.y = 0f; collisionFlags = CollisionFlags.Below; }
			isGrounded = collisionFlags == CollisionFlags.Below;
			transform.position = p;
			velocity = Time.deltaTime > 0f ? (p - old) / Time.deltaTime : Vector3.zero;
			return collisionFlags;
		}
		public bool SimpleMove(Vector3 speed)
		{
			fall = isGrounded ? 0f : fall + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~4, AllLayers = ~0;
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
		// Enabled components of type T on active scene objects of the layers in mask.
		// The live components of the frame, found again when the frame or the number of objects changes.
		static readonly Dictionary<(System.Type, int), (int, int, System.Collections.IList)> live = new Dictionary<(System.Type, int), (int, int, System.Collections.IList)>();
		internal static List<T> Live<T>(int mask) where T : Component
		{
			if (live.TryGetValue((typeof(T), mask), out var e) && e.Item1 == Time.frameCount && e.Item2 == EngineHost.objects.Count)
				return ((List<T>)e.Item3).FindAll(k => !k.destroyed);
			var l = new List<T>();
			live[(typeof(T), mask)] = (Time.frameCount, EngineHost.objects.Count, l);
			foreach (GameObject go in EngineHost.objects)
				if ((mask & (1 << go.layer)) != 0 && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T k && !k.destroyed && (!(k is Collider col) || col.enabled)) l.Add(k);
			return new List<T>(l);
		}
		static RaycastHit[] CastAll(Vector3 o, Vector3 d, float max, float rad, int mask)
		{
			var hits = new List<RaycastHit>();
			// Hits are sorted nearest first; Unity leaves the order of RaycastAll results
			// undefined.
			foreach (var c in Live<Collider>(mask)) if (c.Cast(o, d, max, rad, out var h)) hits.Add(h);
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		static bool First(Vector3 o, Vector3 d, float max, float rad, int mask, out RaycastHit hit)
		{
			hit = default;
			bool any = false;
			foreach (var c in Live<Collider>(mask))
				if (c.Cast(o, d, any ? hit.distance : max, rad, out var h) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(origin, direction, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => First(origin, direction, maxDistance, 0f, layerMask, out hitInfo);
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => CastAll(origin, direction, maxDistance, 0f, layerMask);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => CastAll(ray.origin, ray.direction, maxDistance, 0f, layerMask);
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => First(origin, direction, maxDistance, radius, layerMask, out hitInfo);
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask);
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Linecast(start, end, out _, layerMask);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) => Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) => Live<Collider>(layerMask).FindAll(c => (c.Closest(position) - position).magnitude <= radius).ToArray();
	}
}
