// Stand-in for the Unity engine's value types, camera, screen, time, maths, resources and audio:
// only the members that the scripts call. AudioSource prints the sound it plays, in place of a speaker.
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Matrix4x4
	{
		public Vector3 translation;
		public Quaternion rotation;
		public Vector3 scale;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { translation = pos, rotation = q, scale = s }; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString() { return string.Format("(x:{0:F3}, y:{1:F3}, width:{2:F3}, height:{3:F3})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;

		/// <summary>
		/// The new size takes effect at once here, whereas Unity applies a resolution switch only
		/// when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Time
	{
		/// <summary>
		/// This is always one thirtieth of a second here, whereas Unity's Time.deltaTime is the
		/// measured duration of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static float Clamp01(float value) { return value < 0 ? 0 : (value > 1 ? 1 : value); }
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static int Range(int min, int max) { return _random.Next(min, max); }
	}

	public static class Resources
	{
		/// <summary>A TextAsset read from Resources/path.txt beside the program; null when missing.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text) { this.text = text; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class AudioSource : Behaviour
	{
		public bool ignoreListenerPause;

		public void Play() { Console.WriteLine("Sound: " + gameObject.name); }
	}
}
