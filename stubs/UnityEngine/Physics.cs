// Stand-in for Unity's physics (UnityEngine): colliders are their world-space bounding boxes; Raycast, Linecast and
// CheckSphere test those boxes; each fixed step, a script with OnCollisionEnter is told of boxes it starts to touch
// (unless the layer collision matrix keeps their layers apart).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Queries and Step walk EngineLoop.colliders, testing each live collider's world box, which is
	/// built from its eight transformed local corners; Step remembers the last step's touching
	/// pairs by instance ids, so a listener hears only of new pairs.
	/// </summary>
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>
		/// Any name gives 0 here; Unity gives the layer's index, or -1 for a name that is not
		/// defined.
		/// </summary>
		public static int NameToLayer(string n) { return 0; }
		/// <summary>
		/// Always -1, every layer, whatever the names; Unity sets only the named layers' bits.
		/// </summary>
		public static int GetMask(params string[] n) { return -1; }
	}

	public class Collider : Component
	{
		bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		public bool isTrigger;
		internal bool Live { get { return enabledField && !destroyed && gameObject.activeInHierarchy; } }
		internal virtual Bounds Local { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				Bounds l = Local, w = new Bounds(transform.TransformPoint(l.min), Vector3.zero);
				for (int i = 1; i < 8; i++)
					w.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? l.min.x : l.max.x, (i & 2) == 0 ? l.min.y : l.max.y, (i & 4) == 0 ? l.min.z : l.max.z)));
				return w;
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			float d; hit = new RaycastHit();
			if (!Live || !bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this };
			return true;
		}
		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds Local { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f;
		internal override Bounds Local { get { return new Bounds(center, Vector3.one * radius * 2f); } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
		internal override Bounds Local { get { Vector3 s = Vector3.one * radius * 2f; s[direction] = Mathf.Max(height, radius * 2f); return new Bounds(center, s); } }
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds Local
		{
			get
			{
				Mesh m = sharedMesh;
				if (m == null) { MeshFilter f = gameObject.GetComponent<MeshFilter>(); m = f.mesh; }
				return m.bounds;
			}
		}
	}
	/// <summary>
	/// Holds values only: nothing here moves a body or applies gravity, and Step needs no
	/// Rigidbody, unlike Unity.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f, drag;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		static readonly HashSet<long> touching = new HashSet<long>();
		static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit(); bool found = false;
			foreach (Collider c in EngineLoop.colliders.ToArray())
			{
				RaycastHit h;
				// As in Unity, a ray that starts inside a collider does not hit it.
				if (InMask(c, layerMask) && c.Live && !c.bounds.Contains(ray.origin) && c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.MaxValue, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask); }
		public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit, int layerMask) { return Raycast(new Ray(a, b - a), out hit, Vector3.Distance(a, b), layerMask); }
		public static bool Linecast(Vector3 a, Vector3 b, int layerMask) { RaycastHit h; return Linecast(a, b, out h, layerMask); }
		public static bool Linecast(Vector3 a, Vector3 b, out RaycastHit hit) { return Linecast(a, b, out hit, -1); }
		public static bool Linecast(Vector3 a, Vector3 b) { RaycastHit h; return Linecast(a, b, out h, -1); }
		public static bool CheckSphere(Vector3 p, float radius, int layerMask)
		{
			foreach (Collider c in EngineLoop.colliders) if (c.Live && InMask(c, layerMask) && c.bounds.SqrDistance(p) <= radius * radius) return true;
			return false;
		}
		public static bool CheckSphere(Vector3 p, float radius) { return CheckSphere(p, radius, -1); }

		// The project's layer collision matrix: pairs of layers whose colliders never collide.
		static readonly HashSet<int> ignoredLayerPairs = new HashSet<int>();
		static int LayerPair(int a, int b) { return a < b ? a * 32 + b : b * 32 + a; }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) ignoredLayerPairs.Add(LayerPair(layer1, layer2)); else ignoredLayerPairs.Remove(LayerPair(layer1, layer2));
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayerPairs.Contains(LayerPair(layer1, layer2)); }

		// A script that has OnCollisionEnter hears of each collider its own colliders begin to overlap.
		internal static void Step()
		{
			Collider[] all = EngineLoop.colliders.ToArray();
			HashSet<long> now = new HashSet<long>();
			foreach (Collider a in all)
			{
				if (!a.Live || a.isTrigger) continue;
				MonoBehaviour listener = null;
				// Only the first script with OnCollisionEnter hears of a contact, and a disabled
				// one hears nothing; Unity tells every script on the object, disabled ones too.
				foreach (Component c in a.gameObject.components) if (c is MonoBehaviour && EngineLoop.FindMethod(c.GetType(), "OnCollisionEnter") != null) { listener = (MonoBehaviour)c; break; }
				if (listener == null) continue;
				Bounds ab = a.bounds;
				foreach (Collider b in all)
				{
					if (b == a || !b.Live || b.isTrigger || b.gameObject == a.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) || !ab.Intersects(b.bounds)) continue;
					long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
					now.Add(key);
					if (touching.Contains(key)) continue;
					Vector3 p = b.ClosestPointOnBounds(ab.center);
					Collision col = new Collision { collider = b, contacts = new[] { new ContactPoint { point = p, thisCollider = a, otherCollider = b, normal = (ab.center - p).normalized } } };
					if (!a.Live || !listener.enabled) break;
					try { EngineLoop.FindMethod(listener.GetType(), "OnCollisionEnter").Invoke(listener, new object[] { col }); }
					catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
				}
			}
			touching.Clear(); touching.UnionWith(now);
		}
	}
}
