// Stand-in for Unity's Time, Input, Application, SceneManagement and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance(float step) { frameCount++; deltaTime = step * timeScale; time += deltaTime; }
		internal static void Reset() { timeScale = 1f; deltaTime = time = 0f; frameCount = 0; }
	}

	public enum KeyCode { A = 97, D = 100, S = 115, W = 119 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
		public static int touchCount => Engine.touches.Length;
		public static Touch[] touches => Engine.touches;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool additive;
		internal int frame = Time.frameCount;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }

		// a single load rises to 0.9 over a few frames, then waits for allowSceneActivation
		internal void Tick()
		{
			if (frame == Time.frameCount) return;
			// Additive loads here skip the rise to 0.9 and finish on the next tick even with
			// allowSceneActivation false, unlike Unity, where an additive load also holds at 0.9
			// until activation is allowed.
			if (!additive && progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
			if (!additive && !allowSceneActivation) return;
			Engine.operations.Remove(this);
			if (additive) Engine.Build(scene); else Engine.LoadScene(Engine.IndexOf(scene));
			progress = 1f;
			isDone = true;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel => Engine.activeIndex;
		public static void LoadLevel(int index) => Engine.operations.Add(new AsyncOperation { scene = Engine.Name(index), progress = 0.9f });
		public static AsyncOperation LoadLevelAsync(int index) => SceneManagement.SceneManager.LoadSceneAsync(index);
		public static void Quit() => Engine.quitRequested = true;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		// kept in memory, and in a plain file ("key<TAB>type<TAB>value" lines) when the host names one
		internal static void Use(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();

		/// <summary>
		/// With no file named through Use, nothing outlives the process, unlike Unity, which writes
		/// the values to the platform's own storage.
		/// </summary>
		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.OrderBy(kv => kv.Key).Select(kv => kv.Key + "\t" +
				(kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		internal static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(kv => kv.Key);
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			var op = new AsyncOperation { scene = Engine.Name(sceneBuildIndex) };
			Engine.operations.Add(op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation { scene = sceneName, additive = mode == LoadSceneMode.Additive };
			Engine.operations.Add(op);
			return op;
		}

		/// <summary>
		/// This always returns true, where Unity returns false for a scene it cannot unload.
		/// </summary>
		public static bool UnloadScene(string sceneName) { Engine.Unload(sceneName); return true; }
	}
}
