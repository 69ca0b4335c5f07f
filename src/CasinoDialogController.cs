/*
 * On Start, the casino dialog points both buttons at the main camera and shows either a locked
 * panel or the play button, depending on the player's total stars. Closing raises the
 * level-dialog-close event and destroys the dialog. Playing stores the slot-machine scene as the
 * target and loads the loading-screen scene.
 */
using UnityEngine;

public class CasinoDialogController : MonoBehaviour {
	
	public tk2dButton CloseButton;
	public tk2dButton PlayButton;
	public GameObject LockedUI;

	// Use this for initialization
	void Start () 
	{
		SetUICamera();
		SetCasinoState();
	}	
	
	void SetUICamera()
	{
		CloseButton.viewCamera = Camera.main;
		PlayButton.viewCamera = Camera.main;
	}
	
	void OnCloseDialog()
	{
		AudioController.Play("button_back");
		EventsManager.OnLevelDialogClose();
		Destroy(gameObject);
		
	}
	
	void OnPlay()
	{
		// TargetScene is set before the scene load, so the value is in place when the loading
		// screen starts.
		LevelData.Instance.TargetScene = "RCSlotMachine";
		Application.LoadLevel("RCloadingScreen");
	}

	void SetCasinoState()
	{
		// The threshold is 20 stars. At 19 the locked UI shows and Play is hidden. At 20 or more
		// an achievement is triggered every time the dialog starts.
		if (GameData.Instance.star < 20)
		{
			LockedUI.SetActive(true);
			PlayButton.gameObject.SetActive(false);
		}
		else
		{
			SocialPlatformController.Instance.TriggerAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
			LockedUI.SetActive (false);
			PlayButton.gameObject.SetActive (true);
		}
	}
}
