// Stand-in for the engine's (Unity's) assets, GUI, Application, PlayerPrefs and Resources: only the
// members the game's scripts call. Missing art is a blank placeholder. Not the engine; see README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}

		public Texture2D() : this(4, 4)
		{
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}

		public void Apply()
		{
		}
	}

	public class Font : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyle
	{
		public string name = string.Empty;
	}

	public static class Resources
	{
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>Every asset is a blank placeholder of the asked type, named by its path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			if (!loaded.ContainsKey(key))
			{
				Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = path;
				loaded[key] = asset;
			}
			return loaded[key];
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string levelName)
		{
			Engine.pendingLevel = levelName;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>Kept in memory; written to a text file when the host sets <see cref="filePath"/>.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();
		private static string path;
		private static bool dirty;

		/// <summary>Host API: loads the file (when it exists) and writes through to it.</summary>
		public static string filePath
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (!File.Exists(path))
					return;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t', 3);
					values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(p[2]);
				}
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteKey(string key)
		{
			dirty |= values.Remove(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
			dirty = true;
		}

		private static void Set(string key, object value)
		{
			values[key] = value;
			dirty = true;
		}

		/// <summary>Writes what changed to the file; the engine does it at the end of every frame.</summary>
		public static void Save()
		{
			if (!dirty || path == null)
				return;
			dirty = false;
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i\t" + kv.Value
				: kv.Value is float f ? "f\t" + f.ToString("R", CultureInfo.InvariantCulture) : "s\t" + Uri.EscapeDataString((string)kv.Value))));
		}
	}

	/// <summary>
	/// Immediate-mode GUI. Each call is recorded in the frame's drawn list as kind, text and content colour; the host
	/// presses, holds or types into a control by its text (see Engine).
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Color contentColor = Color.white;
		public static Color backgroundColor = Color.white;

		public static bool Button(Rect position, string text) { return Control("Button", text); }
		public static bool Button(Rect position, Texture image) { return Control("Button", Text(image)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Control("Button", text); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Control("Button", Text(image)); }
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return Control("RepeatButton", Text(image)); }
		public static void Label(Rect position, string text) { Control("Label", text); }
		public static void Box(Rect position, string text) { Control("Box", text); }
		public static void Box(Rect position, string text, GUIStyle style) { Control("Box", text); }
		public static void Box(Rect position, Texture image) { Control("Box", Text(image)); }
		public static void DrawTexture(Rect position, Texture image) { Control("Texture", Text(image)); }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }

		/// <summary>Returns the text the host typed, once, else the text it was given.</summary>
		public static string TextField(Rect position, string text)
		{
			if (Engine.typed != null)
			{
				text = Engine.typed;
				Engine.typed = null;
			}
			Control("TextField", text);
			return text;
		}

		private static string Text(Texture image)
		{
			return image == null ? string.Empty : image.name;
		}

		private static bool Control(string kind, string text)
		{
			string key = (text ?? string.Empty).Trim();
			if (key.Length > 0)
			{
				int n = Engine.drawn.Count(d => d.Item2 == key || d.Item2.StartsWith(key + "#"));
				if (n > 0)
					key += "#" + (n + 1);
			}
			Engine.drawn.Add(Tuple.Create(kind, key, contentColor));
			if (kind != "Button" && kind != "RepeatButton")
				return false;
			if (Engine.held != null && Engine.held == key)
				return true;
			if (Engine.pressed == null || Engine.pressed != key)
				return false;
			Engine.pressed = null;
			return true;
		}
	}
}
