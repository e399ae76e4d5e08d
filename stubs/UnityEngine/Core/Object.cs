// Stand-in for the Unity engine (headless, no rendering): UnityEngine.Object (names, ids, destroyed-equals-null, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		string _name;

		public string name
		{
			get { return this is Component c && !(c.gameObject is null) ? c.gameObject._name : _name; }
			set { if (this is Component c && !(c.gameObject is null)) c.gameObject._name = value; else _name = value; }
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static void Destroy(Object obj, float t = 0f) { EngineHost.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object marks its whole root as kept here, while Unity only accepts root
			// objects and warns otherwise.
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) return c;
			return null;
		}

		public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }

		// Copies a GameObject with its children and components: every instance field is copied, arrays, lists and
		// [Serializable] classes by value, and references into the copied hierarchy point at the copies.
		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				// Objects outside any GameObject are copied shallowly here, so their reference
				// fields stay shared, while Unity duplicates their serialized data.
				Object o = (Object)original.MemberwiseClone();
				o.id = ++lastId;
				o._name = original._name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<Object>();
			GameObject copy = CopyTree(src, map, made);
			foreach (Object o in made) FixFields(o, map);
			foreach (Object o in made) if (o is Component c) c.ResetEngineState();
			copy._name = src._name + "(Clone)";
			copy.transform._parent = null;
			copy.keep = false;
			if (!(parent is null)) copy.transform.SetParent(parent, worldStays);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (parent is null || parent.gameObject.inScene) copy.EnterScene();
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Object> made)
		{
			var go = (GameObject)src.MemberwiseClone();
			go.id = ++lastId;
			go.inScene = false;
			map[src] = go;
			go.components = new List<Component>();
			foreach (Component c in src.components)
			{
				var cc = (Component)c.MemberwiseClone();
				cc.id = ++lastId;
				map[c] = cc;
				made.Add(cc);
				go.components.Add(cc);
			}
			go.transform = (Transform)map[src.transform];
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, map, made);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void FixFields(object o, Dictionary<object, object> map)
		{
			Type type = o.GetType();
			if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.FieldType.IsValueType && f.FieldType != typeof(string)));
				fieldCache[type] = fields = list.ToArray();
			}
			// Every reference field is copied, private and non-serialized ones too, unlike Unity,
			// where fields it does not serialize start from their initializers in the clone.
			foreach (FieldInfo f in fields) f.SetValue(o, CopyValue(f.GetValue(o), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v is Type || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				map[v] = b;
				if (!t.GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
				return map[v] = Activator.CreateInstance(t, v);
			if (t.IsSerializable && t.Assembly != typeof(object).Assembly)
			{
				object n = memberwiseClone.Invoke(v, null);
				map[v] = n;
				FixFields(n, map);
				return n;
			}
			return v;
		}
	}
}
