// Stand-in for the Unity engine's player loop: the host side, not an engine API. It runs the
// scripts' messages as the engine does (Awake, Start, Update, coroutines, OnGUI), one frame a call,
// and takes the clicks, typing and key presses meant for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		internal static string _clicked;
		internal static Dictionary<string, string> _typed = new Dictionary<string, string>();
		internal static List<string> _drawn = new List<string>();
		private static List<IEnumerator> _coroutines = new List<IEnumerator>();
		private static HashSet<KeyCode> _keysPressed = new HashSet<KeyCode>();
		private static string _click;

		/// <summary>The IMGUI controls drawn in the last frame.</summary>
		public static List<string> Controls = new List<string>();
		/// <summary>Set by Application.Quit: the player loop ends.</summary>
		public static bool Quitting;

		public static void Click(string caption) { _click = caption; }
		public static void Type(string label, string text) { _typed[label] = text; }
		public static void Press(KeyCode key) { _keysPressed.Add(key); }

		/// <summary>Empties the scene for a new one.</summary>
		public static void Clear()
		{
			_objects.Clear();
			_coroutines.Clear();
			_typed.Clear();
			_keysPressed.Clear();
			_click = null;
			Quitting = false;
			Application.RemoveLogListeners();
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			_keysDown = _keysPressed;
			_keysPressed = new HashSet<KeyCode>();
			_clicked = _click;
			_click = null;
			IEnumerator[] waiting = _coroutines.ToArray();
			foreach (Behaviour b in Running(false))
			{
				b._started = true;
				IEnumerator coroutine = Send(b, "Start") as IEnumerator;
				if (coroutine != null) { _coroutines.Add(coroutine); Step(coroutine); }
			}
			foreach (Behaviour b in Running(true)) { Send(b, "Update"); }
			foreach (IEnumerator coroutine in waiting) { Step(coroutine); }
			_drawn = new List<string>();
			GUI.BeginFrame();
			foreach (Behaviour b in Running(true))
			{
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
				Send(b, "OnGUI");
			}
			Controls = _drawn;
		}

		private static IEnumerable<Behaviour> Running(bool started)
		{
			List<Behaviour> running = _objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<Behaviour>()).ToList();
			return running.Where(b => b._started == started && b.enabled && b.gameObject.activeInHierarchy && _objects.Contains(b.gameObject));
		}

		private static void Step(IEnumerator coroutine)
		{
			if (!coroutine.MoveNext()) { _coroutines.Remove(coroutine); }
		}

		/// <summary>Awake for each component on an active GameObject and its children that has had none.</summary>
		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy) { return; }
			foreach (Component c in go._components.ToArray().Where(c => !c._awoken))
			{
				c._awoken = true;
				Send(c, "Awake");
			}
			foreach (Transform child in go.transform._children.ToArray()) { Awaken(child.gameObject); }
		}

		/// <summary>Calls a script's method by name, private ones too; a script's exception is logged, as the engine does.</summary>
		internal static object Send(object target, string methodName)
		{
			for (System.Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (method == null) { continue; }
				try { return method.Invoke(target, null); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
			}
			return null;
		}
	}
}
