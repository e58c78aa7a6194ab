// Stand-in for the Unity engine: the player loop and the hooks by which the start and the tests drive it
// (scenes, frames, pointer, keys, tilt, platform, screen, event log), with Time, Input, Screen and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Return, Escape }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum ScreenOrientation { LandscapeLeft }

	public class GuiDraw
	{
		public string kind, name;
		public Rect rect;
	}

	public static class Host
	{
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static List<string> events = new List<string>();
		public static Action<string> printer;
		public static List<GuiDraw> draws = new List<GuiDraw>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int pendingLevel = -1;
		static List<Component> toAwake;

		internal static bool held, down, up, moved;
		internal static Vector3 pointer;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static void Log(string e)
		{
			events.Add(e);
			if (printer != null)
				printer(e);
		}

		// Empties the world and the clock, and reads the PlayerPrefs file anew.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				Object.Destroy(g);
			coroutines.Clear();
			events.Clear();
			draws.Clear();
			Physics.contacts.Clear();
			pendingLevel = -1;
			Time.time = Time.timeSinceLevelLoad = 0;
			held = down = up = moved = false;
			keysDown.Clear();
			keysUp.Clear();
			Input.acceleration = Vector3.zero;
			PlayerPrefs.Load();
		}

		public static void LoadLevel(int level)
		{
			Application.LoadLevel(level);
			Frame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.001f; t += Time.deltaTime)
				Frame();
		}

		public static void PointerDown(float x, float y) { pointer = new Vector3(x, y, 0); held = down = true; Frame(); }
		public static void PointerMove(float x, float y) { pointer = new Vector3(x, y, 0); moved = true; Frame(); }
		public static void PointerUp() { held = false; up = true; Frame(); }
		public static void Tap(float x, float y) { PointerDown(x, y); PointerUp(); }
		public static void Key(KeyCode key)
		{
			keysDown.Add(key);
			Frame();
			keysUp.Add(key);
			Frame();
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			if (down || pendingLevel >= 0)
				GUI.hot = null;
			if (pendingLevel >= 0)
				Load();
			draws.Clear();
			foreach (MonoBehaviour b in Behaviours(null))
			{
				if (!b.started && Alive(b))
				{
					b.started = true;
					b.Call("Start");
				}
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.wakeAt <= Time.time + 0.0001f && coroutines.Contains(c) && Alive(c.owner))
					Step(c);
			}
			// Physics steps once a frame here, after Update and the coroutines, whereas Unity runs
			// its fixed-step physics before Update.
			Physics.Step();
			Each("LateUpdate");
			Each("OnGUI");
			down = up = moved = false;
			keysDown.Clear();
			keysUp.Clear();
		}

		static void Load()
		{
			foreach (GameObject g in objects.ToArray())
				Object.Destroy(g);
			coroutines.Clear();
			Physics.contacts.Clear();
			Application.loadedLevel = pendingLevel;
			pendingLevel = -1;
			Time.timeSinceLevelLoad = 0;
			Log("level " + Application.loadedLevel);
			toAwake = new List<Component>();
			Action build;
			if (scenes.TryGetValue(Application.loadedLevel, out build))
				build();
			List<Component> built = toAwake;
			toAwake = null;
			foreach (Component c in built)
				if (c.gameObject.activeInHierarchy)
					Awake(c);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours(message))
				if (b.started && Alive(b))
					b.Call(message);
		}

		static List<MonoBehaviour> Behaviours(string message)
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => message == null || b.Has(message)).ToList();
		}

		static bool Alive(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (toAwake != null)
				toAwake.Add(c);
			else if (b != null && !b.awoken)
			{
				b.awoken = true;
				b.Call("Awake");
			}
		}

		internal static void AwakeAll(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				Awake(c);
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf)
					AwakeAll(t.gameObject);
		}

		internal static Type TypeOf(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, name = name, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.wakeAt = Time.time + (w != null ? w.seconds : Time.deltaTime);
		}
	}

	public static class Time
	{
		/// <summary>
		/// The step is fixed, unlike Unity, where it varies from frame to frame.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static float timeSinceLevelLoad;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.pointer; } }
		public static Vector3 acceleration;
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.up; }
		/// <summary>
		/// Only button 0 ever reads as held; other buttons always give false, unlike Unity, which
		/// reports each mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Host.held; }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
		public static bool GetKeyDown(string key) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), key, true)); }

		public static int touchCount
		{
			// Touches are reported only on Android, unlike Unity, which reports them on any touch
			// device, iOS included.
			get { return Application.platform == RuntimePlatform.Android && (Host.held || Host.up) ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			t.position = Host.pointer;
			t.phase = Host.down ? TouchPhase.Began : Host.up ? TouchPhase.Ended : Host.moved ? TouchPhase.Moved : TouchPhase.Stationary;
			return t;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static ScreenOrientation orientation;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel = -1;
		/// <summary>
		/// Only WindowsEditor counts, unlike Unity, where any editor, OSXEditor included, gives
		/// true.
		/// </summary>
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor; } }
		public static void LoadLevel(int level) { Host.pendingLevel = level; }
		public static void OpenURL(string url) { Host.Log("url " + url); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Host.Log("vibrate"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	// The Android Java bridge: an object stands for an instance of the named Java class; calls are logged.
	public class AndroidJavaObject
	{
		internal string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string method, params object[] args)
		{
			// Nothing reaches Java; the call is only logged.
			Host.Log("android " + className + "." + method + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string method)
		{
			// The method name is ignored and a new object named after this class is returned,
			// unlike Unity, which calls the static Java method and returns its result.
			return (T)(object)new AndroidJavaObject(className);
		}
	}
}
