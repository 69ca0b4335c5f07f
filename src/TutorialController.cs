/*
 * A singleton holding one public flag, drinkHasCreated, reached through the inherited Instance.
 */
using UnityEngine;

public class TutorialController : SingletonMonoBehaviour<TutorialController>
{
	public bool drinkHasCreated;
}
