// Stand-in for the Unity engine (headless, no rendering): the physics step of the player loop (Rigidbody motion, trigger and collision messages).
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Pairs that overlapped in the last step, with whether the pair is a trigger pair.
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		/// <summary>
		/// Bodies move by their own velocity and are never pushed apart or stopped by one another;
		/// overlaps only produce trigger and collision messages, whereas Unity also resolves the
		/// contacts.
		/// </summary>
		static partial void SimulatePhysics(float dt)
		{
			var bodies = new Dictionary<Transform, Rigidbody>();
			foreach (var r in Physics.Live<Rigidbody>(Physics.AllLayers)) { r.Step(dt); bodies.TryAdd(r.transform, r); }
			var cols = Physics.Live<Collider>(Physics.AllLayers);
			var rbs = new Rigidbody[cols.Count];
			var centers = new Vector3[cols.Count];
			var reach = new float[cols.Count];
			var listens = new bool[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				for (var t = cols[i].transform; t != null && rbs[i] == null; t = t.parent) bodies.TryGetValue(t, out rbs[i]);
				centers[i] = cols[i].Center;
				reach[i] = cols[i].Reach;
				listens[i] = Listens(cols[i].gameObject) || rbs[i] != null && Listens(rbs[i].gameObject);
			}
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (!listens[i] && !listens[j]) continue;
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = rbs[i], rb = rbs[j];
					bool trig = a.isTrigger || b.isTrigger;
					if (ra != null && ra == rb) continue;
					if (ra == null && rb == null && !(trig && (a is CharacterController || b is CharacterController))) continue;
					if ((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions) || Physics.ignored.Contains((a, b))) continue;
					if ((centers[i] - centers[j]).magnitude > reach[i] + reach[j] || !Overlap(a, b)) continue;
					now[(a, b)] = trig;
				}
			foreach (var p in now) Send(p.Key.Item1, p.Key.Item2, p.Value, contacts.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (var p in contacts)
				if (!now.ContainsKey(p.Key) && p.Key.Item1 != null && p.Key.Item2 != null) Send(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
			contacts = now;
		}

		// A pair whose objects have no trigger or collision message handler sends nothing, so it is not tested.
		static readonly Dictionary<System.Type, bool> handlers = new Dictionary<System.Type, bool>();
		static bool Listens(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (!(c is MonoBehaviour)) continue;
				System.Type t = c.GetType();
				if (!handlers.TryGetValue(t, out bool h))
				{
					foreach (string m in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit" })
						for (System.Type b = t; b != null && !h; b = b.BaseType)
							h = b.GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null;
					handlers[t] = h;
				}
				if (h) return true;
			}
			return false;
		}

		// Alternating projections between two convex shapes meet when they overlap.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 p = a.Center;
			for (int i = 0; i < 8; i++)
			{
				Vector3 q = b.Closest(p);
				if ((q - p).sqrMagnitude < 1e-8f) return true;
				p = a.Closest(q);
				if ((q - p).sqrMagnitude < 1e-8f) return true;
			}
			return false;
		}

		static void Send(Collider a, Collider b, bool trig, string phase)
		{
			if (trig) { Message(a, "OnTrigger" + phase, b); Message(b, "OnTrigger" + phase, a); return; }
			Message(a, "OnCollision" + phase, Hit(a, b));
			Message(b, "OnCollision" + phase, Hit(b, a));
		}

		static Collision Hit(Collider self, Collider other)
		{
			Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
			// A single approximate contact point is reported, where Unity gives the contacts its
			// solver found.
			Vector3 p = other.Closest(self.Center);
			return new Collision { collider = other, relativeVelocity = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero),
				contacts = new[] { new ContactPoint { point = p, normal = (self.Center - p).normalized, thisCollider = self, otherCollider = other } } };
		}

		static void Message(Collider c, string name, object arg)
		{
			if (c == null) return;
			GameObject go = c.gameObject;
			go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != go) r.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
