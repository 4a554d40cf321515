/*
 * Drives the purchase window and the achievement handler straight from test code, each inside its
 * own Session, so the saved prefs and game statics start fresh. The purchase test builds the
 * window by hand, opens slot 1 and clicks its button. The achievement test creates the box and
 * text objects under the names given before calling initAchievementHandler, then counts calls to
 * update.
 */
using UnityEngine;
using Xunit;

/// <summary>The two parts that nothing in the game calls, called as a caller would.</summary>
public class PublicCallTests {
	/// <summary>
	/// Sets coins only after render is on, checks that the window drew "gui: 500", then clicks
	/// screen point 400,310 and returns the coins left.
	/// </summary>
	static string BuyWith(int coins) {
		using (var game = new Session("shopItem_1=40")) {
			game.Do("frames 2");
			PurchaseItemRenderer shop = new GameObject("Shop").AddComponent<PurchaseItemRenderer>();
			game.Do("frames 1");
			shop.display(1);
			shop.render = true;
			Util.coins = coins;
			Assert.Contains("gui: 500", game.Do("frames 1\nshow"));
			game.Do("screen 400 310\nclick");
			return Util.coins.ToString();
		}
	}

	[Fact]
	public void PurchaseWindowSellsTheSavedSlotItemWhenTheCoinsCoverIt() {
		// 600 coins drop to 100, a price of 500; 400 coins stay at 400 because they do not cover
		// it.
		Assert.Equal("100", BuyWith(600));
		Assert.Equal("400", BuyWith(400));
	}

	[Fact]
	public void AchievementShowsItsTextAndHidesAfterThreeSeconds() {
		using (var game = new Session()) {
			MeshRenderer box = new GameObject("achievementTextBox").AddComponent<MeshRenderer>();
			GUIText text = new GameObject("AchievementText").AddComponent<GUIText>();
			AchievementHandler.initAchievementHandler();
			Assert.False(box.enabled || text.enabled);
			AchievementHandler.achievementCompleted(1);
			Assert.Equal("you made it to a platform!", text.text);
			// After 149 updates the text is still shown and 3 more hide it, so the cut-off falls
			// between 150 and 152 calls.
			for (int i = 0; i < 149; i++) AchievementHandler.update();
			Assert.True(box.enabled && text.enabled && AchievementHandler.showAchievement);
			for (int i = 0; i < 3; i++) AchievementHandler.update();
			Assert.False(box.enabled || text.enabled || AchievementHandler.showAchievement);
		}
	}
}
