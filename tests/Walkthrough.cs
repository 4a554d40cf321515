using System.Globalization;
using System.Linq;

/// <summary>The player's commands for the moves a level asks for.</summary>
public static class Walkthrough {
	/// <summary>Aims 45 degrees up and right of the sweep at x and holds the button for the frames given.</summary>
	public static string Jump(float fromX, int hold = 34) {
		return string.Format(CultureInfo.InvariantCulture, "mouse {0} 3.5\nframes 1\ndown\nframes {1}\nup\nframes 150", fromX + 3, hold);
	}

	/// <summary>Hovers the chimney at x and clicks it.</summary>
	public static string Clean(float x) {
		return string.Format(CultureInfo.InvariantCulture, "mouse {0} -0.5\nframes 1\nclick\nframes 100", x);
	}

	public const string ClickThroughNote = "frames 110\nclick";

	/// <summary>From a new game's start to the tutorial's first chimney.</summary>
	public const string ToTutorial = "frames 400";

	/// <summary>The tutorial from its first chimney to its last, with both pairs of notes read.</summary>
	public static string TutorialToLastChimney() {
		return string.Join("\n", Jump(0), Clean(5), Jump(5.17f), Clean(10), Jump(10.3f, 33), Clean(15),
			ClickThroughNote, ClickThroughNote, Jump(15.2f), Clean(20), Jump(20.5f, 32), Clean(25),
			ClickThroughNote, ClickThroughNote);
	}

	/// <summary>Clicks the last chimney's present.</summary>
	public const string ClickLastPresent = "mouse 25 1.5\nframes 2\nclick";

	/// <summary>Opens the last chimney's present and waits for the spending screen.</summary>
	public const string OpenLastPresent = ClickLastPresent + "\nframes 300";
}

/// <summary>Reads where things are in the level and aims the sweep's jumps at the next chimney.</summary>
public static class LevelPlay {
	static float[] Position(string line) {
		string[] parts = line.Split(' ');
		return new[] { float.Parse(parts[parts.Length - 4], CultureInfo.InvariantCulture), float.Parse(parts[parts.Length - 3], CultureInfo.InvariantCulture) };
	}

	public static float[] Player(Session game) { return Position(game.Lines("where Player(Clone)")[0]); }

	/// <summary>The nearest chimney ahead of the sweep.</summary>
	public static float[] NextChimney(Session game) {
		float x = Player(game)[0];
		float[] best = null;
		foreach (string line in game.Lines("where Chimney(Clone)")) {
			float[] c = Position(line);
			if (c[0] > x + 1.5f && (best == null || c[0] < best[0])) best = c;
		}
		return best;
	}

	/// <summary>The chimney the sweep stands on.</summary>
	public static float[] Current(Session game) {
		float x = Player(game)[0];
		return game.Lines("where Chimney(Clone)").Select(Position).OrderBy(c => System.Math.Abs(c[0] - x)).First();
	}

	/// <summary>Frames of holding that carry a 45-degree jump dx along, landing drop lower.</summary>
	public static int Hold(float dx, float drop) {
		int best = 0;
		float bestError = float.MaxValue;
		for (int hold = 1; hold < 57; hold++) {
			double v = (1 + 0.25 * (hold + 1)) * 0.7305 / System.Math.Sqrt(2);
			double t = (v + System.Math.Sqrt(v * v + 2 * 9.81 * drop)) / 9.81;
			double error = System.Math.Abs(v * t - dx);
			if (error < bestError) { bestError = (float)error; best = hold; }
		}
		return best;
	}

	/// <summary>Jumps onto the next chimney, or short of it by the distance given, and runs the frames given after the release.</summary>
	public static void JumpToNext(Session game, float shortBy = 0, int after = 150) {
		float[] from = Player(game), to = NextChimney(game);
		game.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}\nframes 1\ndown\nframes {2}\nup\nframes {3}",
			from[0] + 3, from[1] + 3, Hold(to[0] - from[0] - shortBy, from[1] - 0.5f - to[1]), after));
	}

	/// <summary>Hovers the chimney the sweep stands on and clicks it.</summary>
	public static string Search(Session game) {
		float[] c = Current(game);
		return game.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}\nframes 1\nclick\nframes 1\nshow", c[0], c[1] - 1));
	}

	/// <summary>Hovers the present on the chimney the sweep stands on and clicks it.</summary>
	public static string OpenPresent(Session game) {
		float[] c = Current(game);
		return game.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}\nframes 1\nclick\nframes 60\nshow", c[0], c[1] + 1.5f));
	}

	/// <summary>A game saved with the prefs given, through the day screen and the map onto the first area.</summary>
	public static Session FirstArea(string prefs, int seed) {
		var game = new Session("firstTime=1 " + prefs);
		game.Do("seed " + seed + "\nframes 400\npoint MapArea0\nclick\nframes 120");
		return game;
	}
}
