/*
 * Exercises the main menu scene: starting a new game, continuing a game or choosing among three
 * save profiles, the daily reward calendar, sliding pages and the back key, sound settings that
 * carry into later scenes, the recipe book, and the decorative toys and reminders. SaveGame is the
 * shared setup. It marks the profile as played, sets its money, saves it and relaunches the menu
 * on the same save file. Tests that need saved state before the menu loads change GameData and
 * then call Start or SaveGame. Values set in memory after a launch only matter where the menu
 * reads them again, as the Continue test shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// FindObjectOfType runs on every access, so after a relaunch this returns the new scene's
	/// controller and not one from an earlier scene.
	/// </summary>
	static MainMenuController Menu { get { return Game.The<MainMenuController>(); } }
	/// <summary>
	/// Reads the tk2d text of the named object; if no active object has that name, Find returns
	/// null and the GetComponent call throws.
	/// </summary>
	static string Text(string name) { return Game.Find(name).GetComponent<tk2dTextMesh>().text; }

	/// <summary>Saves a profile that has a game, as a finished first day leaves it.</summary>
	static void SaveGame(Game game, int money)
	{
		GameData.Instance.isPlayingFirstTime = false;
		GameData.Instance.money = money;
		GameData.Instance.SaveProgress();
		// Relaunching on the same save file means the next steps see the profile exactly as it was
		// written.
		game.Start("RCMainMenu");
	}

	[Fact]
	public void NewGameChoosesTheHeroAndStartsTheFirstDay()
	{
		using (var game = new Game("RCMainMenu"))
		{
			// A 0.2 s run lets the menu finish starting before any input is sent.
			game.Run(0.2f);
			game.Do("tap NewGameButton");
			game.Do("tap Girl");
			game.Run(1f);
			Assert.Equal("chara-girl", Game.Find("CharImage").GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal("Yumi\nthe Chef", Text("NameText"));
			// The selection arrow moves to the chosen character's x position.
			Assert.Equal(Menu.girlChar.transform.position.x, Game.Find("Arrow").transform.position.x);
			game.Do("click Go Button");
			// Pressing Go stores the gender, sends the analytics line "gender F", sets RCGame at
			// level 1 as the target and clears the first-time flag, all before the scene itself
			// has changed.
			Assert.Equal("girl", GameData.Instance.charGender);
			Assert.Contains("gender F", UnityAnalytics.sent);
			Assert.Equal("RCGame", LevelData.Instance.TargetScene);
			Assert.Equal(1, LevelData.Instance.level);
			Assert.False(GameData.Instance.isPlayingFirstTime);
			game.Run(0.1f);
			// The game scene is only loaded after a later frame runs, here within 0.1 s.
			Assert.Equal("RCGame", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ContinueLoadsTheSavedGameAndOpensTheMap()
	{
		using (var game = new Game("RCMainMenu"))
		{
			SaveGame(game, 700);
			game.Run(0.2f);
			// A saved profile opens a popup on launch, and Escape clears it before Continue is
			// tapped; the daily reward test below shows Escape closing the DailyRewards popup.
			game.Do("key Escape");
			// Money is overwritten in memory, so seeing 700 afterwards proves that Continue
			// reloads the profile from the save.
			GameData.Instance.money = 1;
			game.Do("tap ContinueButton");
			Assert.Equal(700, GameData.Instance.money);
			game.Run(0.1f);
			Assert.Equal("RCWorldMap", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ProfilePageShowsEachSaveAndChoosingOneLoadsIt()
	{
		using (var game = new Game("RCMainMenu"))
		{
			// Profile index 1 gets a custom name, chapter 2, 33 stars, 4 tea, music volume 0 and
			// money 1200. The chosen index is then set back to 0 and saved, so the menu opens on
			// profile 0.
			GameData.Instance.playerCustomName2 = "Aki";
			GameData.Instance.PlayerIndex = 1;
			GameData.Instance.chapter = 2;
			GameData.Instance.star = 33;
			GameData.Instance.OchaQuantity = 4;
			GameData.Instance.musicVolume = 0;
			SaveGame(game, 1200);
			GameData.Instance.PlayerIndex = 0;
			GameData.Instance.SaveChosenPlayerIndex();
			game.Start("RCMainMenu");
			game.Run(0.2f);
			game.Do("tap ProfileButton");
			// Profiles without a custom name are labelled by their one-based position, so index 0
			// shows Profile 1.
			Assert.Equal(new[] { "Profile 1", "Aki", "Profile 3" }, new[] { "ButtonTxt0", "ButtonTxt1", "ButtonTxt2" }.Select(Text));
			// The stored chapter 2 is shown as Chapter 3.
			Assert.Equal("Chapter 3", Text("ChapterTxt1"));
			Assert.Equal("1200", Text("MoneyTxt1"));
			Assert.Equal("33", Text("StarsTxt1"));
			// Profile 0 was never given money, so it shows 0.
			Assert.Equal("0", Text("MoneyTxt0"));

			// Choosing profile 1 loads its money, tea and volume, stores PlayerIndex 1 in prefs,
			// shows the name and the continue button, opens the daily rewards and returns to page
			// 0.
			game.Do("click Profile1");
			Assert.Equal(1200, GameData.Instance.money);
			Assert.Equal(4, GameData.Instance.OchaQuantity);
			Assert.Equal(0f, GameData.Instance.musicVolume);
			Assert.Equal(1, PlayerPrefs.GetInt("PlayerIndex"));
			Assert.Equal("Aki", Text("ProfileText"));
			Assert.True(Menu.continueButton.activeSelf);
			Assert.NotNull(Game.Find("DailyRewards(Clone)"));
			Assert.Equal(0, Menu.selectedPage);
		}
	}

	[Fact]
	public void DailyRewardClaimPaysTicksTheDayAndShowsTheNewWealth()
	{
		using (var game = new Game("RCMainMenu"))
		{
			SaveGame(game, 0);
			game.Run(0.2f);
			game.Do("click Claim1");
			// The first claim pays 10000 money, removes its claim button, shows its check mark and
			// updates the money label.
			Assert.Equal(10000, GameData.Instance.money);
			Assert.True(Game.Find("Check1").activeSelf);
			Assert.Null(Game.Find("Claim1"));
			Assert.Equal("10000", Game.Find("UIMoneyText").GetComponent<UnityEngine.UI.Text>().text);
			// Day 2 is not yet available, so clicking it pays nothing and leaves its claimed flag
			// false.
			game.Do("click Claim2");
			Assert.Equal(10000, GameData.Instance.money);
			Assert.False(GameData.Instance.isBonusClaimed[1]);
		}
	}

	[Fact]
	public void DailyRewardCountsCalendarDaysAndPaysEachDayOnce()
	{
		using (var game = new Game("RCMainMenu"))
		{
			// The counter starts at 2 and the last checked day at 0, so the launch counts one new
			// day (2 becomes 3) and opens the first three claim buttons.
			GameData.Instance.dailyBonusCounter = 2;
			GameData.Instance.lastCheckedDay = 0;
			SaveGame(game, 0);
			game.Run(0.2f);
			var reward = Game.The<DailyRewardController>();
			Assert.Equal(3, GameData.Instance.dailyBonusCounter);
			Assert.Equal(new[] { true, true, true, false, false, false, false }, reward.claimButton.Select(b => b.activeSelf));
			game.Do("click Claim3");
			// The day 3 reward is 1 diamond, and the diamond label shows it straight away.
			Assert.Equal(1, GameData.Instance.diamond);
			Assert.Equal("1", Game.Find("UIDiamondText").GetComponent<UnityEngine.UI.Text>().text);
			Assert.True(reward.checkList[2].activeSelf);
			Assert.False(reward.claimButton[2].activeSelf);
			// Escape closes the reward popup without leaving the premium shop flag set.
			game.Do("key Escape");
			Assert.Null(Game.Find("DailyRewards(Clone)"));
			Assert.False(Menu.premiumShopIsShowing);

			// A relaunch on the same day neither advances the counter nor forgets that day 3 was
			// claimed.
			game.Start("RCMainMenu");
			game.Run(0.2f);
			Assert.Equal(3, GameData.Instance.dailyBonusCounter);
			Assert.True(GameData.Instance.isBonusClaimed[2]);

			// With all seven days claimed and the stored month set to 0, the next launch restarts
			// the calendar at day 1, with only the first reward available.
			GameData.Instance.dailyBonusCounter = 7;
			GameData.Instance.isBonusClaimed = Enumerable.Repeat(true, 7).ToArray();
			GameData.Instance.lastCheckedMonth = 0;
			GameData.Instance.SaveProgress();
			game.Start("RCMainMenu");
			game.Run(0.2f);
			Assert.Equal(1, GameData.Instance.dailyBonusCounter);
			Assert.Equal(new[] { true, false, false, false, false, false, false }, GameData.Instance.isBonusAvailable);
		}
	}

	[Fact]
	public void PagesSlideInAndTheBackKeyClosesPopupsShopsPagesThenAsksToQuit()
	{
		using (var game = new Game("RCMainMenu"))
		{
			game.Run(0.2f);
			game.Do("tap CreditsButton");
			game.Run(0.6f);
			// After the 0.6 s slide, the credits page puts the menu panel at x 1940, which is page
			// 4, and Escape slides it back to 0 and destroys the credits.
			Assert.Equal(1940f, Menu.menuPanel.transform.position.x);
			Assert.Equal(4, Menu.selectedPage);
			game.Do("key Escape");
			game.Run(0.6f);
			Assert.Equal(0f, Menu.menuPanel.transform.position.x);
			Assert.Null(Game.Find("Credits(Clone)"));

			game.Do("tap PremiumButton");
			// The photo book button inside the premium shop creates no PhotoBook object, and
			// Escape then closes the shop.
			game.Do("tap PhotoBookButton");
			Assert.Null(Game.Find("PhotoBook(Clone)"));
			game.Do("key Escape");
			Assert.Null(Game.Find("Premium_Shop(Clone)"));
			game.Do("tap FreeStuffButton");
			game.Do("tap CloseFreeStuff");
			Assert.False(Menu.premiumShopIsShowing);

			game.Do("tap RecipeBookButton");
			game.Do("tap BackButton");
			game.Run(0.6f);
			Assert.Null(Game.Find("RecipeBook(Clone)"));

			// From the main page, the first Escape opens a confirm popup and the second closes it;
			// a third reopens it, and OK sets the engine's quit request.
			game.Do("key Escape");
			Assert.NotNull(Game.Find("PopUpScreen(Clone)"));
			game.Do("key Escape");
			Assert.Null(Game.Find("PopUpScreen(Clone)"));
			game.Do("key Escape");
			game.Do("tap OK");
			Assert.True(Engine.quitRequested);
		}
	}

	[Fact]
	public void SoundTogglesAreStoredAndEachSceneHasItsTrack()
	{
		using (var game = new Game("RCMainMenu"))
		{
			game.Run(0.2f);
			// The main menu plays its own track from the start.
			Assert.True(AudioController.IsPlaying("main_menu"));
			game.Do("tap MusicButton");
			game.Do("tap SoundButton");
			// Turning music off sets the Music category to 0, and turning sound off sets Voice to
			// 0, swaps the button sprite and stores 0 as the sound volume.
			Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
			Assert.Equal(0f, AudioController.GetCategoryVolume("Voice"));
			Assert.Equal("sound-off-button", Menu.soundButton.CurrentSprite.name);
			Assert.Equal(0f, GameData.Instance.soundVolume);
			game.Do("tap SoundButton");
			// Turning sound back on gives Voice 0.8 in the menu, while the cutscene below gives it
			// 1.
			Assert.Equal(0.8f, AudioController.GetCategoryVolume("Voice"));
			GameData.Instance.SaveProgress();

			// A relaunch into the cutscene keeps music at 0 from the save.
			game.Start("RCCutscene");
			game.Run(0.1f);
			Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
			// Changing musicVolume in memory and reloading the scene is enough, since the scene
			// takes the volume from GameData when it loads. With musicVolume 1, the cutscene plays
			// Music at 0.5 and the dishes scene at 1.
			GameData.Instance.musicVolume = 1;
			Application.LoadLevel("RCCutscene");
			game.Run(0.1f);
			Assert.Equal(0.5f, AudioController.GetCategoryVolume("Music"));
			Assert.Equal(1f, AudioController.GetCategoryVolume("Voice"));
			Application.LoadLevel("RCDishes");
			game.Run(0.1f);
			Assert.True(AudioController.IsPlaying("dishes_song"));
			Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
		}
	}

	[Fact]
	public void RecipeBookShowsUnlockedRecipesAndLocksTheRest()
	{
		using (var game = new Game("RCMainMenu"))
		{
			// Chapter 1 is marked unlocked in memory before the book is opened.
			GameData.Instance.unlockedChapters[1] = true;
			game.Run(0.2f);
			game.Do("tap RecipeBookButton");
			game.Run(0.1f);
			Assert.Equal("Miso\nRamen", Text("RecipeName"));
			Assert.Equal("ramen_kitakata_shoyu_large", Game.Find("Recipe6").transform.Cast<Transform>().First().GetComponent<tk2dSprite>().CurrentSprite.name);
			// A locked recipe's picture is tinted black.
			Assert.Equal(Color.black, Game.Find("Recipe7").transform.Cast<Transform>().First().GetComponent<tk2dSprite>().color);
			game.Do("tap Recipe6");
			// Tapping an unlocked recipe fills in its name, bowl sprite and ramen animation clip.
			Assert.Equal("Kitakata Shoyu\nRamen", Text("RecipeName"));
			Assert.Equal("bowl_large", Game.Find("BowlImage").GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal("kitakata_shoyu", Game.Find("RamenImage").GetComponent<tk2dAnimatedSprite>().CurrentClip.name);
			game.Do("tap Recipe7");
			Assert.Equal("This recipe is still locked", Text("RecipeDescription"));
			// GameObject.Find returns only active objects, so this checks that the name label is
			// hidden for a locked recipe.
			Assert.False(Game.Find("RecipeName") != null);
			Assert.Equal(Color.black, Game.Find("BowlImage").GetComponent<tk2dSprite>().color);
		}
	}

	[Fact]
	public void ToysSpinAndShakeAndRemindersAreScheduled()
	{
		using (var game = new Game("RCMainMenu"))
		{
			game.Run(0.2f);
			// A menu launch schedules reminders with ids 4 and 5.
			Assert.Equal(new[] { 4, 5 }, NativeNotification.scheduled.Keys.OrderBy(k => k));
			game.Do("tap Windmill");
			game.Do("tap Windmill");
			// Two taps leave the windmill's spin amount just under 20, and one second later it has
			// decayed to between 14.5 and 15.
			Assert.InRange(Menu.rotateAmount.z, 19.5f, 20f);
			float angle = Menu.windmill.transform.eulerAngles.z;
			game.Run(1f);
			Assert.InRange(Menu.rotateAmount.z, 14.5f, 15f);
			Assert.True(Menu.windmill.transform.eulerAngles.z > angle + 500);
			game.Do("tap Antenna");
			game.Run(0.1f);
			Assert.NotEqual(0f, Menu.antenna.transform.eulerAngles.z);
			game.Run(0.5f);
			// The antenna shakes just after a tap and is back at angle 0 within 0.6 s.
			Assert.Equal(0f, Menu.antenna.transform.eulerAngles.z);

			game.Do("tap TwitterButton");
			// Sharing calls the Android share method and also opens a popup.
			Assert.Contains("[Android] com.ari.tool.UnityAndroidTool.share(Twitter", game.Log);
			Assert.NotNull(Game.Find("PopUpScreen(Clone)"));

			NativeNotification.CancelAllScheduledNotifications();
			game.Do("notification notif1 every 3 days");
			game.Do("notification notif5 every 2 days");
			// The ids 1 and 5 match the names notif1 and notif5, and every 3 days gives a delay of
			// 3 × 86400 = 259200 seconds.
			Assert.Equal(new[] { 1, 5 }, NativeNotification.scheduled.Keys.OrderBy(k => k));
			Assert.Equal(259200f, NativeNotification.scheduled[1].delay);
		}
	}
}
