/*
 * Plays the restaurant scene with the celebrity Ramsey, whom the helpers summon, tap and serve.
 * Serving sets a bowl to his order and drags it onto him. A right bowl pays at once and again
 * shortly after, while a wrong one halves health, and his mood clips follow his remaining
 * patience. The last test checks which customer a carried bowl highlights and when a drop serves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CelebrityTests
{
	/// <summary>Plays a chapter-0 day with the artist bought, sending regulars away until Ramsey sits down.</summary>
	internal static Ramsey Summon(Game game)
	{
		// Each second, regulars that have finished fading in get zero patience, so they leave and
		// free seats. The loop stops after 60 tries.
		for (int i = 0; i < 60 && Game.The<Ramsey>() == null; i++)
		{
			game.Run(1f);
			foreach (var c in Game.All<CustomerController>().Where(c => !(c is Ramsey) && !c.isFadingIn)) c.currPatienceTime = 0;
		}
		game.Run(0.7f);
		return Game.The<Ramsey>();
	}

	static void Carry(Game game, string bowl, Vector3 to)
	{
		game.Do("touch " + bowl);
		// The drop lands 35 units below the target after two moves. In the highlight test a
		// customer turns yellow only on the second move to the same spot.
		game.Do("move " + to.x + " " + (to.y - 30));
		game.Do("move " + to.x + " " + (to.y - 35));
		game.Do("release");
	}

	internal static void Tap(Game game, string name) { game.Do("touch " + name); game.Do("release"); }

	static string Clip(Component c) { return c.GetComponent<tk2dSpriteAnimator>().CurrentClip.name; }

	internal static void ServeRight(Game game, Ramsey ramsey, string bowlName)
	{
		var bowl = Game.Find(bowlName).GetComponent<Bowl>();
		bowl.recipeIndex = ramsey.customerOrder;
		bowl.size = ramsey.orderBowlSize;
		// If he also wants a drink, the drink is marked as received and the drag-end event is
		// raised, as a real drink drag would.
		if (ramsey.drinkOrderName != "")
		{
			ramsey.drinkHighlight = true;
			ramsey.drinkReceivedName = ramsey.drinkOrderName;
			EventsManager.OnDrinkDragEnd();
		}
		Carry(game, bowlName, ramsey.transform.position);
	}

	[Fact]
	public void RamseyOrdersTwiceEatsPaysAndLeaves()
	{
		// A 500-second day keeps the level from ending while the test waits for him.
		using (var game = new Game("RCGame", "LevelData.levelIndex=1", "GameData.PurchasedArtists[0]=true", "LevelController.gameTimeInSecond=500"))
		{
			var ramsey = Summon(game);
			Assert.Equal(16, ramsey.customerCode);
			Assert.Equal("idle_normal", Clip(ramsey));
			Assert.False(ramsey.orderBaloon.activeSelf);

			Tap(game, "1Ramsey(Clone)");
			game.Run(0.5f);
			Assert.Equal("menu", Clip(ramsey));
			float patience = ramsey.currPatienceTime;
			game.Run(1f);
			Assert.Equal("menu", Clip(ramsey));
			// While he reads the menu, his patience does not fall.
			Assert.Equal(patience, ramsey.currPatienceTime);
			game.Run(2f);
			Assert.True(ramsey.hasOrdered);
			Assert.True(ramsey.orderFood.activeSelf);

			int money = GameData.Instance.money;
			float revenue = RecipeController.Instance.ramenRevenueArray[ramsey.customerOrder];
			ServeRight(game, ramsey, "Bowl1");
			game.Run(0.3f);
			Assert.Equal("eating", Clip(ramsey));
			// He pays twice the recipe revenue on serving, then 30% of that half a second later.
			// At revenue 50 that is 100, then 30 more.
			Assert.Equal(money + (int)(2 * revenue), GameData.Instance.money);
			game.Run(0.5f);
			Assert.Equal(money + (int)(2 * revenue) + (int)(2 * revenue * 3 / 10), GameData.Instance.money);
			Assert.Equal(GameData.Instance.money - money, LevelController.Instance.moneyEarned);
			game.Run(5f);
			Assert.True(Game.Find("Bowl1").GetComponent<Bowl>().isFinished);
			Assert.True(ramsey.orderBaloon.activeSelf);
			Assert.Equal(1, ramsey.orderAmount);

			// Tapping the finished bowl takes it away from him before the second serving.
			Tap(game, "Bowl1");
			Assert.Null(ramsey.ramen);
			ServeRight(game, ramsey, "Bowl2");
			int? rep = null;
			System.Action<int> repListener = r => rep = r;
			EventsManager.onModifyRepE += repListener;
			game.Run(7f);
			EventsManager.onModifyRepE -= repListener;
			Assert.True(ramsey == null);
			Assert.Equal(3, rep);
			var seat = Game.The<CustomerSpawner>().customerSeats.First(s => s.GetComponent<CustomerSeat>().bowlInSeat == 1);
			// The seat he left stays taken while his empty bowl sits there. Clearing the bowl
			// frees the seat, which is stored as seatNumber - 1.
			Assert.DoesNotContain(seat.GetComponent<CustomerSeat>().seatNumber - 1, Game.The<CustomerSpawner>().emptySeatList);
			Tap(game, "Bowl2");
			Assert.Contains(seat.GetComponent<CustomerSeat>().seatNumber - 1, Game.The<CustomerSpawner>().emptySeatList);
		}
	}

	[Fact]
	public void WrongBowlsHalveHealthAndPatienceRunningOutSendsHimAway()
	{
		using (var game = new Game("RCGame", "LevelData.levelIndex=1", "GameData.PurchasedArtists[0]=true", "LevelController.gameTimeInSecond=500"))
		{
			var ramsey = Summon(game);
			int halved = 0;
			System.Action listener = () => halved++;
			EventsManager.onReduceHalfHealthE += listener;
			// A bowl dropped before he has ordered counts as wrong and is not kept.
			Carry(game, "Bowl1", ramsey.transform.position);
			game.Run(0.3f);
			Assert.Equal(1, halved);
			Assert.Null(ramsey.ramen);

			Tap(game, "1Ramsey(Clone)");
			game.Run(4f);
			var bowl = Game.Find("Bowl1").GetComponent<Bowl>();
			bowl.recipeIndex = ramsey.customerOrder;
			// With the right recipe but the wrong size, health halves again and nothing is earned.
			bowl.size = ramsey.orderBowlSize == "small" ? "large" : "small";
			Carry(game, "Bowl1", ramsey.transform.position);
			game.Run(0.3f);
			EventsManager.onReduceHalfHealthE -= listener;
			Assert.Equal(2, halved);
			Assert.Equal(0, LevelController.Instance.moneyEarned);

			// Half his patience shows the bored clip. A patience of 1 shows the angry clip with
			// steam, and he leaves soon after.
			ramsey.currPatienceTime = ramsey.patienceTime / 2;
			game.Run(0.3f);
			Assert.Equal("idle_bored", Clip(ramsey));
			ramsey.currPatienceTime = 1;
			game.Run(0.3f);
			Assert.Equal("idle_angry", Clip(ramsey));
			Assert.True(ramsey.steamEffect.activeSelf);
			game.Run(2f);
			Assert.True(ramsey == null);
		}
	}

	[Fact]
	public void CarriedBowlHighlightsTheNearestCustomerWithoutRamen()
	{
		using (var game = new Game("RCGame", "LevelData.levelIndex=3", "LevelController.gameTimeInSecond=500"))
		{
			game.Run(10f);
			var customers = Game.All<CustomerController>().OrderBy(c => c.transform.position.x).ToList();
			Assert.Equal(3, customers.Count);
			// Customer 1 already holds a bowl, so that customer is not highlighted.
			customers[1].ramen = Game.Find("Bowl2");
			game.Do("touch Bowl1");
			game.Do("move " + customers[0].transform.position.x + " 100");
			game.Do("move " + customers[0].transform.position.x + " 100");
			Assert.Equal(Color.yellow, customers[0].GetComponent<tk2dSprite>().color);
			// Between customers 0 and 1, nobody is highlighted.
			game.Do("move " + (customers[1].transform.position.x - 90) + " 100");
			Assert.Equal(Color.white, customers[0].GetComponent<tk2dSprite>().color);
			Assert.Equal(Color.white, customers[1].GetComponent<tk2dSprite>().color);
			// A customer still fading in is not highlighted and gets no bowl on release. The bowl
			// returns to x = -50.
			customers[2].isFadingIn = true;
			game.Do("move " + customers[2].transform.position.x + " 100");
			Assert.Equal(Color.white, customers[2].GetComponent<tk2dSprite>().color);
			game.Do("release");
			Assert.Null(customers[2].ramen);
			Assert.Equal(-50f, Game.Find("Bowl1").transform.position.x);

			game.Do("touch Bowl1");
			game.Do("move " + customers[0].transform.position.x + " 100");
			game.Do("move " + customers[0].transform.position.x + " 100");
			Assert.Equal(Color.yellow, customers[0].GetComponent<tk2dSprite>().color);
			// Releasing far from anyone also sends the bowl home without serving.
			game.Do("move 300 -200");
			game.Do("release");
			Assert.Null(customers[0].ramen);
			Assert.Equal(-50f, Game.Find("Bowl1").transform.position.x);
			Carry(game, "Bowl1", customers[0].transform.position);
			Assert.Equal(Game.Find("Bowl1"), customers[0].ramen);
			Assert.True(customers[0].selected);
		}
	}
}
