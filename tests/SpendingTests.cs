/*
 * Plays the spending screen that closes a day: ticking rent, food and warmth against the cash,
 * selling items from the almanac, and resting into the next day or the game-over scene. The first
 * test reaches the screen through the tutorial. The others start from saved prefs through
 * SpendingWith. Results are read from the printed text, from Util statics and from playerprefs.txt
 * after the rest.
 */
using System.Linq;
using Xunit;
using static Walkthrough;

public class SpendingTests {
	[Fact]
	public void FirstVisitAfterTheTutorialPaysSellsAndRests() {
		using (var game = new Session()) {
			game.Do(ToTutorial + "\n" + TutorialToLastChimney() + "\n" + OpenLastPresent);
			string first = game.Do("show");
			Assert.Contains("scene 6", first);
			Assert.Contains("EventText: This is the spending screen,", first);
			// The display starts from 135 coins: rent takes 81, leaving 54, and food takes 41,
			// leaving 13. Warmth then does not tick and its mark stays off.
			Assert.Contains("Cash: 54", game.Do("point RentTick\nclick\nshow"));
			Assert.Contains("Cash: 13", game.Do("point FoodTick\nclick\nshow"));
			Assert.Contains("Cash: 13", game.Do("point WarmthTick\nclick\nshow"));
			Assert.EndsWith("off", game.Do("where WarmthTickMark").Trim());
			Assert.Contains("CameraContainer 0.00", game.Do("point ItemsButton\nframes 60\nwhere CameraContainer"));
			Assert.Contains("EventText: Hover over the items Icon", game.Do("frames 200\nshow"));
			Assert.EndsWith(" on", game.Do("where AlmanacHighlight").Trim());
			string items = game.Do("point ItemsButton\nframes 60\nwhere CameraContainer\nshow");
			Assert.Contains("CameraContainer 18.00", items);
			// Twenty slots are printed, each with an empty count or a count of 1, and exactly one
			// of them holds an item.
			Assert.Equal(20, Session.Count(items, "New Game Object: ") + Session.Count(items, "New Game Object: 1"));
			Assert.Equal(1, Session.Count(items, "New Game Object: 1"));
			Assert.Contains("BrownBadgeText: 1", items);
			Assert.Contains("EventText: If you don't have enough cash", game.Do("frames 250\nshow"));
			string window = game.Do("point almanacItem_0\nclick\nframes 1\nshow");
			Assert.Contains("gui: Sell Item", window);
			Assert.Contains("gui: 20", window);
			// The window's button at 400,310 sells the item, so its count drops to 0 and
			// Util.coins rises by 20, from 135 to 155. The cash display still shows the ticked
			// bills taken off.
			Assert.Contains("New Game Object: 0", game.Do("screen 400 310\nclick\nshow"));
			Assert.DoesNotContain("gui: Sell Item", game.Do("frames 1\nshow"));
			Assert.Equal(155, Util.coins);
			Assert.Contains("EventText: When you've finished spending", game.Do("frames 250\nshow"));
			Assert.Contains("CameraContainer 0.00", game.Do("point BillsButton\nframes 60\nwhere CameraContainer"));
			string rested = game.Do("point RestButton\nframes 1\nclick\nframes 60\nshow");
			Assert.Contains("scene 4", rested);
			Assert.Contains("Day: 2", rested);
			Assert.Contains("Survival Highscore: 1", rested);
			// Resting takes only the ticked bills, so 155 - 81 - 41 = 33 is saved. Unpaid warmth
			// ends at 2.
			Assert.Equal("33", game.Saved("coins"));
			Assert.Equal("2", game.Saved("warmth"));
			Assert.Equal("1", game.Saved("firstTime"));
		}
	}

