// Stand-in for the Unity engine (headless, no rendering): GameObject (scene registry, Find with placeholders, tags, activation, components, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isPlaceholder, keep, inScene;
		bool _active = true;

		public Transform transform { get; internal set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity treats an undefined tag as an error.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			inScene = true;
			EngineHost.objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && inScene && (transform._parent is null || transform._parent.gameObject.activeInHierarchy); } }
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			Sync();
		}
		public bool CompareTag(string tag) { return this.tag == tag; }

		// Runs Awake/OnEnable/OnDisable so that every script of this hierarchy matches its active and enabled state.
		internal void Sync()
		{
			if (!inScene || destroyed) return;
			bool act = activeInHierarchy;
			foreach (Component c in components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) m.SyncState(act);
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.Sync();
		}
		internal void EnterScene()
		{
			foreach (GameObject g in Tree()) if (!g.inScene) { g.inScene = true; EngineHost.objects.Add(g); }
			Sync();
		}
		internal void LeaveScene()
		{
			foreach (GameObject g in Tree()) { g.inScene = false; EngineHost.objects.Remove(g); }
		}
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform ch in transform.children.ToArray()) foreach (GameObject g in ch.gameObject.Tree()) yield return g;
		}

		/// <summary>
		/// A name that exists nowhere yields a new placeholder object here, while Unity's
		/// GameObject.Find returns null for it.
		/// </summary>
		public static GameObject Find(string name) { return EngineHost.Find(name, true); }
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// An abstract type is swapped for a concrete subclass here, where Unity refuses to add
			// an abstract component.
			if (type.IsAbstract) type = Concrete(type);
			if (typeof(Transform).IsAssignableFrom(type) && type.IsInstanceOfType(transform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is Transform nt)
			{
				// a RectTransform replaces the plain Transform, keeping its place in the hierarchy
				Transform old = transform;
				nt.CopyFrom(old);
				components[components.IndexOf(old)] = nt;
				transform = nt;
				old.destroyed = true;
				return nt;
			}
			components.Add(c);
			if (inScene) Sync();
			return c;
		}

		static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>();
		// The first concrete subclass (by name) of an abstract type asked of a placeholder.
		internal static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			if (!concrete.TryGetValue(t, out Type c))
				concrete[t] = c = t.Assembly.GetTypes().Where(x => !x.IsAbstract && t.IsAssignableFrom(x) && x.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null).OrderBy(x => x.Name).FirstOrDefault();
			return c;
		}
		Component Blank(Type type)
		{
			// On a placeholder, asking for a missing component adds one, where Unity's
			// GetComponent calls return null or empty results.
			return isPlaceholder && typeof(Component).IsAssignableFrom(type) && Concrete(type) != null ? AddComponent(type) : null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed) ?? Blank(type); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type)
		{
			Component[] r = components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
			return r.Length == 0 && Blank(type) is Component b ? new[] { b } : r;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return InChildren(type, includeInactive).FirstOrDefault() ?? Blank(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			Component[] r = InChildren(type, includeInactive).ToArray();
			return r.Length == 0 && Blank(type) is Component b ? new[] { b } : r;
		}
		IEnumerable<Component> InChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && inScene) yield break;
			foreach (Component c in components.ToArray()) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			foreach (Transform ch in transform.children.ToArray()) foreach (Component c in ch.gameObject.InChildren(type, includeInactive)) yield return c;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type) { return GetComponentsInParent(type).FirstOrDefault() ?? Blank(type); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
		{
			var r = new List<Component>();
			for (Transform t = transform; !(t is null); t = t._parent)
				if (includeInactive || t.gameObject.activeInHierarchy || !inScene) r.AddRange(t.gameObject.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
			return r.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
