/*
 * Closing plays the back sound, raises the level-dialog-close event and destroys this object.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

public class LevelDialogController : MonoBehaviour {
	
	public GameObject levelPanel;

	void OnLevelDialogClose()
	{
		AudioController.Play("button_back");
		EventsManager.OnLevelDialogClose();
		Destroy(gameObject);
	}
}
