/*
 * Each instance is one level tile. Start computes the level's global index from the chapter and
 * level number, hides all stars, then shows either a locked sprite or the stars earned. OnClick
 * acts only for unlocked levels: it stores the level, saves, and loads either a cutscene or the
 * game via the loading screen.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	public int levelNum;
	public GameObject text;
	public GameObject[] starsArray;
	

	/// <summary>
	/// Each chapter holds 20 levels and levelNum is 1-based. For example, chapter 2, level 5 gives
	/// 2*20+4 = 44.
	/// </summary>
	int index;
	
	void Start()
	{
		index = LevelData.Instance.chapter * 20 + (levelNum-1);
		
		for(int i=0; i<starsArray.Length; i++)
		{
			starsArray[i].SetActive(false);
		}
		
		if(!GameData.Instance.unlockedLevels[index])
		{
            tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
            sprite.spriteId = sprite.GetSpriteIdByName("locked-level");
			text.SetActive(false);
			text.GetComponent<tk2dTextMesh>().text = Localization.Get("Day") + " " + levelNum.ToString();
			text.GetComponent<tk2dTextMesh>().Commit();
			
		}
		else
		{
			// The star count must not exceed starsArray.Length, or the loop indexes past the
			// array.
			for(int i=0; i<GameData.Instance.levelStarCollected[index]; i++)
			{
				starsArray[i].SetActive(true);
			}
			
		}
	}

	void OnClick()
	{
		if(GameData.Instance.unlockedLevels[index])
		{
			AudioController.Play("button_next");
			
			tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("block1-press");
			
			LevelData.Instance.level = levelNum;
			LevelData.Instance.levelIndex = index;
			
			GameData.Instance.SaveProgress();

		// Indexes 20, 40, 60 and so on, plus index 2, load the cutscene. Index 0 and all others go
		// to the game through the loading screen.
		if(LevelData.Instance.levelIndex % 20 == 0 && LevelData.Instance.levelIndex != 0)
			{
				Application.LoadLevel("RCCutscene");
			}
			else if(LevelData.Instance.levelIndex == 2)
			{
				Application.LoadLevel("RCCutscene");
			}
			else
			{
				LevelData.Instance.TargetScene = "RCGame";
				Application.LoadLevel("RCloadingScreen");
			}

		}
	}
}
