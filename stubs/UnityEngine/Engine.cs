// Stand-in for the Unity engine's player: screen, time, keyboard, logging, preferences, scene
// loading and the frame loop. The example host builds the scenes and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width, height;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape, Space, Return, A, B, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		// -1, 0 or 1 from the held arrow keys
		public static float GetAxis(string axis)
		{
			bool h = axis == "Horizontal";
			return (GetKey(h ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0) - (GetKey(h ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
		}

		// The player's side: the key goes down or up for the next frame.
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown ? held.Add(key) : held.Remove(key)) (isDown ? down : up).Add(key);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;

		public static void LoadLevel(string name) { EngineLoop.nextLevel = name; }
		public static void LoadLevel(int index) { EngineLoop.nextLevel = EngineLoop.scenes[index]; }
		public static void OpenURL(string url) { Console.WriteLine("Application: open " + url); }

		public static void Quit()
		{
			if (EngineLoop.quit) return;
			EngineLoop.quit = true;
			EngineLoop.Each("OnApplicationQuit", false);
			Console.WriteLine("Application: quit");
		}
	}

	// Ints kept in a file that UNITY_PLAYERPREFS names (default: playerprefs.txt in the working directory).
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs;

		static string FilePath { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string[] pair in File.ReadAllLines(FilePath).Select(line => line.Split('=')))
							prefs[pair[0]] = int.Parse(pair[1]);
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key) { int v; Prefs.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	// The frame loop that the engine runs.
	public static class EngineLoop
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Action> replies = new List<Action>();
		static Queue<Event> events = new Queue<Event>();
		internal static string nextLevel;
		public static bool quit;
		// Scene names by build index, and the host's builder for each.
		public static string[] scenes = new string[0];
		public static Action<string> buildScene;

		// Runs on the next frame, as a reply from the network would.
		public static void Later(Action reply) { replies.Add(reply); }

		// A mouse event for the next frame's OnGUI.
		public static void Queue(EventType type, Vector2 at) { events.Enqueue(new Event { type = type, mousePosition = at }); }

		internal static void Each(string message, bool startedOnly = true, object arg = null)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && (!startedOnly || (b.started && b.enabled))) b.Send(message, arg);
		}

		static void Wake()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && !b.awake) {
					b.awake = true;
					b.Send("Awake");
					b.Send("OnEnable");
				}
		}

		public static void Frame()
		{
			Action[] due = replies.ToArray();
			replies.Clear();
			foreach (Action reply in due) reply();
			Wake();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && b.awake && !b.started) {
					b.started = true;
					b.Send("Start");
				}
			Each("FixedUpdate");
			Each("Update");
			while (events.Count > 0) {
				Event.current = events.Dequeue();
				Each("OnGUI");
			}
			GUI.drawn.Clear();
			Event.current = new Event();
			Each("OnGUI");
			Time.time += Time.deltaTime;
			Input.EndFrame();
			if (nextLevel != null) LoadScene(nextLevel, true);
		}

		// Objects not kept go, with OnDestroy; the scene is built and woken, then OnLevelWasLoaded is sent.
		public static void LoadScene(string name, bool notify)
		{
			nextLevel = null;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b && b.awake && !b.gameObject.kept) b.Send("OnDestroy");
			foreach (GameObject g in GameObject.all)
				if (!g.kept) g.destroyed = true;
			GameObject.all.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => !b);
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(scenes, name);
			buildScene(name);
			Wake();
			if (notify) Each("OnLevelWasLoaded", false, Application.loadedLevel);
		}
	}
}
