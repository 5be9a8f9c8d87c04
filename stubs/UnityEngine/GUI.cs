// Stand-in for the Unity engine's textures, immediate-mode GUI and Resources: nothing is rendered;
// each draw and button of the repaint pass is recorded with its texture's name (or text) and rect.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		// Pixels outside the texture repeat or clamp by the wrap mode.
		public void SetPixel(int x, int y, Color c) { pixels[Wrap(y, height) * width + Wrap(x, width)] = c; }
		public Color GetPixel(int x, int y) { return pixels[Wrap(y, height) * width + Wrap(x, width)]; }
		int Wrap(int v, int size) { return wrapMode == TextureWrapMode.Clamp ? Math.Min(Math.Max(v, 0), size - 1) : (v % size + size) % size; }

		public void Apply() { }
	}

	public enum FilterMode { Point, Bilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), textArea = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public enum EventType { MouseDown, MouseUp, Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white;
		// What the last repaint pass drew.
		public static List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();

		static bool Draw(Rect r, string what)
		{
			Event e = Event.current;
			if (e.type == EventType.Repaint) drawn.Add(new KeyValuePair<string, Rect>(what, r));
			return e.type == EventType.MouseUp && r.Contains(e.mousePosition);
		}

		static string Name(Texture t) { return t == null ? "(none)" : t.name; }

		public static void DrawTexture(Rect r, Texture t) { Draw(r, Name(t)); }
		public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect coords, bool alphaBlend = true) { Draw(r, Name(t)); }
		// true during a mouse-up event inside the rect
		public static bool Button(Rect r, Texture t) { return Draw(r, "button " + Name(t)); }
		public static bool Button(Rect r, string text) { return Draw(r, "button \"" + text + "\""); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The asset of that name from the Resources folder beside the program, or null.
		public static Object Load(string name)
		{
			Object asset;
			if (loaded.TryGetValue(name, out asset)) return asset;
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), name + ".*");
			if (files.Length > 0) {
				asset = files[0].EndsWith(".guiskin") ? (Object)new GUISkin() : new Texture2D(1, 1);
				asset.name = name;
			}
			return loaded[name] = asset;
		}
	}
}
