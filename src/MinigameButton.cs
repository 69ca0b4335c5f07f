/*
 * This is the minigame tile for the current chapter. Start hides all stars, then shows either a
 * locked sprite or one star per minigame star earned. Clicking an unlocked tile switches to the
 * pressed sprite, saves and loads the dishes scene.
 */
using UnityEngine;

public class MinigameButton : MonoBehaviour
{
	public GameObject text;
	public GameObject[] starsArray;
	
	void Start()
	{
		
		for(int i=0; i<starsArray.Length; i++)
		{
			starsArray[i].SetActive(false);
		}
		
		if(!GameData.Instance.unlockedMiniGames[LevelData.Instance.chapter])
		{
            tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
            sprite.spriteId = sprite.GetSpriteIdByName("locked-level");
			text.SetActive(false);
		}
		else
		{
			// A star count above starsArray.Length would index past the array.
			for(int i=0; i < GameData.Instance.minigameStarCollected[LevelData.Instance.chapter]; i++)
			{
				starsArray[i].SetActive(true);
			}
			
		}
	}

	void OnClick()
	{
		if(GameData.Instance.unlockedMiniGames[LevelData.Instance.chapter])
		{
			tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("block1-minigame-press");
			
			GameData.Instance.SaveProgress();
			
			Application.LoadLevel("RCDishes");
		}
	}
}
