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
}
