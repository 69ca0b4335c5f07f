using UnityEngine;

/// <summary>
/// The bowl being washed: objSprite's renderer shows or hides it, and each scrub lowers its
/// dirtiness; a fresh bowl starts at startDirtiness.
/// </summary>
public class PlateController : MonoBehaviour
{
	public GameObject objSprite;
	public int dirtinessPhase;
	public int startDirtiness = 3;

	void Start()
	{
		dirtinessPhase = startDirtiness;
	}

	void OnEnable()
	{
		EventsManager.onUpdateDirtinessE += OnUpdateDirtiness;
	}

	void OnDisable()
	{
		EventsManager.onUpdateDirtinessE -= OnUpdateDirtiness;
	}

	void OnUpdateDirtiness(int amount)
	{
		dirtinessPhase += amount;
	}
}
