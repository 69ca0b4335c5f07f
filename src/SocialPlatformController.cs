using UnityEngine;

/// <summary>
/// Achievements on the platform's game service; the sign-in service is not part of this build, so
/// a triggered achievement is only logged.
/// </summary>
public class SocialPlatformController : SingletonMonoBehaviour<SocialPlatformController>
{
	public void TriggerAchievement(string id)
	{
		Debug.Log("[SocialPlatform] achievement " + id);
	}
}
