// Stand-in for the Unity engine: immediate-mode GUI, input, settings, and the engine's loop that loads scenes
// and runs frames. The host (example/) registers the scenes, feeds input and presses buttons.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	// Nothing is drawn: what a frame's OnGUI draws is kept in Engine.gui as text.
	public static class GUI
	{
		public static Color color = Color.white;

		// True in the frame in which the host pressed the button with this text.
		public static bool Button(Rect position, string text)
		{
			Engine.drawing.Add("button " + text);
			return text == Engine.pressed;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.drawing.Add("label " + text);
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.drawing.Add("texture " + color);
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
	}

	// Set by the host: the mouse in screen pixels (origin bottom left) and whether the left button is held.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool leftButton;

		public static bool GetMouseButton(int button)
		{
			return button == 0 && leftButton;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		// The scene loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.nextScene = name;
		}
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return s_ints.ContainsKey(key); }
		public static int GetInt(string key) { return s_ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { s_ints[key] = value; }
		public static void DeleteAll() { s_ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	// The engine's part: scenes by name, the scene's objects in the order they were made, and the frame.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static List<string> drawing = new List<string>();
		internal static string nextScene;
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		public static string scene;				// the scene loaded last
		public static string pressed;			// the button text pressed in the next frame
		public static List<string> gui = new List<string>();	// what OnGUI drew in the last frame

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void Register(string name, Action build)
		{
			s_scenes[name] = build;
		}

		// Every scene object goes, the scene's builder makes the new ones.
		public static void Load(string name)
		{
			foreach (GameObject g in objects)
				g.destroyed = true;
			objects.Clear();
			doomed.Clear();
			scene = name;
			s_scenes[name]();
		}

		// Marks an object made by a builder as a prefab: never updated or found, only copied by Instantiate.
		public static void Prefab(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform)
				Prefab(child.gameObject);
		}

		public static void Frame()
		{
			GameObject[] now = objects.ToArray();
			foreach (Component c in Components(now))
				if (!c.awoken)
				{
					c.awoken = true;
					Call(c, "Awake");
				}
			foreach (Component c in Components(now))
				if (!c.started)
				{
					c.started = true;
					Call(c, "Start");
				}
			foreach (Component c in Components(now))
				Call(c, "Update");
			drawing = new List<string>();
			foreach (Component c in Components(objects.ToArray()))
				if (c.started)
					Call(c, "OnGUI");
			gui = drawing;
			pressed = null;
			foreach (GameObject g in doomed.ToArray())
				Remove(g);
			doomed.Clear();
			if (nextScene != null)
			{
				string s = nextScene;
				nextScene = null;
				Load(s);
			}
		}

		// Calls a method, as a uGUI button's OnClick does, on the object's components that have it.
		public static bool Send(GameObject g, string method)
		{
			bool found = false;
			foreach (Component c in g.components.ToArray())
				found |= Call(c, method);
			return found;
		}

		static IEnumerable<Component> Components(GameObject[] gs)
		{
			foreach (GameObject g in gs)
				foreach (Component c in g.components.ToArray())
					yield return c;
		}

		// As Unity does, an exception in a script is logged and the frame goes on.
		static bool Call(Component c, string name)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			s_methods[(type, name)] = m;
			return m;
		}

		static void Remove(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			g.transform.Detach();
			foreach (Transform child in g.transform)
				Remove(child.gameObject);
		}

		// As Unity's serializer does: no null GUIStyle in a component's fields, nor in [Serializable] structs and their arrays.
		internal static void Serialize(object o)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (f.FieldType == typeof(GUIStyle) && v == null)
						f.SetValue(o, new GUIStyle());
					else if (Serialized(f.FieldType))
					{
						Serialize(v);
						f.SetValue(o, v);
					}
					else if (v is Array a && Serialized(f.FieldType.GetElementType()))
						for (int i = 0; i < a.Length; i++)
						{
							object e = a.GetValue(i);
							Serialize(e);
							a.SetValue(e, i);
						}
				}
		}

		static bool Serialized(Type t)
		{
			return t.IsValueType && !t.IsPrimitive && t.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
