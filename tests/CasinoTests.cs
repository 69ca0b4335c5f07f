/*
 * Drives the world-map casino dialog and the slot machine scene through the test harness, which
 * loads a scene with field overrides, advances time and issues taps and clicks. The dialog stays
 * locked below 20 stars and opens the machine at 20. Each bet charges its price once, and a
 * winning spin shows its prize until a tap dismisses it.
 */
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class CasinoTests
{
	static GameObject OpenDialog()
	{
		return (GameObject)Object.Instantiate(Resources.Load("WorldMap/CasinoDialog"), Vector3.zero, Quaternion.identity);
	}

	[Fact]
	public void CasinoDialogOpensThePlayButtonFromTwentyStars()
	{
		using (var game = new Game("RCWorldMap", "GameData.star=19"))
		{
			var dialog = OpenDialog();
			game.Run(0.1f);
			Assert.True(dialog.GetComponent<CasinoDialogController>().LockedUI.activeSelf);
			Assert.False(Game.Find("Play") != null);
			bool closed = false;
			// The listener is removed before the asserts because the event is static and would
			// otherwise outlive this test.
			System.Action listener = () => closed = true;
			EventsManager.onLevelDialogCloseE += listener;
			game.Do("tap Close");
			EventsManager.onLevelDialogCloseE -= listener;
			Assert.True(closed);
			Assert.True(dialog == null);
			Assert.Contains("[Audio] play button_back", game.Log);

			GameData.Instance.star = 20;
			dialog = OpenDialog();
			game.Run(0.1f);
			Assert.False(dialog.GetComponent<CasinoDialogController>().LockedUI.activeSelf);
			Assert.Contains("[SocialPlatform] achievement", game.Log);
			game.Do("tap Play");
			game.Run(0.1f);
			Assert.Equal("RCSlotMachine", Application.loadedLevelName);
		}
	}

	[Fact]
	public void BetsSpinTheReelsAndMatchesPayUntilTheResultIsTapped()
	{
		using (var game = new Game("RCSlotMachine", "GameData.money=100000"))
		{
			game.Run(0.1f);
			var inspector = Game.The<SlotMachineInspector>();
			// The first bet costs 1000 (100000 down to 99000) and starts play step 1. A second bet
			// during the spin charges nothing.
			game.Do("click BetButton1");
			Assert.Equal(99000, GameData.Instance.money);
			Assert.Equal("bet1_up", Game.Find("BetButton1").GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal(1, inspector.PlayStep);
			game.Do("click BetButton2");
			Assert.Equal(99000, GameData.Instance.money);
			game.Run(2.5f);
			foreach (var line in Game.All<Line>())
				Assert.Equal(Enumerable.Range(0, 7), line.items.Select(t => t.idx));

			int money = 100000, bet = 0;
			// Spins with the third bet, index 2, up to 40 times until the result sprite grows. The
			// money is noted before each spin, so the value left is the one from before the
			// winning spin.
			for (int i = 0; i < 40 && inspector.ResultSprite.transform.localScale.x == 0; i++)
			{
				money = GameData.Instance.money;
				bet = 2;
				game.Do("click BetButton3");
				game.Run(2.5f);
			}
			var shown = Game.All<Line>().Select(l => l.items[1].tileType).ToList();
			Assert.All(shown, t => Assert.Equal(shown[0], t));
			// The prize is the icon amount times the bet multiplier. Icon 3 pays in diamonds, so
			// the money check covers only the other icons.
			int prize = PayData.iconAmount[shown[0]] * PayData.betMultiplier[bet];
			Assert.Equal(prize.ToString(), inspector.ResultAmount.text);
			if (shown[0] == 3) Assert.Equal("diamond_icon", inspector.ResultCurrency.CurrentSprite.name);
			else Assert.Equal(money - PayData.betting[bet] + prize, GameData.Instance.money);
			Assert.True(inspector.Jackpot.Playing);

			game.Do("click BetButton1");
			Assert.Contains("[Audio] play wrong_sound", game.Log);
			// A tap anywhere hides the result and stops the jackpot animation. After that, a bet
			// charges 1000 again.
			game.Do("mouse 0 0");
			game.Run(0.3f);
			Assert.Equal(0f, inspector.ResultSprite.transform.localScale.x);
			Assert.False(inspector.Jackpot.Playing);
			int before = GameData.Instance.money;
			game.Do("click BetButton1");
			Assert.Equal(before - 1000, GameData.Instance.money);
			game.Start("RCWorldMap");
			Assert.Equal(before - 1000, GameData.Instance.money);
		}
		using (var game = new Game("RCSlotMachine", "GameData.money=1500"))
		{
			game.Run(0.1f);
			game.Do("click BetButton2");
			// With 1500 the second bet is refused and plays the wrong sound, so that bet costs
			// more than 1500.
			Assert.Equal(1500, GameData.Instance.money);
			Assert.Contains("[Audio] play wrong_sound", game.Log);
			game.Do("tap BackButton");
			game.Run(0.1f);
			Assert.Equal("RCWorldMap", Application.loadedLevelName);
		}
	}
}
