/*
 * Drives whole runs of the first area through Session commands and the LevelPlay helpers, then
 * checks what the game shows and saves. Landings count jumps, and a beaten highscore is saved at
 * once. The camera frames each gap while screen-fixed pieces stay put. Chimneys pay once when
 * searched, can hold presents and items, and include a checkpoint and a stash that completes an
 * objective. Reaching the town's far side switches to the next area and to death mode, where wide
 * gaps get a windy chimney. Further checks cover lives, respawns, the end of a run and the aim
 * arrow's limits.
 */
using System.Linq;
using Xunit;
using static LevelPlay;

public class LevelTests {
	/// <summary>
	/// Maps an object's world position through the main camera to screen pixels, so pieces pinned
	/// to the view can be compared while the camera moves and zooms.
	/// </summary>
	static UnityEngine.Vector3 OnScreen(string name) {
		return UnityEngine.Camera.main.WorldToScreenPoint(UnityEngine.GameObject.Find(name).transform.position);
	}

	[Fact]
	public void LandingsCountJumpsAndABeatenHighscoreIsSavedAtOnce() {
		// The saved highscore of 1 is tied by the first landing and beaten by the second, which
		// separates "tie" from "beaten".
		using (var game = FirstArea("currentObjective=3 coins=50 jumpHighscore=1", 5)) {
			string start = game.Do("show");
			UnityEngine.Vector3 button = OnScreen("ObjectiveShelfButton");
			Assert.Contains("JumpsText: Jumps: 0", start);
			Assert.Contains("HighscoreText: Highscore: 1", start);
			JumpToNext(game);
			Assert.Contains("JumpsText: Jumps: 1", game.Do("show"));
			float[] landing = Current(game), target = NextChimney(game);
			game.Do("frames 100");
			// After 100 frames the camera centres between the landing and the next chimney and
			// zooms to 0.6 of their gap; with chimneys at x 0 and 10, that gives x 5 and size 6.
			Assert.Equal((landing[0] + target[0]) / 2, UnityEngine.Camera.main.transform.position.x, 2);
			Assert.Equal((target[0] - landing[0]) * 0.6f, UnityEngine.Camera.main.orthographicSize, 2);
			// The shelf button must keep its place on screen within one pixel, though the camera
			// has moved and zoomed.
			Assert.True((OnScreen("ObjectiveShelfButton") - button).magnitude < 1);
			Assert.InRange(OnScreen("Sky0").x, 0, 800);
			UnityEngine.GameObject mid = UnityEngine.GameObject.Find("MidForeGround");
			float apart = UnityEngine.GameObject.Find("MidForeGround_2").transform.position.x - mid.transform.position.x;
			// The two foreground copies sit exactly one sprite width apart, so they tile without a
			// gap.
			Assert.Equal(mid.GetComponent<UnityEngine.SpriteRenderer>().bounds.size.x, System.Math.Abs(apart), 2);
			// A tie does not change the saved value.
			Assert.Equal("1", game.Saved("jumpHighscore"));
			JumpToNext(game);
			string second = game.Do("show");
			Assert.Contains("JumpsText: Jumps: 2", second);
			Assert.Contains("HighscoreText: Highscore: 2", second);
			// Beating the highscore is saved at once, with no save step in the test.
			Assert.Equal("2", game.Saved("jumpHighscore"));
		}
	}
}

public class LevelJobTests {
	[Fact]
	public void SearchingTheChimneyStoodOnPaysOnceWithAPopup() {
		using (var game = FirstArea("currentObjective=3 coins=50", 5)) {
			JumpToNext(game);
			string searched = Search(game);
			// A search pays 5 coins, 50 to 55, and shows a popup.
			Assert.Contains("MoneyPopup: +5", searched);
			Assert.Contains("CoinsText: 55", searched);
			Assert.Equal(55, Util.coins);
			// A second search of the same chimney pays nothing more.
			Assert.Contains("CoinsText: 55", Search(game));
			Assert.Equal(55, Util.coins);
			float[] chimney = Current(game);
			// The coin particles appear one unit above the chimney, formatted to two decimals with
			// the invariant culture to match the "where" output.
			Assert.Contains(string.Format(System.Globalization.CultureInfo.InvariantCulture, "CoinParticles {0:F2} {1:F2}", chimney[0], chimney[1] + 1), game.Do("where CoinParticles"));
		}
	}

