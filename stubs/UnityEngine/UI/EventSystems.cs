// Stand-in for the Unity engine (headless, no rendering): UnityEngine.EventSystems (EventTrigger, event data, pointer handler interfaces).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

	/// <summary>
	/// Unlike Unity's EventTrigger, this one implements no pointer handler interfaces, so its
	/// entries run only when code reads triggers directly.
	/// </summary>
	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}
		public List<Entry> triggers { get; set; } = new List<Entry>();
	}
}
