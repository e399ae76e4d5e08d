// Stand-in for the Unity engine (headless, no rendering): EngineHost, the player loop that the start and the tests drive
// (frames, script messages by reflection, coroutines, Invoke, end-of-frame Destroy, scenes, scene placeholders, the log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>
		/// Every frame lasts exactly this long, whereas Unity's frame length follows the real
		/// clock.
		/// </summary>
		public const float FrameTime = 0.02f;
		static readonly double step = (double)(decimal)FrameTime;
		public static bool QuitRequested { get; private set; }
		public static int ExceptionCount;
		public static event Action<string> LogMessage;
		// The host fills an asset the first time Resources.Load makes it (what the project's asset would hold).
		public static Action<string, Object> AssetLoaded;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<string> sceneNames = new List<string>();
		internal static string activeScene = "";
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static readonly Dictionary<string, Action> loaders = new Dictionary<string, Action>();
		static string pendingScene;
		static bool inFrame;

		internal sealed class Invocation { internal MonoBehaviour owner; internal string name; internal double due; internal float rate; }

		static partial void SimulatePhysics(float dt);
		static partial void EndOfFrameInput();

		public static void RunFrames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }
		// Runs frames of unscaled game time (FrameTime each).
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

		static void Frame()
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				Time.t += step * Time.timeScale;
				Time.rt += step;
				RunStarts();
				Time.inFixed = true;
				// FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
				// times per frame to keep pace with fixedDeltaTime.
				Each("FixedUpdate");
				SimulatePhysics(Time.fixedDeltaTime);
				RunRoutines(typeof(WaitForFixedUpdate));
				Time.inFixed = false;
				foreach (GameObject go in objects.ToArray())
					if (go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (!c.destroyed && (!(c is Behaviour b) || b.enabled))
								try { c.EngineUpdate(); } catch (Exception e) { LogException(e); }
				RunStarts();
				RunTaps();
				Each("Update");
				RunRoutines(null);
				RunInvokes();
				Each("LateUpdate");
				Render();
				RunRoutines(typeof(WaitForEndOfFrame));
				// Destroyed objects go away only after rendering and end-of-frame coroutines,
				// later than in Unity, which destroys them after the Update loop and before
				// rendering.
				List<(Object obj, double due)> now = doomed.FindAll(d => d.due <= Time.t + 1e-6);
				doomed.RemoveAll(d => d.due <= Time.t + 1e-6);
				foreach ((Object obj, double due) d in now) DestroyNow(d.obj);
				if (pendingScene != null)
				{
					string s = pendingScene;
					pendingScene = null;
					DoLoad(s);
				}
				EndOfFrameInput();
			}
			finally { inFrame = false; Time.inFixed = false; }
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				MonoBehaviour[] list = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour m in list)
					if (!m.started && m.onEnabled && !m.destroyed) { m.started = true; Message(m, "Start"); }
			}
		}

		static void Each(string message)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour m && m.onEnabled && m.started && !m.destroyed) Message(m, message);
		}

		// ---- script messages, found by reflection (any access level, in the class or a base class), cached per type
		static readonly Dictionary<(Type, string), (MethodInfo mi, Type arg)[]> methods = new Dictionary<(Type, string), (MethodInfo, Type)[]>();

		static (MethodInfo mi, Type arg) Method(Type type, string name, bool withArg)
		{
			if (!methods.TryGetValue((type, name), out (MethodInfo mi, Type arg)[] ms))
			{
				ms = new (MethodInfo, Type)[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && ms.Length == 0; t = t.BaseType)
					ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						.Select(m => (m, m.GetParameters().Select(p => p.ParameterType).FirstOrDefault())).OrderBy(m => m.Item2 != null).ToArray();
				methods[(type, name)] = ms;
			}
			return ms.Length == 0 ? default : withArg ? ms[ms.Length - 1] : ms[0];
		}

		static object Run(MonoBehaviour m, (MethodInfo mi, Type arg) f, object arg, bool start)
		{
			try
			{
				object[] args = f.arg == null ? null : new[] { arg ?? (f.arg.IsValueType ? Activator.CreateInstance(f.arg) : null) };
				object r = f.mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (start && r is IEnumerator e) m.StartCoroutine(e);
				return r;
			}
			catch (Exception e) { LogException(e); }
			return null;
		}

		internal static void Message(MonoBehaviour m, string name)
		{
			(MethodInfo mi, Type arg) f = Method(m.GetType(), name, false);
			if (f.mi != null) Run(m, f, null, true);
		}

		internal static object CallMethod(MonoBehaviour m, string name, object arg)
		{
			(MethodInfo mi, Type arg) f = Method(m.GetType(), name, arg != null);
			if (f.mi != null) return Run(m, f, arg, false);
			Debug.LogError("Trying to call method: " + m.GetType().Name + "." + name + " couldn't be called.");
			return null;
		}

		// SendMessage: every script on an active object with a method of that name (no or one parameter) gets it.
		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour m) || m.destroyed) continue;
				(MethodInfo mi, Type arg) f = Method(m.GetType(), name, arg != null);
				if (f.mi == null) continue;
				any = true;
				Run(m, f, arg, true);
			}
			return any;
		}

		// ---- coroutines
		internal static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); break; }
				if (c.done) break;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) break;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator n && !(y is CustomYieldInstruction)) { c.stack.Push(n); continue; }
				c.wait = y;
				if (y is WaitForSeconds w) c.until = Time.t + w.seconds;
				return;
			}
			c.done = true;
			routines.Remove(c);
		}

		static bool Ready(Coroutine c, Type phase)
		{
			object y = c.wait;
			if (phase != null) return y != null && y.GetType() == phase;
			if (c.frame == Time.frameCount) return false;
			switch (y)
			{
				case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
				case WaitForSeconds _: return Time.t + 1e-6 >= c.until;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
				case Coroutine co: return co.done;
				case WWW w: return w.isDone;
				default: return true;
			}
		}

		static void RunRoutines(Type phase)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; routines.Remove(c); continue; }
				bool ready;
				try { ready = Ready(c, phase); }
				catch (Exception e) { LogException(e); c.done = true; routines.Remove(c); continue; }
				if (ready) Step(c);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in routines.ToArray()) if ((object)c.owner == owner && which(c)) { c.done = true; routines.Remove(c); }
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.t + 1e-6 || !invokes.Contains(i)) continue;
				if (i.rate > 0f && i.owner) i.due += i.rate;
				else invokes.Remove(i);
				if (i.owner) CallMethod(i.owner, i.name, null);
			}
		}

		// ---- destruction
		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!(obj is null)) doomed.Add((obj, Time.t + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				GameObject[] tree = go.Tree().ToArray();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour m && m.onEnabled) { m.onEnabled = false; Message(m, "OnDisable"); }
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c is MonoBehaviour m && m.awoken && !m.destroyed) Message(m, "OnDestroy");
						c.destroyed = true;
					}
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform._parent?.children.Remove(go.transform);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour m)
				{
					if (m.onEnabled) { m.onEnabled = false; Message(m, "OnDisable"); }
					if (m.awoken) Message(m, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- scenes
		public static void RegisterSceneLoader(string scene, Action loader)
		{
			loaders[scene] = loader;
			if (!sceneNames.Contains(scene)) sceneNames.Add(scene);
		}

		// Destroys every root object not kept by DontDestroyOnLoad, then runs the scene's loader
		// (at once from the host, at the end of the frame from game code).
		public static void LoadScene(string scene)
		{
			if (inFrame) pendingScene = scene;
			else DoLoad(scene);
		}

		static void DoLoad(string scene)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform._parent is null && !go.keep) DestroyNow(go);
			activeScene = scene;
			if (loaders.TryGetValue(scene, out Action loader))
				try { loader(); } catch (Exception e) { LogException(e); }
		}

		internal static void Quit()
		{
			QuitRequested = true;
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && m.awoken && !m.destroyed) Message(m, "OnApplicationQuit");
		}

		// Drops every object at once (no script messages), clears placeholders, coroutines, timers and input; Time back to 0. Loaders stay.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingStart.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			Resources.assets.Clear();
			PlayerPrefs.Unload();
			pendingScene = null;
			activeScene = "";
			QuitRequested = false;
			ExceptionCount = 0;
			Time.t = Time.rt = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			ClearInput();
		}

		// ---- lookups and placeholders
		// By name or path ("/a/b" from a root), including inactive objects; no placeholder.
		public static GameObject FindAny(string path) { return Find(path, false); }

		// GameObject.Find: an active object; null if it exists only inactive; a new placeholder if it exists nowhere.
		internal static GameObject Find(string path, bool placeholder)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = (rooted ? path.Substring(1) : path).Split('/');
			GameObject hidden = null;
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject s = objects[i];
				if (s.name != parts[0] || rooted && !(s.transform._parent is null)) continue;
				foreach (Transform t in Walk(s.transform, parts, 1))
				{
					if (t.gameObject.activeInHierarchy) return t.gameObject;
					hidden = hidden ?? t.gameObject;
				}
			}
			if (!placeholder || hidden != null) return placeholder ? null : hidden;
			GameObject first = objects.FirstOrDefault(g => g.transform._parent is null && g.name == parts[0]) ?? (rooted ? null : objects.FirstOrDefault(g => g.name == parts[0]));
			GameObject made = first is null ? MakePath(null, parts) : MakePath(first.transform, parts.Skip(1).ToArray());
			return made.activeInHierarchy ? made : null;
		}

		internal static IEnumerable<Transform> Walk(Transform t, string[] parts, int i)
		{
			if (i == parts.Length) { yield return t; yield break; }
			foreach (Transform c in t.children.ToArray())
				if (c.name == parts[i])
					foreach (Transform r in Walk(c, parts, i + 1)) yield return r;
		}

		internal static GameObject MakePath(Transform from, string[] parts)
		{
			Transform cur = from;
			foreach (string p in parts)
			{
				Transform next = cur is null ? objects.FirstOrDefault(g => g.transform._parent is null && g.name == p)?.transform : cur.children.FirstOrDefault(c => c.name == p);
				if (next is null)
				{
					var g = new GameObject(p) { isPlaceholder = true };
					if (p == "Main Camera") g.tag = "MainCamera";
					if (!(cur is null)) g.transform.SetParent(cur, false);
					next = g.transform;
				}
				cur = next;
			}
			return cur.gameObject;
		}

		// ---- log
		internal static void Write(string line)
		{
			Console.WriteLine(line);
			LogMessage?.Invoke(line);
		}

		internal static void LogException(Exception e)
		{
			ExceptionCount++;
			Write("Exception: " + e);
		}
	}
}
