/*
 * Static hub of game-wide events: each OnX method raises its event, and every handler added with
 * += receives the call with the same arguments, so raisers and listeners never reference each
 * other. For instance, LevelController raises the start, tutorial and closing-time events,
 * LevelShopItemButton both raises and listens to the shop selector events, and PopUpButton's
 * actions reach IAPController. Because the events are static, a subscription keeps its handler
 * reachable until it is removed, so each += needs a matching -=.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Static game events. Each event onXE is raised by OnX; the listeners subscribe in OnEnable and
/// unsubscribe in OnDisable.
/// </summary>
public static class EventsManager
{
	/// <summary>
	/// With no subscriber the event field is null, and the check turns the call into a no-op; every
	/// raiser below follows this pattern. Handlers run in subscription order, and one that throws
	/// stops the rest and passes the exception to the caller of the raiser.
	/// </summary>
	public static event Action onLevelDialogOpenE;
	public static void OnLevelDialogOpen() { if (onLevelDialogOpenE != null) onLevelDialogOpenE(); }

	public static event Action onLevelDialogCloseE;
	public static void OnLevelDialogClose() { if (onLevelDialogCloseE != null) onLevelDialogCloseE(); }

	/// <summary>
	/// LevelShopOpenButton raises this right after starting the 0.5-second slide of the level
	/// panel, so handlers run while the panel is still moving.
	/// </summary>
	public static event Action onLevelShopOpenE;
	public static void OnLevelShopOpen() { if (onLevelShopOpenE != null) onLevelShopOpenE(); }

	public static event Action onLevelShopCloseE;
	public static void OnLevelShopClose() { if (onLevelShopCloseE != null) onLevelShopCloseE(); }

	public static event Action onPhysicalBackPressE;
	public static void OnPhysicalBackPress() { if (onPhysicalBackPressE != null) onPhysicalBackPressE(); }

	public static event Action onPremiumShopCloseE;
	public static void OnPremiumShopClose() { if (onPremiumShopCloseE != null) onPremiumShopCloseE(); }

	public static event Action onShowDiamondE;
	public static void OnShowDiamond() { if (onShowDiamondE != null) onShowDiamondE(); }

	public static event Action onHideDiamondE;
	public static void OnHideDiamond() { if (onHideDiamondE != null) onHideDiamondE(); }

	public static event Action onSelectorUpdateCompleteE;
	public static void OnSelectorUpdateComplete() { if (onSelectorUpdateCompleteE != null) onSelectorUpdateCompleteE(); }

	public static event Action onUpdateWealthE;
	public static void OnUpdateWealth() { if (onUpdateWealthE != null) onUpdateWealthE(); }

	/// <summary>
	/// LevelController.StartGame raises exactly one of onStartSpawnE and onTutorialStartE, and
	/// chooses the tutorial one when levelIndex is 0.
	/// </summary>
	public static event Action onStartSpawnE;
	public static void OnStartSpawn() { if (onStartSpawnE != null) onStartSpawnE(); }

	/// <summary>
	/// LevelController raises this once per day, on the frame its countdown reaches zero; after
	/// that isClosing stops the countdown, and the day ends when restaurantIsEmpty is also true.
	/// </summary>
	public static event Action onClosingTimeE;
	public static void OnClosingTime() { if (onClosingTimeE != null) onClosingTimeE(); }

	public static event Action onTutorialStartE;
	public static void OnTutorialStart() { if (onTutorialStartE != null) onTutorialStartE(); }

	public static event Action onDrinkDragEndE;
	public static void OnDrinkDragEnd() { if (onDrinkDragEndE != null) onDrinkDragEndE(); }

	public static event Action onDrinkFinishProcessingE;
	public static void OnDrinkFinishProcessing() { if (onDrinkFinishProcessingE != null) onDrinkFinishProcessingE(); }

	/// <summary>
	/// Raised by LevelController.StartGame before the spawn or tutorial event, and only when
	/// ochaBoostEnabled is set.
	/// </summary>
	public static event Action onUpdateOchaE;
	public static void OnUpdateOcha() { if (onUpdateOchaE != null) onUpdateOchaE(); }

	/// <summary>
	/// Every LevelShopItemButton answers this, but only the one whose isSelected is still set
	/// replies with OnPurchaseItemHandler, so with no item tapped nothing is bought.
	/// </summary>
	public static event Action onCheckPurchaseSelectionE;
	public static void OnCheckPurchaseSelection() { if (onCheckPurchaseSelectionE != null) onCheckPurchaseSelectionE(); }

	public static event Action onReduceHalfHealthE;
	public static void OnReduceHalfHealth() { if (onReduceHalfHealthE != null) onReduceHalfHealthE(); }

	public static event Action onUpdateItemButtonE;
	public static void OnUpdateItemButton() { if (onUpdateItemButtonE != null) onUpdateItemButtonE(); }

	/// <summary>
	/// The int is a seat number, 1-based like CustomerSeat.seatNumber.
	/// </summary>
	public static event Action<int> onRemoveBowlE;
	public static void OnRemoveBowl(int seatNumber) { if (onRemoveBowlE != null) onRemoveBowlE(seatNumber); }

	/// <summary>
	/// The raiser's name breaks the OnX pattern, but it raises onRemoveCustomerE like the others.
	/// </summary>
	public static event Action<int> onRemoveCustomerE;
	public static void RemoveCustomerFromSeat(int seatNumber) { if (onRemoveCustomerE != null) onRemoveCustomerE(seatNumber); }

	public static event Action<int> onUnlockChapterE;
	public static void OnUnlockChapter(int chapter) { if (onUnlockChapterE != null) onUnlockChapterE(chapter); }

	public static event Action<int> onChooseProfileE;
	public static void OnChooseProfile(int index) { if (onChooseProfileE != null) onChooseProfileE(index); }

	public static event Action<int> onModifyRepE;
	public static void OnModifyRep(int rep) { if (onModifyRepE != null) onModifyRepE(rep); }

	/// <summary>
	/// PlateController adds the amount to dirtinessPhase unchanged, so an amount of -1 takes a bowl
	/// from 3 to 2.
	/// </summary>
	public static event Action<int> onUpdateDirtinessE;
	public static void OnUpdateDirtiness(int amount) { if (onUpdateDirtinessE != null) onUpdateDirtinessE(amount); }

	/// <summary>
	/// LevelShopItemButton passes the tapped item's local x and y; every subscribed item, the
	/// tapped one included, clears isSelected, and the tapped one sets it again after this call
	/// returns.
	/// </summary>
	public static event Action<float, float> onLevelShopSelectorE;
	public static void OnLevelShopSelector(float x, float y) { if (onLevelShopSelectorE != null) onLevelShopSelectorE(x, y); }

	/// <summary>
	/// showYen is true for prices of 100 or more; a price of 50, for example, gives false and is
	/// followed by OnShowDiamond.
	/// </summary>
	public static event Action<string, string, int, bool> onUpdateShopItemDescriptionE;
	public static void OnUpdateShopItemDescription(string name, string desc, int price, bool showYen) { if (onUpdateShopItemDescriptionE != null) onUpdateShopItemDescriptionE(name, desc, price, showYen); }

	public static event Action<int, int> onPurchaseItemHandlerE;
	public static void OnPurchaseItemHandler(int category, int itemId) { if (onPurchaseItemHandlerE != null) onPurchaseItemHandlerE(category, itemId); }

	/// <summary>
	/// PopUpButton raises this with its action string; IAPController starts a store purchase when
	/// the string is "purchaseNewYork" and does nothing for other strings.
	/// </summary>
	public static event Action<string> onNotificationActionE;
	public static void OnNotificationAction(string actionName) { if (onNotificationActionE != null) onNotificationActionE(actionName); }

	public static event Action<string, Dictionary<string,string>> onNotificationE;
	public static void OnNotification(string text, Dictionary<string,string> buttonAndAction) { if (onNotificationE != null) onNotificationE(text, buttonAndAction); }

	/// <summary>
	/// type takes the constants of EventName, such as OnShareSuccess (0).
	/// </summary>
	public static event Action<int, bool> onPostNotificationE;
	public static void PostNotification(int type, bool isSuccess) { if (onPostNotificationE != null) onPostNotificationE(type, isSuccess); }

	/// <summary>
	/// These two fields drop the E suffix used elsewhere; IAPController passes 5 as productEnum on
	/// a successful New York purchase and hands OnIAPFail to the store as its failure callback.
	/// </summary>
	public static event Action<string, int> onIAPSuccessful;
	public static void OnIAPSuccessful(string productID, int productEnum) { if (onIAPSuccessful != null) onIAPSuccessful(productID, productEnum); }

	public static event Action<string> onIAPFail;
	public static void OnIAPFail(string errorMessage) { if (onIAPFail != null) onIAPFail(errorMessage); }

	public static event Action<int, int> onAnalyticsCheckGameoverAmountE;
	public static void OnAnalyticsCheckGameoverAmount(int chapter, int day) { if (onAnalyticsCheckGameoverAmountE != null) onAnalyticsCheckGameoverAmountE(chapter, day); }

	public static event Action<int, int, int> onAnalyticsCheckProfitE;
	public static void OnAnalyticsCheckProfit(int chapter, int day, int profit) { if (onAnalyticsCheckProfitE != null) onAnalyticsCheckProfitE(chapter, day, profit); }

	public static event Action<int, int> onAnalyticsCheckReplayE;
	public static void OnAnalyticsCheckReplay(int chapter, int day) { if (onAnalyticsCheckReplayE != null) onAnalyticsCheckReplayE(chapter, day); }

	public static event Action<int, int, int> onAnalyticsCheckStarE;
	public static void OnAnalyticsCheckStar(int chapter, int day, int star) { if (onAnalyticsCheckStarE != null) onAnalyticsCheckStarE(chapter, day, star); }

	public static event Action<int, int, string> onAnalyticsCheckPowerUpE;
	public static void OnAnalyticsCheckPowerUp(int chapter, int day, string powerUpName) { if (onAnalyticsCheckPowerUpE != null) onAnalyticsCheckPowerUpE(chapter, day, powerUpName); }

	public static event Action<int, string> onAnalyticsProgressBuyIAPE;
	public static void OnAnalyticsProgressBuyIAP(int chapter, string IAPName) { if (onAnalyticsProgressBuyIAPE != null) onAnalyticsProgressBuyIAPE(chapter, IAPName); }

	public static event Action<int, string> onAnalyticsCelebrityUnlockE;
	public static void OnAnalyticsCelebrityUnlock(int day, string celebrityName) { if (onAnalyticsCelebrityUnlockE != null) onAnalyticsCelebrityUnlockE(day, celebrityName); }

	public static event Action<string> onAnalyticsCheckCharacterGenderE;
	public static void OnAnalyticsCheckCharacterGender(string charGender) { if (onAnalyticsCheckCharacterGenderE != null) onAnalyticsCheckCharacterGenderE(charGender); }

	/// <summary>
	/// These take their values as text, so any number formatting is left to the caller.
	/// </summary>
	public static event Action<string> onAnalyticsCheckSoftCurrencyE;
	public static void OnAnalyticsCheckSoftCurrency(string currentMoney) { if (onAnalyticsCheckSoftCurrencyE != null) onAnalyticsCheckSoftCurrencyE(currentMoney); }

	public static event Action<string> onAnalyticsSourceDiamondE;
	public static void OnAnalyticsSourceDiamond(string sourceDiamond) { if (onAnalyticsSourceDiamondE != null) onAnalyticsSourceDiamondE(sourceDiamond); }

	public static event Action<int, string> onAnalyticsDiamondsInteriorUpgradeE;
	public static void OnAnalyticsDiamondsInteriorUpgrade(int chapter, string interiorName) { if (onAnalyticsDiamondsInteriorUpgradeE != null) onAnalyticsDiamondsInteriorUpgradeE(chapter, interiorName); }

	public static event Action<int, string> onAnalyticsCoinsInteriorUpgradeE;
	public static void OnAnalyticsCoinsInteriorUpgrade(int chapter, string interiorName) { if (onAnalyticsCoinsInteriorUpgradeE != null) onAnalyticsCoinsInteriorUpgradeE(chapter, interiorName); }

	public static event Action<int, string> onAnalyticsIngredientsUpgradeE;
	public static void OnAnalyticsIngredientsUpgrade(int chapter, string ingredientName) { if (onAnalyticsIngredientsUpgradeE != null) onAnalyticsIngredientsUpgradeE(chapter, ingredientName); }

	public static event Action<int, string> onAnalyticsDrinksUpgradeE;
	public static void OnAnalyticsDrinksUpgrade(int chapter, string drinkName) { if (onAnalyticsDrinksUpgradeE != null) onAnalyticsDrinksUpgradeE(chapter, drinkName); }

	public static event Action<string> onAnalyticsDailyRewardE;
	public static void OnAnalyticsDailyReward(string dayNum) { if (onAnalyticsDailyRewardE != null) onAnalyticsDailyRewardE(dayNum); }

	public static event Action<string> onAnalyticsCasinoWinLosePossibilityE;
	public static void OnAnalyticsCasinoWinLosePossibility(string result) { if (onAnalyticsCasinoWinLosePossibilityE != null) onAnalyticsCasinoWinLosePossibilityE(result); }

	public static event Action<string> onAnalyticsCasinoWinPossibilityE;
	public static void OnAnalyticsCasinoWinPossibility(string result) { if (onAnalyticsCasinoWinPossibilityE != null) onAnalyticsCasinoWinPossibilityE(result); }

	/// <summary>
	/// The raiser's name omits Purchase, but it raises onAnalyticsCheckUpgradePurchaseE.
	/// </summary>
	public static event Action<int, int, string> onAnalyticsCheckUpgradePurchaseE;
	public static void OnAnalyticsCheckUpgrade(int chapter, int day, string upgradeName) { if (onAnalyticsCheckUpgradePurchaseE != null) onAnalyticsCheckUpgradePurchaseE(chapter, day, upgradeName); }

	public static event Action<string, float> onAnalyticsCheckIAPPurchaseE;
	public static void OnAnalyticsCheckIAPPurchase(string iapName, float price) { if (onAnalyticsCheckIAPPurchaseE != null) onAnalyticsCheckIAPPurchaseE(iapName, price); }
}
