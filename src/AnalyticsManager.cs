/*
 * Sends scene, gameplay, economy and purchase telemetry to Unity Analytics as custom events. Awake
 * starts the SDK. OnEnable subscribes nineteen handlers to static EventsManager events and reports
 * the loaded scene, and OnDisable removes exactly those handlers. Most handlers write a
 * "[Analytics]" log line and then send one CustomEvent: the event name carries the category, often
 * with chapter and day half, and a single key holds the detail with a count of 1 or a measured
 * value. The remaining public methods are not subscribed here, so they only run when called on the
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class AnalyticsManager : SingletonMonoBehaviour<AnalyticsManager> {

	/// <summary>
	/// Passed unchanged to UnityAnalytics.StartSDK in Awake; the SDK reports under whatever project
	/// this identifies.
	/// </summary>
	private const string UnityAnalyticsProjectID = "YOUR_UNITY_ANALYTICS_PROJECT_ID";

	/// <summary>
	/// Holds the scene name read by the most recent TrackScene call, whether or not that name
	/// matched a tracked case.
	/// </summary>
	public string currentScene;
	/// <summary>
	/// Written only by OnAnalyticsCheckIAP, so after a purchase it holds the price of the latest
	/// one.
	/// </summary>
	private decimal priceInDecimal;

	/// <summary>
	/// Holds the label of the last diamond bucket that matched; it keeps its old value when
	/// OnAnalyticsDiamondsTracking finds no bucket.
	/// </summary>
	public string diamondParamValue;

	protected override void Awake() {
		// Awake of the base class is called first.
		base.Awake();

		// Unity runs Awake before OnEnable on the same component, so the SDK is started before
		// TrackScene sends its first event.
		UnityAnalytics.StartSDK (UnityAnalyticsProjectID);
	}

	/// <summary>
	/// Every += here has a matching -= in OnDisable; keeping the two lists in step stops a
	/// disable/enable cycle from attaching a handler twice and double-counting events.
	/// </summary>
	void OnEnable() {
		EventsManager.onAnalyticsCheckGameoverAmountE += OnAnalyticsCheckGameover;
		EventsManager.onAnalyticsCheckProfitE += OnAnalyticsCheckProfit;
		EventsManager.onAnalyticsCheckReplayE += OnAnalyticsCheckReplay;
		EventsManager.onAnalyticsCheckStarE += OnAnalyticsCheckStar;
		EventsManager.onAnalyticsCheckPowerUpE += OnAnalyticsCheckPowerUp;
		EventsManager.onAnalyticsProgressBuyIAPE += OnAnalyticsProgressBuyIAP;
		EventsManager.onAnalyticsCelebrityUnlockE += OnAnalyticsCelebrityUnlock;
		EventsManager.onAnalyticsCheckCharacterGenderE += OnAnalyticsCheckCharacterGender;
		EventsManager.onAnalyticsCheckSoftCurrencyE += OnAnalyticsCheckSoftCurrency;
		EventsManager.onAnalyticsSourceDiamondE += OnAnalyticsSourceDiamond;
		EventsManager.onAnalyticsDiamondsInteriorUpgradeE += OnAnalyticsDiamondsInteriorUpgrade;
		EventsManager.onAnalyticsCoinsInteriorUpgradeE += OnAnalyticsCoinsInteriorUpgrade;
		EventsManager.onAnalyticsIngredientsUpgradeE += OnAnalyticsIngredientsUpgrade;
		EventsManager.onAnalyticsDrinksUpgradeE += OnAnalyticsDrinksUpgrade;
		EventsManager.onAnalyticsDailyRewardE += OnAnalyticsDailyReward;
		EventsManager.onAnalyticsCasinoWinLosePossibilityE += OnAnalyticsCasinoWinLosePossibility;
		EventsManager.onAnalyticsCasinoWinPossibilityE += OnAnalyticsCasinoWinPossibility;
		EventsManager.onAnalyticsCheckUpgradePurchaseE += OnAnalyticsCheckUpgrade;
		EventsManager.onAnalyticsCheckIAPPurchaseE += OnAnalyticsCheckIAP;
		// Runs on every enable, so the scene is reported each time the component is enabled, not
		// once per app launch.
		TrackScene ();
	}

	void OnDisable() {
		EventsManager.onAnalyticsCheckGameoverAmountE -= OnAnalyticsCheckGameover;
		EventsManager.onAnalyticsCheckProfitE -= OnAnalyticsCheckProfit;
		EventsManager.onAnalyticsCheckReplayE -= OnAnalyticsCheckReplay;
		EventsManager.onAnalyticsCheckStarE -= OnAnalyticsCheckStar;
		EventsManager.onAnalyticsCheckPowerUpE -= OnAnalyticsCheckPowerUp;
		EventsManager.onAnalyticsProgressBuyIAPE -= OnAnalyticsProgressBuyIAP;
		EventsManager.onAnalyticsCelebrityUnlockE -= OnAnalyticsCelebrityUnlock;
		EventsManager.onAnalyticsCheckCharacterGenderE -= OnAnalyticsCheckCharacterGender;
		EventsManager.onAnalyticsCheckSoftCurrencyE -= OnAnalyticsCheckSoftCurrency;
		EventsManager.onAnalyticsSourceDiamondE -= OnAnalyticsSourceDiamond;
		EventsManager.onAnalyticsDiamondsInteriorUpgradeE -= OnAnalyticsDiamondsInteriorUpgrade;
		EventsManager.onAnalyticsCoinsInteriorUpgradeE -= OnAnalyticsCoinsInteriorUpgrade;
		EventsManager.onAnalyticsIngredientsUpgradeE -= OnAnalyticsIngredientsUpgrade;
		EventsManager.onAnalyticsDrinksUpgradeE -= OnAnalyticsDrinksUpgrade;
		EventsManager.onAnalyticsDailyRewardE -= OnAnalyticsDailyReward;
		EventsManager.onAnalyticsCasinoWinLosePossibilityE -= OnAnalyticsCasinoWinLosePossibility;
		EventsManager.onAnalyticsCasinoWinPossibilityE -= OnAnalyticsCasinoWinPossibility;
		EventsManager.onAnalyticsCheckUpgradePurchaseE -= OnAnalyticsCheckUpgrade;
		EventsManager.onAnalyticsCheckIAPPurchaseE -= OnAnalyticsCheckIAP;
	}

	/// <summary>
	/// Maps the loaded scene name to a readable key under the one "TrackScene" event, for example
	/// "RCWorldMap" sends {"World Map": 1}.
	/// </summary>
	void TrackScene() {

		currentScene = Application.loadedLevelName;

		// Names are matched exactly; a scene not listed falls through the switch and sends
		// nothing.
		switch (currentScene) { 

		// ========================== == == == == == == == == == == == == ==
		// ==           TRACKING NON CHAPTER BASE         ==
		// ========================== == == == == == == == == == == == == ==
		case "RCSplashScreen":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Splash Screen", 1 }
				});
			break;

		case "RCCutscene":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Cutscene Dialog", 1 }
				});
			break;

		case "RCDishes":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Mini Game", 1 }
				});
			break;


		case "RCEnding":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Ending Screen", 1 }
				});
			break;

		case "RCGame":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Game", 1 }
				});
			break;

		case "RCLoadingScreen":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Loading Screen", 1 }
				});
			break;

		case "RCMainMenu":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "Main Menu", 1 }
				});
			break;

		case "RCWorldMap":
			UnityAnalytics.CustomEvent ("TrackScene", new Dictionary<string, object>
				{
					{ "World Map", 1 }
				});
			break;

		}

	}


	/// <summary>
	/// Days 1 to 10 go to a "part1" event and days 11 to 20 to "part2", so chapter 2 day 13 sends
	/// "game over [ch2 part2]" with {"Day 13": 1}; any other day is logged but not sent.
	/// </summary>
	void OnAnalyticsCheckGameover(int chapter, int day) {
		string x = "Game Over times when Chapter " + chapter.ToString () + ":Day "  + day.ToString();
		Debug.Log ("[Analytics] " + x);

		if (day >= 1 && day <= 10) {
			UnityAnalytics.CustomEvent ("game over [ch" + chapter.ToString() + " part1]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		} else if (day >= 11 && day <= 20) {
			UnityAnalytics.CustomEvent ("game over [ch" + chapter.ToString() + " part2]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		}

	}

	/// <summary>
	/// Same day split as the game-over handler, but the key's value is the profit itself rather
	/// than a count, so day 4 of chapter 1 with profit 350 sends "profit [ch1 part1]" with {"Day
	/// 4": 350}.
	/// </summary>
	void OnAnalyticsCheckProfit(int chapter, int day, int profit) {
		string x = "Profit at finish - Chapter " + chapter.ToString() + ":Day "  + day.ToString();
		Debug.Log ("[Analytics] " + x + " profit = " + profit);

		if (day >= 1 && day <= 10) {
			UnityAnalytics.CustomEvent ("profit [ch" + chapter.ToString() + " part1]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), profit }
				});
		} else if (day >= 11 && day <= 20) {
			UnityAnalytics.CustomEvent ("profit [ch" + chapter.ToString() + " part2]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), profit }
				});
		}

	}

	/// <summary>
	/// Counts replays with the 1–10 / 11–20 day split; days outside 1–20 produce only the log line.
	/// </summary>
	void OnAnalyticsCheckReplay(int chapter, int day) {
		string x = "Replay times when Chapter " + chapter.ToString() + ":Day "  + day.ToString();
		Debug.Log ("[Analytics] " + x);

		if (day >= 1 && day <= 10) {
			UnityAnalytics.CustomEvent ("replay [ch" + chapter.ToString() + " part1]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		} else if (day >= 11 && day <= 20) {
			UnityAnalytics.CustomEvent ("replay [ch" + chapter.ToString() + " part2]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		}

	}

	/// <summary>
	/// The star count is the value of the day key; with the same split, chapter 3 day 20 with 2
	/// stars sends "star collected [ch3 part2]" with {"Day 20": 2}.
	/// </summary>
	void OnAnalyticsCheckStar(int chapter, int day, int star) {
		string x = "Star collected when Chapter " + chapter.ToString() + ":Day "  + day.ToString();
		Debug.Log ("[Analytics] " + x + " star = " + star);

		if (day >= 1 && day <= 10) {
			UnityAnalytics.CustomEvent ("star collected [ch" + chapter.ToString() + " part1]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), star }
				});
		} else if (day >= 11 && day <= 20) {
			UnityAnalytics.CustomEvent ("star collected [ch" + chapter.ToString() + " part2]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), star }
				});
		}
	}

	/// <summary>
	/// The power-up name is part of the event name, so each power-up gets its own pair of events
	/// per chapter; days outside 1–20 send nothing.
	/// </summary>
	void OnAnalyticsCheckPowerUp(int chapter, int day, string powerUpName) {
		string x = "Powerup - " + powerUpName + " Chapter" + chapter.ToString() + ":Day "  + day.ToString();
		Debug.Log ("[Analytics] " + x);

		if (day >= 1 && day <= 10) {
			UnityAnalytics.CustomEvent ("Powerup - " + powerUpName + " [ch" + chapter.ToString() + " part1]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		} else if (day >= 11 && day <= 20) {
			UnityAnalytics.CustomEvent ("Powerup - " + powerUpName + " [ch" + chapter.ToString() + " part2]", new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		}
	}

	/// <summary>
	/// No day split here; the IAP name picks the event and the chapter is the key.
	/// </summary>
	void OnAnalyticsProgressBuyIAP(int chapter, string IAPName) {
		string x = "Progress on buying - " + IAPName + ":Chapter "  + chapter.ToString();
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Progress on buying - " + IAPName, new Dictionary<string, object>
			{
				{ "Chapter " + chapter.ToString(), 1 }
			});

	}

	/// <summary>
	/// Days up to 5, including 0 or negative values, are sent as their own key; later days are
	/// grouped into 6-10, 11-15 and 16-20. The ranges do not overlap, so a call sends at most one
	/// event, and days above 20 send none.
	/// </summary>
	void OnAnalyticsCelebrityUnlock(int day, string CelebrityName) {
		string x = "Celebrity - " + CelebrityName + ":Day "  + day.ToString();
		Debug.Log ("[Analytics] " + x);

		if (day <= 5) {
			UnityAnalytics.CustomEvent ("Celebrity - " + CelebrityName, new Dictionary<string, object>
				{
					{ "Day " + day.ToString(), 1 }
				});
		} 
		if (day >= 6 && day <= 10) {
			UnityAnalytics.CustomEvent ("Celebrity - " + CelebrityName, new Dictionary<string, object>
				{
					{ "Day 6-10", 1 }
				});
		} 
		if (day >= 11 && day <= 15) {
			UnityAnalytics.CustomEvent ("Celebrity - " + CelebrityName, new Dictionary<string, object>
				{
					{ "Day 11-15", 1 }
				});
		} 
		if (day >= 16 && day <= 20) {
			UnityAnalytics.CustomEvent ("Celebrity - " + CelebrityName, new Dictionary<string, object>
				{
					{ "Day 16-20", 1 }
				});
		}
	}

	/// <summary>
	/// The event is sent for any string, but the user gender is only set for an exact,
	/// case-sensitive "boy" or "girl"; any other value leaves it unchanged.
	/// </summary>
	void OnAnalyticsCheckCharacterGender(string charGender) {

		string x = "Character Gender:" + charGender;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Character Gender", new Dictionary<string, object>
			{
				{ charGender, 1 }
			});

		if (charGender == "boy") {
			UnityAnalytics.SetUserGender (SexEnum.M);
		}
		if (charGender == "girl") {
			UnityAnalytics.SetUserGender (SexEnum.F);
		}
	}

	/// <summary>
	/// The amount string itself is the key, so every distinct amount becomes a separate key under
	/// the one event.
	/// </summary>
	void OnAnalyticsCheckSoftCurrency(string currentMoney) {

		string x = "Soft currency tracking:" + currentMoney;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Soft currency tracking", new Dictionary<string, object>
			{
				{ currentMoney, 1 }
			});
	}

	/// <summary>
	/// The source string is used as the key, counted once per call.
	/// </summary>
	void OnAnalyticsSourceDiamond(string sourceDiamond) {

		string x = "Free diamond source tracking:" + sourceDiamond;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Free diamond source tracking", new Dictionary<string, object>
			{
				{ sourceDiamond, 1 }
			});
	}

	/// <summary>
	/// The chapter goes into the event name and the interior name is the key, giving one event per
	/// chapter.
	/// </summary>
	void OnAnalyticsDiamondsInteriorUpgrade(int chapter, string interiorName) {
		string x = "Diamond interior upgrade [ch" + chapter.ToString() + "]:" + interiorName;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Diamond interior upgrade [ch" + chapter.ToString() + "]", new Dictionary<string, object>
			{
				{ interiorName, 1 }
			});

	}

	/// <summary>
	/// Not subscribed in OnEnable; when called, it sends the character name as the key with a count
	/// of 1.
	/// </summary>
	void OnAnalytics9GAGChar(string charName) {
		string x = "9GAG char:" + charName;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("9GAG char", new Dictionary<string, object>
			{
				{ charName, 1 }
			});
	}

	/// <summary>
	/// The result string is the key, so each distinct result is counted separately.
	/// </summary>
	void OnAnalyticsCasinoWinLosePossibility(string result) {
		string x = "Casino win/lose possibility:" + result;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Casino win/lose possibility", new Dictionary<string, object>
			{
				{ result, 1 }
			});
	}

	void OnAnalyticsCasinoWinPossibility(string result) {
		string x = "Casino win possibility:" + result;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Casino win possibility", new Dictionary<string, object>
			{
				{ result, 1 }
			});
	}

	/// <summary>
	/// The integer input is turned into a string key, so each distinct input value is its own key.
	/// </summary>
	public void OnAnalyticsCasinoInput(int inputValue) {
		string x = "Casino Input:" + inputValue;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Casino Input", new Dictionary<string, object>
			{
				{ inputValue.ToString(), 1 }
			});
	}


	/// <summary>
	/// Sorts the diamond count into fixed 20-wide windows and sends at most one event, since no two
	/// windows overlap. Counts 15–520 go to the part1 event and 600–1500 to part2. Counts in the
	/// gaps (for example 31–49, 121–199, 521–599) and above 1500 send nothing and leave
	/// diamondParamValue unchanged. For example, 63 sends "50" to part1 and 1100 sends "more than
	/// 1000" to part2.
	/// </summary>
	public void OnAnalyticsDiamondsTracking(int currentDiamonds) {

		if (currentDiamonds >= 15 && currentDiamonds <= 520) {
			// The first window spans 15–30, 15 wide, while every other labelled window spans 20
			// above its label.
			if (currentDiamonds >= 15 && currentDiamonds <= 30) {
				diamondParamValue = "15";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 50 && currentDiamonds <= 70) {
				diamondParamValue = "50";
				CallDiamondTracking1 (diamondParamValue);
			}
			// There is no window between 120 and 200, so counts from 121 to 199 are never
			// reported.
			if (currentDiamonds >= 100 && currentDiamonds <= 120) {
				diamondParamValue = "100";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 200 && currentDiamonds <= 220) {
				diamondParamValue = "200";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 250 && currentDiamonds <= 270) {
				diamondParamValue = "250";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 300 && currentDiamonds <= 320) {
				diamondParamValue = "300";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 350 && currentDiamonds <= 370) {
				diamondParamValue = "350";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 400 && currentDiamonds <= 420) {
				diamondParamValue = "400";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 450 && currentDiamonds <= 470) {
				diamondParamValue = "450";
				CallDiamondTracking1 (diamondParamValue);
			}
			if (currentDiamonds >= 500 && currentDiamonds <= 520) {
				diamondParamValue = "500";
				CallDiamondTracking1 (diamondParamValue);
			}
		}

		if (currentDiamonds >= 600 && currentDiamonds <= 1500) {
			if (currentDiamonds >= 600 && currentDiamonds <= 620) {
				diamondParamValue = "600";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 650 && currentDiamonds <= 670) {
				diamondParamValue = "650";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 700 && currentDiamonds <= 720) {
				diamondParamValue = "700";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 750 && currentDiamonds <= 770) {
				diamondParamValue = "750";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 800 && currentDiamonds <= 820) {
				diamondParamValue = "800";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 850 && currentDiamonds <= 870) {
				diamondParamValue = "850";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 900 && currentDiamonds <= 920) {
				diamondParamValue = "900";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 950 && currentDiamonds <= 970) {
				diamondParamValue = "950";
				CallDiamondTracking2 (diamondParamValue);
			}
			if (currentDiamonds >= 1000 && currentDiamonds <= 1020) {
				diamondParamValue = "1000";
				CallDiamondTracking2 (diamondParamValue);
			}
			// The only wide window: 1021–1500 all share the "more than 1000" label.
			if (currentDiamonds >= 1021 && currentDiamonds <= 1500) {
				diamondParamValue = "more than 1000";
				CallDiamondTracking2 (diamondParamValue);
			}
		}

	}

	/// <summary>
	/// Sends the bucket label to the part1 event and logs afterwards, unlike the handlers that log
	/// first.
	/// </summary>
	void CallDiamondTracking1(string value) {
		UnityAnalytics.CustomEvent ("Diamond tracking (part1)", new Dictionary<string, object>
			{
				{ value, 1 }
			});

		string x = "Diamond tracking (part1):" + value;
		Debug.Log ("[Analytics] " + x);
	}

	/// <summary>
	/// Same as CallDiamondTracking1 but for the 600–1500 range under the part2 event name.
	/// </summary>
	void CallDiamondTracking2(string value) {
		UnityAnalytics.CustomEvent ("Diamond tracking (part2)", new Dictionary<string, object>
			{
				{ value, 1 }
			});

		string x = "Diamond tracking (part2):" + value;
		Debug.Log ("[Analytics] " + x);
	}

	/// <summary>
	/// The key gets a lowercase "day " prefix, so "3" becomes {"day 3": 1}.
	/// </summary>
	void OnAnalyticsDailyReward(string dayNum) {
		string x = "Daily Reward:day " + dayNum;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Daily Reward", new Dictionary<string, object>
			{
				{ "day " + dayNum, 1 }
			});
	}

	/// <summary>
	/// Same shape as the diamond interior handler but under its own coin event name, so the two
	/// currencies are counted apart.
	/// </summary>
	void OnAnalyticsCoinsInteriorUpgrade(int chapter, string interiorName) {
		string x = "Coins interior upgrade [ch" + chapter.ToString() + "]:" + interiorName;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Coins interior upgrade [ch" + chapter.ToString() + "]", new Dictionary<string, object>
			{
				{ interiorName, 1 }
			});
	}


	/// <summary>
	/// The chapter picks the event and the ingredient name is the key.
	/// </summary>
	void OnAnalyticsIngredientsUpgrade(int chapter, string ingredientName) {
		string x = "Ingredient upgrade [ch" + chapter.ToString() + "] " + ingredientName;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Ingredient upgrade [ch" + chapter.ToString() + "]", new Dictionary<string, object>
			{
				{ ingredientName, 1 }
			});
	}

	/// <summary>
	/// The chapter picks the event and the drink name is the key.
	/// </summary>
	void OnAnalyticsDrinksUpgrade(int chapter, string drinkName) {
		string x = "Drinks upgrade [ch" + chapter.ToString() + "] " + drinkName;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Drinks upgrade [ch" + chapter.ToString() + "]", new Dictionary<string, object>
			{
				{ drinkName, 1 }
			});
	}

	/// <summary>
	/// Not subscribed in OnEnable. Days 0–10, 11–20 and 21–29 each go to their own part event with
	/// the exact day as the key. Any day of 30 or more goes to the part 3 event under the shared
	/// key "Day 30 and 31". Negative days send nothing.
	/// </summary>
	void OnAnalyticsDailyPayingUser(int currentDay, int currentMonth, int currentYear) {
		string x = "Daily Paying User (DPU) [Year " + currentYear + " Month " + currentMonth + "]:Day "  + currentDay;
		Debug.Log ("[Analytics] " + x);

		if (currentDay >= 0 && currentDay <= 10) {
			UnityAnalytics.CustomEvent ("Daily Paying User (DPU) [Year " + currentYear + " Month " + currentMonth + " part 1]", new Dictionary<string, object>
				{
					{ "Day " + currentDay.ToString(), 1 }
				});
		} 
		if (currentDay >= 11 && currentDay <= 20) {
			UnityAnalytics.CustomEvent ("Daily Paying User (DPU) [Year " + currentYear + " Month " + currentMonth + " part 2]", new Dictionary<string, object>
				{
					{ "Day " + currentDay.ToString(), 1 }
				});
		}
		if (currentDay >= 21 && currentDay <= 29) {
			UnityAnalytics.CustomEvent ("Daily Paying User (DPU) [Year " + currentYear + " Month " + currentMonth + " part 3]", new Dictionary<string, object>
				{
					{ "Day " + currentDay.ToString(), 1 }
				});
		}
		if (currentDay >= 30) {
			UnityAnalytics.CustomEvent ("Daily Paying User (DPU) [Year " + currentYear + " Month " + currentMonth + " part 3]", new Dictionary<string, object>
				{
					{ "Day 30 and 31", 1 }
				});
		}

	}

	/// <summary>
	/// All upgrades share one event, and chapter, day and name are folded into a single key;
	/// chapter 1 day 5 "Oven" sends {"Chapter 1 Day 5 = Oven": 1}.
	/// </summary>
	void OnAnalyticsCheckUpgrade(int chapter, int day, string upgradeName) {
		string x = "Upgrade purchased when Chapter " + chapter.ToString() + ":Day "  + day.ToString() + ":" + upgradeName;
		Debug.Log ("[Analytics] " + x);

		UnityAnalytics.CustomEvent ("Upgrade purchased", new Dictionary<string, object>
			{
				{ "Chapter " + chapter.ToString() + " Day " + day.ToString() + " = " + upgradeName, 1 }
			});
	}


	/// <summary>
	/// Reports the purchase twice: once as a transaction in USD with the last two arguments null,
	/// and once as a custom event.
	/// </summary>
	public void OnAnalyticsCheckIAP(string iapName, float price) {

		// The decimal copy carries the fractional price into Transaction and the custom event,
		// so a price of 0.99 is sent as 0.99.
		priceInDecimal = (decimal)price;

		Debug.Log ("[Analytics] OnAnalyticsCheckIAP - " + iapName + " price = " + price + " priceInDecimal = " + priceInDecimal);

		// Uses the decimal copy because Transaction takes the amount as a decimal, not the float.
		UnityAnalytics.Transaction (iapName, priceInDecimal, "USD", null, null);

		// The key embeds the float price text, while the value is the decimal price, so summing
		// values gives spend per product.
		UnityAnalytics.CustomEvent ("IAP Purchased", new Dictionary<string, object>
			{
				{ iapName + " : " + price + "USD", priceInDecimal }
			});
	}

	/// <summary>
	/// One event whose key combines chapter and level, so each level of each chapter is its own
	/// key.
	/// </summary>
	public void OnAnalyticsCompleteLevels(int chapter, int level) {

		Debug.Log ("[Analytics] OnAnalyticsCompleteLevels -  Chapter " + chapter + " Level " + level);

		UnityAnalytics.CustomEvent ("Complete Levels", new Dictionary<string, object>
			{
				{ "Chapter " + chapter + " Level " + level, 1 }
			});

	}

	/// <summary>
	/// Same key shape as OnAnalyticsCompleteLevels but a separate event name, so the two counts
	/// stay apart.
	/// </summary>
	public void OnAnalyticsFinishedLevels(int chapter, int level) {
		Debug.Log ("[Analytics] OnAnalyticsFinishedLevels -  Chapter " + chapter + " Level " + level);

		UnityAnalytics.CustomEvent ("Finished Levels", new Dictionary<string, object>
			{
				{ "Chapter " + chapter + " Level " + level, 1 }
			});
	}

	/// <summary>
	/// One event whose key is the chapter number.
	/// </summary>
	public void OnAnalyticsCompleteChapters(int chapter) {
		Debug.Log ("[Analytics] OnAnalyticsCompleteChapters -  Chapter " + chapter);

		UnityAnalytics.CustomEvent ("Complete Chapters", new Dictionary<string, object>
			{
				{ "Chapter " + chapter, 1 }
			});
	}

	/// <summary>
	/// The chapter goes into the event name and the level parameter is sent under a "Day" key;
	/// level 7 of chapter 2 sends {"Day 7": 1} to the chapter 2 event.
	/// </summary>
	public void OnAnalyticsProgressDPUFirstTime(int chapter, int level) {
		Debug.Log ("[Analytics] OnAnalyticsProgressDPUFirstTime -  Chapter " + chapter + " Level " + level);

		UnityAnalytics.CustomEvent ("Progress on DPU first time [Chapter " + chapter + "]", new Dictionary<string, object>
			{
				{ "Day " + level, 1 }
			});
	}

	/// <summary>
	/// The hour value picked by the caller becomes the key, so each hour is counted separately.
	/// </summary>
	public void OnAnalyticsSessionTime(int hour) {
		Debug.Log ("[Analytics] OnAnalyticsSessionTime -  Hour " + hour);

		UnityAnalytics.CustomEvent ("Session Time", new Dictionary<string, object>
			{
				{ "Hour " + hour, 1 }
			});
	}

}
