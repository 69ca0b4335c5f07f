/*
 * Plays the restaurant day scene: entry through the loading screen and the opening camera zoom,
 * how customers fill and free the seats, customers who take more than one seat, the bought
 * celebrity, the tutorial day, and the end of day with its rate-us and summary screens. Customers
 * are sent away by setting currPatienceTime to 0 and running time, after which the spawner's seats
 * and empty-seat list are checked. EndDay is also used by the other test classes. It zeroes the
 * remaining day time, sends every customer away and steps in 0.02 s frames until LevelController
 * is disabled, so the caller's next command comes right after the day ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RestaurantDayTests
{
	/// <summary>
	/// The spawner is looked up on each access, so after a relaunch it refers to the new scene's
	/// spawner.
	/// </summary>
	static CustomerSpawner Spawner { get { return Game.The<CustomerSpawner>(); } }
	/// <summary>
	/// A seat counts as taken when its customerInSeat is above 0.
	/// </summary>
	static int Seated { get { return Spawner.customerSeats.Count(s => s.GetComponent<CustomerSeat>().customerInSeat > 0); } }

	[Fact]
	public void LoadingScreenOpensTheDayWhichZoomsBeforeSpawning()
	{
		using (var game = new Game("RCSplashScreen", "LevelData.chapter=1", "LevelData.level=4", "LevelData.levelIndex=23"))
		{
			// The loading screen reads its destination from LevelData.TargetScene, so that is set
			// before the loading screen is loaded.
			LevelData.Instance.TargetScene = "RCGame";
			Application.LoadLevel("RCloadingScreen");
			Assert.Equal("RCLoadingScreen", Application.loadedLevelName);
			game.Run(0.1f);
			Assert.Equal("RCGame", Application.loadedLevelName);
			var zoom = Game.The<CameraAnimation>();
			// Right after the day opens, the zoom is still running: the camera size is between 400
			// and 460, the trash can is not yet at full scale and no customer has appeared.
			Assert.InRange(zoom.targetCamera.orthographicSize, 400f, 460f);
			Assert.InRange(zoom.TrashCan.transform.localScale.x, 0.85f, 0.9f);
			Assert.Empty(Game.All<CustomerController>());
			game.Run(1.5f);
			// After 1.5 s the camera settles at size 384, the wall is at full scale and the game
			// counts as started; the first customer appears within the next 0.1 s.
			Assert.Equal(384f, zoom.targetCamera.orthographicSize);
			Assert.Equal(Vector3.one, zoom.Wall.transform.localScale);
			Assert.True(LevelController.Instance.gameIsStarted);
			game.Run(0.1f);
			Assert.Single(Game.All<CustomerController>());
		}
		using (var game = new Game("RCGame", "LevelData.levelIndex=1"))
		{
			game.Run(0.1f);
			// At levelIndex 1, started directly in RCGame, the food is already at full scale after
			// 0.1 s.
			Assert.Equal(Vector3.one, Game.The<CameraAnimation>().Food.transform.localScale);
		}
	}

	[Fact]
	public void CustomersFillTheSeatsAndLeavingFreesThemForTheNext()
	{
		using (var game = new Game("RCGame", "LevelData.chapter=1", "LevelData.levelIndex=23"))
		{
			game.Run(1.7f);
			// The four seats sit at x -240, -80, 80 and 240, and the first customer appears at its
			// seat's x while it is still fading in.
			Assert.Equal(new[] { -240f, -80f, 80f, 240f }, Spawner.customerSeats.Select(s => s.transform.position.x));
			var first = Game.All<CustomerController>().Single();
			Assert.True(first.isFadingIn);
			Assert.Equal(first.theSeat.transform.position.x, first.transform.position.x);
			game.Run(0.5f);
			Assert.False(first.isFadingIn);
			Assert.Equal(1f, first.GetComponent<tk2dSprite>().color.a);
			// Within 8 more seconds all four seats are taken and the empty-seat list is empty.
			game.Run(8f);
			Assert.Equal(4, Seated);
			Assert.Empty(Spawner.emptySeatList);
			first.currPatienceTime = 0;
			game.Run(1.6f);
			// With patience at 0 the customer is destroyed within 1.6 s, which Unity's == reports
			// as null, and the served counter becomes 1.
			Assert.True(first == null);
			Assert.Equal(3, Seated);
			Assert.Equal(1, GameData.Instance.servedCustomerCounter);
			game.Run(0.5f);
			// The freed seat stays empty for a further 0.5 s and is refilled within the next 2.5
			// s.
			Assert.Equal(3, Seated);
			game.Run(2.5f);
			Assert.Equal(4, Seated);
		}
	}

	[Fact]
	public void SumoTakesTwoSeatsAndIdolThreeWithBodyguards()
	{
		using (var game = new Game("RCGame", "LevelData.chapter=3", "LevelData.levelIndex=63"))
		{
			game.Run(8f);
			var sumo = Game.All<CustomerController>().Single(c => c.customerCode == 11);
			// Customer code 11 takes two neighbouring seats. Seat numbers start at 1, while
			// customerSeats and emptySeatList use 0-based indices, hence the - 1.
			Assert.Equal(1, System.Math.Abs(sumo.secondSeat - sumo.seatNumber));
			Assert.Equal(sumo.extraSumoSeat, Spawner.customerSeats[sumo.secondSeat - 1]);
			sumo.currPatienceTime = 0;
			game.Run(1.6f);
			Assert.Contains(sumo.seatNumber - 1, Spawner.emptySeatList);
			// When the customer leaves, both of its seats go back on the empty list.
			Assert.Contains(sumo.secondSeat - 1, Spawner.emptySeatList);
		}
		using (var game = new Game("RCGame", "LevelData.chapter=4", "LevelData.levelIndex=83"))
		{
			game.Run(1.7f);
			var idol = Game.The<Idol>();
			var guards = new[] { idol.bodyguard1, idol.bodyguard2 };
			Assert.All(guards, g => Assert.Equal(idol.gameObject, g.GetComponent<Bodyguard>().idol));
			// The idol and its two bodyguards, each of whom points back to the idol, sit in three
			// consecutive seats.
			var seats = new[] { idol.gameObject, guards[0], guards[1] }.Select(g => g.GetComponent<CustomerController>().seatNumber).OrderBy(n => n).ToArray();
			Assert.Equal(new[] { seats[0], seats[0] + 1, seats[0] + 2 }, seats);
		}
	}

	[Fact]
	public void BoughtArtistReplacesOneRegularAndClosingStopsSpawning()
	{
		using (var game = new Game("RCGame", "LevelData.levelIndex=5", "GameData.PurchasedArtists[0]=true", "LevelController.gameTimeInSecond=40"))
		{
			// Each second, every customer that has finished fading in is sent away, until one with
			// code 16 appears or 40 tries have passed.
			for (int i = 0; i < 40 && Game.All<CustomerController>().All(c => c.customerCode != 16); i++)
			{
				game.Run(1f);
				foreach (var c in Game.All<CustomerController>().Where(c => !c.isFadingIn)) c.currPatienceTime = 0;
			}
			// The bought artist comes in as customer code 16, under the name 1Ramsey(Clone).
			Assert.Contains(Game.All<CustomerController>(), c => c.customerCode == 16 && c.name == "1Ramsey(Clone)");
			game.Run(40f);
			// Once the 40-second day is over the restaurant is closing, and after everyone is sent
			// away no new customer arrives; the empty-seat list then holds 3 entries.
			Assert.True(LevelController.Instance.isClosing);
			foreach (var c in Game.All<CustomerController>()) c.currPatienceTime = 0;
			game.Run(3f);
			Assert.Empty(Game.All<CustomerController>());
			Assert.Equal(3, Spawner.emptySeatList.Count);
		}
	}

	[Fact]
	public void TutorialSeatsOneCustomerInSeatTwoNeverReusesSeatsAndNeverCloses()
	{
		// The tutorial day runs with only 5 seconds of day time, yet it is still not closing after
		// 12 s and has logged no exception.
		using (var game = new Game("RCGame", "LevelData.levelIndex=0", "LevelController.gameTimeInSecond=5"))
		{
			game.Run(2f);
			var tutorial = Game.All<CustomerController>().Single();
			Assert.True(tutorial.isTutorial);
			// The tutorial customer is the only one and sits in seat 2.
			Assert.Equal(2, tutorial.seatNumber);
			tutorial.currPatienceTime = 0;
			game.Run(10f);
			// After the tutorial customer leaves, nobody else is seated.
			Assert.Empty(Game.All<CustomerController>());
			Assert.Equal(3, Spawner.emptySeatList.Count);
			Assert.False(LevelController.Instance.isClosing);
			Assert.DoesNotContain("Exception", game.Log);
		}
	}

	/// <summary>Closes the restaurant now and sends every customer away, which ends the day.</summary>
	internal static void EndDay(Game game)
	{
		// The set command writes the field on the live LevelController.
		game.Do("set LevelController gameTimeInSecond 0");
		game.Run(2f);
		// Customers present after the 2 s run are all sent away, so the day can end as soon as
		// they have left.
		foreach (var c in Game.All<CustomerController>()) c.currPatienceTime = 0;
		// Frame by frame: the next press comes straight after the frame that ends the day.
		for (int i = 0; i < 150 && LevelController.Instance.enabled; i++) game.Run(0.02f);
	}

	[Fact]
	public void DayEndsWhenClosedAndEmptySavingItsEarningsAndSharingThemFromTheSummary()
	{
		// This day has the bought celebrity and a 500-second length, so closing happens only when
		// the time is set to 0 below.
		using (var game = new Game("RCGame", "LevelData.levelIndex=1", "GameData.PurchasedArtists[0]=true", "LevelController.gameTimeInSecond=500"))
		{
			var ramsey = CelebrityTests.Summon(game);
			CelebrityTests.Tap(game, "1Ramsey(Clone)");
			game.Run(3.5f);
			// Serving the celebrity correctly gives a positive moneyEarned, which the share text
			// and the saved money are checked against.
			CelebrityTests.ServeRight(game, ramsey, "Bowl1");
			game.Run(1f);
			int earned = LevelController.Instance.moneyEarned;
			Assert.True(earned > 0);
			game.Do("set LevelController gameTimeInSecond 0");
			game.Run(0.1f);
			Assert.True(LevelController.Instance.isClosing);
			// No rate-us dialog appears while the restaurant is only closing; it appears once the
			// day has ended.
			Assert.Null(Game.The<RateUsController>());
			EndDay(game);
			Assert.Single(Game.All<RateUsController>());
			game.Do("tap CloseRateUs");
			Assert.NotNull(Game.Find("SummaryScreen(Clone)"));
			// posted stays null if no share event arrives, and the listener is removed before the
			// check so that later events cannot change it.
			bool? posted = null;
			System.Action<int, bool> listener = (type, ok) => posted = type == EventName.OnShareSuccess && ok;
			EventsManager.onPostNotificationE += listener;
			game.Do("tap ShareButton");
			EventsManager.onPostNotificationE -= listener;
			Assert.True(posted);
			Assert.Contains("[Android] com.ari.tool.UnityAndroidTool.share(", game.Log);
			// The share message contains the day's earnings after a ¥ sign and before a space.
			Assert.Contains("¥" + earned + " ", game.Log);
			game.Do("tap VideoButton");
			Assert.Contains("Showing Video Ads", game.Log);

			game.Start("RCWorldMap");
			// Relaunching into the world map shows money equal to the day's earnings, so ending
			// the day saved them.
			Assert.Equal(earned, GameData.Instance.money);
		}
	}
}
