/*
 * Declares an empty component; the aliases only shorten Unity's iOS notification type names.
 */
using UnityEngine;
using NotificationServices = UnityEngine.iOS.NotificationServices;
using NotificationType = UnityEngine.iOS.NotificationType;
using LocalNotification = UnityEngine.iOS.LocalNotification;
using RemoteNotification = UnityEngine.iOS.RemoteNotification;

public class PushNotificationsIOS : MonoBehaviour {
}