	[Fact]
	public void OpeningASearchedItemChimneysPresentStoresAndRevealsTheItem() {
		using (var game = FirstArea("currentObjective=3 coins=50", 5)) {
			// With this setup, the first two searched chimneys hold no present, and the third
			// does.
			for (int i = 0; i < 2; i++) {
				JumpToNext(game);
				Assert.DoesNotContain("CollectPresent_text", Search(game));
			}
			JumpToNext(game);
			Assert.Contains("CollectPresent_text: Collect", Search(game));
			string revealed = OpenPresent(game);
			float[] chimney = Current(game);
			// The present animation plays four units above the chimney at z -1.
			Assert.Contains(string.Format(System.Globalization.CultureInfo.InvariantCulture, "PresentAnimation {0:F2} {1:F2} -1.00", chimney[0], chimney[1] + 4), game.Do("where PresentAnimation"));
			Assert.Contains("ItemDescriptionText: A brown item (7).", revealed);
			Assert.Contains("TotalItemAmountText: Items: 1/50", revealed);
			// The item shown as number 7 is the seventh stored entry, index 6, and it is also
			// queued to store.
			Assert.Equal(1, Util.items_storage.Values.ElementAt(6));
			Assert.Contains(6, Util.itemsToStore);
			// After 150 frames the description is gone, and opening the same present again reveals
			// nothing and adds no second item.
			Assert.DoesNotContain("ItemDescriptionText", game.Do("frames 150\nshow"));
			Assert.DoesNotContain("ItemDescriptionText", OpenPresent(game));
			Assert.Equal(1, Util.items_storage.Values.ElementAt(6));
		}
	}

	[Fact]
	public void StashChimneyComesAtThePlacementAndItsPresentCompletesTheObjective() {
		using (var game = FirstArea("currentObjective=3 coins=50", 5)) {
			// The checkpoint text appears only on the sixth landing, not during the first five.
			for (int i = 0; i < 5; i++) JumpToNext(game);
			Assert.DoesNotContain("CHECK POINT!", game.Do("show"));
			JumpToNext(game);
			Assert.Contains("CheckPointText: CHECK POINT!", game.Do("show"));
			Search(game);
			string opened = OpenPresent(game);
			Assert.Contains("ObjectiveText: (Totthill) Find the second stash.", opened);
			Assert.Contains("TotalItemAmountText: Items: 1/50", opened);
			// Opening the stash's present moves the objective from 3 to 4 and shows the next stash
			// in the objective text.
			Assert.Equal(4, Util.currentObjective);
		}
	}

	[Fact]
	public void ReachingTheOtherSideCompletesTheObjectiveAndStartsDeathMode() {
		// With objective 5, the seventh landing reaches the far side: the objective text moves to
		// the next area, lives show 0, the area is unlocked and the death-mode icon turns on.
		using (var game = FirstArea("currentObjective=5 coins=50", 5)) {
			for (int i = 0; i < 6; i++) JumpToNext(game);
			Assert.Contains("ObjectiveText: (Totthill) Reach the other side of town.", game.Do("show"));
			JumpToNext(game);
			string done = game.Do("show");
			Assert.Contains("ObjectiveText: (Tottenham) Find the first stash.", done);
			Assert.Contains("LivesText: 0", done);
			Assert.True(Util.areaUnlocked);
			Assert.EndsWith(" on", game.Do("where DeathModeIcon").Trim());
		}
	}

