// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events, Canvas): components that
// hold their values, UnityEvents that call their listeners, and pointer events that the host sends to the
// handlers of an object (ExecuteEvents). No layout, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public class UnityEventBase { }
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) { calls.Add(a); }
		public void RemoveListener(UnityAction a) { calls.Remove(a); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) { calls.Add(a); }
		public void RemoveListener(UnityAction<T0> a) { calls.Remove(a); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 v) { foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public float scaleFactor = 1f;
		public int sortingOrder;
		public Camera worldCamera;
		public bool overrideSorting;
	}
	public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }
	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal = 0, Bold, Italic, BoldAndItalic }
	public class Font : Object { }
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour { }
	public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Scroll = 7, BeginDrag = 13, EndDrag = 14 }
	/// <summary>Hands the pointer events of its object to the callbacks set for them (the inspector's entries).</summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData> { }
		public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		void Send(EventTriggerType id, BaseEventData e) { foreach (Entry t in triggers.ToArray()) if (t.eventID == id) t.callback.Invoke(e); }
		public void OnPointerEnter(PointerEventData e) { Send(EventTriggerType.PointerEnter, e); }
		public void OnPointerExit(PointerEventData e) { Send(EventTriggerType.PointerExit, e); }
		public void OnPointerDown(PointerEventData e) { Send(EventTriggerType.PointerDown, e); }
		public void OnPointerUp(PointerEventData e) { Send(EventTriggerType.PointerUp, e); }
		public void OnPointerClick(PointerEventData e) { Send(EventTriggerType.PointerClick, e); }
		public void OnBeginDrag(PointerEventData e) { Send(EventTriggerType.BeginDrag, e); }
		public void OnDrag(PointerEventData e) { Send(EventTriggerType.Drag, e); }
		public void OnEndDrag(PointerEventData e) { Send(EventTriggerType.EndDrag, e); }
		public void OnScroll(PointerEventData e) { Send(EventTriggerType.Scroll, e); }
	}
	public class BaseEventData { public GameObject selectedObject; public void Use() { used = true; } public bool used; }
	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public InputButton button;
		public Vector2 position, delta, pressPosition, scrollDelta;
		public int clickCount = 1;
		public GameObject pointerEnter, pointerPress, pointerDrag;
		public bool dragging;
		public PointerEventData(EventSystem system) { }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem currentField;
		public static EventSystem current
		{
			// Unity returns null when no EventSystem is active; this stub creates one on first
			// read, on a new object kept across scene loads, so current is never null here.
			get { if (currentField == null) { currentField = new GameObject("EventSystem").AddComponent<EventSystem>(); DontDestroyOnLoad(currentField); } return currentField; }
			set { currentField = value; }
		}
		/// <summary>The UI object under the pointer, as the host's last pointer event set it.</summary>
		public static GameObject pointerOver;
		public GameObject currentSelectedGameObject;
		public bool IsPointerOverGameObject() { return pointerOver != null && pointerOver.activeInHierarchy; }
		/// <summary>
		/// The pointer id is ignored, and the answer comes from the static pointerOver the host
		/// sets, not from Unity's raycast for that pointer.
		/// </summary>
		public bool IsPointerOverGameObject(int id) { return IsPointerOverGameObject(); }
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);
		public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, e) => h.OnPointerDown((PointerEventData)e);
		public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, e) => h.OnPointerUp((PointerEventData)e);
		public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);
		public static EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, e) => h.OnPointerEnter((PointerEventData)e);
		public static EventFunction<IPointerExitHandler> pointerExitHandler = (h, e) => h.OnPointerExit((PointerEventData)e);
		public static EventFunction<IBeginDragHandler> beginDragHandler = (h, e) => h.OnBeginDrag((PointerEventData)e);
		public static EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);
		public static EventFunction<IEndDragHandler> endDragHandler = (h, e) => h.OnEndDrag((PointerEventData)e);
		public static EventFunction<IScrollHandler> scrollHandler = (h, e) => h.OnScroll((PointerEventData)e);
		/// <summary>Calls the handlers of T on the object itself (active and enabled ones); true when any was there.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> f) where T : IEventSystemHandler
		{
			bool any = false;
			if (target == null || !target.activeInHierarchy) return false;
			foreach (Component c in target.GetComponents<Component>())
			{
				if (!(c is T) || (c is Behaviour && !((Behaviour)c).enabled)) continue;
				any = true;
				try { f((T)(object)c, data); } catch (Exception e) { Debug.LogException(e); }
			}
			return any;
		}
		/// <summary>As the event system sends a pointer event: to the first object, from target up, that handles it.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject target, BaseEventData data, EventFunction<T> f) where T : IEventSystemHandler
		{
			for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
				if (Execute(t.gameObject, data, f)) return t.gameObject;
			return null;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		/// <summary>
		/// Unity tweens the CanvasRenderer's alpha over the duration and leaves color untouched;
		/// this stub writes the alpha into color at once and ignores duration and timescale.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
		/// <summary>
		/// Also set into color at once, where Unity tweens the renderer's color; useAlpha is
		/// ignored, so the alpha of c always replaces the old one.
		/// </summary>
		public void CrossFadeColor(Color c, float duration, bool ignoreTimeScale, bool useAlpha) { color = c; }
		public void SetAllDirty() { }
	}
	public class MaskableGraphic : Graphic { public bool maskable = true; }
	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
		public Sprite sprite, overrideSprite;
		public Type type;
		public FillMethod fillMethod;
		public int fillOrigin;
		public bool preserveAspect, fillClockwise = true;
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public void SetNativeSize() { }
	}
	public class RawImage : MaskableGraphic { public Texture texture; public Rect uvRect = new Rect(0, 0, 1, 1); }
	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14, resizeTextMaxSize = 40, resizeTextMinSize = 10;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool resizeTextForBestFit, supportRichText = true;
		public float lineSpacing = 1f;
		/// <summary>
		/// A fixed estimate instead of Unity's font measurement: half the font size per character,
		/// so 10 characters at size 14 give 70.
		/// </summary>
		public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
		/// <summary>
		/// Counts the lines (1 + n - 1 is n) and gives each 1.2 times the font size, ignoring
		/// lineSpacing: two lines at size 14 give 33.6.
		/// </summary>
		public float preferredHeight { get { return fontSize * 1.2f * (1 + text.Split('\n').Length - 1); } }
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier, fadeDuration;
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.grey, disabledColor = Color.grey, colorMultiplier = 1f, fadeDuration = 0.1f }; } }
	}
	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode;
		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public Navigation navigation = Navigation.defaultNavigation;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
	}
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>
		/// Only this component's own interactable is checked; unlike Unity, a CanvasGroup above it
		/// that is not interactable does not stop the click.
		/// </summary>
		public void OnPointerClick(PointerEventData e) { if (interactable && e.button == PointerEventData.InputButton.Left) onClick.Invoke(); }
		internal override void ResetCopy() { base.ResetCopy(); onClick = new ButtonClickedEvent(); }
	}
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		public RectTransform fillRect, handleRect;
		float valueField;
		public float value
		{
			get { return valueField; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue); if (wholeNumbers) v = Mathf.Round(v);
				if (v == valueField) return;
				valueField = v; onValueChanged.Invoke(v);
			}
		}
		public float normalizedValue { get { return maxValue == minValue ? 0f : (value - minValue) / (maxValue - minValue); } set { this.value = minValue + value * (maxValue - minValue); } }
		internal override void ResetCopy() { base.ResetCopy(); onValueChanged = new SliderEvent(); }
	}
	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		bool on;
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
		public void OnPointerClick(PointerEventData e) { if (interactable && e.button == PointerEventData.InputButton.Left) isOn = !isOn; }
		internal override void ResetCopy() { base.ResetCopy(); onValueChanged = new ToggleEvent(); }
	}
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		public enum ContentType { Standard = 0, IntegerNumber = 2, DecimalNumber = 3, Alphanumeric = 4, Name = 5 }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Graphic placeholder;
		public Text textComponent;
		public int characterLimit;
		public ContentType contentType;
		public bool isFocused, readOnly;
		public int caretPosition;
		string textField = "";
		public string text
		{
			get { return textField; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == textField) return;
				textField = v; if (textComponent != null) textComponent.text = v; onValueChanged.Invoke(v);
			}
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }
		internal override void ResetCopy() { base.ResetCopy(); onValueChanged = new OnChangeEvent(); onEndEdit = new SubmitEvent(); }
	}
	public class Scrollbar : Selectable { public float value, size = 1f; }
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true;
		public float scrollSensitivity = 1f;
		public Scrollbar verticalScrollbar, horizontalScrollbar;
		public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition;
		public Vector2 velocity;
		public void OnBeginDrag(PointerEventData e) { }
		/// <summary>
		/// Unlike Unity's ScrollRect, only the vertical axis follows the drag, one to one and
		/// without bounds, elasticity or inertia; horizontal is ignored.
		/// </summary>
		public void OnDrag(PointerEventData e) { if (content != null && vertical) content.anchoredPosition += new Vector2(0f, e.delta.y); }
		public void OnEndDrag(PointerEventData e) { }
		public void OnScroll(PointerEventData e) { if (content != null && vertical) content.anchoredPosition -= new Vector2(0f, e.scrollDelta.y * scrollSensitivity); }
		public void StopMovement() { velocity = Vector2.zero; }
	}
	public class LayoutElement : UIBehaviour
	{
		public float minWidth = -1f, minHeight = -1f, preferredWidth = -1f, preferredHeight = -1f, flexibleWidth = -1f, flexibleHeight = -1f;
		public bool ignoreLayout;
	}
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
		public ScaleMode uiScaleMode;
		public float scaleFactor = 1f, matchWidthOrHeight, referencePixelsPerUnit = 100f;
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
	public class GraphicRaycaster : UIBehaviour { }
	public class Shadow : UIBehaviour { public Color effectColor = new Color(0, 0, 0, 0.5f); public Vector2 effectDistance = new Vector2(1, -1); }
	public class Outline : Shadow { }
	public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
	public class RectMask2D : UIBehaviour { }
	public class LayoutGroup : UIBehaviour { public RectOffset padding = new RectOffset(); public TextAnchor childAlignment; }
	public class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; public bool childForceExpandWidth = true, childForceExpandHeight = true, childControlWidth, childControlHeight; }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize = new Vector2(100, 100), spacing; public int constraintCount; }
	public class ContentSizeFitter : UIBehaviour { }
	/// <summary>
	/// Both do nothing here, where Unity recomputes the layout under r, so no layout group in this
	/// stub ever moves or resizes anything.
	/// </summary>
	public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform r) { } public static void MarkLayoutForRebuild(RectTransform r) { } }
}

namespace UnityEngine
{
	public class RectOffset { public int left, right, top, bottom; }
}
