// Stand-in for the Unity engine (headless, no rendering): the host's UI hooks (tap an object, type into an InputField, read a Text).
using System;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Taps an active object: pointer down, up and click go to its EventTrigger entries and pointer handlers,
		/// then its Button is pressed if interactable. False if nothing handled it.</summary>
		/// A tap between frames reaches the object in the next frame's Update phase, where the event system delivers it.
		public static bool Tap(GameObject go) => Tap(go, !inFrame);
		static readonly System.Collections.Generic.List<GameObject> taps = new System.Collections.Generic.List<GameObject>();
		static Action restoreCamera;
		static void RunTaps() { GameObject[] t = taps.ToArray(); taps.Clear(); foreach (GameObject go in t) Tap(go, false); }
		static bool Tap(GameObject go, bool later)
		{
			if (!go || !go.activeInHierarchy) return false;
			Action<Action> Guard = later ? (Action<Action>)(a => { }) : EngineHost.Guard;
			var live = go.components.Where(c => c && (!(c is Behaviour b) || b.enabled)).ToArray();
			var data = new PointerEventData();
			bool handled = false;
			foreach (var type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick })
				foreach (var c in live)
				{
					if (c is EventTrigger t)
						foreach (var e in t.triggers.Where(e => e.eventID == type).ToArray()) { handled = true; Guard(() => e.callback.Invoke(data)); }
					if (type == EventTriggerType.PointerDown && c is IPointerDownHandler d) { handled = true; Guard(() => d.OnPointerDown(data)); }
					if (type == EventTriggerType.PointerUp && c is IPointerUpHandler u) { handled = true; Guard(() => u.OnPointerUp(data)); }
					if (type == EventTriggerType.PointerClick && c is IPointerClickHandler k) { handled = true; Guard(() => k.OnPointerClick(data)); }
				}
			foreach (var c in live)
				if (c is Button btn && btn.interactable) { handled = true; Guard(() => btn.onClick.Invoke()); }
			// A tap on a scene object with a collider and no UI handler is a mouse press over it (the next frame), seen by
			// the camera from just above the object, so that nothing else is in the way; the camera is put back after that frame.
			var col = handled || !later ? null : live.OfType<Collider>().FirstOrDefault();
			Camera camera = col != null ? Camera.main : null;
			if (camera != null)
			{
				Transform cam = camera.transform;
				if (restoreCamera == null)
				{
					Vector3 p = cam.localPosition;
					Quaternion r = cam.localRotation;
					restoreCamera = () => { if (cam) { cam.localPosition = p; cam.localRotation = r; } };
				}
				cam.position = col.Center + Vector3.up * (col.Reach + 0.2f);
				cam.LookAt(col.Center, Vector3.forward);
				Input.mousePosition = camera.WorldToScreenPoint(col.Center);
				PressKey("mouse0");
				return true;
			}
			if (later && handled) taps.Add(go);
			return handled;
		}

		/// <summary>Puts text into the InputField on the object (onValueChanged, then onEndEdit). False if it has none.</summary>
		public static bool Type(GameObject go, string text)
		{
			var f = go ? go.components.OfType<InputField>().FirstOrDefault(c => c) : null;
			if (f == null) return false;
			Guard(() => f.text = text);
			Guard(() => f.onEndEdit.Invoke(f.text));
			return true;
		}

		/// <summary>The text of the Text (or a world TextMesh, a speech bubble) on the object or the first one under it (inactive included); null if none.</summary>
		public static string ReadText(GameObject go)
		{
			if (!go) return null;
			var t = go.components.OfType<Text>().FirstOrDefault(c => c);
			if (t != null) return t.text;
			var m = go.components.OfType<TextMesh>().FirstOrDefault(c => c);
			if (m != null) return m.text;
			foreach (Transform ch in go.transform)
			{
				string s = ReadText(ch.gameObject);
				if (s != null) return s;
			}
			return null;
		}

		// A handler that throws is logged and the rest go on, as the engine's event system does.
		static void Guard(Action a)
		{
			try { a(); } catch (Exception e) { Debug.LogException(e); }
		}
	}
}
