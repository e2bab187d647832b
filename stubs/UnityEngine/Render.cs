// Stand-in for Unity's rendering, sound and camera parts (UnityEngine): they hold data only (no drawing, no
// playback). The Camera is an orthographic top-down camera with real screen<->world mapping.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderers, particles, audio and textures keep the values set on them; Camera.main scans live
	/// objects for an enabled Camera tagged MainCamera, and the point conversions always use the
	/// orthographic formulas, taking the aspect from Screen.
	/// </summary>
	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
	public static class Profiler { public static int maxNumberOfSamplesPerFrame; }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
		public int cullingMask = -1;
		public TransparencySortMode transparencySortMode;
		public DepthTextureMode depthTextureMode;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.AllObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy) foreach (Component c in go.components) if (c is Camera && ((Camera)c).enabled) return (Camera)c;
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>
		/// Whole screen size, ignoring rect; Unity gives the size of the camera's viewport
		/// rectangle.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		// Orthographic projection: screen pixels map linearly onto the camera's view plane.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = (p.x / Screen.width - 0.5f) * 2f, ny = (p.y / Screen.height - 0.5f) * 2f;
			Quaternion r = transform.rotation;
			return transform.position + r * Vector3.right * (nx * orthographicSize * aspect) + r * Vector3.up * (ny * orthographicSize) + r * Vector3.forward * p.z;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position; Quaternion r = transform.rotation;
			float nx = Vector3.Dot(d, r * Vector3.right) / (orthographicSize * aspect), ny = Vector3.Dot(d, r * Vector3.up) / orthographicSize;
			return new Vector3((nx / 2f + 0.5f) * Screen.width, (ny / 2f + 0.5f) * Screen.height, Vector3.Dot(d, r * Vector3.forward));
		}
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.rotation * Vector3.forward); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material m) { if (m != null) { foreach (var kv in m.props) props[kv.Key] = kv.Value; mainTexture = m.mainTexture; color = m.color; } }
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) ? (float)v : 0f; }
		public void SetColor(string n, Color v) { props[n] = v; }
		public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) ? (Color)v : Color.clear; }
		public void SetTexture(string n, Texture v) { props[n] = v; }
		public Texture GetTexture(string n) { object v; return props.TryGetValue(n, out v) ? (Texture)v : null; }
		public void SetInt(string n, int v) { props[n] = (float)v; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
	}
	/// <summary>
	/// Any name yields a new Shader here, where Unity gives null for a shader it cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string n) { return new Shader { name = n }; } }

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
		public Texture2D(int w, int h, TextureFormat f, bool mip) : this(w, h) { }
		public Texture2D(int w, int h, TextureFormat f, bool mip, bool linear) : this(w, h) { }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		/// <summary>
		/// Always clamps, whatever wrapMode says; Unity repeats coordinates for a Repeat texture.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixels(Color[] c) { Array.Copy(c, pixels, Math.Min(c.Length, pixels.Length)); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void Apply() { }
		public void Apply(bool a, bool b) { }
		public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return new Sprite { texture = t, rect = r }; }
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu) { return Create(t, r, pivot); }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Bounds? boundsCache;
		public Vector3[] vertices { get { return verts; } set { verts = value; boundsCache = null; } }
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Color[] colors = new Color[0];
		public Bounds bounds
		{
			get
			{
				if (boundsCache != null) return boundsCache.Value;
				if (verts.Length == 0) return new Bounds();
				Bounds b = new Bounds(verts[0], Vector3.zero);
				foreach (Vector3 v in verts) b.Encapsulate(v);
				boundsCache = b;
				return b;
			}
		}
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; colors = new Color[0]; }
		/// <summary>
		/// Every normal becomes Vector3.up here, instead of being worked out from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.up; }
		public void RecalculateBounds() { }
		public void Optimize() { }
		public void OptimizeIndexBuffers() { }
		public void SetVertices(List<Vector3> v) { vertices = v.ToArray(); }
		public void SetTriangles(List<int> t, int sub) { triangles = t.ToArray(); }
		public void SetUVs(int ch, List<Vector2> u) { uv = u.ToArray(); }
	}
	public class MeshFilter : Component
	{
		Mesh meshField;
		public Mesh mesh { get { if (meshField == null) meshField = new Mesh(); return meshField; } set { meshField = value; } }
		/// <summary>
		/// Both read one mesh here; in Unity, reading mesh gives the object its own copy of the
		/// shared mesh.
		/// </summary>
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		bool enabledField = true;
		public bool enabled { get { return enabledField; } set { enabledField = value; } }
		/// <summary>
		/// True while enabled and active, not, as in Unity, only when some camera can see it.
		/// </summary>
		public bool isVisible { get { return enabledField && gameObject.activeInHierarchy; } }
		Material materialField;
		public Material material { get { if (materialField == null) materialField = new Material(); return materialField; } set { materialField = value; } }
		/// <summary>
		/// Both name one material here; Unity's material gives the renderer its own copy of the
		/// shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) material = value[0]; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";
		/// <summary>
		/// A box at the position sized by lossyScale, not the box around what is drawn as in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void ResetCopy() { if (materialField != null) materialField = new Material(materialField); }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}
	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		public bool useWorldSpace = true;
		public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
		public int numPositions { get { return positionCount; } set { positionCount = value; } }
		public void SetVertexCount(int n) { positionCount = n; }
		public void SetPosition(int i, Vector3 p) { if (i >= positions.Length) positionCount = i + 1; positions[i] = p; }
		public Vector3 GetPosition(int i) { return positions[i]; }
		public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
		public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
	}
	public class TrailRenderer : Renderer { public float time; public void Clear() { } }

	public class ParticleSystem : Component
	{
		bool playing = true, paused;
		public Color startColor = Color.white;
		public float startLifetime = 1f, startSize = 1f, startSpeed = 1f, startRotation, duration = 1f, playbackSpeed = 1f;
		public bool loop = true, playOnAwake = true;
		public int maxParticles = 1000;
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }
		/// <summary>
		/// Reports one particle while playing and none otherwise; Emit and Simulate add nothing.
		/// </summary>
		public int particleCount { get { return isPlaying ? 1 : 0; } }
		public void Play() { playing = true; paused = false; }
		public void Play(bool withChildren) { Play(); }
		public void Pause() { paused = true; }
		public void Pause(bool withChildren) { Pause(); }
		public void Stop() { playing = false; paused = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public MainModule main { get { return new MainModule { system = this }; } }
		public struct EmissionModule { internal ParticleSystem system; public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } } }
		public struct MainModule { internal ParticleSystem system; public Color startColor { get { return system.startColor; } set { system.startColor = value; } } }
		internal bool emissionEnabled = true;
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];
		public void SetKeys(GradientColorKey[] c, GradientAlphaKey[] a) { colorKeys = c; alphaKeys = a; }
		public Color Evaluate(float t)
		{
			Color c = Pick(t); c.a = 1f;
			if (alphaKeys.Length > 0) { GradientAlphaKey lo = alphaKeys[0], hi = alphaKeys[alphaKeys.Length - 1]; foreach (var k in alphaKeys) { if (k.time <= t && k.time >= lo.time) lo = k; if (k.time >= t && k.time <= hi.time) hi = k; } c.a = hi.time > lo.time ? Mathf.Lerp(lo.alpha, hi.alpha, (t - lo.time) / (hi.time - lo.time)) : lo.alpha; }
			return c;
		}
		Color Pick(float t)
		{
			if (colorKeys.Length == 0) return Color.white;
			GradientColorKey lo = colorKeys[0], hi = colorKeys[colorKeys.Length - 1];
			foreach (var k in colorKeys) { if (k.time <= t && k.time >= lo.time) lo = k; if (k.time >= t && k.time <= hi.time) hi = k; }
			return hi.time > lo.time ? Color.Lerp(lo.color, hi.color, (t - lo.time) / (hi.time - lo.time)) : lo.color;
		}
	}
	public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color c, float t) { color = c; time = t; } }
	public struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float a, float t) { alpha = a; time = t; } }

	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples, frequency = 44100, channels = 1;
		public static AudioClip Create(string name, int samples, int channels, int frequency, bool stream) { return new AudioClip { name = name, samples = samples, channels = channels, frequency = frequency, length = (float)samples / frequency }; }
	}
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public class AudioSource : Behaviour
	{
		bool playingField;
		float startedAt;
		public AudioClip clip;
		float volumeField = 1f;
		public float volume { get { return volumeField; } set { volumeField = Mathf.Clamp01(value); } }
		public float pitch = 1f, panStereo, spatialBlend, dopplerLevel = 1f, minDistance = 1f, maxDistance = 500f, spread, time;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		// A clip plays for its length (at its pitch) on the game clock; a looping one until stopped.
		public bool isPlaying { get { return playingField && (loop || clip == null || Time.time - startedAt < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f)); } }
		public void Play() { playingField = true; startedAt = Time.time; }
		public void Play(ulong delay) { Play(); }
		/// <summary>
		/// Starts at once; the delay is ignored.
		/// </summary>
		public void PlayDelayed(float d) { Play(); }
		public void Stop() { playingField = false; }
		/// <summary>
		/// Pause only clears the flag, so after UnPause the clip's time counts from its first Play,
		/// not from where it was paused.
		/// </summary>
		public void Pause() { playingField = false; }
		public void UnPause() { playingField = true; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; }
	public class Animator : Behaviour { public void SetTrigger(string n) { } public void SetBool(string n, bool v) { } public void SetFloat(string n, float v) { } public void Play(string n) { } }
}
