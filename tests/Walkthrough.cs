using System.Globalization;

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

	/// <summary>Opens the last chimney's present and waits for the spending screen.</summary>
	public const string OpenLastPresent = "mouse 25 1.5\nframes 2\nclick\nframes 300";
}
