// Stand-in for the Unity engine's scene objects (UnityEngine.Object, Component, GameObject, Transform):
// the engine is a host that is not rebuilt, only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Clones a GameObject with its children and components; the clone's fields that referred to
		/// objects inside the original point at their clones.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = Copy(source, clones);
			foreach (KeyValuePair<Object, Object> pair in clones)
			{
				for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object target = field.GetValue(pair.Value) as Object;
						if (target != null && clones.ContainsKey(target)) { field.SetValue(pair.Value, clones[target]); }
					}
				}
			}
			clone.SetActive(source.activeSelf);
			return clone;
		}

		private static GameObject Copy(GameObject source, Dictionary<Object, Object> clones)
		{
			GameObject go = new GameObject(source.name);
			go._active = false;
			clones[source] = go;
			clones[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			foreach (Component component in source._components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)component.MemberwiseClone();
				copy._awoken = copy._started = false;
				go._components.Add(copy);
				clones[component] = copy;
			}
			foreach (Transform child in source.transform._children)
			{
				GameObject childCopy = Copy(child.gameObject, clones);
				childCopy._active = child.gameObject._active;
				childCopy.transform.parent = go.transform;
			}
			return go;
		}

		/// <summary>
		/// This removes the object at once and sends no OnDestroy, whereas Unity delays destruction
		/// until after the current Update loop and then calls OnDestroy. A destroyed object here
		/// also does not compare equal to null as it does in Unity.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) { ((Component)obj).gameObject._components.Remove((Component)obj); return; }
			go.transform.parent = null;
			foreach (Component c in go.GetComponentsInChildren<Transform>(true)) { Host._objects.Remove(c.gameObject); }
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Host._objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<T>()).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool _awoken;
		internal bool _started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		internal List<Transform> _children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) { _parent._children.Remove(this); }
				_parent = value;
				if (value != null) { value._children.Add(this); }
				Host.Awaken(gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _active = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			_components.Add(transform);
			Host._objects.Add(this);
		}

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			_active = value;
			Host.Awaken(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!_components.Any(c => required._type.IsInstanceOfType(c))) { AddComponent(required._type); }
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			_components.Add(component);
			Host.Awaken(this);
			return component;
		}

		public T GetComponent<T>()
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(_components.OfType<T>());
				foreach (Transform child in transform._children) { found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive)); }
			}
			return found.ToArray();
		}

		/// <summary>
		/// A method that no component has is silently ignored here, whereas Unity's SendMessage by
		/// default logs an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in _components.ToArray()) { Host.Send(c, methodName); }
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type _type;

		public RequireComponent(Type requiredComponent) { _type = requiredComponent; }
	}

	public class HideInInspector : Attribute
	{
	}
}
