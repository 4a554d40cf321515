/*
 * Reaches the map through saved prefs and checks it. Areas unlock and count medals by the active
 * objective, and clicks on areas load levels. Past objective ten a bonus event is drawn, saved and
 * shown. The objective shelf slides out and back, the main menu button leads to the spending
 * screen, and the almanac opens and closes on its key with a tab for each tier.
 */
using Xunit;

public class MapTests {
	/// <summary>
	/// firstTime=1 sends the day screen on to the map, scene 1, within the 400 frames; seed 3 fixes
	/// the random draws.
	/// </summary>
	static Session MapWith(string prefs) {
		var game = new Session("firstTime=1 " + prefs);
		game.Do("seed 3\nframes 400");
		return game;
	}

	[Fact]
	public void UnlockedAreaShowsItsMedalsAndAClickLoadsTheLevelThere() {
		using (var game = MapWith("currentObjective=3")) {
			Assert.Contains("TotalMedalsText: 0/21", game.Do("show"));
			Assert.Contains("MedalsText: 0/3", game.Do("point MapArea0\nframes 1\nshow"));
			// After the click on area 1 the game is still on scene 1, the map.
			Assert.Contains("scene 1", game.Do("point MapArea1\nclick\nframes 60\nshow"));
			// A click on area 0 loads scene 2 at once and sets the location to 0.
			Assert.Contains("scene 2", game.Do("point MapArea2\nframes 1\npoint MapArea0\nclick\nshow"));
			Assert.Equal(0, Util.location);
		}
	}

	[Fact]
	public void AreasUnlockAndCountMedalsByTheActiveObjective() {
		using (var game = MapWith("currentObjective=10")) {
			// At objective 10 the map shows 7 of 21 medals: area 0 has all 3 and area 2 has 1,
			// while area 3 shows 0 and its markers stay off.
			Assert.Contains("TotalMedalsText: 7/21", game.Do("show"));
			Assert.Contains("MedalsText: 3/3", game.Do("point MapArea0\nframes 1\nshow"));
			Assert.Contains("MedalsText: 1/3", game.Do("point MapArea2\nframes 1\nshow"));
			Assert.Contains("MapArea2Shown 0.00 0.00 0.00 on", game.Do("where MapArea2Shown"));
			Assert.Contains("MedalsText: 0/3", game.Do("point MapArea3\nframes 1\nshow"));
			Assert.Contains("MapArea3Shown 1.50 0.00 0.00 off", game.Do("where MapArea3Shown"));
			Assert.Contains("MapArea3Highlight 1.50 0.00 0.00 off", game.Do("where MapArea3Highlight"));
		}
	}

	[Fact]
	public void PastObjectiveTenANewBonusEventIsDrawnSavedAndShown() {
		using (var game = MapWith("currentObjective=15 bonusObjectiveType=0 bonusObjectiveLocation=5")) {
			string location = game.Saved("bonusObjectiveLocation"), type = game.Saved("bonusObjectiveType");
			// The saved location 5 is replaced by a fresh draw of 0 or 1, and that area's bonus
			// marker turns on.
			Assert.True(location == "0" || location == "1");
			Assert.EndsWith(" on", game.Do("where BonusMarker" + location).Trim());
			string[] kinds = { "brown gifts", "grey gifts", "silver gifts", "gold gifts", "pesky elves" };
			string[] places = { "Tothill", "Tottenham" };
			// The saved type and location pick the gift kind and town named in the bonus text.
			Assert.Contains("BonusObjectiveText: There appears to be lots of " + kinds[int.Parse(type)] + " in " + places[int.Parse(location)], game.Do("show"));
		}
	}

	[Fact]
	public void ShelfSlidesOutOnItsButtonAndBackLater() {
		using (var game = MapWith("currentObjective=3")) {
			Assert.Contains("ObjectiveButtonSkinHover -5.50 4.17 -3.33 on", game.Do("point ObjectiveShelfButton\nframes 1\nwhere ObjectiveButtonSkinHover"));
			// Twenty-five frames after the click, the panel has slid from x -5.50 to -2.17; 250
			// frames later it is back.
			Assert.Contains("ObjectiveShelfPanel -2.17 2.67", game.Do("click\nframes 25\nwhere ObjectiveShelfPanel"));
			Assert.Contains("ObjectiveShelfPanel -5.50 2.67", game.Do("frames 250\nwhere ObjectiveShelfPanel"));
			Assert.Contains("ObjectiveButtonSkinHover -5.50 4.17 -3.33 off", game.Do("mouse 0 3\nframes 1\nwhere ObjectiveButtonSkinHover"));
		}
	}

	[Fact]
	public void MainMenuButtonFadesToTheSpendingScreen() {
		using (var game = MapWith("currentObjective=3")) {
			Assert.Contains("MainMenuSkinHover 5.50 4.17 -3.33 on", game.Do("point MainMenuButton\nframes 1\nwhere MainMenuSkinHover"));
			Assert.Contains("scene 6", game.Do("click\nframes 60\nshow"));
		}
	}

	[Fact]
	public void AlmanacKeyOpensTheWindowAndItsTabsShowEachTier() {
		using (var game = MapWith("currentObjective=3 itemAmount_0=2")) {
			string brown = game.Do("key A\nframes 1\nshow");
			Assert.Contains("gui: Almanac", brown);
			// With two of item 0 owned, the brown tab lists 20 entries, one of them showing 2.
			Assert.Equal(20, Session.Count(brown, "gui: 0") + Session.Count(brown, "gui: 2"));
			Assert.Contains("gui: 2\n", brown);
			// The tab clicks at screen points (60, 62) and (60, 136) list 15 and 5 unowned
			// entries.
			Assert.Equal(15, Session.Count(game.Do("screen 60 62\nclick\nshow"), "gui: 0"));
			Assert.Equal(5, Session.Count(game.Do("screen 60 136\nclick\nshow"), "gui: 0"));
			// Pressing A again closes the window.
			Assert.DoesNotContain("gui:", game.Do("key A\nframes 1\nshow"));
		}
	}
}
