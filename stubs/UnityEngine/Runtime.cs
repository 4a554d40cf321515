// Stand-in for the Unity 4 engine (not the engine itself): input, time, the application, saved
// prefs in playerprefs.txt, built-in resources and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public enum KeyCode {
		None, Space, Return, Escape,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input {
		static bool _down, _up;
		static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		internal static void Reset() {
			_down = _up = false;
			_keys.Clear();
			mousePosition = Vector3.zero;
		}

		internal static void NextFrame(bool down, bool up, List<KeyCode> keys) {
			_down = down;
			_up = up;
			_keys.Clear();
			_keys.UnionWith(keys);
		}

		/// <summary>
		/// Only button 0 can report a press here, while Unity reports every mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
	}

	public static class Time {
		/// <summary>
		/// A fixed 0.02 s here, while Unity gives the real time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
	}

	/// <summary>Integers by key, saved as key=value lines in playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs {
		const string FileName = "playerprefs.txt";
		static Dictionary<string, int> _values = new Dictionary<string, int>();

		internal static void Load() {
			_values = new Dictionary<string, int>();
			if (!File.Exists(FileName)) return;
			foreach (string line in File.ReadAllLines(FileName)) {
				int eq = line.IndexOf('=');
				if (eq > 0 && int.TryParse(line.Substring(eq + 1).Trim(), out int v)) _values[line.Substring(0, eq).Trim()] = v;
			}
		}

		public static int GetInt(string key) { return _values.TryGetValue(key, out int v) ? v : 0; }

		public static void SetInt(string key, int value) { _values[key] = value; }

		public static void Save() {
			var lines = new List<string>();
			foreach (var pair in _values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FileName, lines);
		}

		public static void DeleteAll() {
			_values.Clear();
			File.WriteAllText(FileName, string.Empty);
		}
	}

	public static class Resources {
		public static Object GetBuiltinResource(Type type, string path) {
			// Makes a fresh empty object named after the path, while Unity loads the built-in
			// asset.
			var resource = (Object)Activator.CreateInstance(type);
			resource.name = path;
			return resource;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}
}
