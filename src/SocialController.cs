using UnityEngine;

/// <summary>
/// Posts to the social network through the device's share bridge and reports the result as a share
/// notification.
/// </summary>
public class SocialController : SingletonMonoBehaviour<SocialController>
{
	public void PostToTwitter(string status)
	{
		AndroidJavaClass sharePlugin = new AndroidJavaClass("com.ari.tool.UnityAndroidTool");
		sharePlugin.CallStatic("share", new object[3] { "Twitter", "Ramen", status });
		EventsManager.PostNotification(EventName.OnShareSuccess, true);
	}
}
