using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game, as `dotnet run --project stubs/Player` would make it: a working folder of
/// its own (with the playerprefs.txt given), the game's static state as a new process has it, and
/// the player's typed commands.
/// </summary>
public sealed class Session : IDisposable {
	static Dictionary<FieldInfo, object> _initial;
	readonly string _previous = Directory.GetCurrentDirectory();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

	public Session(string prefs = null) {
		Directory.CreateDirectory(Folder);
		if (prefs != null) File.WriteAllText(Path.Combine(Folder, "playerprefs.txt"), prefs.Replace(' ', '\n'));
		Directory.SetCurrentDirectory(Folder);
		ResetGameStatics();
		Program.Start();
	}

	static void ResetGameStatics() {
		if (_initial == null) {
			_initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(LoadingMain).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)) {
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) _initial[f] = f.GetValue(null);
			}
		}
		foreach (var pair in _initial) pair.Key.SetValue(null, pair.Value);
	}

	/// <summary>Runs the commands, one a line, and returns what the player printed.</summary>
	public string Do(string commands) {
		var output = new StringWriter();
		foreach (string line in commands.Split('\n')) Program.Execute(line, output);
		return output.ToString();
	}

	/// <summary>How many lines of the text are exactly the line given.</summary>
	public static int Count(string text, string line) { return text.Split('\n').Count(l => l == line); }

	public string[] Lines(string commands) { return Do(commands).Split('\n', StringSplitOptions.RemoveEmptyEntries); }

	/// <summary>A saved value from playerprefs.txt, or null when absent.</summary>
	public string Saved(string key) {
		string file = Path.Combine(Folder, "playerprefs.txt");
		if (!File.Exists(file)) return null;
		string line = File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith(key + "="));
		return line == null ? null : line.Substring(key.Length + 1);
	}

	public void Dispose() {
		Directory.SetCurrentDirectory(_previous);
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}
}
