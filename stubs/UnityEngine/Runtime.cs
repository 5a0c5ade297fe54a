// Stand-in for the Unity engine: time, input, logging, stored preferences, scene loading and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public static class Time
	{
		public static float deltaTime { get { return 0.05f; } }
		internal static float time;
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

		// The player holds an axis at a value until it is set again.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Path.GetTempPath(), "unity-data");
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}
	}

	// Kept in prefs.txt in the data folder, one key=value a line.
	public static class PlayerPrefs
	{
		static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, int> read()
		{
			if (!File.Exists(file)) return new Dictionary<string, int>();
			return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static bool HasKey(string key) { return read().ContainsKey(key); }
		public static int GetInt(string key) { return read().TryGetValue(key, out int v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			var prefs = read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class AsyncOperation
	{
		internal Action load;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	// What the engine's player does each frame, and a mouse click on the board.
	public static class PlayerLoop
	{
		internal static bool loading;
		internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour script, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		internal static List<(Object target, float due)> destroys = new List<(Object, float)>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			// A scene load reaches 90% in one frame and switches the scene in the next.
			foreach (AsyncOperation op in loads.ToList())
			{
				if (op.progress < 0.9f)
				{
					op.progress = 0.9f;
					continue;
				}
				loads.Remove(op);
				op.load();
				op.progress = 1;
				op.isDone = true;
			}
			foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.script) call(invoke.script, invoke.method);
			}
			foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(destroy);
				Object.Destroy(destroy.target);
			}
			foreach (var routine in routines.ToList())
			{
				if (!routine.script || !routine.script.gameObject.activeInHierarchy || !run(() => routine.routine.MoveNext()))
					routines.Remove(routine);
			}
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts.Where(s => s && s.enabled && !s.started))
			{
				s.started = true;
				call(s, "Start");
			}
			foreach (string method in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour s in scripts.Where(s => s && s.enabled && s.started && s.gameObject.activeInHierarchy))
					call(s, method);
		}

		// A ray straight down finds the top collider on any layer; its object's scripts get OnMouseDown.
		public static GameObject Click(float x, float z)
		{
			if (!Physics.Raycast(new Vector3(x, 100, z), Vector3.up * -1, out RaycastHit hit, 1000, -1)) return null;
			foreach (MonoBehaviour s in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
				call(s, "OnMouseDown");
			return hit.collider.gameObject;
		}

		internal static void awake(Component c)
		{
			if (loading || c.awoken || c.destroyed || !(c is MonoBehaviour)) return;
			c.awoken = true;
			call(c, "Awake");
		}

		// A script's own method of that name with no parameters, private ones too; its errors are printed, as the engine logs them.
		static void call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) run(() => m.Invoke(c, null));
		}

		static bool run(Func<object> action)
		{
			try { return action() is bool b && b; }
			catch (Exception e) { Console.WriteLine(e.InnerException ?? e); return false; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		static int active;

		// The player registers the code that builds each scene.
		public static Dictionary<int, Action> builders = new Dictionary<int, Action>();

		public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

		// All but the kept objects go; the new scene is built whole and wakes before any Start.
		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (GameObject g in GameObject.all.Where(g => !g.transform.parent && !g.kept).ToList()) Object.Destroy(g);
			active = sceneBuildIndex;
			PlayerLoop.loading = true;
			builders[sceneBuildIndex]();
			PlayerLoop.loading = false;
			foreach (GameObject g in GameObject.all.Where(g => !g.transform.parent).ToList()) g.awake();
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation { load = () => LoadScene(sceneBuildIndex) };
			PlayerLoop.loads.Add(op);
			return op;
		}
	}
}
