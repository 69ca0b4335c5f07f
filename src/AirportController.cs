/*
 * AirportClicked plays the next-button sound and spawns the locked extra-level dialog prefab from
 * Resources, then raises the level-dialog-open event. It listens to the level dialog open and
 * close events, so a click while any level dialog is showing does nothing. Subscriptions are added
 * in OnEnable and removed in OnDisable, so a disabled instance misses events and can hold a stale
 * flag.
 */
using UnityEngine;

public class AirportController : MonoBehaviour 
{
	
	/// <summary>
	/// Changed only by the level dialog open and close events, including the open event this class
	/// raises itself.
	/// </summary>
	bool dialogIsShowing = false;
	bool buttonIsPressed = false;
	
	void OnEnable()
	{
		EventsManager.onLevelDialogOpenE	+= OnDialogOpen;
		EventsManager.onLevelDialogCloseE	+= OnDialogClose;
	}

	void OnDisable()
	{
		EventsManager.onLevelDialogOpenE	-= OnDialogOpen;
		EventsManager.onLevelDialogCloseE	-= OnDialogClose;
	}

	void OnDialogOpen()
	{
		dialogIsShowing = true;
	}
	
	void OnDialogClose()
	{
		dialogIsShowing = false;
	}
	
	void AirportClicked()
	{
		if(dialogIsShowing)	{
			return;
		}
		
		AudioController.Play("button_next");
		
		GameObject levelObj = (Resources.Load("WorldMap/ExtraLevelDialogLocked")) as GameObject;
		Vector3 spawnLocation = new Vector3(0, 0, 100);
		GameObject prefab = Instantiate(levelObj, spawnLocation, gameObject.transform.rotation) as GameObject;
		
		buttonIsPressed = false;
		// Raising the open event also sets dialogIsShowing here through OnDialogOpen, which blocks
		// repeat clicks until a close event arrives.
		EventsManager.OnLevelDialogOpen();
	}
		
}
