/*
 * Exercises the world map through the test harness, which takes a start scene and "Field=value"
 * overrides. Run advances simulated seconds, Do sends tap, click, key, touch and release commands
 * to objects by name, and Start switches scene. The tests cover city visibility by star count,
 * dialogs that block other input, scenery animation, chapter, item and store purchases with their
 * saved PlayerPrefs lists, routing from levels to scenes, the casino dialog and the ending screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class WorldMapTests
{
	/// <summary>
	/// Both helpers throw if the object is absent, so use them only after a Run has created it.
	/// </summary>
	static string Text(string name) { return Game.Find(name).GetComponent<tk2dTextMesh>().text; }
	static string SpriteName(string name) { return Game.Find(name).GetComponent<tk2dSprite>().CurrentSprite.name; }

	[Fact]
	public void MapShowsCitiesByProgressAndDialogsBlockTheRest()
	{
		// With 40 stars only the first city's title and one arrow show, and House1 stays black;
		// the purchase test shows it turning white once its chapter is bought.
		using (var game = new Game("RCWorldMap", "GameData.star=40"))
		{
			game.Run(0.1f);
			var map = Game.The<WorldMapController>();
			Assert.Equal("40", Text("TotalStars"));
			Assert.True(Game.Find("Title0") != null);
			Assert.Null(Game.Find("Title1"));
			Assert.Equal(new Color(0, 0, 0, 1), Game.Find("House1").GetComponent<tk2dSprite>().color);
			Assert.NotNull(Game.Find("Arrow1"));
			Assert.Null(Game.Find("Arrow2"));
			// Run times add up: the cloud is at -475 at 2.58 s, between -530 and -480 at 7.58 s,
			// and back at 0 at 9.58 s.
			game.Run(2.48f);
			Assert.Equal(-475f, map.cloud1.transform.position.x, 0);
			game.Run(5f);
			Assert.InRange(map.cloud1.transform.position.x, -530f, -480f);

			// While the chapter dialog is open, the back button is hidden and taps on another
			// city, the airport or the casino open nothing.
			game.Do("tap City1");
			Assert.NotNull(Game.Find("ChapterDialog(Clone)"));
			Assert.False(map.backButton.activeSelf);
			game.Do("tap City0");
			game.Do("tap Airport");
			game.Do("click Casino");
			Assert.Null(Game.Find("LevelDialogNew(Clone)"));
			Assert.Null(Game.Find("ExtraLevelDialogLocked(Clone)"));
			Assert.Null(Game.Find("CasinoDialog(Clone)"));
			game.Run(2f);
			Assert.Equal(0f, map.cloud1.transform.position.x, 0);
			game.Do("key Escape");
			game.Do("tap ChapterClose");
			Assert.Null(Game.Find("ChapterDialog(Clone)"));
			Assert.True(map.backButton.activeSelf);

			game.Do("tap MusicButton");
			// A missing key reads as 1 here, so this passes only if the tap saved 0 as a string.
			Assert.Equal(0f, PlayerPrefs.HasKey("Profile0_musicVolume") ? float.Parse(PlayerPrefs.GetString("Profile0_musicVolume")) : 1f);
			game.Do("key Escape");
			game.Run(0.1f);
			Assert.Equal("RCMainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheCowWalksByAndTheWindmillSlowsDown()
	{
		using (var game = new Game("RCWorldMap"))
		{
			game.Run(0.08f);
			var cow = Game.Find("Cow");
			var windmill = Game.The<WindmillController>();
			// rotateAmount.z is 26 at 0.08 s and within 0.011 of zero by 11.08 s, while the cow
			// crosses and ends at x 500.
			Assert.Equal(26f, windmill.rotateAmount.z, 2);
			game.Run(5f);
			Assert.InRange(cow.transform.localPosition.x, -1000f, 0f);
			Assert.Contains("[Audio] play cow", game.Log);
			game.Run(6f);
			Assert.Equal(500f, cow.transform.localPosition.x);
			Assert.InRange(windmill.rotateAmount.z, -0.011f, 0f);
		}
	}

	[Fact]
	public void BuyingAChapterUnlocksItsCityAndOpensItsLevels()
	{
		using (var game = new Game("RCWorldMap", "GameData.star=20"))
		{
			game.Run(0.1f);
			game.Do("tap City1");
			game.Run(0.1f);
			// At 20 stars the city needs 31, so the dialog shows the requirement and no buy
			// button.
			Assert.Equal("Collect 31 stars to open this city", Text("RequiredStarText"));
			Assert.Null(Game.Find("BuyRestaurant"));
			game.Do("tap ChapterClose");

			// Stars are raised on the live instance without a reload; reopening the dialog is
			// enough to offer the purchase.
			GameData.Instance.star = 40;
			game.Do("tap City1");
			game.Run(0.1f);
			Assert.Equal("building_kitakata", SpriteName("ChapterHouse"));
			game.Do("tap BuyRestaurant");
			Assert.True(Game.Find("Title1") != null);
			Assert.Equal(Color.white, Game.Find("House1").GetComponent<tk2dSprite>().color);
			// Flags settle after 0.6 s and are saved as a comma-separated list of booleans indexed
			// by chapter; index 1 is titled Chapter 2.
			game.Run(0.6f);
			Assert.True(GameData.Instance.purchasedResto[1]);
			Assert.Equal(1, GameData.Instance.chapter);
			Assert.Equal("True", PlayerPrefs.GetString("Profile0_purchasedResto").Split(',')[1]);
			game.Run(0.1f);
			Assert.Null(Game.Find("ChapterDialog(Clone)"));
			Assert.Equal("Chapter 2", Text("ChapterTitle"));
		}
	}

	[Fact]
	public void LevelSelectShowsStarsAndSendsEachLevelToItsScene()
	{
		using (var game = new Game("RCWorldMap"))
		{
			var data = GameData.Instance;
			// The 3 + 1 + 2 collected stars give the 6 shown; only the first three levels are
			// unlocked, so Level4 and the minigame show the locked sprite and taps on them keep
			// the scene.
			data.unlockedLevels[1] = data.unlockedLevels[2] = true;
			data.levelStarCollected[0] = 3;
			data.levelStarCollected[1] = 1;
			data.minigameStarCollected[0] = 2;
			game.Run(0.1f);
			game.Do("tap City0");
			game.Run(0.1f);
			Assert.Equal("6 / 63", Text("ChapterStars"));
			Assert.Equal("postcard_hakodate", SpriteName("Postcard"));
			Assert.Equal("locked-level", SpriteName("Level4"));
			Assert.Equal("locked-level", SpriteName("Minigame"));
			var level1 = Game.Find("Level1").GetComponent<LevelButton>();
			Assert.Equal(3, level1.starsArray.Count(s => s.activeSelf));
			game.Do("tap Minigame");
			game.Do("tap Level4");
			Assert.Equal("RCWorldMap", Application.loadedLevelName);

			game.Do("tap ShopOpen");
			game.Do("key Escape");
			game.Run(0.6f);
			Assert.NotNull(Game.Find("LevelDialogNew(Clone)"));
			Assert.Equal(-225f, Game.Find("LevelPanel").transform.localPosition.x);
			game.Do("tap Level3");
			// Level3 stores levelIndex 2 and goes to the cutscene, while Level2 below stores level
			// 2 and goes straight to the game scene.
			Assert.Equal(2, LevelData.Instance.levelIndex);
			game.Run(0.1f);
			Assert.Equal("RCCutscene", Application.loadedLevelName);

			game.Start("RCWorldMap");
			GameData.Instance.unlockedMiniGames[0] = true;
			game.Run(0.1f);
			game.Do("tap City0");
			game.Do("tap Level2");
			game.Run(0.1f);
			Assert.Equal("RCGame", Application.loadedLevelName);
			Assert.Equal(2, LevelData.Instance.level);
		}
	}

	[Fact]
	public void LevelShopSellsItemsForDiamondsOrCoinsOnce()
	{
		// Item2_0 costs 5 of the 6 diamonds, leaving 1; a second Purchase charges nothing, and
		// owning item [2,0] unlocks [2,1].
		using (var game = new Game("RCWorldMap", "GameData.money=1500", "GameData.diamond=6"))
		{
			game.Run(0.1f);
			game.Do("tap City0");
			game.Do("tap ShopOpen");
			game.Run(0.6f);
			game.Do("tap Item2_0");
			Assert.Equal("Lucky cat", Text("ItemName"));
			Assert.Equal("5", Text("ItemPrice"));
			Assert.True(Game.Find("DiamondIcon") != null);
			game.Do("tap Purchase");
			Assert.Equal(1, GameData.Instance.diamond);
			Assert.True(GameData.Instance.purchasedItems[0][2, 0]);
			Assert.True(GameData.Instance.unlockedItems[0][2, 1]);
			Assert.Contains(UnityAnalytics.sent, e => e.StartsWith("Upgrade purchased"));
			Assert.Equal("1", Text("DiamondText"));
			game.Do("tap Purchase");
			Assert.Equal(1, GameData.Instance.diamond);

			game.Do("tap Item0_0");
			Assert.Equal("¥1000", Text("ItemPrice"));
			Assert.Null(Game.Find("DiamondIcon"));
			// Item0_0 takes 1000 of the 1500 coins, and the Item0_1 purchase then leaves money at
			// 500 with the item unbought.
			game.Do("tap Purchase");
			Assert.Equal(500, GameData.Instance.money);
			game.Do("tap Item0_1");
			game.Do("tap Purchase");
			Assert.Equal(500, GameData.Instance.money);
			Assert.False(GameData.Instance.purchasedItems[0][0, 1]);
			Assert.Equal("True", PlayerPrefs.GetString("Profile0_purchasedItems").Split(',')[8]);

			game.Do("tap GetDiamond");
			game.Do("tap ShopBack");
			// Back slides the panel to about -1585, and Escape closes the premium shop opened by
			// GetDiamond; a touch and release on NormalShop then opens the upgrade scene, which
			// records the map as the previous level.
			Assert.InRange(Game.Find("LevelPanel").transform.localPosition.x, -1590f, -1580f);
			game.Do("key Escape");
			Assert.Null(Game.Find("Premium_Shop(Clone)"));
			game.Do("touch NormalShop");
			game.Do("release");
			game.Run(0.1f);
			Assert.Equal("RCIngredientUpgrade", Application.loadedLevelName);
			Assert.Equal("RCWorldMap", LevelData.Instance.previousLevel);
			game.Do("tap IngredientsButton");
			Assert.True(Game.Find("UpgradeDetail") != null);
		}
	}

	[Fact]
	public void ExtraChaptersOpenSingaporeAndBuyNewYork()
	{
		using (var game = new Game("RCWorldMap"))
		{
			game.Run(0.1f);
			// With no extra chapter unlocked, the airport shows the locked dialog, which closes by
			// Escape or by its close button.
			game.Do("tap Airport");
			Assert.NotNull(Game.Find("ExtraLevelDialogLocked(Clone)"));
			game.Do("key Escape");
			Assert.Null(Game.Find("ExtraLevelDialogLocked(Clone)"));
			game.Do("tap Airport");
			game.Do("tap ExtraLockedClose");
			Assert.Null(Game.Find("ExtraLevelDialogLocked(Clone)"));

			Object.Instantiate(Resources.Load("WorldMap/ExtraLevelDialog"), Vector3.zero, Quaternion.identity);
			game.Run(0.1f);
			game.Do("tap Singapore");
			Assert.Equal("Open Tokyo first to fly to Singapore", Text("Text"));
			game.Do("tap OK");
			Assert.Null(Game.Find("PopUpScreen(Clone)"));

			game.Do("tap NewYork");
			Assert.Equal("Do you want to buy\nthe New York chapter?", Text("Text"));
			// The store shows Processing, resolves after 0.6 s, and fails until Store.answersPaid
			// is set.
			game.Do("tap OK");
			Assert.True(Game.Find("Processing") != null);
			game.Run(0.6f);
			Assert.Null(Game.Find("Processing"));
			Assert.Equal("The purchase could not be completed", Text("Text"));
			Assert.False(GameData.Instance.unlockedChapters[6]);
			game.Do("tap OK");

			Store.answersPaid = true;
			game.Do("tap NewYork");
			game.Do("tap OK");
			game.Run(0.6f);
			Assert.Equal("Thank you for your purchase!", Text("Text"));
			Assert.True(GameData.Instance.purchasedResto[6]);
			Assert.Equal("True", PlayerPrefs.GetString("Profile0_unlockedChapters").Split(',')[6]);
			game.Do("tap OK");

			// With unlockedChapters[4] set, Singapore opens its chapter instead of the hint popup.
			GameData.Instance.unlockedChapters[4] = true;
			game.Do("tap Singapore");
			game.Run(0.1f);
			Assert.Equal("Chapter 6", Text("ChapterTitle"));
		}
	}

	[Fact]
	public void CasinoOpensOnceAndTheEndingWaitsFiveSeconds()
	{
		using (var game = new Game("RCWorldMap"))
		{
			game.Run(0.1f);
			game.Do("click Casino");
			game.Do("click Casino");
			// A second click while the dialog is open must not add a copy; after Close, a click
			// opens it again.
			Assert.Single(Engine.Objects, o => o.name == "CasinoDialog(Clone)");
			game.Do("tap Close");
			game.Do("click Casino");
			Assert.NotNull(Game.Find("CasinoDialog(Clone)"));

			game.Start("RCEnding", "GameData.charGender=girl");
			game.Run(0.1f);
			Assert.Equal("ending-main-2", SpriteName("MainChar"));
			// The ending ignores taps for five seconds, then shows its text, and the next tap
			// returns to the map.
			game.Do("tap Ending");
			Assert.Equal("RCEnding", Application.loadedLevelName);
			game.Run(5f);
			Assert.Equal("You became the best ramen chef in the world!", Text("EndingText"));
			game.Do("tap Ending");
			game.Run(0.1f);
			Assert.Equal("RCWorldMap", Application.loadedLevelName);
		}
	}
}
