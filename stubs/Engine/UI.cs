// Stand-in for the engine's UI (UnityEngine.UI), events (UnityEngine.Events), pointer events
// (UnityEngine.EventSystems) and video (UnityEngine.Video).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Listeners added in code, and persistent calls as the inspector holds them: a
	/// target object, a method name and an optional argument. Instantiate copies only the
	/// persistent calls, pointed at the copied objects.</summary>
	public abstract class UnityEventBase
	{
		internal List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();

		public void AddPersistentListener(Object target, string method, object arg = null) { persistent.Add((target, method, arg)); }
		public int GetPersistentEventCount() { return persistent.Count; }
		public abstract void RemoveAllListeners();

		protected void InvokePersistent(object dynamicArg)
		{
			foreach (var (target, method, arg) in persistent.ToList())
			{
				if (!target) continue;
				var value = arg ?? dynamicArg;
				var candidates = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == method).ToList();
				var m1 = candidates.FirstOrDefault(m => m.GetParameters().Length == (value != null ? 1 : 0)) ?? candidates.FirstOrDefault();
				if (m1 == null) { Debug.LogError("No method " + method + " on " + target.GetType().Name); continue; }
				Messages.Invoke(target, m1, value);
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public override void RemoveAllListeners() { calls.Clear(); }
		public void Invoke()
		{
			InvokePersistent(null);
			foreach (var c in calls.ToList()) c();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public override void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0);
			foreach (var c in calls.ToList()) c(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public int pointerId;
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public enum EventTriggerType
	{
		PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected,
		Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		internal bool Raise(EventTriggerType type, BaseEventData data)
		{
			bool any = false;
			foreach (var e in triggers.ToList()) if (e.eventID == type) { any = true; e.callback.Invoke(data); }
			return any;
		}

		internal bool Handles(EventTriggerType type) { return triggers.Any(e => e.eventID == type); }
	}

	public class EventSystem : MonoBehaviour { public static EventSystem current; void Awake() { current = this; } }
	public abstract class UIBehaviour : MonoBehaviour { public virtual bool IsActive() { return isActiveAndEnabled; } }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		Color graphicColor = Color.white;
		public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type = Type.Simple;
		public bool preserveAspect;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic { public Texture texture; }

	public class Text : MaskableGraphic
	{
		string content = "";
		public virtual string text { get { return content; } set { content = value ?? ""; } }
		public int fontSize = 14;
	}

	public class Selectable : UIBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0, maxValue = 1;
		float current;
		public virtual float value
		{
			get { return current; }
			set { var v = Mathf.Clamp(value, minValue, maxValue); if (v == current) return; current = v; onValueChanged.Invoke(v); }
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Graphic placeholder;
		public Text textComponent;
		string content = "";
		public string text
		{
			get { return content; }
			// Fires onValueChanged on every set, even when the text has not changed. Unity's
			// InputField returns early when the new text equals the old one.
			set { content = value ?? ""; if (textComponent != null) textComponent.text = content; onValueChanged.Invoke(content); }
		}
	}

	public class LayoutElement : UIBehaviour { public float preferredWidth = -1, preferredHeight = -1; public bool ignoreLayout; }
	public abstract class LayoutGroup : UIBehaviour { }
	/// <summary>Lays its active children out in rows from the upper left, each the cell size;
	/// columns as many as fit, or constraintCount when set.</summary>
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public int constraintCount;

		void Update()
		{
			var rt = (RectTransform)transform;
			int columns = constraintCount > 0 ? constraintCount : Mathf.Max(1, (int)((rt.sizeDelta.x + spacing.x) / (cellSize.x + spacing.x)));
			int i = 0;
			foreach (Transform child in transform)
			{
				// Only inactive children are skipped here, so a child whose LayoutElement sets
				// ignoreLayout is still placed and sized. Unity's layout groups leave such a child
				// out, and they also apply padding, child alignment and start corner, none of
				// which this stub has.
				if (!child.gameObject.activeSelf || !(child is RectTransform cell)) continue;
				cell.sizeDelta = cellSize;
				cell.anchoredPosition = new Vector2(-rt.sizeDelta.x / 2 + cellSize.x / 2 + (i % columns) * (cellSize.x + spacing.x),
					rt.sizeDelta.y / 2 - cellSize.y / 2 - (i / columns) * (cellSize.y + spacing.y));
				i++;
			}
		}
	}

	public class VertexHelper : IDisposable
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		public int currentVertCount { get { return vertices.Count; } }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(vertices); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
		public void AddVert(UIVertex v) { vertices.Add(v); }
		public void Dispose() { }
	}

	public abstract class BaseMeshEffect : UIBehaviour { public abstract void ModifyMesh(VertexHelper vh); }
}

namespace UnityEngine.Video
{
	public enum VideoSource { VideoClip, Url }
	public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

	public sealed class VideoClip : Object
	{
		public double length = 3;
		public VideoClip() { }
		public VideoClip(string name, double length) { this.name = name; this.length = length; }
	}

	/// <summary>Prepares on the next frame, then plays for its clip's length of real time.</summary>
	public sealed class VideoPlayer : Behaviour
	{
		public bool playOnAwake = true, isLooping;
		public VideoSource source;
		public VideoAudioOutputMode audioOutputMode;
		public VideoClip clip;
		public float playbackSpeed = 1;
		int preparedFrame = int.MaxValue;
		float endsAt = -1;

		public Texture texture { get { return isPrepared ? new Texture { name = clip != null ? clip.name : "video" } : null; } }
		public bool isPrepared { get { return Runtime.frame >= preparedFrame; } }
		public bool isPlaying { get { return endsAt >= 0 && (isLooping || Time.realtimeSinceStartup < endsAt); } }
		public void Prepare() { if (preparedFrame == int.MaxValue) preparedFrame = Runtime.frame + 1; }
		/// <summary>
		/// playbackSpeed is never read, so the end time is always the clip length in real seconds.
		/// The engine's player scales playback by its speed, so at speed 2 a 3-second clip ends
		/// after 1.5 seconds there but after 3 here.
		/// </summary>
		public void Play() { Prepare(); endsAt = Time.realtimeSinceStartup + (float)(clip != null ? clip.length : 0); }
		public void Stop() { endsAt = -1; }
		/// <summary>
		/// Does nothing in this stub. The engine's player turns the given audio track on or off.
		/// </summary>
		public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
	}
}
