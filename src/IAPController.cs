using UnityEngine;

/// <summary>
/// In-app purchases: a confirmed "purchaseNewYork" buys the New York chapter from the store and
/// reports the store's answer.
/// </summary>
public class IAPController : SingletonMonoBehaviour<IAPController>
{
	void OnEnable()
	{
		EventsManager.onNotificationActionE += OnNotificationAction;
	}

	void OnDisable()
	{
		EventsManager.onNotificationActionE -= OnNotificationAction;
	}

	void OnNotificationAction(string actionName)
	{
		if (actionName == "purchaseNewYork")
			Store.Purchase(RCCommon.newyorkchapter, product => EventsManager.OnIAPSuccessful(product, 5), EventsManager.OnIAPFail);
	}
}
