// Stand-in for the Unity engine (headless, no rendering): Component, Behaviour and MonoBehaviour (lifecycle state, coroutines, Invoke).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		// Called by the player loop once per frame while the object is active (and, for a Behaviour, enabled).
		internal virtual void EngineUpdate() { }
		internal virtual void ResetEngineState() { }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public Component GetComponentInParent(Type type) { return gameObject.GetComponentInParent(type); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && gameObject.inScene) m.SyncState(gameObject.activeInHierarchy);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		internal override void ResetEngineState() { awoken = onEnabled = started = false; }

		internal void SyncState(bool act)
		{
			if (act && !awoken)
			{
				awoken = true;
				EngineHost.Message(this, "Awake");
			}
			bool want = !destroyed && enabled && gameObject.activeInHierarchy;
			if (want == onEnabled) return;
			onEnabled = want;
			if (want && !started) EngineHost.pendingStart.Add(this);
			EngineHost.Message(this, want ? "OnEnable" : "OnDisable");
			if (!gameObject.activeInHierarchy) EngineHost.StopRoutines(this, r => true);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			c.stack.Push(routine);
			EngineHost.routines.Add(c);
			EngineHost.Step(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var r = EngineHost.CallMethod(this, methodName, value) as IEnumerator;
			Coroutine c = r == null ? null : StartCoroutine(r);
			if (c != null) c.method = methodName;
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { EngineHost.StopRoutines(this, r => r.routine == routine); }
		public void StopCoroutine(Coroutine routine) { EngineHost.StopRoutines(this, r => r == routine); }
		public void StopCoroutine(string methodName) { EngineHost.StopRoutines(this, r => r.method == methodName); }
		public void StopAllCoroutines() { EngineHost.StopRoutines(this, r => true); }

		public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, name = methodName, due = Time.t + time }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, name = methodName, due = Time.t + time, rate = repeatRate }); }
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName); }
		public bool IsInvoking() { return EngineHost.invokes.Any(i => i.owner == (object)this); }
		public bool IsInvoking(string methodName) { return EngineHost.invokes.Any(i => i.owner == (object)this && i.name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
