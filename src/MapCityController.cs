/*
 * Drives one city marker on the world map. Its look reflects whether its chapter is unlocked.
 * Clicking it opens the level dialog if the chapter's restaurant is bought, or the chapter dialog
 * otherwise. A flag follows the shared dialog open and close events so a click is ignored while
 * any dialog is up. An unlock event for this chapter restores full colour.
 */
using UnityEngine;

public class MapCityController : MonoBehaviour {
	public GameObject house;
	public GameObject titleText;
	public GameObject arrow;
	public int levelNum;
	public GameObject chapterPrefab;
	public GameObject levelPrefab;
	public GameObject dialog;
	private Vector3 chapterScreenPos;
	private tk2dSprite selectedHouseSprite;
	private tk2dSprite selectedPostcardSprite;
	private bool dialogIsShowing, buttonIsPressed;
	/// <summary>
	/// Star thresholds, indexed by levelNum, for chapters 0 to 4. Start reads them only to decide
	/// whether a locked chapter keeps its arrow.
	/// </summary>
	private int[] requiredStar = new int[5]{0, 15, 45, 85, 120};
	
	void OnEnable(){
		EventsManager.onLevelDialogOpenE += OnDialogOpen;
		EventsManager.onLevelDialogCloseE += OnDialogClose;
		EventsManager.onUnlockChapterE += OnChapterUnlocked;
	}

	void OnDisable(){
		EventsManager.onLevelDialogOpenE -= OnDialogOpen;
		EventsManager.onLevelDialogCloseE -= OnDialogClose;
		EventsManager.onUnlockChapterE -= OnChapterUnlocked;
	}

	void OnDialogOpen (){
		dialogIsShowing = true;
	}

	void OnDialogClose (){
		dialogIsShowing = false;
	}

	void OnChapterUnlocked(int chapterNum){
		if (chapterNum == levelNum) {
			arrow.SetActive(false);
			titleText.SetActive(true);
			house.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, 1f);
			gameObject.GetComponent<tk2dSprite>().color = new Color (1f, 1f, 1f, 1f);
		}
	}
	// Use this for initialization
	void Start () {
		chapterScreenPos = new Vector3(0f, 0f, 100f);
		// When returning with goToLevelShop set for a chapter whose restaurant is owned, the level
		// dialog reopens at once, at the same spot CityClicked uses.
		if(LevelData.Instance.goToLevelShop && GameData.Instance.purchasedResto[LevelData.Instance.chapter] && !dialogIsShowing){
			Vector3 levelScreenPos = new Vector3(0f, 25f, 100f);
			dialog = Instantiate(levelPrefab, levelScreenPos, gameObject.transform.rotation) as GameObject;
			EventsManager.OnLevelDialogOpen ();
		}

		// A locked chapter gets a black house and a fully transparent marker. Its arrow stays only
		// if the player's stars reach the threshold: levelNum 2 with 40 stars hides it, since 45 >
		// 40.
		if (!GameData.Instance.unlockedChapters [levelNum]) {
			titleText.SetActive(false);
			house.GetComponent<tk2dSprite>().color = new Color (0f, 0f, 0f, 1f);
			gameObject.GetComponent<tk2dSprite>().color = new Color (0f, 0f, 0f, 0f);
			if(requiredStar[levelNum] > GameData.Instance.star){
				arrow.SetActive(false);
			}
		} else {
			arrow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Ignored while any dialog is open. After spawning a dialog it raises the open event so every
	/// listener sets its flag.
	/// </summary>
	private void CityClicked(){
		if(dialogIsShowing)
			return;
		AudioController.Play("button_next");
		LevelData.Instance.chapter = levelNum;
		string chapterTitle = string.Empty;
		switch(LevelData.Instance.chapter){
			
		case 0:
			chapterTitle = "hakodate";
			break;
		case 1 : 
			chapterTitle = "kitakata";
			break;
		case 2:
			chapterTitle = "fukuoka";
			break;
		case 3:
			chapterTitle = "sapporo";
			break;
		case 4 :
			chapterTitle = "tokyo";
			break;
		default :
			break;
		}
		
		// An owned restaurant goes straight to the level dialog at y 25. Otherwise the chapter
		// dialog opens at the chapterScreenPos set in Start.
		if(GameData.Instance.purchasedResto[LevelData.Instance.chapter] && !dialogIsShowing){
			Vector3 levelScreenPos = new Vector3(0f, 25f, 100f);
			dialog = Instantiate(levelPrefab, levelScreenPos, gameObject.transform.rotation) as GameObject;
		}else if(!dialogIsShowing){
			dialog = Instantiate(chapterPrefab, chapterScreenPos, gameObject.transform.rotation) as GameObject;
		}
		
		buttonIsPressed = false;
		EventsManager.OnLevelDialogOpen ();
	}
}
