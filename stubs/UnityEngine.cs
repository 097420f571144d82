// Stand-in for the Unity engine: only what the game's scripts and the start call. Not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g != null) {
				GameObject.live.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
				g.components.Clear();
			} else if (o is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		// no scene is ever unloaded here
		public static void DontDestroyOnLoad(Object o) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in GameObject.live)
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component { }

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public GameObject() { live.Add(this); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// calls the method of that name on each component, whatever its access, as Unity calls Start and OnDisable
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(c, null);
			}
		}
	}

	public class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

namespace UnityEngine.UI { }
