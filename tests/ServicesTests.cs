/*
 * Checks the service wrappers, mostly in the test scene: interstitial ads counted across launches,
 * rewarded video results posted as events, game events turned into analytics events, the rate-us
 * dialog, wealth labels, the upgrade bar, highlight lines, reminders and secured values. The
 * services' calls show up in game.Log, UnityAnalytics.sent, NativeNotification.scheduled and
 * Engine.guiText, which the tests read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using com.ootii.Messages;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void InterstitialShowsOnEveryFourthRequestAcrossRuns()
	{
		using (var game = new Game("RCTest"))
		{
			game.Run(0.1f);
			// Time is stopped before the ad is shown, and showing an interstitial sets the time
			// scale back to 1.
			Time.timeScale = 0;
			for (int i = 0; i < 3; i++) AdsManager.Instance.ShowIntersitialAds();
			// The first three requests only raise the counter to 3, the fourth shows an ad and
			// resets it to 0, and the two after that leave 2, which the relaunch reloads.
			Assert.Equal(3, GameData.Instance.adsCounter);
			Assert.DoesNotContain("[Chartboost] interstitial shown at Default", game.Log);
			Assert.True(AdsManager.Instance.IsInterstitialReady);
			AdsManager.Instance.ShowIntersitialAds();
			Assert.Contains("[Chartboost] interstitial shown at Default", game.Log);
			Assert.Equal(0, GameData.Instance.adsCounter);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(AdsManager.Instance.IsInterstitialReady);
			AdsManager.Instance.ShowIntersitialAds();
			AdsManager.Instance.ShowIntersitialAds();

			game.Start("RCTest");
			Assert.Equal(2, GameData.Instance.adsCounter);
		}
	}

	[Fact]
	public void VideoAdsAnswerWhetherTheyPlayed()
	{
		using (var game = new Game("RCTest", "AdsManager.enabled=false"))
		{
			var answers = new List<(int, bool)>();
			Action<int, bool> listener = (type, ok) => answers.Add((type, ok));
			EventsManager.onPostNotificationE += listener;
			// While AdsManager is disabled, a video request still answers with false. After it is
			// enabled, the default result answers true, and a Skipped result answers false, each
			// under ON_VIDEO_ADS_COMPLETED.
			AdsManager.Instance.ShowVideoAds();
			AdsManager.Instance.enabled = true;
			game.Run(0.1f);
			AdsManager.Instance.ShowVideoAds();
			UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Skipped;
			AdsManager.Instance.ShowVideoAds();
			EventsManager.onPostNotificationE -= listener;
			Assert.Equal(new[] { (GameData.Notifications.ON_VIDEO_ADS_COMPLETED, false), (GameData.Notifications.ON_VIDEO_ADS_COMPLETED, true), (GameData.Notifications.ON_VIDEO_ADS_COMPLETED, false) }, answers);
			Assert.Contains("[Ads] video shown in rewardedVideoZone", game.Log);
		}
	}

	[Fact]
	public void AnalyticsTurnsGameEventsIntoCustomEvents()
	{
		using (var game = new Game("RCWorldMap"))
		{
			var analytics = AnalyticsManager.Instance;
			// Opening the world map tracks the scene on launch, and the list is then cleared so
			// that only the events below are compared.
			Assert.Contains("TrackScene {World Map: 1}", UnityAnalytics.sent);
			UnityAnalytics.sent.Clear();
			EventsManager.OnAnalyticsCheckGameoverAmount(2, 10);
			EventsManager.OnAnalyticsCheckProfit(2, 11, 500);
			EventsManager.OnAnalyticsCheckReplay(2, 21);
			EventsManager.OnAnalyticsCelebrityUnlock(7, "Ramsey");
			EventsManager.OnAnalyticsCelebrityUnlock(21, "Ramsey");
			EventsManager.OnAnalyticsCheckCharacterGender("boy");
			EventsManager.OnAnalyticsCheckCharacterGender("robot");
			EventsManager.OnAnalyticsCheckIAPPurchase("pack1", 4.99f);
			EventsManager.OnAnalyticsCheckUpgrade(1, 3, "Stove");
			analytics.OnAnalyticsDiamondsTracking(110);
			analytics.OnAnalyticsDiamondsTracking(85);
			analytics.OnAnalyticsDiamondsTracking(1400);
			analytics.OnAnalyticsCasinoInput(2000);
			analytics.OnAnalyticsCompleteLevels(1, 4);
			// The replay call and the celebrity unlock on day 21 send nothing. A day 7 unlock is
			// put in the bucket Day 6-10, and boy also sends gender M. Diamond counts are
			// bucketed: 110 goes into 100, 85 sends nothing, and 1400 goes into more than 1000.
			Assert.Equal(new[] {
				"game over [ch2 part1] {Day 10: 1}", "profit [ch2 part2] {Day 11: 500}",
				"Celebrity - Ramsey {Day 6-10: 1}", "Character Gender {boy: 1}", "gender M", "Character Gender {robot: 1}",
				"transaction pack1 4.99 USD", "IAP Purchased {pack1 : 4.99USD: 4.99}", "Upgrade purchased {Chapter 1 Day 3 = Stove: 1}",
				"Diamond tracking (part1) {100: 1}", "Diamond tracking (part2) {more than 1000: 1}",
				"Casino Input {2000: 1}", "Complete Levels {Chapter 1 Level 4: 1}" }, UnityAnalytics.sent);
		}
	}

	[Fact]
	public void RateUsAtTheDaysEndSendsFeedbackBelowFourStarsAndTheStoreFromFourOnce()
	{
		// The same day settings are reused for three launches, so the rated state saved on the
		// second is what the third sees.
		var day = new[] { "RCGame", "LevelData.levelIndex=1" };
		using (var game = new Game(day))
		{
			RestaurantDayTests.EndDay(game);
			var rate = Game.The<RateUsController>();
			game.Do("mouse 0 0");
			Assert.Null(Game.Find("SummaryScreen(Clone)"));
			// With the pointer at x 0 the dialog shows 3 stars; at x -300 it shows 0, and at -100
			// it shows 2.
			Assert.Equal(3, rate.StarCount);
			Assert.Equal(new[] { true, true, true, false, false }, rate.StarObject.Select(s => s.renderer.enabled));
			game.Do("mouse -300 0");
			Assert.Equal(0, rate.StarCount);
			Assert.All(rate.StarObject, s => Assert.False(s.renderer.enabled));
			game.Do("mouse -100 0");
			game.Do("tap RateButton");
			// Below four stars the rating opens a mail link with the rating URL-encoded, leaves
			// the rated flag false and moves on to the summary.
			Assert.Contains("OpenURL mailto:", game.Log);
			Assert.Contains("rating%3A%202", game.Log);
			Assert.False(GameData.Instance.isAlreadyRateUs);
			Assert.NotNull(Game.Find("SummaryScreen(Clone)"));

			game.Start(day);
			RestaurantDayTests.EndDay(game);
			game.Do("mouse 100 0");
			game.Do("tap RateButton");
			Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.dorvilor.android.ramencelebrity", game.Log);
			// A rating at x 100 opens the store page and removes the dialog, and from then on the
			// next day ends with no rate-us, going straight to the summary.
			Assert.True(Game.The<RateUsController>() == null);
			Assert.NotNull(Game.Find("SummaryScreen(Clone)"));
			game.Do("tap MapButton");
			Assert.Equal("RCWorldMap", Application.loadedLevelName);

			game.Start(day);
			RestaurantDayTests.EndDay(game);
			Assert.Null(Game.The<RateUsController>());
			Assert.NotNull(Game.Find("SummaryScreen(Clone)"));
			Assert.DoesNotContain("Exception", game.Log);
		}
	}

	[Fact]
	public void WealthDisplaysFollowTheWealthEvent()
	{
		using (var game = new Game("RCSlotMachine", "GameData.money=250", "GameData.diamond=7"))
		{
			game.Run(0.1f);
			Assert.Equal("¥250", Game.Find("MoneyText").GetComponent<tk2dTextMesh>().text);
			GameData.Instance.AddMoney(50);
			GameData.Instance.AddDiamond(-2);
			EventsManager.OnUpdateWealth();
			// AddMoney and AddDiamond change the values, and OnUpdateWealth refreshes the labels,
			// here from ¥250 to ¥300 and from 7 to 5.
			Assert.Equal("¥300", Game.Find("MoneyText").GetComponent<tk2dTextMesh>().text);
			Assert.Equal("5", Game.Find("DiamondText").GetComponent<tk2dTextMesh>().text);
		}
	}

	[Fact]
	public void UpgradeBarFillsAndCountsDownInItsLargestUnit()
	{
		using (var game = new Game("RCTest"))
		{
			game.Run(0.1f);
			var bar = Game.The<UpgradeLoadingBar>();
			MessageDispatcher.SendMessage(this, "SetLoadingText", (DateTime?)DateTime.Now.AddMinutes(4).AddSeconds(30), 0);
			// With fill values {0.2, 2}, one second later the scale is between 0.55 and 0.65,
			// about halfway from 0.2 to full.
			MessageDispatcher.SendMessage(this, "SetFillValue", new float[] { 0.2f, 2f }, 0);
			game.Run(1f);
			Assert.InRange(bar.FillBar.scale.x, 0.55f, 0.65f);
			// Only the largest unit is shown, without rounding up: 4 min 30 s shows 4m and 1 h 20
			// min shows 1h, while a time already past shows an empty string.
			Assert.Equal("4m", bar.remainingTime.text);
			MessageDispatcher.SendMessage(this, "SetLoadingText", (DateTime?)DateTime.Now.AddHours(1).AddMinutes(20), 0);
			game.Run(0.5f);
			Assert.Equal("1h", bar.remainingTime.text);
			MessageDispatcher.SendMessage(this, "SetLoadingText", (DateTime?)DateTime.Now.AddSeconds(-1), 0);
			game.Run(0.3f);
			Assert.Equal("", bar.remainingTime.text);
			MessageDispatcher.SendMessage(this, "SetFillValue", new float[] { 0.5f, 0f }, 0);
			// A fill request with a second value of 0 hides the bar at once, without any time
			// being run.
			Assert.False(bar.gameObject.activeSelf);
		}
	}

	[Fact]
	public void HighlightLinesJoinThePathInCyan()
	{
		using (var game = new Game("RCTest"))
		{
			game.Run(0.1f);
			var lines = Game.The<HighlightLine>();
			Assert.Equal(2, lines.lineRenderers.Length);
			Assert.All(lines.lineRenderers, l => Assert.Equal(Color.cyan, l.startColor));
			Assert.Equal(3f, lines.lineRenderers[0].startWidth);
			lines.DrawLines();
			// DrawLines sets the second line to run from (0, 100, 0) to (100, 0, 0).
			Assert.Equal(new[] { new Vector3(0, 100, 0), new Vector3(100, 0, 0) }, lines.lineRenderers[1].positions);
			lines.SetVisible(false);
			Assert.All(lines.lineRenderers, l => Assert.False(l.enabled));
		}
	}

	[Fact]
	public void RemindersAreScheduledByIdAndCancelledTogether()
	{
		using (var game = new Game("RCTest"))
		{
			NotificationManager.Instance.CreateNotifUpgradeFinished(90);
			NotificationManager.Instance.CreateNotifEvery7h();
			NotificationManager.Instance.CreateNotifUpgradeFinished(30);
			// Upgrade reminders use id 2 and the 7-hour reminder uses id 4, and a second upgrade
			// request replaces the first with a 30-second delay.
			Assert.Equal(new[] { 2, 4 }, NativeNotification.scheduled.Keys.OrderBy(k => k));
			Assert.Equal(30f, NativeNotification.scheduled[2].delay);
			Assert.Equal("upgrade completed", NativeNotification.scheduled[2].userInfo["notif2"]);
			NotificationManager.Instance.CancelNotification(2);
			// Cancelling id 2 also removes id 4, leaving nothing scheduled.
			Assert.Empty(NativeNotification.scheduled);
		}
	}

	[Fact]
	public void SecureValuesReadBackAndSecuredPrefsPersist()
	{
		using (var game = new Game("RCTest"))
		{
			game.Do("gui securedInteger++");
			game.Do("gui securedFloat++");
			game.Do("gui securedString++");
			game.Do("gui securedPrefsString++");
			Engine.Frame();
			// Each ++ raises the shown value by one step, to 601, 2.6, secureString1 and +, and
			// the prefs string is not stored under its plain key.
			Assert.Contains("securedInteger: 601", Engine.guiText);
			Assert.Contains("securedFloat: 2.6", Engine.guiText);
			Assert.Contains("securedString: secureString1", Engine.guiText);
			Assert.Contains("securedPrefsString: +", Engine.guiText);
			Assert.False(PlayerPrefs.HasKey("securedPrefsString"));
			PlayerPrefs.Save();

			game.Start("RCTest");
			game.Run(0.1f);
			Assert.Contains("securedPrefsString: +", Engine.guiText);
			// After saving and relaunching, the prefs string is still +, while the integer is back
			// to 600.
			Assert.Contains("securedInteger: 600", Engine.guiText);
		}
	}
}
