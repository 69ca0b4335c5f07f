/*
 * Plays the dish-washing minigame. A bowl is dragged from its slot into the sink, scrubbed with
 * strokes until clean, and counted toward the score. The second test checks the summary screen's
 * stars, money, video, share and navigation buttons.
 */
using UnityEngine;
using Xunit;

public class DishesTests
{
	static PlateController Plate { get { return Game.Find("Plate").GetComponent<PlateController>(); } }
	/// <summary>
	/// The plate counts as shown while its sprite's renderer is enabled.
	/// </summary>
	static bool Shown { get { return Plate.objSprite.GetComponent<MeshRenderer>().enabled; } }

	static void BowlToSink(Game game)
	{
		game.Do("touch BowlSlot");
		game.Do("move -200 -150");
		game.Do("move 0 -80");
		game.Do("release");
	}

	/// <summary>
	/// Each stroke moves between x = length and x = 0 at the sink's height. Two 50-unit strokes
	/// scrub less than two 100-unit ones.
	/// </summary>
	static void Scrub(Game game, int strokes, float length = 100)
	{
		game.Do("touch Plate");
		game.Do("move 0 -80");
		for (int i = 0; i < strokes; i++) game.Do("move " + (i % 2 == 0 ? length : 0) + " -80");
		game.Do("release");
	}

	[Fact]
	public void BowlsAreDraggedIntoTheSinkScrubbedCleanAndCounted()
	{
		using (var game = new Game("RCDishes"))
		{
			game.Run(0.1f);
			game.Do("touch BowlSlot");
			Assert.True(Shown);
			Assert.Equal(new Vector3(-350, -200, 210), Plate.transform.position);
			// Released away from the sink, the plate hides and no bowl lands.
			game.Do("move 200 200");
			game.Do("release");
			Assert.False(Shown);
			Assert.False(DishesController.Instance.bowlInSink);

			game.Do("touch BowlSlot");
			game.Do("move -200 -150");
			// A second finger going down and up does not drop the carried plate.
			EasyTouch.FingerDown(new Vector2(300, 300), 1);
			EasyTouch.FingerUp(new Vector2(300, 300), 1);
			Assert.True(Shown);
			game.Do("move 0 -80");
			var water = Game.The<WaterController>();
			// While the plate is over the sink, the water sits at z 190 and plays its washing
			// clip. Once the clean bowl leaves, the water returns to z 195.
			Assert.Equal(190f, water.transform.position.z);
			Assert.Equal("water_washing", water.water.GetComponent<tk2dAnimatedSprite>().CurrentClip.name);
			game.Do("release");
			Assert.True(DishesController.Instance.bowlInSink);
			Assert.Equal(new Vector3(0, -80, 200), Plate.transform.position);
			Assert.Contains("[Audio] play place_bowl", game.Log);

			// Two 50-unit strokes leave the plate at phase 3, and two 100-unit strokes bring it to
			// 1. Four more finish it, which scores 100 and resets the phase to 3 for the next
			// bowl.
			Scrub(game, 2, 50);
			Assert.Equal(3, Plate.dirtinessPhase);
			// While the game is paused, touching the plate parks the sponge at y 1000.
			DishesController.Instance.gameIsPaused = true;
			game.Do("touch Plate");
			Assert.Equal(1000f, Game.Find("Sponge").transform.position.y);
			game.Do("release");
			DishesController.Instance.gameIsPaused = false;
			Scrub(game, 2);
			Assert.Equal(1, Plate.dirtinessPhase);
			Assert.Equal(0, DishesController.Instance.cleanBowlNum);
			Scrub(game, 4);
			Assert.Equal(1, DishesController.Instance.cleanBowlNum);
			Assert.Equal(100, DishesController.Instance.score);
			Assert.False(DishesController.Instance.bowlInSink);
			Assert.False(Shown);
			Assert.Equal(3, Plate.dirtinessPhase);
			game.Run(0.05f);
			Assert.Equal(195f, water.transform.position.z);

			BowlToSink(game);
			Assert.True(DishesController.Instance.bowlInSink);
		}
	}

	[Fact]
	public void SummaryAwardsStarsMoneyAndBonusesOnce()
	{
		using (var game = new Game("RCDishes", "GameData.money=50", "GameData.star=4", "GameData.minigameStarCollected[0]=1"))
		{
			game.Run(0.1f);
			// A score of 700 earns 2 stars. With 1 already collected, only one new star is added
			// (4 to 5), and the score is added to the money (50 to 750).
			DishesController.Instance.score = 700;
			DishesController.Instance.roundTime = 0.05f;
			game.Run(0.2f);
			var summary = Game.The<DishesSummaryScreen>();
			Assert.Equal(2, summary.totalStars);
			Assert.Equal(5, GameData.Instance.star);
			Assert.Equal(2, GameData.Instance.minigameStarCollected[0]);
			Assert.Equal(750, GameData.Instance.money);
			Assert.Equal("¥750", summary.totalMoney.GetComponent<tk2dTextMesh>().text);
			game.Run(2f);
			Assert.Equal("good_job", summary.topText.GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.True(summary.bright2.activeSelf);
			Assert.False(summary.bright3.activeSelf);
			Assert.Equal(700f / 900f, summary.scoreBar.transform.localScale.x, 3);

			Assert.True(summary.videoButton.GetComponent<tk2dButton>().enabled);
			game.Do("tap VideoButton");
			// Two taps on the video reward give only one diamond and leave the money unchanged.
			game.Do("tap VideoButton");
			Assert.Equal(1, GameData.Instance.diamond);
			Assert.Equal("¥750", Game.Find("MoneyText").GetComponent<tk2dTextMesh>().text);
			game.Do("tap RetryButton");
			game.Run(0.1f);
			Assert.True(summary != null);
			game.Do("tap CloseNotifButton");

			game.Do("tap ShareButton");
			game.Do("tap CloseNotifButton");
			game.Do("tap ShareButton");
			// The two shares add 70 in all, and the shared text carries the 700 score.
			Assert.Equal(820, GameData.Instance.money);
			Assert.Equal("¥820", Game.Find("MoneyText").GetComponent<tk2dTextMesh>().text);
			Assert.Contains("[Android] com.ari.tool.UnityAndroidTool.share(", game.Log);
			Assert.Contains("¥700", game.Log);
			game.Do("tap CloseNotifButton");
			game.Do("tap NextButton");
			game.Run(0.1f);
			Assert.Equal("RCGame", Application.loadedLevelName);
			Assert.Equal(10, LevelData.Instance.levelIndex);
		}
		// With ads off the video button is disabled, and a score of 0 gives no stars.
		using (var game = new Game("RCDishes", "AdsManager.enabled=false"))
		{
			game.Run(0.1f);
			DishesController.Instance.roundTime = 0.05f;
			game.Run(0.2f);
			Assert.False(Game.The<DishesSummaryScreen>().videoButton.GetComponent<tk2dButton>().enabled);
			Assert.Equal(0, Game.The<DishesSummaryScreen>().totalStars);
			game.Do("tap MenuButton");
			game.Run(0.1f);
			Assert.Equal("RCWorldMap", Application.loadedLevelName);
		}
		using (var game = new Game("RCDishes"))
		{
			game.Run(0.1f);
			DishesController.Instance.score = 950;
			DishesController.Instance.roundTime = 0.05f;
			game.Run(3f);
			Assert.True(Game.The<DishesSummaryScreen>().bright3.activeSelf);
		}
	}
}
