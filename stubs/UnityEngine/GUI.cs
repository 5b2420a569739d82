// Stand-in for the Unity engine's immediate-mode GUI, input, application, console and PlayerPrefs:
// only the members that the scripts call. Controls are recorded as text for the host to print;
// clicks, typing and keys come from the host (see Host), and a click reaches only a button drawn
// on the screen. PlayerPrefs stands in for the device's storage with PlayerPrefs.txt in the
// working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		private static string _label;

		public static Matrix4x4 matrix;

		internal static void BeginFrame() { _label = null; }

		/// <summary>Where a rect in GUI coordinates is drawn on the screen, through the matrix.</summary>
		private static Rect OnScreen(Rect position)
		{
			return new Rect(matrix.translation.x + position.x * matrix.scale.x, matrix.translation.y + position.y * matrix.scale.y, position.width * matrix.scale.x, position.height * matrix.scale.y);
		}

		public static void DrawTexture(Rect position, Texture image) { Host._drawn.Add("Texture " + (image == null ? "none" : image.name) + " " + OnScreen(position)); }

		public static void Label(Rect position, string text)
		{
			_label = text;
			Host._drawn.Add("Label " + text);
		}

		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return TextControl("TextArea", text, maxLength); }

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return TextControl("TextField", text, maxLength); }

		private static string TextControl(string kind, string text, int maxLength)
		{
			string typed;
			if (_label != null && Host._typed.TryGetValue(_label, out typed))
			{
				Host._typed.Remove(_label);
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			}
			_label = null;
			Host._drawn.Add(kind + " " + text);
			return text;
		}

		/// <summary>A click reaches a button only where some of it is drawn on the screen.</summary>
		public static bool Button(Rect position, string text)
		{
			Rect drawn = OnScreen(position);
			bool shown = drawn.x < Screen.width && drawn.y < Screen.height && drawn.x + drawn.width > 0 && drawn.y + drawn.height > 0;
			Host._drawn.Add("Button " + text + (shown ? "" : " (off screen)"));
			return shown && text == Host._clicked;
		}
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public enum KeyCode
	{
		A,
		Escape,
		F5
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host._keysDown.Contains(key); }
	}

	public enum LogType
	{
		Error,
		Log
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static void Quit() { Host.Quitting = true; }

		internal static void RemoveLogListeners() { logMessageReceived = null; }

		internal static void Log(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(text);
			if (logMessageReceived != null) { logMessageReceived(text, Environment.StackTrace, type); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Log(message, LogType.Log); }

		public static void Log(object message, Object context) { Application.Log(context == null ? message : message + " (" + context.name + ")", LogType.Log); }

		public static void LogError(object message) { Application.Log(message, LogType.Error); }
	}

	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, string> _prefs;

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (_prefs == null)
				{
					_prefs = new Dictionary<string, string>();
					foreach (string line in File.Exists(FILE) ? File.ReadAllLines(FILE) : new string[0])
					{
						int split = line.IndexOf('=');
						if (split > 0) { _prefs[line.Substring(0, split)] = line.Substring(split + 1); }
					}
				}
				return _prefs;
			}
		}

		public static string GetString(string key)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		private static void Save() { File.WriteAllLines(FILE, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}
}
