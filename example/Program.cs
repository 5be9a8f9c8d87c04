// The example host: it plays the engine's part, building each scene in code as its scene file
// would and feeding the player's commands from standard input, one a line.
using System;
using System.Reflection;
using UnityEngine;

public static class Host
{
	static GUISkin skin;

	static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "mainmenu");
		EngineLoop.Frame();
		string line;
		while (!EngineLoop.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	// The player's screen, the shared assets and the first scene.
	public static void Start(string scene)
	{
		Screen.SetResolution(800, 480, false);
		skin = new GUISkin { name = "skin" };
		skin.label.fontSize = 20;
		skin.button.fontSize = 25;
		skin.toggle.fontSize = 15;
		skin.customStyles = new[] { new GUIStyle { fontSize = 30 } };
		EngineLoop.scenes = new[] { "mainmenu", "level", "alllevels", "controls" };
		EngineLoop.buildScene = Build;
		EngineLoop.LoadScene(scene, false);
	}

	public static void Command(string line)
	{
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		switch (a[0]) {
		case "run":
			for (int i = int.Parse(a[1]); i > 0 && !EngineLoop.quit; i--) EngineLoop.Frame();
			break;
		case "click":
			var at = new Vector2(float.Parse(a[1]), float.Parse(a[2]));
			EngineLoop.Queue(EventType.MouseDown, at);
			EngineLoop.Queue(EventType.MouseUp, at);
			EngineLoop.Frame();
			break;
		case "press":
			Input.SetKey(Key(a[1]), true);
			EngineLoop.Frame();
			Input.SetKey(Key(a[1]), false);
			break;
		case "hold":
			Input.SetKey(Key(a[1]), true);
			break;
		case "release":
			Input.SetKey(Key(a[1]), false);
			break;
		case "tap":
			GameObject.Find(a[1]).SendMessage("OnMouseDown");
			break;
		case "touch":
			UICamera.currentTouchID = a.Length > 3 ? int.Parse(a[3]) : 1;
			GameObject.Find(a[1]).SendMessage("OnPress", a[2] == "down");
			break;
		case "drag":
			GameObject.Find(a[1]).SendMessage("OnDrag", new Vector2(float.Parse(a[2]), float.Parse(a[3])));
			break;
		case "visible":
			GameObject.Find(a[1]).renderer.isVisible = a[2] == "on";
			break;
		case "set":
			// An Inspector edit: set OBJECT COMPONENT FIELD VALUE
			Component c = GameObject.Find(a[1]).GetComponent(a[2]);
			FieldInfo f = c.GetType().GetField(a[3], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			f.SetValue(c, Convert.ChangeType(a.Length > 4 ? a[4] : "", f.FieldType));
			break;
		case "show":
			EngineLoop.Frame();
			Show();
			break;
		default:
			Console.WriteLine("commands: run N, click X Y, press|hold|release KEY, tap NAME, touch NAME down|up [ID], drag NAME DX DY, visible NAME on|off, set NAME COMPONENT FIELD VALUE, show");
			break;
		}
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2"));
		foreach (var d in GUI.drawn) Console.WriteLine("  drew " + d.Key + " at " + d.Value);
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			string s = "  " + g.name + " pos " + g.transform.position + " rot " + g.transform.rotation.eulerAngles;
			if (g.renderer) s += " renderer " + (g.renderer.enabled ? "on" : "off") + " alpha " + g.renderer.material.color.a.ToString("F2");
			if (g.GetComponent<TextMesh>()) s += " text " + g.GetComponent<TextMesh>().text;
			if (g.GetComponent<UILabel>()) s += " label \"" + g.GetComponent<UILabel>().text.Replace("\n", " ") + "\"";
			if (g.GetComponent<UISprite>()) s += " sprite " + g.GetComponent<UISprite>().spriteName;
			UIBasicSprite widget = g.GetComponent<UIBasicSprite>();
			if (widget) s += " texture " + (widget.mainTexture ? widget.mainTexture.name : "-") + " alpha " + widget.alpha.ToString("F2");
			Console.WriteLine(s);
		}
	}

	// Sets the Inspector's values, private [SerializeField] fields too, as the scene loader does.
	public static T Add<T>(GameObject g, params object[] inspector) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		for (int i = 0; i < inspector.Length; i += 2)
			typeof(T).GetField((string)inspector[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, inspector[i + 1]);
		return c;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Texture2D Tex(string name, int width = 64, int height = 64)
	{
		return new Texture2D(width, height) { name = name };
	}

	static void Build(string scene)
	{
		switch (scene) {
		case "mainmenu":
			Add<Global>(Make("Global"), "skin", skin, "loading", Tex("loading", 800, 480), "inHouseAd", Tex("inHouseAd", 256, 256),
				"myPropeller", new[] { Tex("propeller1"), Tex("propeller2"), Tex("propeller3") });
			Add<BrandingBar>(Make("BrandingBar"), "uniqueGameId", "stunt-pilot", "showAndroid", true, "googleMoreGames", "http://store.example/android",
				"showWindows", true, "windowsMoreGames", "http://store.example/windows");
			GameObject cam = Make("Main Camera");
			cam.transform.rotation = Quaternion.Euler(new Vector3(0, 350, 0));
			GameObject fade = Make("FadePlane");
			Add<Renderer>(fade, "enabled", false);
			Add<MainMenuScript>(Make("Menu"), "skin", skin, "titleTexture", Tex("title", 300, 80), "cam", Add<Camera>(cam), "fadePlane", fade,
				"playButton", Tex("playButton"), "buttonInvertUp", Tex("invertUp", 128, 64), "buttonInvertDown", Tex("invertDown", 128, 64),
				"moreGamesT", Tex("moreGamesButton", 128, 64), "moreAppsT", Tex("moreAppsButton", 128, 64));
			Add<Propeller>(Make("Plane"), "speed", 90f);
			break;
		case "level":
			GameObject arrow = Make("Arrow");
			Add<Renderer>(arrow);
			Add<GameLogic>(Make("GameControl"), "arrow", arrow);
			GameObject next = null;
			for (int i = 3; i > 0; i--) {
				GameObject ring = Make("Ring" + i, null, 30 * i, 10, 100 * i);
				GameObject indicator = Make("Indicator" + i, ring), mesh = Make("RingMesh" + i, ring);
				Add<Renderer>(indicator);
				Add<Renderer>(mesh);
				Add<RingData>(ring, "first", i == 1, "end", i == 3, "nextRing", next);
				Add<RingSign>(ring, "indicator", indicator, "ring", mesh, "signing", i == 1);
				next = ring;
			}
			Add<Propeller>(Make("Plane"), "speed", 360f);
			break;
		case "alllevels":
			for (int i = 1; i <= 3; i++) {
				GameObject tile = Make("Level" + i, null, 100 * i);
				Add<LevelSelect>(tile);
				Add<TextMesh>(Make("Label" + i, tile), "text", i.ToString());
			}
			break;
		case "controls":
			GameObject panel = Make("Panel");
			GameObject buttonT = Make("TextureButton", panel, 200, 100), buttonS = Make("SpriteButton", panel, 200, -100);
			GameObject victim = Make("Victim", panel, 320), pad = Make("Pad", panel, -250, -100), thumb = Make("Thumb", pad);
			Add<UITexture>(buttonT, "width", 80, "height", 80, "mainTexture", Tex("buttonA"));
			Add<FOGButton>(buttonT, "key", KeyCode.A, "text", Add<UILabel>(Make("TextureButtonLabel", panel, 200, 160)));
			Add<UISprite>(buttonS, "width", 80, "height", 80, "spriteName", "buttonB");
			Add<FOGButton>(buttonS, "key", KeyCode.B, "continuousPress", true, "text", Add<UILabel>(Make("SpriteButtonLabel", panel, 200, -160)));
			Add<UISprite>(victim, "spriteName", "plane");
			Add<UISprite>(pad, "width", 200, "height", 200, "spriteName", "pad");
			Add<UISprite>(thumb, "width", 80, "height", 80, "spriteName", "thumb");
			Add<FOGJoystick>(thumb, "text", Add<UILabel>(Make("JoystickLabel", panel, 0, -160)));
			Add<VariousDetails>(Make("Details"), "tswap", new Texture[] { Tex("buttonA2"), Tex("buttonA3"), Tex("buttonA") }, "buttonT", buttonT,
				"sswap", new[] { "plane2", "plane3", "plane" }, "buttonS", buttonS, "victim", victim);
			break;
		}
	}
}
