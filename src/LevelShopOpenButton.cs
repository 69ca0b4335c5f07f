using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides the level dialog's panel from the level selection over to the level shop.
/// </summary>
public class LevelShopOpenButton : MonoBehaviour
{
	public GameObject levelPanel;

	void OnClick()
	{
		AudioController.Play("button_next");
		levelPanel.transform.DOLocalMoveX(-1585, 0.5f);
		EventsManager.OnLevelShopOpen();
	}
}