	/// <summary>
	/// Saves firstTime=1 ahead of the given prefs and opens the spending screen through the main
	/// menu button. The caller must dispose the session.
	/// </summary>
	static Session SpendingWith(string prefs) {
		var game = new Session("firstTime=1 " + prefs);
		game.Do("frames 400\npoint MainMenuButton\nclick\nframes 60");
		return game;
	}

	[Fact]
	public void BillsTickOnlyWhenCoveredUntickAndRestTakesFromUnpaidNeeds() {
		using (var game = SpendingWith("currentDay=3 coins=100 rent=3 food=3 warmth=2 itemAmount_20=2 survivalHighscore=10")) {
			string bills = game.Do("show");
			// With these prefs the costs are 89, 49 and 39.
			Assert.Contains("RentCost: 89", bills);
			Assert.Contains("FoodCost: 49", bills);
			Assert.Contains("WarmthCost: 39", bills);
			// Rent leaves 11, which does not cover food's 49. Unticking rent gives back 100, so
			// food leaves 51 and warmth leaves 12.
			Assert.Contains("Cash: 11", game.Do("point RentTick\nclick\nshow"));
			Assert.Contains("Cash: 11", game.Do("point FoodTick\nclick\nshow"));
			Assert.Contains("Cash: 100", game.Do("point RentTick\nclick\nshow"));
			Assert.Contains("Cash: 51", game.Do("point FoodTick\nclick\nshow"));
			Assert.Contains("Cash: 12", game.Do("point WarmthTick\nclick\nshow"));
			string grey = game.Do("point ItemsButton\nframes 60\npoint GreyTab\nclick\nshow");
			// The grey tab lists 15 slots, and one of them holds the two saved itemAmount_20
			// items.
			Assert.Equal(15, Session.Count(grey, "New Game Object: ") + Session.Count(grey, "New Game Object: 2"));
			Assert.Equal(1, Session.Count(grey, "New Game Object: 2"));
			Assert.Contains("New Game Object: 1", game.Do("point almanacItem_20\nclick\nframes 1\nscreen 400 310\nclick\nshow"));
			Assert.Equal(1, AlmanacManager.noOfItems);
			Assert.Contains("scene 4", game.Do("point BillsButton\nframes 60\npoint RestButton\nframes 1\nclick\nframes 60\nshow"));
			// 100 + 20 from the sale - 49 - 39 = 32. Unpaid rent falls from 3 to 2 while paid food
			// and warmth keep their values, and the day moves on to 4.
			Assert.Equal("32", game.Saved("coins"));
			Assert.Equal("2", game.Saved("rent"));
			Assert.Equal("3", game.Saved("food"));
			Assert.Equal("2", game.Saved("warmth"));
			Assert.Equal("4", game.Saved("currentDay"));
			Assert.Equal("10", game.Saved("survivalHighscore"));
			Assert.Equal("1", game.Saved("itemAmount_20"));
		}
	}

	[Fact]
	public void NeedAtZeroEndsTheGameAndRestartBeginsANewOne() {
		// Rent is at 1 and no bill is ticked, so resting ends the game in scene 5 on day 5.
		using (var game = SpendingWith("rent=1 food=3 warmth=3 currentDay=5 coins=40 currentObjective=9")) {
			string lost = game.Do("point RestButton\nframes 1\nclick\nframes 60\nshow");
			Assert.Contains("scene 5", lost);
			Assert.Contains("Day: 5", lost);
			// Restart stays on scene 5 until 300 frames and a click reach scene 0. The new game is
			// on day 1 with coins saved as 0, and its first objective replaces the saved
			// currentObjective=9.
			Assert.Contains("scene 5", game.Do("point Restart\nclick\nshow"));
			Assert.Contains("scene 0", game.Do("frames 300\nclick\nshow"));
			Assert.Contains("Day: 1", game.Do("frames 3\nshow"));
			Assert.Equal("0", game.Saved("coins"));
			Assert.Contains("ObjectiveText: (Totthill) Find the first stash.", game.Do("frames 400\nshow"));
		}
	}
}
