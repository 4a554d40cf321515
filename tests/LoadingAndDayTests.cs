/*
 * Starts sessions with and without saved prefs and checks the loading and day screens. The game
 * builds a 50-item catalogue, shows day 4, and saves a new game's values. Hover text explains the
 * needs and clears off them. After 400 frames the game moves on, to the tutorial, scene 3, for a
 * new game and to the map, scene 1, otherwise.
 */
using Xunit;

public class LoadingAndDayTests {
	[Fact]
	public void StartBuildsTheCatalogueAndLoadsTheDayScreen() {
		using (var game = new Session()) {
			game.Do("frames 2");
			Assert.Equal(50, Util.items_storage.Count);
			Assert.Equal(4, UnityEngine.Application.loadedLevel);
		}
	}

	[Fact]
	public void NewGameStartsDayOneSavesItsNeedsAndGoesToTheTutorial() {
		using (var game = new Session()) {
			string shown = game.Do("frames 3\nshow");
			Assert.Contains("scene 4", shown);
			Assert.Contains("Day: 1", shown);
			Assert.Contains("Survival Highscore: 0", shown);
			Assert.Equal("110", game.Saved("coins"));
			Assert.Equal("3", game.Saved("rent"));
			Assert.Equal("3", game.Saved("food"));
			Assert.Equal("3", game.Saved("warmth"));
			Assert.Contains("scene 3", game.Do("frames 400\nshow"));
		}
	}

	[Fact]
	public void PointerOnANeedExplainsItAndOffItClearsTheText() {
		using (var game = new Session()) {
			game.Do("frames 3");
			Assert.Contains("HoverText: Need text: rent 3.", game.Do("point rentArea\nframes 1\nshow"));
			Assert.Contains("HoverText: Need text: food 3.", game.Do("point foodArea\nframes 1\nshow"));
			// With the pointer on no need, the hover text is empty.
			Assert.Contains("HoverText: \n", game.Do("mouse 0 4.5\nframes 1\nshow"));
		}
	}

	[Fact]
	public void SavedProgressIsShownAgainAndLeadsToTheMap() {
		using (var game = new Session("firstTime=1 currentDay=4 survivalHighscore=3 food=1")) {
			string shown = game.Do("frames 3\nshow\nwhere foodBar2\nwhere foodBar0");
			Assert.Contains("Day: 4", shown);
			Assert.Contains("Survival Highscore: 3", shown);
			// A saved food of 1 leaves foodBar2 on and foodBar0 off.
			Assert.Contains("foodBar2 0.50 -1.50 0.00 on", shown);
			Assert.Contains("foodBar0 -1.50 -1.50 0.00 off", shown);
			Assert.Contains("scene 1", game.Do("frames 400\nshow"));
			Assert.Equal("4", game.Saved("currentDay"));
		}
	}

	[Fact]
	public void RestartedGameStartsDayOneWithNoCoinsAndGoesToTheMap() {
		// firstTime=2 restarts at day 1 and saves 0 coins, despite the saved 500 coins and day 7.
		using (var game = new Session("firstTime=2 coins=500 currentDay=7")) {
			Assert.Contains("Day: 1", game.Do("frames 3\nshow"));
			Assert.Equal("0", game.Saved("coins"));
			Assert.Contains("scene 1", game.Do("frames 400\nshow"));
		}
	}
}
