/*
 * Plays the tutorial level with Walkthrough's jump and clean commands. It checks where the sweep
 * is, the coin and chimney counters, the note texts and the move to the spending screen. Positions
 * come from the player's "where" line, whose second field is its x.
 */
using System.Linq;
using Xunit;
using static Walkthrough;

public class TutorialTests {
	/// <summary>
	/// Single throws unless there is exactly one player clone. Invariant culture keeps the decimal
	/// point parsing the same on every machine.
	/// </summary>
	static float PlayerX(Session game) {
		string line = game.Lines("where Player(Clone)").Single();
		return float.Parse(line.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void JumpLandsOnTheNextChimneyAndCleaningItPays() {
		using (var game = new Session()) {
			string start = game.Do(ToTutorial + "\nshow");
			Assert.Contains("scene 3", start);
			Assert.Contains("EventText: First day on the job?", start);
			Assert.Contains("ObjectiveText: Jump across the gap!", start);
			// Clicking the chimney at x 5 from the start pays nothing. After the jump lands near
			// it, the same click raises coins from 110 to 115.
			Assert.Contains("CoinsText: 110", game.Do(Clean(5) + "\nshow"));
			game.Do(Jump(0));
			Assert.InRange(PlayerX(game), 4.5f, 5.5f);
			string cleaned = game.Do(Clean(5) + "\nshow");
			Assert.Contains("CoinsText: 115", cleaned);
			Assert.Contains("ChimneyHoverText: Chimney cleaned (1/5)", cleaned);
			Assert.Contains("EventText: You get paid a little amount", cleaned);
			Assert.Contains("ObjectiveText: Clean the chimneys.", cleaned);
			Assert.Equal(115, Util.coins);
		}
	}

	[Fact]
	public void NotesOnChimneyThreeLeadThroughAndGiveTheControlsBack() {
		using (var game = new Session()) {
			game.Do(string.Join("\n", ToTutorial, Jump(0), Clean(5), Jump(5.17f), Clean(10), Jump(10.3f, 33), Clean(15)));
			Assert.Contains("NoteText: Merry Christmas Terrance!", game.Do("show"));
			// Each ClickThroughNote waits 110 frames and then clicks. The first click shows the
			// second note and the second click closes it, after which jumping works again.
			Assert.Contains("NoteText: I probably shouldn’t take this", game.Do(ClickThroughNote + "\nshow"));
			game.Do(ClickThroughNote);
			Assert.DoesNotContain("NoteText", game.Do("show"));
			game.Do(Jump(15.2f));
			Assert.InRange(PlayerX(game), 19.5f, 21f);
		}
	}

	[Fact]
	public void FallRespawnsOnTheLastCheckpointWithTheCountersKept() {
		using (var game = new Session()) {
			game.Do(string.Join("\n", ToTutorial, Jump(0), Clean(5), Jump(5.17f), Clean(10), Jump(10.3f, 33), Clean(15),
				ClickThroughNote, ClickThroughNote, Jump(15.2f), Clean(20)));
			// A 20-frame hold from x 20.5 falls short. After 100 more frames the sweep is back
			// near x 15 with the counters unchanged.
			game.Do(Jump(20.5f, 20) + "\nframes 100");
			Assert.InRange(PlayerX(game), 14.9f, 15.1f);
			string shown = game.Do("show");
			Assert.Contains("CoinsText: 130", shown);
			Assert.Contains("ChimneyHoverText: Chimney cleaned (3/5)", shown);
			game.Do(Jump(15));
			Assert.InRange(PlayerX(game), 19.5f, 21f);
			game.Do(Clean(20));
			// Cleaning x 20 a second time keeps coins at 130, so a chimney pays only once.
			Assert.Equal(130, Util.coins);
			game.Do(string.Join("\n", Jump(20.5f, 32), Clean(25), ClickThroughNote, ClickThroughNote, OpenLastPresent));
			Assert.Contains("scene 6", game.Do("show"));
		}
	}

	[Fact]
	public void LastPresentGoesToTheAlmanacAndTheDayEndsAtTheSpendingScreen() {
		using (var game = new Session()) {
			game.Do(ToTutorial + "\n" + TutorialToLastChimney());
			Assert.Contains("ObjectiveText: Steal the present.", game.Do("show"));
			Assert.Equal(0, Util.items_storage.Values.First());
			Assert.Contains("PresentAnimation 25.00 4.00 -1.00", game.Do(ClickLastPresent + "\nwhere PresentAnimation"));
			Assert.Contains("scene 6", game.Do("frames 300\nshow"));
			// The first storage slot goes from 0 to 1 once the spending screen is reached, and
			// coins end at 135, which is 110 plus five cleaned chimneys at 5 each.
			Assert.Equal(1, Util.items_storage.Values.First());
			Assert.Equal(135, Util.coins);
		}
	}
}
