using UnityEngine;

/// <summary>
/// The level being played and the scene the loading screen opens next; lives across scenes.
/// </summary>
public class LevelData : SingletonMonoBehaviour<LevelData>
{
	public int chapter;
	public int level = 1;
	public int levelIndex;
	public string TargetScene = "RCGame";
	public bool goToLevelShop;
	public bool isCompetition;
	public string previousLevel = string.Empty;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
