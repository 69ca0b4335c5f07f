using UnityEngine;

/// <summary>
/// The loading screen opens the scene LevelData names as the target.
/// </summary>
public class LoadingScreenController : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(SingletonMonoBehaviour<LevelData>.Instance.TargetScene);
	}
}
