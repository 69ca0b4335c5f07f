/// <summary>
/// An achievement unlocked once all the properties it names are active.
/// </summary>
public class GameAchievement
{
	public string AchievementName;
	public string[] AchievementProperty;
	public bool isUnlocked;

	public GameAchievement(string name, string[] propertyNames)
	{
		AchievementName = name;
		AchievementProperty = propertyNames;
	}
}
