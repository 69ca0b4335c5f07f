using UnityEngine;

/// <summary>
/// The dish-washing round: a clean bowl in the sink is counted and scored and leaves the sink for
/// the next one; when the round's time is up the summary screen opens.
/// </summary>
public class DishesController : SingletonMonoBehaviour<DishesController>
{
	public bool gameIsPaused;
	public bool bowlInSink;
	public bool bowlIsClean;
	public int score;
	public int cleanBowlNum;

	public int scorePerBowl = 100;
	public float roundTime = 60f;
	public GameObject summaryScreen;

	void Update()
	{
		if (gameIsPaused)
			return;

		if (bowlInSink && bowlIsClean)
		{
			cleanBowlNum++;
			score += scorePerBowl;
			AudioController.Play("money");

			PlateController plate = SingletonMonoBehaviour<SinkController>.Instance.bowl.GetComponent<PlateController>();
			plate.transform.position = Vector3.zero;
			plate.objSprite.GetComponent<MeshRenderer>().enabled = false;
			plate.dirtinessPhase = plate.startDirtiness;
			bowlInSink = false;
			bowlIsClean = false;
		}

		roundTime -= Time.deltaTime;
		if (roundTime <= 0)
		{
			roundTime = 0;
			gameIsPaused = true;
			summaryScreen.SetActive(true);
		}
	}
}
