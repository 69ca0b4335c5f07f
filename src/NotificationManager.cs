/*
 * Schedules local notifications through the NativeNotification plugin, one method per reminder
 * kind. Each call has the same shape: a fixed numeric id, the small Android icon resource, a title
 * and message, a one-entry user-info dictionary tagging the kind, and a delay in seconds as the
 * last argument. Three reminders use fixed delays, and the upgrade reminder takes its delay from
 * the caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationManager : SingletonMonoBehaviour<NotificationManager>
{   
    public void CreateNotifEvery3Days()
    {
        Debug.Log("[Native Notificaton] Create Notif Every 3 Days");
        
        // Each reminder kind uses its own id (1, 2, 4 and 5), so the kinds are scheduled under
        // separate ids.
        int notif1ID = 1;
        string androidIcon = "com_neatplug_notification_icon_small";
        string notif1DisplayText = "Play now!";
        string notif1Message = "Hungry customers are waiting";
        // The single user-info entry attaches a key and label naming this reminder kind to the
        // notification.
        Dictionary<string, string> notif1userInfo = new Dictionary<string, string>();
        notif1userInfo.Add("notif1", "every 3 days");
        // 259200 seconds is 3 × 86400, or three days.
        NativeNotification.CreateNotification(notif1ID, androidIcon, null, notif1DisplayText, notif1Message, notif1userInfo, true, new Color(0, 0, 0, 0), true, null, true, 259200); // scheduled at 3 days
    }

    public void CreateNotifUpgradeFinished(float upgradeTimeInSeconds)
    {
        Debug.Log("[Native Notificaton] Create Notif Upgrade Finished");

        int notif2ID = 2;
        string androidIcon = "com_neatplug_notification_icon_small";
        string notif2DisplayText = "Visit your shop now!";
        string notif2Message = "Your upgrade has been completed";
        Dictionary<string, string> notif2userInfo = new Dictionary<string, string>();
        notif2userInfo.Add("notif2", "upgrade completed");
        // The caller passes the seconds until the upgrade finishes, and that value goes straight
        // through as the delay.
        NativeNotification.CreateNotification(notif2ID, androidIcon, null, notif2DisplayText, notif2Message, notif2userInfo, true, new Color(0, 0, 0, 0), true, null, true, upgradeTimeInSeconds); // scheduled at the end of the upgrade
    }

    public void CreateNotifEvery7h()
    {
        Debug.Log("[Native Notificaton] Create Notif Every 7h");

        int notif4ID = 4;
        string androidIcon = "com_neatplug_notification_icon_small";
        string notif4DisplayText = "Play now!";
        string notif4Message = "Hungry customers are waiting";
        Dictionary<string, string> notif4userInfo = new Dictionary<string, string>();
        notif4userInfo.Add("notif4", "every 7h");
        // 25200 seconds is 7 × 3600, or seven hours.
        NativeNotification.CreateNotification(notif4ID, androidIcon, null, notif4DisplayText, notif4Message, notif4userInfo, true, new Color(0, 0, 0, 0), true, null, true, 25200); // scheduled at  7h
    }

    public void CreateNotifEvery2Days()
    {
        Debug.Log("[Native Notificaton] Create Notif Every 2 Days");

        int notif5ID = 5;
        string androidIcon = "com_neatplug_notification_icon_small";
        string notif5DisplayText = "Play now!";
        string notif5Message = "Hungry customers are waiting";
        Dictionary<string, string> notif5userInfo = new Dictionary<string, string>();
        notif5userInfo.Add("notif5", "every 2 days");
        // 172800 seconds is 2 × 86400, or two days.
        NativeNotification.CreateNotification(notif5ID, androidIcon, null, notif5DisplayText, notif5Message, notif5userInfo, true, new Color(0, 0, 0, 0), true, null, true, 172800); // scheduled at 2 days
    }

    public static void CreateNotificationiOS(string title, string message, float seconds, int notifID)
    {
    }

    public void CancelNotification(int NotifID)
    {
        Debug.Log("[Native Notificaton] CancelNotification");
        NativeNotification.CancelAllScheduledNotifications();
    }
}
