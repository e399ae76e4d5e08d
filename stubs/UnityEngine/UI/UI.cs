// Stand-in for the Unity engine (headless, no rendering): UnityEngine.UI widgets (Text, Image, Button, InputField), Canvas and RectTransform.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
	}

	public sealed class RectTransform : Transform { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		// Not an engine member: the game's own helper that turns an item's internal name
		// (e.g. "water_bottle", "ZomOyaji_head") into words for a message.
		public static string replace_str(string name) => name.Replace('_', ' ');
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }
		string t = "";
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		// Setting the text fires onValueChanged when it changes, as typing does.
		public string text
		{
			get => t;
			set { string v = value ?? ""; if (v == t) return; t = v; onValueChanged.Invoke(v); }
		}
	}
}
