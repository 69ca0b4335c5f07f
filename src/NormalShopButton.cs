/*
 * Acts as the shop entry button. Touching it swaps to a pressed sprite, and releasing it records
 * the current scene and loads the loading screen with the upgrade scene as target. A
 * selector-complete event can also slide the level panel over to the shop when LevelData asks for
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class NormalShopButton : MonoBehaviour 
{
	public GameObject glow;
	public GameObject sprite;
	public GameObject levelPanel;

	void OnEnable()
	{
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;

		EventsManager.onSelectorUpdateCompleteE += OnSelectorUpdateComplete;
	}
	
	void OnDisable()
	{
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;

		EventsManager.onSelectorUpdateCompleteE -= OnSelectorUpdateComplete;
	}

	void OnSelectorUpdateComplete()
	{
		if (SingletonMonoBehaviour<LevelData>.Instance.goToLevelShop)
		{
			levelPanel.transform.DOLocalMoveX(-1585, 0.5f).OnComplete(UpdateShopItemSelection);
			// Clearing the flag makes this slide happen once per request; when the tween ends the
			// item buttons are refreshed.
			SingletonMonoBehaviour<LevelData>.Instance.goToLevelShop = false;
		}
	}

	void UpdateShopItemSelection()
	{
		EventsManager.OnUpdateItemButton();
	}

	void On_TouchDown (Gesture gesture)
	{
		if(gesture.pickedObject == gameObject)
		{
			glow.SetActive(false);
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_button3");
		}
	}

	void On_TouchUp (Gesture gesture)
	{
		if(gesture.pickedObject == gameObject)
		{
			AudioController.Play("button_next");
			levelPanel.transform.DOLocalMoveX(-1585, 0.5f);

			SingletonMonoBehaviour<LevelData>.Instance.previousLevel = Application.loadedLevelName;
			SingletonMonoBehaviour<LevelData>.Instance.TargetScene = "RCIngredientUpgrade";

			Application.LoadLevel("RCloadingScreen");
		}

		// Runs on every touch release, even one on another object, restoring the glow and the
		// unpressed sprite.
		if (glow)
		{
			glow.SetActive(true);
			sprite.GetComponent<tk2dSprite>().spriteId = sprite.GetComponent<tk2dSprite>().GetSpriteIdByName("shop_button1");
		}
	}
}
