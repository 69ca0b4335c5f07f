/*
 * This locked extra-level dialog closes itself on OnDialogClose or on the physical back-press
 * event. Closing plays the back sound and raises the level-dialog-close event.
 */
using UnityEngine;

public class ExtraLevelControllerLocked : MonoBehaviour {

	void OnEnable(){
		EventsManager.onPhysicalBackPressE += OnPhysicalBackPress;
	}

	void OnDisable(){
		EventsManager.onPhysicalBackPressE -= OnPhysicalBackPress;
	}

	void OnPhysicalBackPress(){
		OnDialogClose();
	}
	
	void OnDialogClose(){
		AudioController.Play("button_back");
		EventsManager.OnLevelDialogClose();
		Destroy(gameObject);
	}
}
