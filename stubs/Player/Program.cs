// Stand-in for the Unity engine's player (not the engine itself): starts the game at scene 0,
// runs the frames and takes the player's mouse and keys as typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Execute(line, Console.Out)) break;
		}
	}

	/// <summary>Loads scene 0, as the engine does when the game starts.</summary>
	public static void Start() {
		Engine.SceneBuilder = Scenes.Build;
		Engine.Start(0);
	}

	/// <summary>Runs one command; false once the player quits.</summary>
	public static bool Execute(string line, TextWriter output) {
		// Unlike the real player, which reads the mouse and keyboard live and runs frames on its
		// own clock, this stub takes input only as typed commands and advances frames only on
		// "frames", "click" and "key".
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0]) {
			case "frames":
				int n = words.Length > 1 ? int.Parse(words[1]) : 1;
				for (int i = 0; i < n; i++) Engine.Frame();
				break;
			case "mouse":
				Camera cam = Camera.main;
				Vector3 screen = cam.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0));
				Engine.PointerTo(new Vector3(screen.x, screen.y, 0));
				break;
			case "point":
				PointAt(string.Join(" ", words.Skip(1)), output);
				break;
			case "screen":
				Engine.PointerTo(new Vector3(Number(words[1]), Screen.height - Number(words[2]), 0));
				break;
			case "down":
				Engine.PressButton();
				break;
			case "up":
				Engine.ReleaseButton();
				break;
			case "click":
				Engine.PressButton();
				Engine.Frame();
				Engine.ReleaseButton();
				Engine.Frame();
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Frame();
				break;
			case "show":
				Show(output);
				break;
			case "where":
				Where(string.Join(" ", words.Skip(1)), output);
				break;
			case "seed":
				UnityEngine.Random.seed = int.Parse(words[1]);
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
		}
		output.Flush();
		return true;
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void PointAt(string name, TextWriter output) {
		GameObject go = GameObject.Find(name);
		if (go == null) { output.WriteLine("no object " + name); return; }
		Vector3 target = go.transform.position;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null) target = target + box.center;
		Vector3 screen = Camera.main.WorldToScreenPoint(target);
		Engine.PointerTo(new Vector3(screen.x, screen.y, 0));
	}

	static void Show(TextWriter output) {
		output.WriteLine("scene " + Application.loadedLevel);
		foreach (GameObject go in Engine.LiveObjects) {
			TextMesh text = go.GetComponent<TextMesh>();
			Renderer r = go.GetComponent<Renderer>();
			if (text != null && r != null && r.enabled) output.WriteLine(go.name + ": " + text.text.Replace("\n", "\\n"));
		}
		foreach (string drawn in Engine.GuiLog) output.WriteLine("gui: " + drawn);
	}

	static void Where(string name, TextWriter output) {
		foreach (GameObject go in Engine.LiveObjects) {
			if (go.name != name) continue;
			Vector3 p = go.transform.position;
			Renderer r = go.GetComponent<Renderer>();
			string state = r == null ? "-" : r.enabled ? "on" : "off";
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:F2} {2:F2} {3:F2} {4}", name, p.x, p.y, p.z, state));
		}
	}
}
