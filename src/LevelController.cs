using UnityEngine;

/// <summary>
/// A restaurant day: the camera zoom runs first, its end starts the game, and the day's time then
/// counts down while the game is not paused; at zero the restaurant closes, and the day ends once
/// the last customer has left. The tutorial day spawns no timed customers, so its clock neither
/// counts down nor closes the restaurant.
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
		if (isClosing && restaurantIsEmpty)
		{
			EndDay();
			return;
		}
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

	/// <summary>
	/// Saves what the day earned and opens its summary, with the rate-us dialog in front of it
	/// until the player has rated; the summary's map button comes back here.
	/// </summary>
	void EndDay()
	{
		enabled = false;
		Debug.Log("[LevelController] the day is over");
		SingletonMonoBehaviour<GameData>.Instance.SaveProgress();
		Instantiate(Resources.Load("UI/SummaryScreen"));
		GameObject.Find("MapButton").GetComponent<tk2dButton>().targetObject = gameObject;
		if (!SingletonMonoBehaviour<GameData>.Instance.isAlreadyRateUs)
			Instantiate(Resources.Load("UI/RateUs"), new Vector3(0, 0, -10), Quaternion.identity);
	}

	void OnReturnMap()
	{
		Application.LoadLevel("RCWorldMap");
	}
}
