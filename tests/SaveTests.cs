/*
 * Checks that GameData keeps a separate saved game for each profile index. Profile 0 is written,
 * then profile 1 is loaded fresh, changed and written, and a relaunch reopens the last chosen
 * profile. To switch profiles in memory the test calls InitData, LoadGame and LoadItemRecord in
 * that order.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void ProfilesKeepSeparateGamesAcrossRuns()
	{
		using (var game = new Game())
		{
			var data = GameData.Instance;
			Assert.True(data.isPlayingFirstTime);
			data.money = 500;
			data.levelStarCollected[3] = 2;
			data.purchasedDrinks[1][3, 2] = true;
			data.isPlayingFirstTime = false;
			data.SaveProgress();

			data.PlayerIndex = 1;
			data.InitData();
			data.LoadGame();
			data.LoadItemRecord();
			Assert.Equal(0, data.money);
			Assert.True(data.isPlayingFirstTime);
			data.diamond = 9;
			data.SaveProgress();
			data.SaveChosenPlayerIndex();
			PlayerPrefs.Save();

			// The relaunch reopens profile 1 with its 9 diamonds, while profile 0 still has its
			// money, stars and drink purchase and no diamonds.
			game.Start("RCOpening");
			data = GameData.Instance;
			Assert.Equal(1, data.PlayerIndex);
			Assert.Equal(9, data.diamond);
			Assert.True(data.isOpeningGame);

			data.PlayerIndex = 0;
			data.InitData();
			data.LoadGame();
			data.LoadItemRecord();
			Assert.Equal(500, data.money);
			Assert.Equal(0, data.diamond);
			Assert.Equal(2, data.levelStarCollected[3]);
			Assert.True(data.purchasedDrinks[1][3, 2]);
			Assert.False(data.isPlayingFirstTime);
		}
	}
}
