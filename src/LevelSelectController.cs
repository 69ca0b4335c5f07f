/*
 * Start sets the level select panel's chapter title and its building and postcard sprites for
 * chapters 0 to 6, and shows the chapter's star tally. The panel tracks the level shop open and
 * close events so that the physical back key closes the dialog only while no shop is showing.
 * Closing destroys the object in the dialog field rather than this one.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

public class LevelSelectController : MonoBehaviour {

	public GameObject house;
	public GameObject postcard;
	public GameObject backButton;
	public GameObject dialog;
	
	public GameObject chapterStarText;
	
	public tk2dTextMesh chapterText;
	
	/// <summary>
	/// Changed only by the level shop open and close events.
	/// </summary>
	bool shopIsShowing = false;


	void Start () 
	{
		string locationString = string.Empty;
		// Chapter numbers are 0-based and titles are 1-based. Any other value leaves the title
		// unchanged and the location empty.
		switch(LevelData.Instance.chapter){
		case 0: 
			locationString = "hakodate";
			chapterText.text = "Chapter 1";
			chapterText.Commit();
			break; 
		case 1: 
			locationString = "kitakata";
			chapterText.text = "Chapter 2";
			chapterText.Commit();
			break; 
		case 2: 
			locationString = "fukuoka";
			chapterText.text = "Chapter 3";
			chapterText.Commit();
			break; 
		case 3: 
			locationString = "sapporo";
			chapterText.text = "Chapter 4";
			chapterText.Commit();
			break; 
		case 4: 
			locationString = "tokyo";
			chapterText.text = "Chapter 5";
			chapterText.Commit();
			break; 
		case 5: 
			locationString = "singapore";
			chapterText.text = "Chapter 6";
			chapterText.Commit();
			break; 
		case 6: 
			locationString = "newyork";
			chapterText.text = "Chapter 7";
			chapterText.Commit();
			break; 
		}
		
		house.GetComponent<tk2dSprite>().spriteId = house.GetComponent<tk2dSprite>().GetSpriteIdByName("building_" + locationString);
		postcard.GetComponent<tk2dSprite>().spriteId = postcard.GetComponent<tk2dSprite>().GetSpriteIdByName("postcard_" + locationString);
		
		int starCollectedThisChapter = 0;
		// The tally sums the chapter's 20 level entries plus its minigame entry. For chapter 1
		// that is indexes 20 to 39 plus minigame entry 1.
		int firstLevelIndex = LevelData.Instance.chapter * 20;
		for(int i = firstLevelIndex; i < firstLevelIndex + 20; i++)
		{
			starCollectedThisChapter += GameData.Instance.levelStarCollected[i];
		}
		starCollectedThisChapter += GameData.Instance.minigameStarCollected[LevelData.Instance.chapter];
		
		chapterStarText.GetComponent<tk2dTextMesh>().text = starCollectedThisChapter.ToString() + " / 63";
		chapterStarText.GetComponent<tk2dTextMesh>().Commit();
	}
	
	void OnEnable () 
	{
		EventsManager.onLevelShopOpenE	+= OnLevelShopOpen;
		EventsManager.onLevelShopCloseE	+= OnLevelShopClose;
		EventsManager.onPhysicalBackPressE += OnPhysicalBackPress;
	}
	
	void OnDisable ()
	{
		EventsManager.onLevelShopOpenE	-= OnLevelShopOpen;
		EventsManager.onLevelShopCloseE	-= OnLevelShopClose;
		EventsManager.onPhysicalBackPressE -= OnPhysicalBackPress;
	}


	
	void OnLevelShopOpen()
	{	
		shopIsShowing = true;	
	}
	
	void OnLevelShopClose()
	{
		shopIsShowing = false;	
	}

	private void OnPhysicalBackPress(){
		if(!shopIsShowing){
			
			OnLevelDialogClose();
		}
	}
	
	void OnLevelDialogClose()
	{
		AudioController.Play("button_back");
		EventsManager.OnLevelDialogClose();
		Destroy(dialog);
	}
}
