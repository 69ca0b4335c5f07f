/*
 * This is the chapter unlock dialog. Start looks up the star cost for the current chapter and
 * shows either the buy button or a required-star message. It also picks the house and postcard
 * sprites by the chapter's location name. Buying raises the unlock event, hides the postcard and
 * close button, and slides the box. Only after that tween finishes does it record the chapter as
 * purchased and unlocked, save, spawn the level selection dialog and destroy itself. Closing
 * raises the level-dialog-close event instead.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

public class ChapterDialogController : MonoBehaviour {
	
	public GameObject box;
	public GameObject postcard;
	public GameObject closeButton;
	public GameObject selectedHouse;
	public GameObject buyButton;
	public GameObject unlockText;
	
	public GameObject requiredStarObj;
	public GameObject requiredStarText;
	
	/// <summary>
	/// This field is public, but Start overwrites it from LevelData.Instance.chapter, so any
	/// inspector value is replaced before a purchase can happen.
	/// </summary>
	public int chapterNum;
	

	GameObject levelSelectPrefab;
	GameObject levelSelectObj;
	
	tk2dSprite houseSprite;
	tk2dSprite postcardSprite;
	
	int[] requiredStar;
	
	void OnPurchaseResto () 
	{
		AudioController.Play("button_next");
		EventsManager.OnUnlockChapter(chapterNum);
		postcard.SetActive(false);
		closeButton.SetActive(false);
		
		// ActivateLevelSelection runs when the tween completes, so the save and the dialog swap
		// happen 0.5 seconds after the press.
		box.transform.DOLocalMoveX(-225, 0.5f).SetEase(Ease.OutQuad).OnComplete(ActivateLevelSelection);
	}
	
	void ActivateLevelSelection () 
	{
		// Stored chapter progress only moves forward: buying chapter 2 while the stored chapter is
		// 3 keeps 3.
		if(chapterNum > GameData.Instance.chapter)
			GameData.Instance.chapter = chapterNum;
		GameData.Instance.purchasedResto[chapterNum] = true;
		GameData.Instance.unlockedChapters[chapterNum] = true;
		GameData.Instance.SaveProgress();

		
		levelSelectPrefab = Resources.Load("WorldMap/LevelDialogNew") as GameObject;
		Vector3 spawnLocation = new Vector3(0, 25, 100);
		levelSelectObj = Instantiate(levelSelectPrefab, spawnLocation, gameObject.transform.rotation) as GameObject;
		Destroy(gameObject);

		
	}
	
	// Use this for initialization
	void Start () 
	{
		// These are the star costs for chapter indexes 0 to 4. A chapter of 5 or more indexes past
		// the end and throws IndexOutOfRangeException.
		requiredStar = new int[]{0, 31, 75, 132, 201};
		
		Debug.Log(requiredStar[LevelData.Instance.chapter]);
		
		// Example: chapter 2 costs 75 stars. With 60 stars the buy button hides and the "(stars)"
		// placeholder in the localized text becomes 75.
		if(GameData.Instance.star < requiredStar[LevelData.Instance.chapter])
		{
			buyButton.SetActive(false);
			requiredStarText.GetComponent<tk2dTextMesh>().text = Localization.Get("RequiredStar").Replace("(stars)", requiredStar[LevelData.Instance.chapter].ToString());
			requiredStarText.GetComponent<tk2dTextMesh>().Commit();
				
		}
		else
		{
			buyButton.SetActive(true);
			requiredStarObj.SetActive(false);
		}
		
		closeButton.GetComponent<tk2dButton>().viewCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		buyButton.GetComponent<tk2dButton>().viewCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		

		
		chapterNum = LevelData.Instance.chapter;
		string locationString = string.Empty;
		// Chapters outside 0 to 4 leave locationString empty, which gives the bare sprite names
		// "building_" and "postcard_".
		switch(chapterNum){
		case 0: locationString = "hakodate"; break;
		case 1: locationString = "kitakata"; break;
		case 2: locationString = "fukuoka"; break;
		case 3: locationString = "sapporo"; break;
		case 4: locationString = "tokyo"; break;
		}
		
		selectedHouse.GetComponent<tk2dSprite>().spriteId = selectedHouse.GetComponent<tk2dSprite>().GetSpriteIdByName("building_" + locationString);
		// The postcard's sprite ID comes from the house sprite's GetSpriteIdByName. That ID is
		// then applied to the postcard's own sprite.
		postcard.GetComponent<tk2dSprite>().spriteId = selectedHouse.GetComponent<tk2dSprite>().GetSpriteIdByName("postcard_" + locationString);
		
		unlockText.GetComponent<tk2dTextMesh>().text = Localization.Get("Unlock");
		
	}
	
	void OnCloseDialog()
	{
		AudioController.Play("button_back");
		EventsManager.OnLevelDialogClose();
		Destroy(gameObject);
	}
}
