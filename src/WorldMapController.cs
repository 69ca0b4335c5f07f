/*
 * Runs the world map screen: on start it slides the clouds open, shows mute sprites for any saved
 * zero volume and prints the total star count. While a level dialog is open it closes the clouds
 * and hides the star indicator and back button, then restores them when the dialog closes. The
 * dialogIsShowing flag decides whether Escape leaves for the main menu or goes to the dialog. The
 * audio toggles flip category volumes, swap button sprites and save the new level through
 * GameData.
 */
using UnityEngine;
using DG.Tweening;

public class WorldMapController : MonoBehaviour {
	public GameObject backgroundMap;
	public GameObject cloud1;
	public GameObject cloud2;
	public GameObject backButton;
	public GameObject soundButton;
	public GameObject musicButton;

	public GameObject starIndicator;
	public GameObject totalStarsText;

	[HideInInspector]
	public bool dialogIsShowing;

	GameObject chapterPrefab;
	GameObject levelPrefab;
	GameObject dialog;

	Vector3 chapterScreenPos;

	void Start () {
		IntroAnimation();

		// Buttons keep their scene sprite unless the saved volume is exactly 0.
		if(SingletonMonoBehaviour<GameData>.Instance.musicVolume == 0f){
			musicButton.GetComponent<tk2dSprite>().spriteId = 
			musicButton.GetComponent<tk2dSprite>().GetSpriteIdByName("music-off-button");
		}

		if(SingletonMonoBehaviour<GameData>.Instance.soundVolume == 0f){
			soundButton.GetComponent<tk2dSprite>().spriteId = 
			soundButton.GetComponent<tk2dSprite>().GetSpriteIdByName("sound-off-button");
		}

		totalStarsText.GetComponent<tk2dTextMesh>().text = SingletonMonoBehaviour<GameData>.Instance.star.ToString();		
		// tk2dTextMesh rebuilds its mesh only on Commit, so the new star count would not appear
		// without it.
		totalStarsText.GetComponent<tk2dTextMesh>().Commit();

	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static events from calling a
	/// disabled controller.
	/// </summary>
	void OnEnable(){
		EventsManager.onLevelDialogOpenE += OnDialogOpen;
		EventsManager.onLevelDialogCloseE += OnDialogClose;

	}

	void OnDisable(){
		EventsManager.onLevelDialogOpenE -= OnDialogOpen;
		EventsManager.onLevelDialogCloseE -= OnDialogClose;

	}

/// Dialog Handlers ///////////////////////////////////////
	void OnDialogOpen(){
		// Update reads this flag to route the Escape key.
		dialogIsShowing = true;
		starIndicator.SetActive(false);
		backButton.SetActive(false);
		CloseCloud();
	}
	
	void OnDialogClose(){
		dialogIsShowing = false;
		starIndicator.SetActive(true);
		ShowBackButton();
		OpenCloud();
	}

	public void GoToCasino(){
		// The target scene is stored before the loading screen is opened, so it is already set
		// when that scene starts.
		SingletonMonoBehaviour<LevelData>.Instance.TargetScene = "RCSlotMachine";
		Application.LoadLevel("RCloadingScreen");
	}

/// Animations /////////////////////////////////////////////////////////////////////////
	void IntroAnimation(){
		AudioController.Play("cloud_swoosh");
		OpenCloud();

	}

	void OpenCloud(){
		// After a 0.5 s delay both clouds slide outward over 2 s to X = -475 and X = 500; the two
		// tweens share timing, so only cloud2's completion starts the drift.
		cloud1.transform.DOMoveX(-475f,2f).SetDelay(0.5f).SetEase(Ease.OutCubic);
		cloud2.transform.DOMoveX(500f,2f).SetDelay(0.5f).SetEase(Ease.OutCubic).OnComplete(DriftCloud);
	}

	/// <summary>
	/// Killing first stops any running intro or drift loop so it cannot fight the closing tween;
	/// both clouds then meet at X = 0.
	/// </summary>
	void CloseCloud(){

		DOTween.Kill(cloud1.transform);
		DOTween.Kill(cloud2.transform);
		
		cloud1.transform.DOMoveX(0f,2f).SetEase(Ease.OutCubic);
		cloud2.transform.DOMoveX(0f,2f).SetEase(Ease.OutCubic);
	}

	void DriftCloud(){
		// Infinite yoyo loops (-1) running 10 s each way: starting from the opened positions,
		// cloud1 swings between -475 and -530 and cloud2 between 500 and 460.
		cloud1.transform.DOMoveX(-530f,10f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
		cloud2.transform.DOMoveX(460f,10f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);

	}

	void ShowBackButton(){
		// Scale starts at 0.01 rather than 0 and grows to full size in 0.25 s, giving a quick
		// pop-in.
		backButton.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		backButton.SetActive(true);
		backButton.transform.DOScale(new Vector3(1f,1f,backButton.transform.localScale.z),0.25f).SetEase(Ease.Linear);
	}

	void OnBackPressed(){
		AudioController.Play("button_back");
		Application.LoadLevel("RCMainMenu");
	}


/// Physical Button Presses ////////////////////////////////////////////////////////////
	void Update(){

		// On Android the hardware back key arrives as KeyCode.Escape.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!dialogIsShowing){
				AudioController.Play("button_back");
				Application.LoadLevel("RCMainMenu");
			}else{
				// With a dialog open, Escape is passed on as a back press instead of leaving the
				// scene.
				EventsManager.OnPhysicalBackPress();
			}

		}

	}

/// Audio Toggles ////////////////////////////////////////////////////////////////////
	void OnToggleMusic(){
		AudioController.Play("button_select");

		float	i;
		// Any Music volume above 0 counts as on and becomes 0; exactly 0 becomes 1.
		if(AudioController.GetCategoryVolume("Music") > 0f){
			i = 0f;
			musicButton.GetComponent<tk2dSprite>().spriteId = 
			musicButton.GetComponent<tk2dSprite>().GetSpriteIdByName("music-off-button");
		}else{
			i = 1f;
			musicButton.GetComponent<tk2dSprite>().spriteId = 
			musicButton.GetComponent<tk2dSprite>().GetSpriteIdByName("music-on-button");
		}

		AudioController.SetCategoryVolume("Music",i);
		// Saved to GameData so Start can show the right sprite next time the map opens.
		SingletonMonoBehaviour<GameData>.Instance.musicVolume = i;
		SingletonMonoBehaviour<GameData>.Instance.SaveVolume();
	}

	void OnToggleSound(){
		AudioController.Play("button_select");
		float	i;
		float	j;

		// Sound also drives the Voice category: on sets Sound to 1 and Voice to 0.8, off sets both
		// to 0.
		if(AudioController.GetCategoryVolume("Sound") > 0f){
			i = 0f;
			j = 0f;
			soundButton.GetComponent<tk2dSprite>().spriteId = 
			soundButton.GetComponent<tk2dSprite>().GetSpriteIdByName("sound-off-button");
		}else{
			i = 1f;
			j = 0.8f;
			soundButton.GetComponent<tk2dSprite>().spriteId = 
			soundButton.GetComponent<tk2dSprite>().GetSpriteIdByName("sound-on-button");
		}
		
		AudioController.SetCategoryVolume("Sound",i);
		AudioController.SetCategoryVolume("Voice",j);

		// Only the Sound level i is stored; the Voice level j is not saved here.
		SingletonMonoBehaviour<GameData>.Instance.soundVolume = i;
		SingletonMonoBehaviour<GameData>.Instance.SaveVolume();
	}

}
