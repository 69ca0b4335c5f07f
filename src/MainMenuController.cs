/*
 * Runs the title screen: it sets up the menu on load, slides one panel to show each sub-page, and
 * routes the hardware back key, popups and shop overlays through two shared flags. Start spreads
 * setup over several frames and shows the daily reward to a returning player. selectedPage records
 * which sub-page is open, premiumShopIsShowing marks a shop-style overlay and popupIsShowing a
 * confirmation popup, and most button handlers do nothing while either flag is set. Popup buttons
 * send action names back through EventsManager into OnNotificationAction, which closes the popup,
 * starts a new game or quits. Starting or continuing a game fills in LevelData and GameData and
 * then loads another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using DG.Tweening;

public class MainMenuController : SingletonMonoBehaviour<MainMenuController> {
	public GameObject menuPanel;
	public GameObject backButton;
	public GameObject goButton;
	public GameObject newGameButton;
	public GameObject continueButton;
	public GameObject exitButton;
	public GameObject profileButton;
	public GameObject socialPlatformButton;
	public Transform rotatingLight;
	public Transform rotatingLight2;
	public GameObject antenna;
	public GameObject windmill;
	public GameObject boyChar;
	public GameObject girlChar;
	public GameObject boyCharColor;
	public GameObject girlCharColor;
	public GameObject charImage;
	public GameObject arrow;
	public tk2dTextMesh nameText;
	public tk2dSprite musicButton;
	public tk2dSprite soundButton;
	/// <summary>
	/// Set by the character pickers and written into GameData.charGender when a new game starts.
	/// </summary>
	private string mainCharGender = "boy";

	[HideInInspector]
	public int selectedPage;
	[HideInInspector]
	public Vector3 rotateAmount;
	
	/// <summary>
	/// 1 means the boy is selected and 2 the girl, so each picker acts only when the other
	/// character is selected.
	/// </summary>
	private int selectedChar;
	
	/// <summary>
	/// Set when the daily reward, premium shop or free stuff overlay opens; only the
	/// onPremiumShopCloseE handler clears it.
	/// </summary>
	public bool premiumShopIsShowing;
	public bool popupIsShowing;
	
	private GameObject creditsScreen;
	private GameObject photobookScreen;
	private GameObject recipebookScreen;
	private GameObject profileScreen;
	private GameObject socialPlatformScreen;
	/// <summary>
	/// Holds the confirmation popup so the close actions in OnNotificationAction can destroy it.
	/// </summary>
	private GameObject popupScreen;
	
	public GameObject photobookPrefab;
	public GameObject recipebookPrefab;
	public GameObject creditsPrefab;
	public GameObject dailyRewardsPrefab;
	public GameObject GPGUIPrefab;
	public GameObject GameCenterUIPrefab;
	
	private GameData gameData;
	private SocialPlatformController socialController;
	private NotificationManager notifController;
	
	public tk2dTextMesh versionText;
	
	private Vector3 arrowPos;
	
	/// <summary>
	/// Caches the three singletons once, after the base Awake, so every handler below uses the same
	/// instances.
	/// </summary>
	protected override void Awake(){
		base.Awake();
		gameData = SingletonMonoBehaviour<GameData>.Instance;
		socialController = SingletonMonoBehaviour<SocialPlatformController>.Instance;
		notifController = SingletonMonoBehaviour<NotificationManager>.Instance;
	}
	
	// Use this for initialization
	IEnumerator Start () {
		versionText.text = "v1.0.0";
		versionText.Commit();
		
		// The two-day notification is scheduled on every load; the seven-hour one only on a first
		// play.
		notifController.CreateNotifEvery2Days();
		if(gameData.isPlayingFirstTime){
			notifController.CreateNotifEvery7h();
		}
		
		// The reward opens on load only for a returning player; OnChooseProfile checks
		// isOpeningGame again after a profile switch.
		if(gameData.isOpeningGame && !gameData.isPlayingFirstTime){
			OnDailyReward();
		}
		
		// Each WaitForEndOfFrame pushes the next batch of setup to the end of a later frame,
		// spreading the work over several frames.
		yield return new WaitForEndOfFrame();
		
		if(gameData.isPlayingFirstTime){
			newGameButton.SetActive(true);
			continueButton.SetActive(false);
		} else {
			newGameButton.SetActive(false);
			continueButton.SetActive(true);
		}
		
		socialPlatformButton.GetComponent<tk2dSprite>().SetSprite("GPG-button");
		
		yield return new WaitForEndOfFrame();
		
		selectedChar = 1;
		// Incremental looping adds the same rotation again on every 10-second loop with linear
		// easing, so the two lights turn without stopping, in opposite directions.
		rotatingLight.DORotate(new Vector3(rotatingLight.position.x, rotatingLight.position.y, -69), 10, RotateMode.Fast).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
		rotatingLight2.DORotate(new Vector3(rotatingLight2.position.x, rotatingLight2.position.y, 69), 10, RotateMode.Fast).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
		
		yield return new WaitForEndOfFrame();
		
		rotateAmount = new Vector3(0, 0, 0);
		
		// Only the off sprite is set here; the on sprite is taken as the default, and the saved
		// volumes decide whether to swap.
		if(gameData.musicVolume == 0){
			musicButton.spriteId = musicButton.GetSpriteIdByName("music-off-button");
		}
		
		if(gameData.soundVolume == 0){
			soundButton.spriteId = soundButton.GetSpriteIdByName("sound-off-button");
		}
		
		
		yield return new WaitForEndOfFrame();
		
		// Localized names keep a literal backslash-n, which is turned into a real line break for
		// the text mesh.
		nameText.text = Localization.Get("mainBoyName").Replace("\\n","\n");
		mainCharGender = "boy";
		
		yield return new WaitForEndOfFrame();

		SetProfileText();
	}
	
	/// <summary>
	/// Each handler added here is removed in OnDisable, so a disabled or destroyed menu receives no
	/// events.
	/// </summary>
	void OnEnable(){
		EventsManager.onPremiumShopCloseE += OnPremiumDialogClose;
		EventsManager.onNotificationActionE += OnNotificationAction;
		EventsManager.onChooseProfileE += OnChooseProfile;
		EventsManager.onPostNotificationE += OnReceivePostNotification;
	}
	
	void OnDisable () {
		// Remember to always unsubscribe from events when they are destroyed!
		EventsManager.onPremiumShopCloseE -= OnPremiumDialogClose;
		EventsManager.onNotificationActionE -= OnNotificationAction;
		EventsManager.onChooseProfileE -= OnChooseProfile;
		EventsManager.onPostNotificationE -= OnReceivePostNotification;
	}
	
	void OnPremiumDialogClose(){
		premiumShopIsShowing = false;
		exitButton.SetActive(true);
	}
	
	/// <summary>
	/// Action names come from the button dictionaries built in OnStartGame and OnExitGame, for
	/// example "Cancel" maps to "closePopupMainMenu".
	/// </summary>
	void OnNotificationAction(string actionName){
		switch(actionName){
			case "closePopup":
				popupIsShowing = false;
				break;
			// Brings back the buttons OnStartGame hid; the Go button only returns on page 1, where
			// it belongs.
			case "closePopupMainMenu":
				Destroy(popupScreen);
				popupIsShowing = false;
				backButton.SetActive(true);
				if(selectedPage == 1)
					goButton.SetActive(true);
				break;
			case "closePopupQuitGame":
				Destroy(popupScreen);
				popupIsShowing = false;
				break;
			case "newGame":
				PerformNewGame();
				backButton.SetActive(false);
				break;
			case "quitGame":
				// Progress is saved before Application.Quit so the current profile is written
				// first.
				gameData.SaveProgress();
				Debug.Log("quitGame");
				// Quit Game Code
				Application.Quit();
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The back key closes the topmost layer first: the shop overlay, then a popup, then the
		// sub-page; on the home page it opens the quit confirmation.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(premiumShopIsShowing){
				EventsManager.OnPhysicalBackPress();
			} else if(popupIsShowing && !premiumShopIsShowing){
				if(selectedPage != 0)
					OnNotificationAction("closePopupMainMenu");
				else
					OnNotificationAction("closePopupQuitGame");
			} else if(!popupIsShowing && !premiumShopIsShowing){
				if(selectedPage != 0)
					OnBackButtonPress();
				else
					OnExitGame();
			}
		}
		
		
		// Decay slows as the speed drops: 0.2 per frame from 30 to 45, 0.1 from 5 to 30, 0.01
		// below 5. For example two presses give 20, which falls by 0.1 each frame to about 5 and
		// then creeps down. At exactly 0 the z value dips to -0.01 and is reset to 0 on the
		// following frame.
		if(rotateAmount.z < 0){
			rotateAmount.z = 0;
		} else if(rotateAmount.z < 5){
			rotateAmount.z -= 0.01f;
		} else if(rotateAmount.z < 30){
			rotateAmount.z -= 0.1f;
		} else if(rotateAmount.z < 45){
			rotateAmount.z -= 0.2f;
		} else {
			// Anything at or above 45 is capped and decayed in one step, leaving 44.7.
			rotateAmount.z = 45;
			rotateAmount.z -= 0.3f;
		}
	}
	
	/// <summary>
	/// Runs after Update, so the windmill turns by the speed already decayed for this frame.
	/// </summary>
	void LateUpdate(){
		windmill.transform.Rotate(rotateAmount);
	}
	
	/// <summary>
	/// Slides the portrait out to x 700 in 0.2 s, swaps its sprite once there, and slides it back
	/// to x 280 after a 0.5 s delay, so the two tweens on the same axis do not overlap.
	/// </summary>
	void OnSelectBoy(){
		if(selectedChar == 2){
			AudioController.Play("button_select");
			selectedChar = 1;
			boyCharColor.SetActive(true);
			boyChar.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.25f);
			girlCharColor.SetActive(false);
			girlChar.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.25f);
			charImage.transform.DOMoveX(700, 0.2f).OnComplete(()=>ChangeChar(1));
			charImage.transform.DOMoveX(280, 0.2f).OnComplete(EnableButtons).SetDelay(0.5f);
			arrowPos = new Vector3(boyChar.transform.position.x, 146.5f, 600);
			arrow.transform.position = arrowPos;
			// Both colliders stay off until EnableButtons runs when the return slide ends, so the
			// selection cannot flip while the portrait is moving.
			boyChar.collider.enabled = false;
			girlChar.collider.enabled = false;
			
			nameText.text = Localization.Get("mainBoyName").Replace("\\n","\n");
			mainCharGender = "boy";
		}
	}
	
	/// <summary>
	/// Mirror of OnSelectBoy with the scales, sprite, arrow and name swapped over to the girl.
	/// </summary>
	void OnSelectGirl(){
		if(selectedChar == 1){
			AudioController.Play("button_select");
			selectedChar = 2;
			boyCharColor.SetActive(false);
			boyChar.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.25f);
			girlCharColor.SetActive(true);
			girlChar.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.25f);
			charImage.transform.DOMoveX(700, 0.2f).OnComplete(()=>ChangeChar(2));
			charImage.transform.DOMoveX(280, 0.2f).OnComplete(EnableButtons).SetDelay(0.5f);
			arrowPos = new Vector3(girlChar.transform.position.x, 146.5f, 600);
			arrow.transform.position = arrowPos;
			boyChar.collider.enabled = false;
			girlChar.collider.enabled = false;
			
			nameText.text = Localization.Get("mainGirlName").Replace("\\n","\n");
			mainCharGender = "girl";
		}
	}
	
	/// <summary>
	/// Any code other than 1 selects the girl sprite.
	/// </summary>
	void ChangeChar(int charCode){
		if(charCode == 1){
			charImage.GetComponent<tk2dSprite>().spriteId = charImage.GetComponent<tk2dSprite>().GetSpriteIdByName("chara-boy");
		} else {
			charImage.GetComponent<tk2dSprite>().spriteId = charImage.GetComponent<tk2dSprite>().GetSpriteIdByName("chara-girl");
		}
	}
	
	void EnableButtons(){
		boyChar.collider.enabled = true;
		girlChar.collider.enabled = true;
	}
	
	void OnWindmillPress(){
		// Each press adds 10 degrees per frame to the spin, capped at 45 by Update.
		rotateAmount.z += 10;
	}
	
	void OnAntennaPress(){
		antenna.transform.DOShakeRotation(0.5f, new Vector3(0.0f, 0.0f, 10f), 10, 90f);
	}
	
	/// <summary>
	/// The panel moves left by 1940 to show the new game page (page 1), where the Go button starts
	/// the game.
	/// </summary>
	void OnNewGame(){
		AudioController.Play("button_next");
		
		if(!premiumShopIsShowing && !popupIsShowing){
			menuPanel.transform.DOMoveX (-1940, 0.5f);
			selectedPage = 1;
			backButton.SetActive(true);
			goButton.SetActive(true);
			exitButton.SetActive(false);
		}
	}
	
	void OnCredits(){
		AudioController.Play("button_next");
		
		exitButton.SetActive(false);
		if(!premiumShopIsShowing && !popupIsShowing){
			// The credits screen is parented to the menu panel so it slides in with the panel;
			// OnBackComplete destroys it after the return slide.
			creditsScreen = Instantiate(creditsPrefab) as GameObject;
			creditsScreen.transform.parent = menuPanel.transform;
			
			menuPanel.transform.DOMoveX (1940, 0.5f);
			selectedPage = 4;
			backButton.SetActive(true);
			exitButton.SetActive(false);
		}
	}
	
	void OnProfile(){
		AudioController.Play("button_next");
		exitButton.SetActive(false);
		if(!premiumShopIsShowing && !popupIsShowing){
			// Profiles are initialized before the panel moves up 2000 to show them; no screen is
			// spawned here, so OnBackComplete has nothing to destroy for this page.
			SingletonMonoBehaviour<ProfileController>.Instance.InitializeProfiles();
			menuPanel.transform.DOMoveY (2000, 0.5f);
			selectedPage = 5;
			backButton.SetActive(true);
			exitButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Called through onChooseProfileE. The player index is set first, then data is reset, reloaded
	/// and the chosen index saved, and the new and continue buttons are refreshed from the newly
	/// loaded first-time flag.
	/// </summary>
	void OnChooseProfile(int index){
		gameData.PlayerIndex = index;
		
		gameData.InitData();
		gameData.LoadGame();
		gameData.LoadOcha();
		gameData.LoadItemRecord();
		gameData.LoadVolume();
		gameData.SaveChosenPlayerIndex();
		
		if(gameData.isPlayingFirstTime){
			newGameButton.SetActive(true);
			continueButton.SetActive(false);
		} else {
			newGameButton.SetActive(false);
			continueButton.SetActive(true);
		}
		
		SetProfileText();
		// Returning home after choosing a profile also slides the profile page away; it goes
		// before the reward opens, as the back button does nothing under it.
		OnBackButtonPress();
		if(gameData.isOpeningGame){
			OnDailyReward();
		}
	}
	
	/// <summary>
	/// Profile indexes 0, 1 and 2 use custom names 1, 2 and 3; an empty name falls back to a number
	/// one above the index, so index 1 shows "PROFILE 2". Any other index leaves the text as it was
	/// but still commits it.
	/// </summary>
	void SetProfileText(){
		switch(gameData.PlayerIndex){
			case 0:
				// check if there's custom name
				if(gameData.playerCustomName1 != string.Empty){
					GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().text = gameData.playerCustomName1;
				} else {
					GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().text = "PROFILE " + (gameData.PlayerIndex + 1);
				}
			break;
			case 1:
				if(gameData.playerCustomName2 != string.Empty){
					GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().text = gameData.playerCustomName2;
				} else {
					GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().text = "PROFILE " + (gameData.PlayerIndex + 1);
				}
			break;
			case 2:
				if(gameData.playerCustomName3 != string.Empty){
					GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().text = gameData.playerCustomName3;
				} else {
					GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().text = "PROFILE " + (gameData.PlayerIndex + 1);
				}
			break;
		}
		
		// The text mesh only shows the new string after Commit.
		GameObject.Find("ProfileText").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Raises premiumShopIsShowing so the back key is forwarded to the overlay, then clears
	/// isOpeningGame and saves, so the two callers that check that flag will not open the reward
	/// again until it is set once more.
	/// </summary>
	public void OnDailyReward(){
		AudioController.Play("button_next");
		
		Vector3 pos = new Vector3(0, -30, 300);
		Instantiate(dailyRewardsPrefab, pos, this.gameObject.transform.rotation);
		
		premiumShopIsShowing = true;
		exitButton.SetActive(false);
		
		gameData.isOpeningGame = false;
		gameData.SaveProgress();
	}
	
	public void OnPremium(){
		AudioController.Play("button_next");
		
		Vector3 pos = new Vector3(-110, -179, 300);
		// The shop prefab is loaded from Resources by path each time instead of being held in a
		// field.
		GameObject shopPrefab  = Resources.Load("Shop/Premium_Shop") as GameObject;
		Instantiate(shopPrefab, pos, this.gameObject.transform.rotation);
		
		premiumShopIsShowing = true;
		exitButton.SetActive(false);
	}
	
	public void OnFreeStuff(){
		AudioController.Play("button_next");
		
		Vector3 pos = new Vector3(-110, -179, 300);
		GameObject freestuffPrefab  = Resources.Load("Shop/FreeStuff") as GameObject;
		Instantiate(freestuffPrefab, pos, this.gameObject.transform.rotation);
		
		premiumShopIsShowing = true;
		exitButton.SetActive(false);
	}
	
	/// <summary>
	/// Reloads the saved game, ocha and item records, then goes straight to the world map scene.
	/// </summary>
	void OnContinue(){
		AudioController.Play("button_next");
		
		if(!premiumShopIsShowing && !popupIsShowing){
			gameData.LoadGame();
			gameData.LoadOcha();
			gameData.LoadItemRecord();
			Application.LoadLevel("RCWorldMap");
		}
	}
	
	/// <summary>
	/// A returning player is asked to confirm first, because a new game resets their data; OK leads
	/// to PerformNewGame through the "newGame" action. A first-time player starts at once.
	/// </summary>
	void OnStartGame(){
		AudioController.Play("button_next");
		System.GC.Collect();
		
		if(!premiumShopIsShowing && !popupIsShowing){
			if(!gameData.isPlayingFirstTime){
				goButton.SetActive(false);
				backButton.SetActive(false);
				
				Vector3 screenPosition = new Vector3(0, 0, 550);
				GameObject popUpPrefab = Resources.Load("UI/PopUpScreen") as GameObject;
				popupScreen = Instantiate(popUpPrefab, screenPosition, this.gameObject.transform.rotation) as GameObject;
				
				Dictionary<string, string> ButtonDic = new Dictionary<string, string>();
				ButtonDic.Add("OK","newGame");
				ButtonDic.Add("Cancel","closePopupMainMenu");
				
				popupIsShowing = true;
				EventsManager.OnNotification(Localization.Get("popupNewGameWarning"),ButtonDic);
			} else {
				// Disable Go Button
				tk2dUIItem goButton = GameObject.Find("Go Button").GetComponent<tk2dUIItem>();
				// Turning off the Go button's UI item stops a second press from starting the game
				// twice during the scene load.
				goButton.enabled = false;
				PerformNewGame();
				backButton.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Resets GameData, stores the chosen gender and clears the first-time flag after the reset and
	/// before SaveProgress, then points LevelData at chapter 0, level 1 of RCGame and loads the
	/// loading screen scene.
	/// </summary>
	void PerformNewGame(){
		EventsManager.OnAnalyticsCheckCharacterGender(mainCharGender);
		
		// Init data for NG+
		gameData.InitData();
		gameData.charGender = mainCharGender;
		
		gameData.isPlayingFirstTime = false;
		
		gameData.SaveProgress();
			
		LevelData tempLevelData = SingletonMonoBehaviour<LevelData>.Instance;
		tempLevelData.chapter = 0;
		tempLevelData.level = 1;
		tempLevelData.levelIndex = 0;
		tempLevelData.TargetScene = "RCGame";
		
		Application.LoadLevel("RCLoadingScreen");
	}
	
	/// <summary>
	/// Sets competition mode and a fixed level, then goes through the loading screen; TargetScene
	/// is not set here.
	/// </summary>
	void OnCompetition(){
		LevelData tempLevelData = SingletonMonoBehaviour<LevelData>.Instance;
		tempLevelData.chapter = 2;
		tempLevelData.level = 2;
		tempLevelData.levelIndex = 21;
		tempLevelData.isCompetition = true;
		
		Application.LoadLevel("RCLoadingScreen");
	}
	
	void OnCompetitionTutorial(){
		LevelData tempLevelData = SingletonMonoBehaviour<LevelData>.Instance;
		tempLevelData.chapter = 0;
		tempLevelData.level = 1;
		tempLevelData.levelIndex = 0;
		tempLevelData.isCompetition = true;
		
		Application.LoadLevel("RCLoadingScreen");
	}
	
	void OnSocialPlatformButton(){
		AudioController.Play("button_next");
		
		if(!premiumShopIsShowing && !popupIsShowing){
			// Spawned 800 below and parented to the panel, then the panel rises 800, which brings
			// the screen to the centre of the view.
			Vector3 screenPosition = new Vector3(0, -800, 700);
			
			socialPlatformScreen = Instantiate(GPGUIPrefab, screenPosition, this.gameObject.transform.rotation) as GameObject;
			socialPlatformScreen.transform.parent = menuPanel.transform;
			
			menuPanel.transform.DOMoveY (800, 0.5f);
			selectedPage = 6;
			backButton.SetActive(true);
			exitButton.SetActive(false);
		}
	}
	
	void OnPhotoBook(){
		AudioController.Play("button_next");
		
		if(!premiumShopIsShowing && !popupIsShowing){
			Vector3 screenPosition = new Vector3(0, -800, 700);
			photobookScreen = Instantiate(photobookPrefab, screenPosition, this.gameObject.transform.rotation) as GameObject;
			photobookScreen.transform.parent = menuPanel.transform;
			
			menuPanel.transform.DOMoveY (800, 0.5f);
			selectedPage = 2;
			backButton.SetActive(true);
			exitButton.SetActive(false);
		}
	}
	
	void OnRecipeBook(){
		AudioController.Play("button_next");
		
		if(!premiumShopIsShowing && !popupIsShowing){
			// Recipe book uses the opposite offsets: spawned 800 above while the panel drops 800.
			Vector3 screenPosition = new Vector3(0, 800, 700);
			recipebookScreen = Instantiate(recipebookPrefab, screenPosition, this.gameObject.transform.rotation) as GameObject;
			recipebookScreen.transform.parent = menuPanel.transform;
			
			menuPanel.transform.DOMoveY (-800, 0.5f);
			selectedPage = 3;
			backButton.SetActive(true);
			exitButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Tweens the panel back to the origin, keeping its z, and resets page and buttons at once; the
	/// sub-page screens are only destroyed in OnBackComplete, so they stay visible during the
	/// slide.
	/// </summary>
	void OnBackButtonPress(){
		if(!premiumShopIsShowing && !popupIsShowing){
			AudioController.Play("button_back");
			menuPanel.transform.DOMove(new Vector3(0, 0, menuPanel.transform.position.z), 0.5f).OnComplete(OnBackComplete);
			
			selectedPage = 0;
			backButton.SetActive(false);
			goButton.SetActive(false);
			exitButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each reference is nulled after Destroy, so a later back press does not try to destroy it
	/// again.
	/// </summary>
	void OnBackComplete(){
		if(creditsScreen){
			Destroy(creditsScreen);
			creditsScreen = null;
		}
		if(photobookScreen){
			Destroy(photobookScreen);
			photobookScreen = null;
		}
		if(recipebookScreen){
			Destroy(recipebookScreen);
			recipebookScreen = null;
		}
		if(socialPlatformScreen){
			Destroy(socialPlatformScreen);
			socialPlatformScreen = null;
		}
	}
	
	void OnPostFacebook(){
		Dictionary<string,object> mediaSourceDictionary = new Dictionary<string, object>
		{
			{ "link", "http://prime31.com" },
			{ "name", "link name goes here" },
			{ "picture", "http://prime31.com/assets/images/prime31logo.png" },
			{ "caption", "the caption for the image is here" },
			{ "description", "description of what this share dialog is all about" }
		};
	}
	
	void OnPostTwitter(){
		Debug.Log("posting to twitter");
		
		string statusMsg = "Just made ¥(score) playing Ramen Chain by @examplestudio support me to get an iPhone guys! #RamenChainIBOXcompetition";
		
		// Hands a fixed status text to SocialController to post.
		SingletonMonoBehaviour<SocialController>.Instance.PostToTwitter(statusMsg);
	}
	
	void OnReceivePostNotification(int type, bool isSuccess){
		Vector3 pos = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -5);
		GameObject popUpPrefab = Resources.Load("UI/PopUpScreen") as GameObject;
		
		if(type == EventName.OnShareSuccess){
			if(isSuccess){
				GameObject postTwitterPopup = Instantiate(popUpPrefab, pos, this.gameObject.transform.rotation) as GameObject;
			} else {
				GameObject postTwitterPopup = Instantiate(popUpPrefab, pos, this.gameObject.transform.rotation) as GameObject;
			}
		} else {
			if(isSuccess){
				GameObject postTwitterPopup = Instantiate(popUpPrefab, pos, this.gameObject.transform.rotation) as GameObject;
			} else {
				GameObject postTwitterPopup = Instantiate(popUpPrefab, pos, this.gameObject.transform.rotation) as GameObject;
			}
		}
	}
	
	/// <summary>
	/// The current state is read from AudioController, not from GameData; the new volume, 0 or 1,
	/// is stored in gameData.musicVolume, which Start reads to pick the button sprite.
	/// </summary>
	void OnToggleMusic(){
		AudioController.Play("button_select");
		
		float vol;
		
		if(AudioController.GetCategoryVolume("Music") > 0){
			vol = 0.0f;
			musicButton.spriteId = musicButton.GetSpriteIdByName("music-off-button");
		} else {
			vol = 1.0f;
			musicButton.spriteId = musicButton.GetSpriteIdByName("music-on-button");
		}
		
		AudioController.SetCategoryVolume("Music",vol);
		gameData.musicVolume = vol;
	}
	
	/// <summary>
	/// Turning sound on sets effects to 1 and the Voice category to 0.8; off sets both to 0. Only
	/// the effects volume is stored in GameData.
	/// </summary>
	void OnToggleSound(){
		AudioController.Play("button_select");
		
		float vol;
		float vol2;
		
		if(AudioController.GetCategoryVolume("Sound") > 0){
			vol = 0.0f;
			vol2 = 0.0f;
			soundButton.spriteId = soundButton.GetSpriteIdByName("sound-off-button");
		} else {
			vol = 1.0f;
			vol2 = 0.8f;
			soundButton.spriteId = soundButton.GetSpriteIdByName("sound-on-button");
		}
		
		AudioController.SetCategoryVolume("Sound",vol);
		AudioController.SetCategoryVolume("Voice",vol2);
		gameData.soundVolume = vol;
	}
	
	/// <summary>
	/// Opens the quit confirmation at z -5; OK sends "quitGame" and Cancel sends
	/// "closePopupQuitGame" back to OnNotificationAction.
	/// </summary>
	void OnExitGame(){
		if(!popupIsShowing && !premiumShopIsShowing){
			Vector3 screenPosition = new Vector3(0, 0, -5);
			GameObject popUpPrefab = Resources.Load("UI/PopUpScreen") as GameObject;
			popupScreen = Instantiate(popUpPrefab, screenPosition, this.gameObject.transform.rotation) as GameObject;
			
			Dictionary<string, string> ButtonDic = new Dictionary<string, string>();
			ButtonDic.Add("OK","quitGame");
			ButtonDic.Add("Cancel","closePopupQuitGame");
			
			popupIsShowing = true;
			EventsManager.OnNotification(Localization.Get("popupQuitGameWarning").Replace("\\n","\n"),ButtonDic);
		}
	}
	
	/// <summary>
	/// Swaps only the portrait sprite, without changing selectedChar, gender or name text.
	/// </summary>
	void ChangeToBoy(){
		ChangeChar(1);
	}
	
	void ChangeToGirl(){
		ChangeChar(2);
	}
}
