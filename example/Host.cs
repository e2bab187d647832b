// The start's commands: it plays Unity's part (loads the game's scene, runs frames, hands the player's keys,
// clicks and mouse to the game) and nothing more. Program.cs reads them from standard input; tests call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>A fresh start of the program: no objects, the game's statics as at launch, the main menu loading.</summary>
	public static void Start()
	{
		EngineLoop.Reset();
		foreach (Type t in typeof(ManagerLoad).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			// ConstructorInfo.Invoke does not run a static constructor again; a call instruction does.
			DynamicMethod rerun = new DynamicMethod("cctor", null, System.Type.EmptyTypes, t.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
		// The enemy ship templates ship with the game (Config/ShipData): they go where the game reads them, the save
		// folder's ShipData, unless a ShipData is there already.
		string shipData = Path.Combine(AppContext.BaseDirectory, "Config", "ShipData");
		if (!File.Exists(SaveFolder + "ShipData") && File.Exists(shipData))
		{
			Directory.CreateDirectory(SaveFolder);
			File.Copy(shipData, SaveFolder + "ShipData");
		}
		EngineLoop.RegisterScene("Game", GameScene.Build);
		EngineLoop.LoadScene("Game");
	}

	/// <summary>The save folder: ManagerOptions.setupPath puts it under dataPath on this platform.</summary>
	public static string SaveFolder { get { return Path.GetFullPath(Application.dataPath + "/SaveData/"); } }

	/// <summary>Runs one command line; returns what it shows (for "show"), else "".</summary>
	public static string Run(string line)
	{
		List<string> a = Split(line);
		if (a.Count == 0) return "";
		// the mouse button: 0 left, 1 right, 2 middle (Unity's numbers, for Input and PointerEventData alike)
		int button = a.Count < 2 ? 0 : a[a.Count - 1] == "right" ? 1 : a[a.Count - 1] == "middle" ? 2 : 0;
		switch (a[0])
		{
			case "wait": EngineLoop.Run(float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
				Input.SetKey(k, true); EngineLoop.Frame(); Input.SetKey(k, false); EngineLoop.Frame(); break;
			case "hold": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), true); EngineLoop.Frame(); break;
			case "release": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), false); EngineLoop.Frame(); break;
			case "click": Click(a[1], a.Count > 2 && int.TryParse(a[2], out int n) ? n : 1, button); break;
			case "mouse": Mouse(int.Parse(a[1]), int.Parse(a[2])); break;
			case "scroll": Input.SetAxis("Mouse ScrollWheel", float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture)); EngineLoop.Frame(); break;
			case "down": Button(true, button); break;
			case "up": Button(false, button); break;
			case "slide": Slide(a[1], float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "type": Type(a[1], a.Count > 2 ? a[2] : ""); break;
			case "show": return Show(a[1]);
			case "quit": EngineLoop.quitRequested = true; break;
			default: throw new ArgumentException("unknown command: " + line);
		}
		return "";
	}

	static List<string> Split(string line)
	{
		List<string> r = new List<string>(); StringBuilder b = null; bool quoted = false;
		foreach (char c in line.Trim())
		{
			if (c == '"') { quoted = !quoted; if (b == null) b = new StringBuilder(); continue; }
			if (char.IsWhiteSpace(c) && !quoted) { if (b != null) r.Add(b.ToString()); b = null; continue; }
			if (b == null) b = new StringBuilder();
			b.Append(c);
		}
		if (b != null) r.Add(b.ToString());
		return r;
	}

	/// <summary>The nth active object of that name (the scene's own lookup would make a blank one), counting in
	/// hierarchy order (depth first, siblings in order: a page's rows top to bottom).</summary>
	public static GameObject Find(string name, int n = 1)
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfTypeAll())
			if (go.name == name && go.activeInHierarchy && --n == 0) return go;
		return null;
	}

	// The object a command acts on: the nth active one of that name, else the command is refused.
	static GameObject Needed(string name, int n = 1)
	{
		GameObject go = Find(name, n);
		if (go == null) throw new ArgumentException("no active object named " + name + (n > 1 ? " number " + n : ""));
		return go;
	}

	static PointerEventData Pointer(int button)
	{
		return new PointerEventData(EventSystem.current) { button = (PointerEventData.InputButton)button, position = Input.mousePosition };
	}

	// A UI button: the pointer goes down and up on it, as the event system sends it to the first handler from it up.
	static void Click(string name, int n, int button)
	{
		GameObject go = Needed(name, n);
		go = Hit(go) ?? go;
		PointerEventData e = Pointer(button);
		Enter(go, e);
		e.pointerPress = go;
		Input.SetMouseButton(button, true);
		ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
		EngineLoop.Frame();
		Input.SetMouseButton(button, false);
		ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
		ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler);
		EngineLoop.Frame();
	}

	// What the pointer hits on the object: the object itself when it takes pointer events, else the topmost such object
	// in it (the last drawn, deepest), as on a row whose button is its child.
	static GameObject Hit(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>()) if (c is IEventSystemHandler) return go;
		for (int i = go.transform.childCount - 1; i >= 0; i--)
		{
			GameObject hit = go.transform.GetChild(i).gameObject.activeInHierarchy ? Hit(go.transform.GetChild(i).gameObject) : null;
			if (hit != null) return hit;
		}
		return null;
	}

	// The pointer leaves the object it was over and enters this one, as moving onto a button does: as Unity's event
	// system does, the old object and its parents up to the parent both share get the exit, the new one and its parents
	// the enter (a button's panel too, which tells the map that the pointer is over the menus).
	static void Enter(GameObject go, PointerEventData e)
	{
		GameObject before = EventSystem.pointerOver;
		if (before == go) return;
		for (Transform t = before != null ? before.transform : null; t != null && (go == null || !go.transform.IsChildOf(t)); t = t.parent)
			ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerExitHandler);
		EventSystem.pointerOver = go;
		e.pointerEnter = go;
		for (Transform t = go != null ? go.transform : null; t != null && (before == null || !before.transform.IsChildOf(t)); t = t.parent)
			ExecuteEvents.Execute(t.gameObject, e, ExecuteEvents.pointerEnterHandler);
	}

	// The mouse over tile x,y of the player's ship, through the main camera.
	static void Mouse(int x, int y)
	{
		Transform ship = Find("TileMap").transform;
		Vector3 world = new Vector3(x + 0.5f + ship.position.x, 0f, y + 0.5f + ship.position.z - 1f);
		Vector3 before = Input.mousePosition, screen = Camera.main.WorldToScreenPoint(world);
		Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
		Enter(Find("Detection panel"), Pointer(0));
		Input.SetAxis("Mouse X", (screen.x - before.x) / 20f);
		Input.SetAxis("Mouse Y", (screen.y - before.y) / 20f);
		EngineLoop.Frame();
	}

	// A map click: the button state for Input, and the pointer event for the Detection panel that covers the map.
	static void Button(bool down, int button)
	{
		Input.SetMouseButton(button, down);
		GameObject panel = Find("Detection panel");
		if (panel != null)
		{
			PointerEventData e = Pointer(button);
			if (down) ExecuteEvents.ExecuteHierarchy(panel, e, ExecuteEvents.pointerDownHandler);
			else ExecuteEvents.ExecuteHierarchy(panel, e, ExecuteEvents.pointerUpHandler);
		}
		EngineLoop.Frame();
	}

	// A slider dragged to the value: the slider under the object takes it and its onValueChanged listeners run.
	static void Slide(string name, float value)
	{
		Needed(name).GetComponentInChildren<Slider>().value = value;
		EngineLoop.Frame();
	}

	static void Type(string name, string text)
	{
		InputField f = Needed(name).GetComponentInChildren<InputField>();
		f.text = text;
		f.onEndEdit.Invoke(text);
		EngineLoop.Frame();
	}

	/// <summary>The texts under the object, one a line, as the screen shows them.</summary>
	public static string Show(string name)
	{
		GameObject go = Find(name);
		if (go == null) return "(no active object named " + name + ")";
		StringBuilder b = new StringBuilder();
		foreach (Text t in go.GetComponentsInChildren<Text>()) if (t.enabled && !string.IsNullOrEmpty(t.text)) b.AppendLine(t.text);
		foreach (InputField f in go.GetComponentsInChildren<InputField>()) if (f.text != "") b.AppendLine(f.text);
		return b.ToString();
	}
}
