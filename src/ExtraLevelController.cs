/*
 * This is the extra-level chooser for chapters 5 and 6. Start hides the processing page and the
 * price, and points the buttons at the main camera. If LevelData requests the level shop for
 * chapter 5 or 6, Start presses that level automatically. Each press either spawns the level
 * dialog when the chapter is unlocked, or shows a popup and sends the notification event with
 * button-to-action pairs. The chosen action comes back through OnNotificationAction.
 * popupIsShowing gates every press and the close path. The IAP success and failure events hide the
 * processing page and show a result popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class ExtraLevelController : MonoBehaviour {

	public GameObject levelNY;
	public GameObject levelSG;
	public GameObject closeButton;
	public GameObject levelNYprice;
	public GameObject processingPage;
	
	/// <summary>
	/// This is loaded in Start before the automatic OnSGPress and OnNYPress calls, which need it to
	/// spawn the level dialog.
	/// </summary>
	GameObject levelPrefab;
	GameObject popupScreen;
	
	/// <summary>
	/// This is true from when a popup is spawned until the closePopup action. While it is true,
	/// level presses and the close button do nothing, and the back key closes the popup instead.
	/// </summary>
	bool popupIsShowing = false;

	// Use this for initialization
	void Start () 
	{
		processingPage.SetActive(false);
		
		levelPrefab = (Resources.Load("WorldMap/LevelDialog")) as GameObject;

		levelNY.GetComponent<tk2dButton>().viewCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		levelSG.GetComponent<tk2dButton>().viewCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		closeButton.GetComponent<tk2dButton>().viewCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		levelNYprice.SetActive(false);
		if(LevelData.Instance.goToLevelShop && LevelData.Instance.chapter == 5){
			OnSGPress();
		}
		
		if(LevelData.Instance.goToLevelShop && LevelData.Instance.chapter == 6){
			OnNYPress();
		}
	}
	
	void OnEnable()
	{
		EventsManager.onNotificationActionE		+= OnNotificationAction;
		EventsManager.onIAPSuccessful			+= OnIAPSuccessful;
		EventsManager.onIAPFail					+= OnIAPFailed;
		EventsManager.onPhysicalBackPressE += OnPhysicalBackPress;
	}

	void OnDisable()
	{
		EventsManager.onNotificationActionE		-= OnNotificationAction;
		EventsManager.onIAPSuccessful			-= OnIAPSuccessful;
		EventsManager.onIAPFail					-= OnIAPFailed;
		EventsManager.onPhysicalBackPressE -= OnPhysicalBackPress;
	}
	
	void OnDialogClose()
	{
		
		if(!popupIsShowing){
			AudioController.Play("button_back");
			EventsManager.OnLevelDialogClose();
			Destroy(gameObject);
		}
		
	}
	
	void OnSGPress()
	{
		if(!popupIsShowing){
			AudioController.Play("button_next");
			
			// Chapter index 5 opens once index 4 is unlocked. This path marks index 5 unlocked in
			// memory and calls no SaveProgress.
			if(GameData.Instance.unlockedChapters[4]){
				GameData.Instance.unlockedChapters[5] = true;
				LevelData.Instance.chapter = 5;
				Vector3 spawnLocation = new Vector3(0, 25, 100);
				GameObject prefab = Instantiate(levelPrefab, spawnLocation, gameObject.transform.rotation) as GameObject;
				Destroy(gameObject);
			} else {
				Vector3 spawnLocation = new Vector3(0, 25, 50);
				GameObject levelObj = (Resources.Load("UI/PopUpScreen")) as GameObject;
				popupScreen = Instantiate(levelObj, spawnLocation, gameObject.transform.rotation) as GameObject;
				
				// Keys are button labels and values are action names; the action names come back
				// through OnNotificationAction.
				Dictionary<string, string> buttonAndAction = new Dictionary<string, string>();
				buttonAndAction.Add("OK", "closePopup");
				
				EventsManager.OnNotification(Localization.Get("SgpLocked"), buttonAndAction);
				popupIsShowing = true;
			}
		}
		
	}
	
	void OnNYPress()
	{
		if(!popupIsShowing){
			// Index 6 is set by OnIAPSuccessful when the product enum is 5.
			if(GameData.Instance.unlockedChapters[6]){
				AudioController.Play("button_next");
				LevelData.Instance.chapter = 6;
				Vector3 spawnLocation = new Vector3(0, 25, 100);
				GameObject prefab = Instantiate(levelPrefab, spawnLocation, gameObject.transform.rotation) as GameObject;
				Destroy(gameObject);
			} else {
				AudioController.Play("button_next");
				Vector3 spawnLocation = new Vector3(0, 25, 50);
				GameObject levelObj = (Resources.Load("UI/PopUpScreen")) as GameObject;
				popupScreen = Instantiate(levelObj, spawnLocation, gameObject.transform.rotation) as GameObject;
				
				Dictionary<string, string> buttonAndAction = new Dictionary<string, string>();
				buttonAndAction.Add("OK", "purchaseNewYork");
				buttonAndAction.Add("Close", "closePopup");
				
				// Literal backslash-n sequences in the localized text become real line breaks, and
				// [xxx] is replaced with the localized product name.
				string notificationInfo = Localization.Get("popupConfirm").Replace("\\n", "\n");
				notificationInfo = notificationInfo.Replace("[xxx]", Localization.Get("PremiumNewYork"));
				popupIsShowing = true;
				EventsManager.OnNotification(notificationInfo, buttonAndAction);
			}
		}
		
	}

	private void OnPhysicalBackPress(){
		if(popupIsShowing){
			// The back key reuses the popup's own close action, so it behaves the same as pressing
			// Close.
			OnNotificationAction("closePopup");
		}else{
			OnDialogClose();
		}
	}

	void OnNotificationAction(string actionName){
		switch(actionName){
			case "closePopup": 
				if(popupScreen){
					Destroy(popupScreen);
				}
				popupIsShowing = false;
				break;
			
			// This removes the popup but leaves popupIsShowing true, so presses stay blocked while
			// the processing page is up. The IAP success and failure handlers hide that page and
			// spawn a new popup.
			case "purchaseNewYork": 
				if(popupScreen){
					Destroy(popupScreen);
				}
				processingPage.SetActive(true);
				break;
		}
	}
	
	void OnIAPSuccessful(string productID, int productEnum)
	{
		processingPage.SetActive(false);
		
		// Only product enum 5 unlocks and marks chapter index 6 as purchased. Any other successful
		// product still saves and shows the success popup.
		if(productEnum == 5){
			GameData.Instance.unlockedChapters[6] = true;
			GameData.Instance.purchasedResto[6] = true;
		}
		
		
		
		GameData.Instance.SaveProgress();
		
		Vector3 spawnLocation = new Vector3(0, 25, 90);
		GameObject levelObj = (Resources.Load("UI/PopUpScreen")) as GameObject;
		popupScreen = Instantiate(levelObj, spawnLocation, gameObject.transform.rotation) as GameObject;
		
		Dictionary<string, string> buttonAndAction = new Dictionary<string, string>();
		buttonAndAction.Add("OK", "closePopup");		
		popupIsShowing = true;
		
		EventsManager.OnNotification(Localization.Get("popupIAPSuccess"), buttonAndAction);
		
	}
	
	void OnIAPFailed(string errorMessage)
	{
		processingPage.SetActive(false);
		
		Vector3 spawnLocation = new Vector3(0, 25, 90);
		GameObject levelObj = (Resources.Load("UI/PopUpScreen")) as GameObject;
		popupScreen = Instantiate(levelObj, spawnLocation, gameObject.transform.rotation) as GameObject;
		
		Dictionary<string, string> buttonAndAction = new Dictionary<string, string>();
		buttonAndAction.Add("OK", "closePopup");		
		popupIsShowing = true;
		
		EventsManager.OnNotification(Localization.Get("popupIAPFailed"), buttonAndAction);
		
	}
}
