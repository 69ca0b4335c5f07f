// Stand-in for the local-notification plugin (a device): keeps and prints the schedule; the host raises taps.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeNotification
{
	/// <summary>Scheduled notifications by id: title, message, user fields and delay in seconds.</summary>
	public static Dictionary<int, (string title, string message, Dictionary<string, string> userInfo, float delay)> scheduled = new Dictionary<int, (string, string, Dictionary<string, string>, float)>();
	static NativeNotification() { Engine.onReset += () => scheduled.Clear(); }

	public static void CreateNotification(int id, string smallIcon, string largeIcon, string title, string message, Dictionary<string, string> userInfo,
		bool sound, Color color, bool vibrate, string tag, bool autoCancel, float delaySeconds)
	{
		scheduled[id] = (title, message, userInfo, delaySeconds);
		Debug.Log("[Notification] #" + id + " in " + delaySeconds + "s: " + title + " - " + message);
	}

	public static void CancelAllScheduledNotifications()
	{
		scheduled.Clear();
		Debug.Log("[Notification] all cancelled");
	}
}

public static class NativeNotificationAgent
{
	public static event Action<Dictionary<string, string>> OnNotificationClicked;

	public static void RetainGameObject(ref bool instanceFound, GameObject go)
	{
		if (instanceFound) { UnityEngine.Object.Destroy(go); return; }
		instanceFound = true;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	/// <summary>Host: the player taps a notification carrying these fields.</summary>
	public static void Tap(Dictionary<string, string> fields) { OnNotificationClicked?.Invoke(fields); }
}
