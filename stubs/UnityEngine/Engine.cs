// Stand-in for the Unity player: the scene, the frame loop and messages, and Application, Time, Screen, PlayerPrefs and Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine: it registers scenes, runs frames and reads the log.
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<string> log = new List<string>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int holdAwake;
		internal static string pendingLevel;
		public static bool quit;

		public static void AddScene(string name, Action build)
		{
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			builders[name] = build;
		}

		// A level whose loading builds another scene, as a loading screen does.
		public static void AddAlias(string alias, string name) { aliases[alias] = name; }

		internal static string SceneName(int index) { return sceneNames[index]; }

		// Objects made inside build are not woken until it returns: the host sets their fields first.
		public static void Build(Action build)
		{
			holdAwake++;
			try { build(); }
			finally { holdAwake--; }
		}

		// Clears what an earlier start left: the scene, the log, a pending level, the network and the time scale.
		public static void Reset()
		{
			ClearScene();
			log.Clear();
			pendingLevel = null;
			quit = false;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Network.Reset();
		}

		public static bool LoadScene(string name)
		{
			Action build;
			if (aliases.ContainsKey(name)) name = aliases[name];
			if (!builders.TryGetValue(name, out build))
			{
				Log("level " + name + " is not in the sources: the scene stays");
				return false;
			}
			ClearScene();
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneNames.IndexOf(name);
			Time.LevelLoaded();
			Build(build);
			foreach (GameObject g in scene.ToArray())
				if (g.transform.parent == null) AwakenAll(g);
			return true;
		}

		static void ClearScene()
		{
			foreach (GameObject g in scene.ToArray()) Kill(g);
			doomed.Clear();
		}

		public static IEnumerable<GameObject> Objects { get { return scene.Where(g => g.activeInHierarchy); } }
		public static GameObject Find(string name) { return Objects.FirstOrDefault(g => g.name == name); }

		internal static void AddToScene(GameObject g) { scene.Add(g); }
		internal static void RemoveFromScene(GameObject g) { scene.Remove(g); }

		public static void Log(string text) { log.Add(text); }
		public static List<string> TakeLog()
		{
			var taken = new List<string>(log);
			log.Clear();
			return taken;
		}

		// One frame; true when a level was loaded at its end.
		public static bool Frame()
		{
			Time.Advance();
			// FixedUpdate runs once a frame here and not at all at time scale 0; Unity runs it
			// once for each fixed step that fits in the frame.
			if (Time.timeScale > 0) Phase("FixedUpdate");
			Phase("Update");
			Network.Sync();
			// As in the engine, a frame with an input event has one OnGUI pass for the event and one to repaint.
			bool input = GUI.HasInput;
			GUI.BeginFrame();
			Phase("OnGUI");
			GUI.EndFrame();
			if (input)
			{
				GUI.BeginFrame();
				Phase("OnGUI");
			}
			foreach (var due in doomed.ToArray())
				if (due.Value <= Time.time + 0.0001f)
				{
					doomed.Remove(due);
					Kill(due.Key);
				}
			Input.EndFrame();
			string level = pendingLevel;
			pendingLevel = null;
			return level != null && LoadScene(level);
		}

		static void Phase(string message)
		{
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b == null || !Live(b)) continue;
					if (!b.awoken) Awaken(b);
					if (!b.started)
					{
						b.started = true;
						Call(b, "Start");
					}
					if (Live(b)) Call(b, message);
				}
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject && b.gameObject.activeInHierarchy; }

		internal static void Awaken(Component c)
		{
			var b = c as MonoBehaviour;
			if (holdAwake > 0 || b == null || b.awoken || b.gameObject.isPrefab || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void AwakenAll(GameObject root)
		{
			foreach (GameObject g in root.Hierarchy())
				foreach (Component c in g.components.ToArray()) Awaken(c);
		}

		// A message is found by name on public and private methods; what it throws is logged and the frame goes on.
		internal static void Call(Component target, string message, params object[] arguments)
		{
			MethodInfo method = Method(target.GetType(), message);
			if (method != null) Invoke(target, method, (arguments ?? new object[0]).Concat(new object[2]).Take(method.GetParameters().Length).ToArray());
		}

		internal static void Broadcast(string message, object argument)
		{
			foreach (GameObject g in Objects.ToList()) g.SendMessage(message, argument);
		}

		internal static void Invoke(Component target, MethodInfo method, object[] arguments)
		{
			try { method.Invoke(target, arguments); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Log(inner.GetType().Name + " in " + target.GetType().Name + "." + method.Name + ": " + inner.Message);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				methods[(type, name)] = method;
			}
			return method;
		}

		internal static void ScheduleDestroy(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void Kill(Object obj)
		{
			if (obj is GameObject root)
			{
				root.transform.Attach(null);
				foreach (GameObject g in root.Hierarchy().ToList())
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					scene.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		// Not Android on this host; a test may set it.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(string name)
		{
			Engine.Log("LoadLevel " + name);
			Engine.pendingLevel = name;
		}

		public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }
		/// <summary>
		/// LoadLevelAsync returns nothing here and loads at the frame's end like LoadLevel. Unity
		/// instead loads over later frames and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		/// <summary>
		/// OpenURL only logs here; Unity opens the address in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

		public static void Quit()
		{
			// Quit only logs and sets the host's quit flag; Unity ends the player.
			Engine.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public const float step = 0.02f;
		static double now, sinceLoad;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } }
		/// <summary>
		/// A fixed 0.02 s times timeScale, unlike Unity, where deltaTime is the measured length of
		/// the frame.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }

		internal static void Advance()
		{
			now += deltaTime;
			sinceLoad += deltaTime;
		}

		internal static void LevelLoaded() { sinceLoad = 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960×640, unlike Unity, which reports the real window or device size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	// Kept in a plain key=value file in the working folder, so saved values survive a restart.
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null) Reload();
				return values;
			}
		}

		public static void Reload()
		{
			values = new Dictionary<string, int>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int at = line.LastIndexOf('=');
				if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
			}
		}

		static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }

		public static IEnumerable<KeyValuePair<string, int>> All { get { return Values; } }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }

		/// <summary>
		/// Each SetInt rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { C = 99 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Fed by the host: axes, one key press a frame, one finger and the accelerometer.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touches = new List<Touch>();
		static string keyDown;
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxisRaw(string name) { return axes.TryGetValue(name, out float value) ? value : 0f; }
		/// <summary>
		/// Only the one key the host pressed this frame counts as down; Unity reports each key
		/// pressed in the frame.
		/// </summary>
		public static bool GetKeyDown(string key) { return keyDown == key; }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void PressKey(string key) { keyDown = key.ToLowerInvariant(); }

		// A finger goes down at a point (pixels from the bottom-left) and stays until it is lifted.
		public static void TouchDown(Vector2 position)
		{
			touches.Clear();
			touches.Add(new Touch { position = position, phase = TouchPhase.Began });
		}

		public static void Lift()
		{
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Ended };
		}

		public static void Reset()
		{
			axes.Clear();
			touches.Clear();
			keyDown = null;
			acceleration = Vector3.zero;
		}

		internal static void EndFrame()
		{
			keyDown = null;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
		}
	}
}
