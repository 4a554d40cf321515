/*
 * Plays the first area with prefs that pick bonus type 4, which the map test lists as pesky elves,
 * and follows the elf by its x position. The elf lands on the next chimney after the first jump
 * and keeps ahead for three more landings. It then waits and can be caught with a click for three
 * items. A click made before reaching its chimney catches nothing, and a fall while it is out
 * removes it.
 */
using System.Linq;
using Xunit;
using static LevelPlay;

public class ElfTests {
	const string PeskyElvesHere = "currentObjective=3 bonusObjectiveLocation=0 bonusObjectiveType=4";

	/// <summary>
	/// Takes x from the second space-separated field of the first "where" line, read with the
	/// invariant culture; NaN means no elf is found, and the tests use that to mean the elf is
	/// gone.
	/// </summary>
	static float ElfX(Session game) {
		string[] lines = game.Lines("where Elf(Clone)");
		return lines.Length == 0 ? float.NaN : float.Parse(lines[0].Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void ElfJumpsAheadOnEachLandingThenWaitsToBeCaught() {
		using (var game = FirstArea(PeskyElvesHere, 1)) {
			JumpToNext(game);
			float elf = ElfX(game);
			Assert.Equal(NextChimney(game)[0], elf, 2);
			for (int i = 0; i < 3; i++) {
				JumpToNext(game);
				float next = NextChimney(game)[0];
				Assert.InRange(ElfX(game), next - 0.1f, next + 2f);
				// Each of these landings must carry the elf more than 4 units past its previous
				// spot.
				Assert.True(ElfX(game) > elf + 4);
				elf = ElfX(game);
			}
			Assert.Contains("ClickToCatchText: Click To Catch", game.Do("show"));
			JumpToNext(game);
			// After four landings the elf stops, so the fifth jump leaves its x unchanged and
			// brings the player onto its chimney.
			Assert.Equal(elf, ElfX(game));
			int stored = Util.items_storage.Values.Sum();
			game.Do("point Elf(Clone)\nframes 1\nclick");
			// Right after the click, all three ElfItem objects are shown as on.
			Assert.All(game.Lines("where ElfItem0\nwhere ElfItem1\nwhere ElfItem2"), line => Assert.EndsWith(" on", line));
			game.Do("frames 30");
			Assert.True(float.IsNaN(ElfX(game)));
			// Thirty frames later the elf is gone, three items are added to storage, and three
			// entries are queued to store.
			Assert.Equal(stored + 3, Util.items_storage.Values.Sum());
			Assert.Equal(3, Util.itemsToStore.Count);
		}
	}

	[Fact]
	public void CatchingNeedsTheSweepOnTheElfsChimney() {
		using (var game = FirstArea(PeskyElvesHere, 1)) {
			for (int i = 0; i < 4; i++) JumpToNext(game);
			// Four landings leave the player one chimney short of the waiting elf, unlike the
			// catch above, which came after a fifth landing.
			game.Do("point Elf(Clone)\nframes 1\nclick\nframes 30");
			Assert.False(float.IsNaN(ElfX(game)));
			Assert.Empty(Util.itemsToStore);
		}
	}

	[Fact]
	public void FallWhileAnElfIsOutRemovesIt() {
		using (var game = FirstArea(PeskyElvesHere, 1)) {
			JumpToNext(game);
			Assert.False(float.IsNaN(ElfX(game)));
			// The jump with argument 3 ends in a fall, shown by the lost life, and the elf goes
			// with it.
			JumpToNext(game, 3);
			Assert.Contains("LivesText: x2", game.Do("show"));
			Assert.True(float.IsNaN(ElfX(game)));
		}
	}
}
