using UnityEngine;

/// <summary>
/// A restaurant day: the camera zoom runs first, its end starts the game, and the day's time then
/// counts down while the game is not paused; at zero the restaurant closes. The tutorial day
/// spawns no timed customers, so its clock neither counts down nor closes the restaurant.
/// </summary>
public class LevelController : SingletonMonoBehaviour<LevelController>
{
	public CameraAnimation cameraAnimation;
	public float gameTimeInSecond = 90f;

	public bool gameIsPaused;
	public bool gameIsStarted;
	public bool ochaBoostEnabled;
	public bool isTutorial;
	public bool isClosing;
	public bool restaurantIsEmpty = true;
	public float powerupRespawn;
	public float powerupPatience;
	public int moneyEarned;
	public float reputation;

	void Start()
	{
		isTutorial = SingletonMonoBehaviour<LevelData>.Instance.levelIndex == 0;
		cameraAnimation.SetScale();
		cameraAnimation.StartAnimation();
	}

	public void StartGame()
	{
		gameIsStarted = true;
		if (ochaBoostEnabled)
			EventsManager.OnUpdateOcha();

		if (isTutorial)
			EventsManager.OnTutorialStart();
		else
			EventsManager.OnStartSpawn();
	}

	void Update()
	{
		if (!gameIsStarted || gameIsPaused || isClosing || isTutorial)
			return;

		gameTimeInSecond -= Time.deltaTime;
		if (gameTimeInSecond <= 0)
		{
			gameTimeInSecond = 0;
			isClosing = true;
			Debug.Log("[LevelController] closing time");
			EventsManager.OnClosingTime();
		}
	}
}
