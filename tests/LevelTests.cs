using System.Linq;
using Xunit;
using static LevelPlay;

public class LevelTests {
	[Fact]
	public void LandingsCountJumpsAndABeatenHighscoreIsSavedAtOnce() {
		using (var game = FirstArea("currentObjective=3 coins=50 jumpHighscore=1", 5)) {
			string start = game.Do("show");
			Assert.Contains("JumpsText: Jumps: 0", start);
			Assert.Contains("HighscoreText: Highscore: 1", start);
			JumpToNext(game);
			Assert.Contains("JumpsText: Jumps: 1", game.Do("show"));
			Assert.Equal("1", game.Saved("jumpHighscore"));
			JumpToNext(game);
			string second = game.Do("show");
			Assert.Contains("JumpsText: Jumps: 2", second);
			Assert.Contains("HighscoreText: Highscore: 2", second);
			Assert.Equal("2", game.Saved("jumpHighscore"));
		}
	}
}
