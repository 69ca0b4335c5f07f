/*
 * Drives the restaurant scene through the Game harness to check drink slots: which slots are open
 * at a given chapter and level and which tier they show, how tapping an open slot refills its
 * stock behind a loading bar, how dragging a drink onto a customer serves an order, and how tea is
 * bought with diamonds or made unlimited by a boost. Each test launches with a scene name and
 * settings written as Type.field=value. It then advances simulated time with Run and sends input
 * with Do. A restart with Start reuses the same save file, so whatever was saved before it is what
 * the next launch loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrinkTests
{
	/// <summary>
	/// The slot number is appended to the name, so Slot(1) looks up the object named DrinkSlot1.
	/// </summary>
	static DrinkSlots Slot(int n) { return Game.Find("DrinkSlot" + n).GetComponent<DrinkSlots>(); }
	/// <summary>
	/// Enumerating a Transform yields only its direct children, so this finds a loading bar
	/// attached straight to the slot, or returns null when there is none.
	/// </summary>
	static GameObject Bar(Component slot) { return slot.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == "LoadingBar(Clone)"); }
	/// <summary>
	/// A tap is a touch and a release with no simulated time between them.
	/// </summary>
	static void Tap(Game game, string name) { game.Do("touch " + name); game.Do("release"); }

	[Fact]
	public void SlotsOpenByChapterShowTheirTierAndRefillOverTheTiersTime()
	{
		// A 500-second day keeps the restaurant open for the whole time the refill is being timed.
		using (var game = new Game("RCGame", "LevelData.levelIndex=0", "LevelController.gameTimeInSecond=500"))
		{
			game.Run(0.1f);
			// At levelIndex 0, slots 1 to 3 are open and slots 4 to 6 still have their lids on.
			Assert.Equal(new[] { false, false, false, true, true, true }, Enumerable.Range(1, 6).Select(n => Slot(n).Lid.activeSelf));
			// The lidded slot's collider is off, which is why tapping it below produces no loading
			// bar.
			Assert.False(Slot(4).collider.enabled);
			Assert.Equal("0_0", Slot(1).productImage.GetComponent<tk2dSprite>().CurrentSprite.name);
			Tap(game, "DrinkSlot4");
			game.Run(0.3f);
			Assert.Null(Bar(Slot(4)));

			// Tapping an open, empty slot attaches a loading bar and closes its lid while it
			// refills.
			Tap(game, "DrinkSlot1");
			game.Run(0.3f);
			var bar = Bar(Slot(1));
			Assert.NotNull(bar);
			Assert.True(Slot(1).Lid.activeSelf);
			// At about 2.8 s after the tap the bar's scale is between 0.4 and 0.6, roughly
			// halfway, and the stock is still 0 because it is only added when the bar finishes.
			game.Run(2.5f);
			Assert.InRange(bar.GetComponent<LoadingBarController>().loadingBar.transform.localScale.x, 0.4f, 0.6f);
			Assert.Equal(0, Slot(1).ingredientQuantity);
			game.Run(2.5f);
			Assert.Equal(UpgradeItemData.DrinkUpgradeQuantity[0], Slot(1).ingredientQuantity);
			// Unity's overloaded == reports a destroyed object as null, so this checks that the
			// bar was destroyed; Assert.Null would not see it that way.
			Assert.True(bar == null);
			Assert.False(Slot(1).Lid.activeSelf);
			Assert.True(TutorialController.Instance.drinkHasCreated);

			// The slot is turned off for 0.2 s, turned back on and emptied, to check that it can
			// still start a new refill afterwards and that its label shows 0.
			var slot = Slot(1);
			slot.gameObject.SetActive(false);
			game.Run(0.2f);
			slot.gameObject.SetActive(true);
			slot.ingredientQuantity = 0;
			Tap(game, "DrinkSlot1");
			game.Run(0.3f);
			Assert.NotNull(Bar(slot));
			Assert.Equal("0", slot.quantityTextMesh.text);
		}
		// In the second launch the purchase is saved first, and the scene is then started again so
		// the slots read it when they set up.
		using (var game = new Game("RCGame", "LevelData.chapter=2", "LevelData.levelIndex=45"))
		{
			GameData.Instance.purchasedDrinks[2][0, 2] = true;
			GameData.Instance.SaveProgress();
			game.Start("RCGame", "LevelData.chapter=2", "LevelData.levelIndex=45");
			game.Run(0.1f);
			Assert.Equal(new[] { false, false, false, false, false, true }, Enumerable.Range(1, 6).Select(n => Slot(n).Lid.activeSelf));
			// Compare with 0_0 at the first level: setting entry [0, 2] of chapter 2's purchase
			// table changes slot 1's sprite to 0_2.
			Assert.Equal("0_2", Slot(1).productImage.GetComponent<tk2dSprite>().CurrentSprite.name);
		}
	}

	[Fact]
	public void ADrinkDraggedFromAStockedSlotServesTheCustomerWhoOrderedIt()
	{
		// Buying the first artist lets the celebrity be summoned, and the 500-second day keeps the
		// restaurant open.
		using (var game = new Game("RCGame", "LevelData.levelIndex=1", "GameData.PurchasedArtists[0]=true", "LevelController.gameTimeInSecond=500"))
		{
			Ramsey ramsey = CelebrityTests.Summon(game);
			Tap(game, "1Ramsey(Clone)");
			game.Run(4f);
			// The order and the stock are set directly, so the drink wanted is cola and slot 1
			// holds exactly two.
			ramsey.drinkOrderName = "cola";
			ramsey.orderDrink.SetActive(true);
			Slot(1).ingredientQuantity = 2;

			game.Do("touch DrinkSlot1");
			game.Do("move 0 -300");
			var drink = Game.Find("Drinks");
			// While it is dragged, the drink object follows the pointer in x and y and keeps z at
			// 175.
			Assert.Equal(new Vector3(0, -300, 175), drink.transform.position);
			// A release away from any customer hides the drink and uses no stock, so the quantity
			// stays at 2.
			game.Do("release");
			game.Run(0.2f);
			Assert.False(drink.activeSelf);
			Assert.Equal(2, Slot(1).ingredientQuantity);

			Vector3 at = ramsey.transform.position;
			game.Do("touch DrinkSlot1");
			game.Do("move " + at.x + " " + at.y);
			game.Do("move " + at.x + " " + at.y);
			Assert.True(drink.activeSelf);
			// A customer turns yellow while a drink is held over it.
			Assert.Equal(Color.yellow, ramsey.GetComponent<tk2dSprite>().color);
			game.Do("release");
			game.Run(0.3f);
			// Serving uses one unit (2 becomes 1), hides the order bubble and clears the order
			// name to an empty string.
			Assert.Equal(1, Slot(1).ingredientQuantity);
			Assert.False(ramsey.orderDrink.activeSelf);
			Assert.Equal("", ramsey.drinkOrderName);

			// This customer's order is now empty and its earning multiplier is zero, so the next
			// drop hides the drink without using any stock.
			ramsey.earningMultiplier = 0;
			game.Do("touch DrinkSlot1");
			game.Do("move " + at.x + " " + at.y);
			game.Do("move " + at.x + " " + at.y);
			game.Do("release");
			game.Run(0.3f);
			Assert.False(drink.activeSelf);
			Assert.Equal(1, Slot(1).ingredientQuantity);
		}
	}

	[Fact]
	public void TeaIsBoughtWithDiamondsServedFromStockAndUnlimitedWithTheBoost()
	{
		// The profile starts with 1 diamond, which is not enough for the first purchase attempt.
		using (var game = new Game("RCGame", "LevelData.levelIndex=3", "LevelController.gameTimeInSecond=500", "GameData.diamond=1"))
		{
			var tea = Game.The<Ocha>();
			game.Run(2f);
			Assert.Equal(0, tea.ingredientQuantity);
			// Tapping the tea slot with no stock pauses the game and opens the purchase popup.
			game.Do("tap OchaSlot");
			Assert.True(LevelController.Instance.gameIsPaused);
			Assert.True(tea.PopUpOchaScreen.activeSelf);
			game.Do("tap BuyOchaButton");
			// The failed purchase plays the wrong sound and adds nothing.
			Assert.Contains("[Audio] play wrong_sound", game.Log);
			Assert.Equal(0, tea.ingredientQuantity);
			GameData.Instance.diamond = 5;
			// With 5 diamonds the purchase adds 10 tea and costs 2 diamonds (5 becomes 3),
			// unpauses the game and hides the buy button.
			game.Do("tap BuyOchaButton");
			Assert.Equal(10, tea.ingredientQuantity);
			Assert.Equal(3, GameData.Instance.diamond);
			Assert.False(LevelController.Instance.gameIsPaused);
			Assert.False(tea.BuyButton.activeSelf);

			// Using one unit leaves 9, and the relaunch below still shows 9, so the reduced stock
			// carries over to the next launch.
			tea.ReduceOchaQuantity();

			game.Start("RCGame", "LevelData.levelIndex=3", "LevelController.ochaBoostEnabled=true");
			game.Run(0.1f);
			Assert.Equal(9, Game.The<Ocha>().ingredientQuantity);
			game.Run(2f);
			// With the boost on, the stock is 9 just after start and becomes 99999 within 2 s,
			// with the quantity label hidden.
			Assert.Equal(99999, Game.The<Ocha>().ingredientQuantity);
			Assert.False(Game.The<Ocha>().quantityLabel.activeSelf);
		}
	}
}
