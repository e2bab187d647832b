// Stand-in for Unity's player loop (UnityEngine): the simulated clock, Awake/OnEnable/Start/Update/LateUpdate/
// FixedUpdate/OnDisable/OnDestroy, coroutines, Invoke, Destroy, scene loading (SceneManagement), Time, Debug,
// Application, Screen, QualitySettings. EngineLoop is the part the host (the start, tests) drives: it registers
// the scene's builder, loads it and runs frames. No rendering: frames only run the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Behaviour> pendingStart = new List<Behaviour>(), updates = new List<Behaviour>(), lateUpdates = new List<Behaviour>(), fixedUpdates = new List<Behaviour>();
		static readonly List<Behaviour> deferredAwake = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool loading;
		static string pendingScene;
		internal static string activeScene = "";
		/// <summary>Game time that one frame takes, in seconds.</summary>
		public static float frameTime = 1f / 30f;
		/// <summary>Exceptions the game's scripts threw (logged and swallowed, as Unity does).</summary>
		public static int exceptionCount;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;
		public static event Action<string> log = Console.WriteLine;

		internal static void Write(string s) { if (log != null) log(s); }

		public static void RegisterScene(string name, Action build) { if (!scenes.ContainsKey(name)) sceneOrder.Add(name); scenes[name] = build; }

		/// <summary>Loads a scene now: everything but DontDestroyOnLoad objects goes, the builder makes the rest.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in roots.ToArray()) if (!go.dontDestroy) DestroyNow(go);
			activeScene = name;
			Time.timeSinceLevelLoad = 0f;
			loading = true;
			Action build;
			// An unregistered name builds the first registered scene, where Unity's SceneManager
			// logs an error and loads nothing for a scene that is not in the build.
			if (!scenes.TryGetValue(name, out build)) build = scenes[sceneOrder[0]]; // the game has one scene: build setting 0
			try { build(); }
			finally { loading = false; }
			foreach (Behaviour b in deferredAwake.ToArray()) { deferredAwake.Remove(b); if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) Wake(b); }
			deferredAwake.Clear();
		}
		internal static void RequestScene(string name) { pendingScene = name; }
		internal static void RequestScene(int index) { pendingScene = sceneOrder[index]; }
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		/// <summary>Destroys every object, DontDestroyOnLoad ones too, and resets the clock: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear(); invokes.Clear(); coroutines.Clear(); colliders.Clear(); pendingStart.Clear(); updates.Clear(); lateUpdates.Clear();
			fixedUpdates.Clear(); deferredAwake.Clear(); destroys.Clear();
			pendingScene = null; quitRequested = false; exceptionCount = 0;
			Time.Reset(); Input.Reset();
			Screen.SetResolution(1920, 1080, true); QualitySettings.vSyncCount = 1; Application.targetFrameRate = -1;
			AudioListener.volume = 1f; AudioListener.pause = false;
			Random.InitState(0); UnityEngine.EventSystems.EventSystem.pointerOver = null;
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		public static void Frame()
		{
			Time.Advance(frameTime);
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				foreach (Behaviour b in fixedUpdates.ToArray()) if (Runs(b)) Call(b, "FixedUpdate");
				Physics.Step();
			}
			foreach (Behaviour b in pendingStart.ToArray())
				if (!b.destroyed && b.enabledField && b.gameObject.activeInHierarchy) { pendingStart.Remove(b); b.started = true; Call(b, "Start"); }
			foreach (Behaviour b in updates.ToArray()) if (Runs(b)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(false)) c.Step();
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.time > Time.time || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
				if (inv.target.destroyed) { invokes.Remove(inv); continue; }
				if (inv.target.gameObject.activeInHierarchy || inv.repeat <= 0) Call(inv.target, inv.method);
			}
			foreach (Behaviour b in lateUpdates.ToArray()) if (Runs(b)) Call(b, "LateUpdate");
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(true)) c.Step();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static bool Runs(Behaviour b) { return b.started && !b.destroyed && b.enabledField && b.gameObject.activeInHierarchy; }

		internal static IEnumerable<GameObject> AllObjects()
		{
			Stack<Transform> todo = new Stack<Transform>();
			foreach (GameObject r in roots.ToArray()) todo.Push(r.transform);
			while (todo.Count > 0)
			{
				Transform t = todo.Pop();
				if (t.destroyed) continue;
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) todo.Push(t.children[i]);
			}
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!methods.TryGetValue(t, out map)) methods[t] = map = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!map.TryGetValue(name, out m))
			{
				for (Type k = t; k != null && m == null; k = k.BaseType)
					foreach (MethodInfo c in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
				map[name] = m;
			}
			return m;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { null });
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Added(Component c)
		{
			if (c is Collider) colliders.Add((Collider)c);
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (!(b is MonoBehaviour)) { b.awoken = true; return; }
			Type t = b.GetType();
			if (FindMethod(t, "Update") != null) updates.Add(b);
			if (FindMethod(t, "LateUpdate") != null) lateUpdates.Add(b);
			if (FindMethod(t, "FixedUpdate") != null) fixedUpdates.Add(b);
			if (loading) deferredAwake.Add(b);
			else if (b.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			b.awoken = true;
			pendingStart.Add(b);
			Call(b, "Awake");
			if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive)
				{
					if (!b.awoken) { if (!(loading && deferredAwake.Contains(b))) Wake(b); }
					else if (b.enabledField) Call(b, "OnEnable");
				}
				else
				{
					if (b.awoken && b.enabledField) Call(b, "OnDisable");
					if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
				}
			}
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.activeSelfField && !ch.destroyed) ActiveChanged(ch.gameObject, nowActive);
		}

		internal static void Destroy(Object o, float t)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = o as Component;
				if (c == null) { o.destroyed = true; return; }   // an asset: a texture, mesh or material
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabledField && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				if (b != null && b.awoken) Call(b, "OnDestroy");
				Forget(c);
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy) ActiveChanged(go, false);
			DestroyTree(go);
			if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
			roots.Remove(go);
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken) Call(b, "OnDestroy");
				Forget(c);
			}
			foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
			go.destroyed = true;
		}
		static void Forget(Component c)
		{
			c.destroyed = true;
			Behaviour b = c as Behaviour;
			if (c is Collider) colliders.Remove((Collider)c);
			if (b == null) return;
			pendingStart.Remove(b); updates.Remove(b); lateUpdates.Remove(b); fixedUpdates.Remove(b); deferredAwake.Remove(b);
			MonoBehaviour m = b as MonoBehaviour;
			if (m != null) { m.StopAllCoroutines(); invokes.RemoveAll(i => i.target == m); }
		}
	}

	public class YieldInstruction { }
	/// <summary>
	/// There is no keepWaiting here, so yielding one resumes on the next frame as null does, where
	/// Unity waits while keepWaiting is true.
	/// </summary>
	public class CustomYieldInstruction : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitUntil : YieldInstruction { internal Func<bool> predicate; public WaitUntil(Func<bool> p) { predicate = p; } }
	public sealed class WaitWhile : YieldInstruction { internal Func<bool> predicate; public WaitWhile(Func<bool> p) { predicate = p; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		object waiting;
		float until;
		int steppedFrame;
		internal bool finished;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
		internal void Step()
		{
			steppedFrame = Time.frameCount;
			if (!EngineLoop.coroutines.Contains(this)) EngineLoop.coroutines.Add(this);
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (finished) return;
			if (!more) { Stop(); return; }
			waiting = routine.Current;
			if (waiting is WaitForSeconds) until = Time.time + ((WaitForSeconds)waiting).seconds;
			else if (waiting is WaitForSecondsRealtime) until = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)waiting).seconds;
			else if (waiting is IEnumerator) waiting = owner.StartCoroutine((IEnumerator)waiting);
		}
		internal bool Ready(bool endOfFrame)
		{
			if (finished || steppedFrame == Time.frameCount && !(endOfFrame && waiting is WaitForEndOfFrame)) return false;
			if (waiting is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (waiting is WaitForSeconds) return Time.time >= until;
			if (waiting is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= until;
			if (waiting is Coroutine) return ((Coroutine)waiting).finished;
			if (waiting is WaitUntil) return ((WaitUntil)waiting).predicate();
			if (waiting is WaitWhile) return !((WaitWhile)waiting).predicate();
			// WaitForFixedUpdate also falls through to here and so resumes after the next Update,
			// where Unity resumes it after the next FixedUpdate.
			return true;
		}
		internal void Stop() { finished = true; EngineLoop.coroutines.Remove(this); owner.coroutines.Remove(this); }
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, fixedTime, realtimeSinceStartup, timeSinceLevelLoad, unscaledTime;
		public static float fixedDeltaTime = 0.02f, timeScale = 1f, maximumDeltaTime = 1f / 3f;
		public static int frameCount;
		/// <summary>
		/// Unity smooths this over recent frames; here it is simply deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Advance(float dt)
		{
			frameCount++;
			// deltaTime is not capped by maximumDeltaTime as in Unity, so a large frameTime runs
			// every fixed step it covers within one frame.
			unscaledDeltaTime = dt; deltaTime = dt * timeScale;
			// realtimeSinceStartup and unscaledTime advance by the simulated frame, not by the
			// wall clock as in Unity, so WaitForSecondsRealtime also counts simulated time.
			time += deltaTime; timeSinceLevelLoad += deltaTime; realtimeSinceStartup += dt; unscaledTime += dt;
		}
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = unscaledTime = 0f; timeScale = 1f; frameCount = 0; }
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
		public static void Log(object message) { EngineLoop.Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineLoop.Write("Warning: " + message); }
		public static void LogError(object message) { EngineLoop.Write("Error: " + message); }
		public static void LogException(Exception e) { EngineLoop.exceptionCount++; EngineLoop.Write("Exception: " + e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
		public static void Break() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		static string data = System.IO.Path.Combine(AppContext.BaseDirectory, "Game_Data");
		/// <summary>The game's data folder; Config/ and SaveData/ sit beside it, as beside a Unity build's.</summary>
		public static string dataPath { get { return data; } set { data = value; } }
		/// <summary>
		/// Unity gives a per-user folder for persistentDataPath, apart from dataPath; here it is
		/// the same folder, so setting dataPath moves both.
		/// </summary>
		public static string persistentDataPath { get { return data; } }
		/// <summary>
		/// Always LinuxPlayer, whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate = -1;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool runInBackground;
		public static string version { get { return "1.0"; } }
		/// <summary>
		/// Unity's player closes on Quit; here only quitRequested is set, which stops Run, while
		/// Frame called directly keeps running.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.quitRequested = true; }
		/// <summary>
		/// Only logs, where Unity opens the address in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool fullScreen = true;
		public static float dpi = 96f;
		/// <summary>
		/// refreshRate is always 60 here, not the display's.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static Resolution[] resolutions
		{
			get
			{
				// A fixed list of four sizes, not the monitor's modes as in Unity.
				return new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1600, height = 900, refreshRate = 60 },
					new Resolution { width = 1920, height = 1080, refreshRate = 60 }, new Resolution { width = 2560, height = 1440, refreshRate = 60 } };
			}
		}
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		/// <summary>
		/// The refresh rate is ignored.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int refresh) { SetResolution(w, h, full); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
		public static int antiAliasing;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public static class SceneManager
	{
		/// <summary>As in Unity, the load happens at the end of the current frame.</summary>
		public static void LoadScene(string name) { EngineLoop.RequestScene(name); }
		public static void LoadScene(int index) { EngineLoop.RequestScene(index); }
		/// <summary>
		/// The mode is ignored: an Additive load also destroys the current scene's objects, where
		/// Unity keeps the scenes already loaded.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) { EngineLoop.RequestScene(name); }
		public static Scene GetActiveScene() { return new Scene { name = EngineLoop.activeScene, buildIndex = EngineLoop.SceneIndex(EngineLoop.activeScene) }; }
	}
}

// The game imports these two namespaces and calls nothing in them.
namespace UnityEngine.AI { public class NavMeshAgent : Behaviour { } }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
