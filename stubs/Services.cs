// Stand-in for the Unity engine (not Unity's code): time, random numbers, logging, input, the
// application, PlayerPrefs kept in a plain file, resources, JSON and the inspector's attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; internal set; }
		internal static double exactTime { get { return frameCount * (double)Engine.FrameTime; } }
		public static float time { get { return (float)exactTime; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static void InitState(int seed) { _random = new System.Random(seed); }

		// The maximum is left out.
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

		// The maximum is included.
		public static float Range(float min, float max) { return min + (float)(_random.Next(0, 1000001) / 1000000.0) * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	/// <summary>
	/// KeyCode has only None and Escape here, while Unity defines a value for every key.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		private static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

		// The host presses a key; it counts as down during the next frame only.
		public static void PressKey(KeyCode key) { _pressed.Add(key); }

		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }

		internal static void BeginFrame()
		{
			_down.UnionWith(_pressed);
			_pressed.Clear();
		}

		internal static void EndFrame() { _down.Clear(); }
	}

	public enum SystemLanguage { Dutch, English, French, German, Italian, Portuguese, Slovak, Spanish }

	public static class Application
	{
		public static bool quitRequested { get; internal set; }

		/// <summary>
		/// Only raises quitRequested for the host to read, while Unity's Quit closes the running
		/// application.
		/// </summary>
		public static void Quit() { quitRequested = true; }

		// Follows the process's language (LANG, e.g. fr_FR.UTF-8); an unknown one gives English.
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				switch (lang.Split('_', '.', '-')[0].ToLowerInvariant()) {
				case "nl": return SystemLanguage.Dutch;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "it": return SystemLanguage.Italian;
				case "pt": return SystemLanguage.Portuguese;
				case "sk": return SystemLanguage.Slovak;
				case "es": return SystemLanguage.Spanish;
				default: return SystemLanguage.English;
				}
			}
		}
	}

	// Values live in one plain file, a `key=value` line each, written on every change.
	public static class PlayerPrefs
	{
		private static string _sPath = "playerprefs.txt";
		private static Dictionary<string, string> _values;

		public static string path {
			get { return _sPath; }
			set { _sPath = value; _values = null; }
		}

		private static Dictionary<string, string> values {
			get {
				if (_values == null) {
					_values = new Dictionary<string, string>();
					if (File.Exists(_sPath))
						foreach (string line in File.ReadAllLines(_sPath)) {
							int eq = line.IndexOf('=');
							if (eq > 0) _values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
						}
				}
				return _values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int i;
			return values.TryGetValue(key, out s) && int.TryParse(s, out i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(_sPath, lines);
		}
	}

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		// Reads Resources/<path>.json beside the program; null when there is none.
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			// Only a TextAsset read from a .json file can come back here, so for any other T the
			// cast gives null, while Unity loads assets of every type from its Resources folders.
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}

	// Fills public fields from JSON, enums as numbers.
	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			T obj = Activator.CreateInstance<T>();
			FromJsonOverwrite(json, obj);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object obj)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				// Only public instance fields are filled, while Unity's JsonUtility also fills
				// private fields marked SerializeField, so that attribute has no effect in this
				// stub.
				foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
					JsonElement e;
					if (doc.RootElement.TryGetProperty(f.Name, out e))
						f.SetValue(obj, JsonSerializer.Deserialize(e.GetRawText(), f.FieldType, _options));
				}
			}
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type[] types;
		public RequireComponent(params Type[] types) { this.types = types; }
	}
}