	[Fact]
	public void PastTheAreasObjectivesTheRunIsInDeathModeAndWideGapsGetAWindyChimney() {
		using (var game = FirstArea("currentObjective=9", 5)) {
			// Objective 9 lies past the first area's objectives, so the run starts in death mode
			// with no lives.
			Assert.Contains("LivesText: 0", game.Do("show"));
			JumpToNext(game);
			JumpToNext(game);
			Assert.Empty(game.Lines("where WindyChimney(Clone)"));
			JumpToNext(game);
			float[] landing = Current(game), target = NextChimney(game);
			float windyX = (landing[0] + target[0]) / 2;
			// The third gap is wider than 7 units, and only there does a windy chimney appear, at
			// the gap's midpoint.
			Assert.True(target[0] - landing[0] > 7);
			string windy = game.Lines("where WindyChimney(Clone)").Single();
			Assert.StartsWith(string.Format(System.Globalization.CultureInfo.InvariantCulture, "WindyChimney(Clone) {0:F2}", windyX), windy);
			JumpToNext(game, 3, 0);
			// Starts the fourth jump, then steps one frame at a time, for at most 100 frames,
			// until the player is half a unit past the windy chimney. The jump count is still 3,
			// so the player is in flight.
			for (int i = 0; i < 100 && Player(game)[0] < windyX + 0.5f; i++) game.Do("frames 1");
			Assert.Contains("JumpsText: Jumps: 3", game.Do("show"));
			UnityEngine.Vector3 flying = UnityEngine.GameObject.Find("Player(Clone)").rigidbody.velocity;
			game.Do("down\nframes 1\nup\nframes 2");
			// A press and release in the air leaves the horizontal speed unchanged to three
			// decimals.
			Assert.Equal(flying.x, UnityEngine.GameObject.Find("Player(Clone)").rigidbody.velocity.x, 3);
		}
	}

	[Fact]
	public void FallsTakeLivesRespawnOnTheCheckpointAndTheLastEndsTheRun() {
		using (var game = FirstArea("currentObjective=3 coins=50", 5)) {
			JumpToNext(game);
			Search(game);
			JumpToNext(game, 3);
			Assert.Contains("LivesText: x2", game.Do("show"));
			// After the first fall, lives drop to x2 and the player is set back at (0, 0.5).
			Assert.Equal(new[] { 0f, 0.5f }, Player(game));
			JumpToNext(game, 3);
			JumpToNext(game, 3);
			Assert.Contains("LivesText: x0", game.Do("show"));
			// The 5 coins earned by the search are not saved yet while lives remain.
			Assert.Equal("50", game.Saved("coins"));
			JumpToNext(game, 3, 120);
			Assert.True(Player(game)[1] < -10);
			// Falling with no lives left ends the run: the player drops below -10, and 60 frames
			// later scene 6 is showing with 55 coins saved.
			Assert.Contains("scene 6", game.Do("frames 60\nshow"));
			Assert.Equal("55", game.Saved("coins"));
		}
	}
}

public class RespawnTests {
	[Fact]
	public void ARespawnLeavesNoWindyChimneyOfTheLostLayout() {
		using (var game = new Session("firstTime=1 currentObjective=7")) {
			// Seed 7, 400 frames to reach the map, then a click on area 1 and 120 frames give a
			// layout whose first gap has a windy chimney.
			game.Do("seed 7\nframes 400\npoint MapArea1\nclick\nframes 120");
			JumpToNext(game);
			Assert.Single(game.Lines("where WindyChimney(Clone)"));
			JumpToNext(game, 3);
			Assert.Contains("LivesText: x2", game.Do("show"));
			// The respawn after the fall leaves no windy chimney from the layout that was lost.
			Assert.Empty(game.Lines("where WindyChimney(Clone)"));
		}
	}
}

public class AimTests {
	[Fact]
	public void ArrowTurnsToThePointerWithinSixtyFiveDegreesOfUpright() {
		using (var game = FirstArea("currentObjective=3", 5)) {
			UnityEngine.Transform arrow = UnityEngine.GameObject.Find("Player(Clone)/ArrowContainer").transform;
			// From the player at (0, 0.5), the pointer at (-3, 3.5) lies 45° left of straight up,
			// so z is 45.
			game.Do("mouse -3 3.5\nframes 1");
			Assert.Equal(45f, arrow.eulerAngles.z, 1);
			game.Do("mouse 6 0.5\nframes 1");
			// A pointer level and to the right would be 270°, but the angle is held to 65° right
			// of up, which is 295.
			Assert.Equal(295f, arrow.eulerAngles.z, 1);
			game.Do("mouse -6 -2\nframes 1");
			// A pointer below and to the left is held to 65° left of up.
			Assert.Equal(65f, arrow.eulerAngles.z, 1);
		}
	}
}
