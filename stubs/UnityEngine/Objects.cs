// Stand-in for Unity's object model (UnityEngine): Object with fake-null, GameObject, Component, Transform
// (every transform is a RectTransform, so UI code finds one), Behaviour and MonoBehaviour. The frame loop that
// drives them is EngineLoop (Loop.cs). Blank engine parts appear on demand where a scene would have held them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		static int nextId;
		readonly int id = ++nextId;
		public HideFlags hideFlags;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public static void Destroy(Object o) { EngineLoop.Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { EngineLoop.Destroy(o, t); }
		public static void DestroyImmediate(Object o) { EngineLoop.DestroyNow(o); }
		/// <summary>
		/// Only root objects can be kept across loads in Unity, and a child passed to it gets a
		/// warning. This stub instead marks the root of whatever hierarchy the object sits in.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}
		/// <summary>
		/// Unity's one-argument Instantiate keeps the original's position and rotation, but this
		/// stub places the copy at the origin with identity rotation.
		/// </summary>
		public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = go.Clone(null);
			copy.transform.position = position; copy.transform.rotation = rotation;
			return original is Component ? (Object)copy.GetComponent(original.GetType()) : copy;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		/// <summary>Every object, inactive ones too.</summary>
		public static List<GameObject> FindObjectsOfTypeAll() { return new List<GameObject>(EngineLoop.AllObjects()); }
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.activeInHierarchy) { Component c = go.GetComponent(typeof(T)); if (c != null) return c as T; }
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroy, activeSelfField = true;
		public Transform transform { get; private set; }
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			// Every object here gets a RectTransform, unlike Unity, which gives a plain Transform
			// to objects outside UI, so a cast to RectTransform never fails in this stub.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			EngineLoop.roots.Add(this);
			foreach (Type t in types) AddComponent(t);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfField && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (activeSelfField == value || destroyed) return;
			bool before = activeInHierarchy;
			activeSelfField = value;
			if (before != activeInHierarchy) EngineLoop.ActiveChanged(this, !before);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			EngineLoop.Added(c);
			return c;
		}
		// Engine parts that a scene would have held appear blank when asked for; game scripts never do.
		static bool MadeOnDemand(Type t)
		{
			return t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Collider) && t != typeof(Renderer);
		}
		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			// Unity returns null when the object lacks the component; this stub adds a blank one
			// instead, so the call never yields null for those engine types.
			if (MadeOnDemand(t) && !destroyed) return AddComponent(t);
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)(object)c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			foreach (Transform ch in transform.children.ToArray())
			{
				T r = ch.gameObject.GetComponentInChildren<T>(includeInactive);
				if (r != null) return r;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>(); Collect(l, includeInactive); return l.ToArray();
		}
		void Collect<T>(List<T> l, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)(object)c);
			foreach (Transform ch in transform.children) ch.gameObject.Collect(l, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parentField)
				foreach (Component c in t.gameObject.components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = EngineLoop.FindMethod(c.GetType(), method);
				if (m == null) continue;
				found = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Active objects only; a path "A/B" walks down from A. A name that no object has makes an empty
		// object of that name, as the scene that is not written would have held it.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject root in EngineLoop.roots.ToArray())
			{
				if (root.destroyed || !root.activeSelfField) continue;
				GameObject hit = FindIn(root, path[0]);
				if (hit == null) continue;
				Transform t = hit.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			// Unity returns null when nothing matches, whereas this stub creates and returns a new
			// root object named after the last path segment, so the result is never null.
			return new GameObject(path[path.Length - 1]);
		}
		static GameObject FindIn(GameObject go, string name)
		{
			if (go.name == name) return go;
			foreach (Transform ch in go.transform.children)
			{
				if (!ch.gameObject.activeSelfField || ch.gameObject.destroyed) continue;
				GameObject r = FindIn(ch.gameObject, name);
				if (r != null) return r;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.AllObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		internal GameObject Clone(Transform parent)
		{
			// Unity names a clone after the original with "(Clone)" appended; this stub keeps the
			// original name unchanged.
			GameObject copy = new GameObject(name);
			copy.layer = layer; copy.tag = tag; copy.activeSelfField = activeSelfField;
			copy.transform.SetParent(parent, false);
			copy.transform.CopyFrom(transform);
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component n = c.Copy();
				n.gameObject = copy;
				copy.components.Add(n);
			}
			foreach (Transform ch in transform.children) ch.gameObject.Clone(copy.transform);
			if (parent == null) foreach (Component c in copy.GetComponentsInChildren<Component>(true)) if (!(c is Transform)) EngineLoop.Added(c);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal virtual Component Copy() { Component c = (Component)MemberwiseClone(); c.ResetCopy(); return c; }
		internal virtual void ResetCopy() { }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions o) { gameObject.SendMessage(method, value, o); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos, localScaleField = Vector3.one;
		Quaternion localRot = Quaternion.identity;
		Vector3? eulerHint;

		internal void CopyFrom(Transform o) { localPos = o.localPos; localRot = o.localRot; localScaleField = o.localScaleField; eulerHint = o.eulerHint; CopyRect(o); }
		internal virtual void CopyRect(Transform o) { }
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; eulerHint = null; } }
		public Vector3 localScale { get { return localScaleField; } set { localScaleField = value; } }
		public Vector3 localEulerAngles
		{
			get { return eulerHint ?? localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); eulerHint = Norm(value); }
		}
		static Vector3 Norm(Vector3 e)
		{
			for (int i = 0; i < 3; i++) { float a = e[i] % 360f; if (a < 0) a += 360f; e[i] = a; }
			return e;
		}
		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentField != null) t = t.parentField; return t; } }
		public int childCount { get { return children.Count; } }
		public Vector3 lossyScale { get { return parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField); } }
		public Quaternion rotation
		{
			get { return parentField == null ? localRot : parentField.rotation * localRot; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 position
		{
			get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
			set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			get { return parentField == null ? localEulerAngles : rotation.eulerAngles; }
			set { if (parentField == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentField) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentField != null) parentField.children.Remove(this); else EngineLoop.roots.Remove(gameObject);
			parentField = p;
			if (p != null) p.children.Add(this); else EngineLoop.roots.Add(gameObject);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
			}
			if (wasActive != gameObject.activeInHierarchy) EngineLoop.ActiveChanged(gameObject, !wasActive);
		}
		// Past the last child, empty children appear, as the scene that is not written would have held them.
		public Transform GetChild(int index)
		{
			// Unity throws for an index at or past childCount, while this stub grows the child
			// list instead; a negative index is not grown and fails in the list lookup.
			while (children.Count <= index)
			{
				GameObject g = new GameObject("GameObject");
				g.layer = gameObject.layer;
				g.transform.SetParent(this, false);
			}
			return children[index];
		}
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform hit = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part && !c.destroyed) { hit = c; break; }
				if (hit == null) return null;
				t = hit;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		public int GetSiblingIndex() { return parentField == null ? 0 : parentField.children.IndexOf(this); }
		public void SetSiblingIndex(int i)
		{
			if (parentField == null) return;
			List<Transform> l = parentField.children; l.Remove(this); l.Insert(Mathf.Clamp(i, 0, l.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null, true); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentField) if (t == p) return true; return false; }
		public void Translate(Vector3 d) { Translate(d, Space.Self); }
		public void Translate(Vector3 d, Space space) { position += space == Space.Self ? rotation * d : d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRot * q; else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target) { Vector3 d = target - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public enum Axis { Horizontal = 0, Vertical = 1 }
		internal override void CopyRect(Transform o)
		{
			RectTransform r = (RectTransform)o; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta;
		}
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		/// <summary>
		/// In Unity, rect size also depends on the anchor spread and the parent's rect. This stub
		/// takes the size from sizeDelta alone and ignores the anchors, and its anchoredPosition is
		/// simply localPosition.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(sizeDelta, pivot); }
		}
		/// <summary>
		/// Unity subtracts the anchor-derived part from the requested size; this stub writes the
		/// size straight into sizeDelta, which only matches Unity when the anchors coincide.
		/// </summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
		public void GetWorldCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true, awoken, started;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (awoken && gameObject.activeInHierarchy) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return enabledField && gameObject.activeInHierarchy; } }
		internal override void ResetCopy() { awoken = false; started = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal override void ResetCopy() { base.ResetCopy(); typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, new List<Coroutine>()); }
		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)EngineLoop.FindMethod(GetType(), method).Invoke(this, null)); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(string method) { foreach (Coroutine c in coroutines.ToArray()) if (c.routine.GetType().Name.Contains("<" + method + ">")) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
		public void Invoke(string method, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { target = this, method = method, time = Time.time + time, repeat = -1f }); }
		public void InvokeRepeating(string method, float time, float rate) { EngineLoop.invokes.Add(new EngineLoop.Invocation { target = this, method = method, time = Time.time + time, repeat = rate }); }
		public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string method) { EngineLoop.invokes.RemoveAll(i => i.target == this && i.method == method); }
		public bool IsInvoking(string method) { return EngineLoop.invokes.Exists(i => i.target == this && i.method == method); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// Unity keeps constructor arguments such as the header text or the range bounds in public
	/// fields; these stub attributes discard them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
