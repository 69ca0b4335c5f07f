/*
 * Opens a casino dialog when the map's casino item is clicked. Whether any level dialog is already
 * up is tracked through the shared dialog open and close events.
 */
using UnityEngine;

public class MapCasinoController : MonoBehaviour {
	public tk2dUIItem UIitem;
	public GameObject CasinoDialog;

	public GameObject currentCasinoDialog;
	private bool dialogIsShowing;

	void OnEnable(){
		UIitem.OnClick += CasinoClicked;
		EventsManager.onLevelDialogOpenE += OnDialogOpen;
		EventsManager.onLevelDialogCloseE += OnDialogClose;
	}

	void OnDisable(){
		UIitem.OnClick -= CasinoClicked;
		EventsManager.onLevelDialogOpenE -= OnDialogOpen;
		EventsManager.onLevelDialogCloseE -= OnDialogClose;
	}

	void OnDialogOpen (){
		dialogIsShowing = true;
	}

	void OnDialogClose (){
		dialogIsShowing = false;
	}

	void CasinoClicked  () {
		if(!dialogIsShowing){
			// The flag is set before the open event is raised, so a second click cannot spawn
			// another dialog.
			dialogIsShowing = true;

			AudioController.Play("button_next");
			currentCasinoDialog = Instantiate(CasinoDialog, Vector3.zero, gameObject.transform.rotation) as GameObject;
			EventsManager.OnLevelDialogOpen();
		}
	}
}
