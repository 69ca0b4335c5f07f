using UnityEngine;

/// <summary>
/// The profile page: each of the three save slots shows its profile's saved chapter, money,
/// diamonds and stars, and a tap on a slot chooses that profile.
/// </summary>
public class ProfileController : SingletonMonoBehaviour<ProfileController>
{
	public Profile[] profiles;

	void Start()
	{
		foreach (Profile profile in profiles)
		{
			int id = profile.id;
			profile.GetComponent<tk2dUIItem>().OnClick += () => EventsManager.OnChooseProfile(id);
		}
	}

	public void InitializeProfiles()
	{
		foreach (Profile profile in profiles)
		{
			profile.chapter = (int.Parse(PlayerPrefs.GetString(GameData.ProfileKey(profile.id, "chapter"), "0")) + 1).ToString();
			profile.money = PlayerPrefs.GetString(GameData.ProfileKey(profile.id, "money"), "0");
			profile.diamond = PlayerPrefs.GetString(GameData.ProfileKey(profile.id, "diamond"), "0");
			profile.star = PlayerPrefs.GetString(GameData.ProfileKey(profile.id, "star"), "0");
			profile.firstTimePlay = PlayerPrefs.GetString(GameData.ProfileKey(profile.id, "isPlayingFirstTime"), "True") == "True";
			profile.SetText();
		}
	}
}
