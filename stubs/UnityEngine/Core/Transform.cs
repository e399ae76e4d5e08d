// Stand-in for the Unity engine (headless, no rendering): Transform (real hierarchy with local and world position, rotation and scale) and Space.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();

		protected internal Transform() { }

		internal void CopyFrom(Transform t)
		{
			lp = t.lp; lr = t.lr; ls = t.ls; _parent = t._parent; children = t.children;
			foreach (Transform c in children) c._parent = this;
			if (!(_parent is null)) _parent.children[_parent.children.IndexOf(t)] = this;
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return _parent is null ? lp : _parent.TransformPoint(lp); }
			set { lp = _parent is null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent is null ? lr : _parent.rotation * lr; }
			set { lr = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent is null ? ls : Mul(_parent.lossyScale, ls); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Inv(float f) { return f == 0f ? 0f : 1f / f; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Mul(ls, p);
			return _parent is null ? v : _parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = _parent is null ? p : _parent.InverseTransformPoint(p);
			return Mul(Quaternion.Inverse(lr) * (v - lp), new Vector3(Inv(ls.x), Inv(ls.y), Inv(ls.z)));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.Self ? TransformDirection(translation) : translation; }
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) lr = lr * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, s = lossyScale;
			Quaternion wr = rotation;
			if (!(_parent is null)) _parent.children.Remove(this);
			_parent = p;
			if (!(p is null)) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				ls = new Vector3(s.x * Inv(ps.x), s.y * Inv(ps.y), s.z * Inv(ps.z));
			}
			bool scene = p is null ? gameObject.inScene : p.gameObject.inScene;
			if (scene && !gameObject.inScene) gameObject.EnterScene();
			else if (!scene && gameObject.inScene) gameObject.LeaveScene();
			else gameObject.Sync();
		}
		public Transform root { get { Transform t = this; while (!(t._parent is null)) t = t._parent; return t; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
		/// raises its own out-of-bounds exception.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		// Finds a descendant by relative path (inactive ones too); a path that exists nowhere becomes a placeholder.
		public Transform Find(string n)
		{
			string[] parts = n.Split('/');
			// Where Unity would return null, the missing part of the path is built as placeholder
			// children under this transform.
			return EngineHost.Walk(this, parts, 0).FirstOrDefault() ?? EngineHost.MakePath(this, parts).transform;
		}
	}
}
