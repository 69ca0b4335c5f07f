/*
 * Drives one recipe button in the recipe book. At start it decides from the unlocked chapters
 * whether its recipe is locked, and sets its thumbnail to the recipe's sprite for its bowl size.
 * Index 1 also fills the shared preview at start. A click moves the shared selector onto the
 * button and redraws the shared bowl, ramen and overlay preview. A locked recipe is drawn in black
 * with a locked message; an unlocked one is drawn in colour with its localized name and
 * description.
 */
using UnityEngine;
using DG.Tweening;

public class RamenRecipeButton : MonoBehaviour {
	public int index;
	public GameObject thumbnail;
	public GameObject selector;
	public GameObject bowl;
	public GameObject ramen;
	public GameObject overlay;
	public GameObject textName;
	public GameObject textDescription;
	private string bowlSize = string.Empty;
	
	private bool isLocked = true;
	// Use this for initialization
	void Start () {
		// Unlocking is cumulative by index. Indices 0 to 3 are always open; chapters 1 to 5 open
		// indices below 7, 13, 18, 24 and 27; chapter 6 opens all. For example, index 15 opens
		// once any of chapters 3 to 6 is unlocked.
		if(index < 4 || (GameData.Instance.unlockedChapters[1] && index < 7) || 
		   (GameData.Instance.unlockedChapters[2] && index < 13) || 
		   (GameData.Instance.unlockedChapters[3] && index < 18)  || 
		   (GameData.Instance.unlockedChapters[4] && index < 24) || 
		   (GameData.Instance.unlockedChapters[5] && index < 27) || GameData.Instance.unlockedChapters[6])
			isLocked = false;
		
		if(isLocked)
			thumbnail.GetComponent<tk2dSprite>().color = Color.black;
		
		// Bowl size cycles with index: remainder 0 is large, 1 is small, 2 is medium, so index 7
		// is small. The size feeds both the thumbnail name and the bowl sprite names.
		switch(index % 3){
		case 0 :
			bowlSize = "large";
			break;
		case 1 :
			bowlSize = "small";
			break;
		case 2 :
			bowlSize = "medium";
			break;
		default:
			break;
		}
		
		string ramenThumb = "ramen_" + RecipeController.Instance.recipeNameArray[index] + "_" + bowlSize;
		tk2dSprite sprite = thumbnail.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(ramenThumb);
		
		// Index 1 shows its own recipe in the preview at start; it is always unlocked, being below
		// 4.
		if(index == 1){
			bowl.GetComponent<tk2dSprite>().color = Color.white;
			ramen.GetComponent<tk2dSprite>().color = Color.white;
			overlay.GetComponent<tk2dSprite>().color = Color.white;
			textName.SetActive(true);
			
			sprite = bowl.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("bowl_"+bowlSize);
			
			sprite = overlay.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("bowl_"+bowlSize+"_overlay");
			
			ramen.GetComponent<tk2dAnimatedSprite>().Play(RecipeController.Instance.recipeNameArray[index]);
			// Localized strings may hold a literal backslash-n, which is replaced with a real line
			// break before display.
			textName.GetComponent<tk2dTextMesh>().text = Localization.Get("ramen"+index+"Name").Replace("\\n","\n");
			textName.GetComponent<tk2dTextMesh>().Commit();
			
			textDescription.GetComponent<tk2dTextMesh>().text = Localization.Get("ramen"+index+"Desc").Replace("\\n","\n");
			textDescription.GetComponent<tk2dTextMesh>().Commit();
		}
	}
	
	private void OnClick(){
		AudioController.Play("button_select");
		
		// A locked recipe still shows its bowl and animation, but blacked out, with the name
		// hidden and the locked text as its description.
		if(isLocked){
			bowl.GetComponent<tk2dSprite>().color = Color.black;
			ramen.GetComponent<tk2dSprite>().color = Color.black;
			overlay.GetComponent<tk2dSprite>().color = Color.black;
			
			textName.SetActive(false);
			
			tk2dSprite sprite = bowl.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("bowl_"+bowlSize);
			
			sprite = overlay.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("bowl_"+bowlSize+"_overlay");
			
			ramen.GetComponent<tk2dAnimatedSprite>().Play(RecipeController.Instance.recipeNameArray[index]);
			selector.transform.DOMove(new Vector3(transform.position.x, transform.position.y, selector.transform.position.z), 0.25f);
			textDescription.GetComponent<tk2dTextMesh>().text = Localization.Get("Locked").Replace("\\n","\n");
			textDescription.GetComponent<tk2dTextMesh>().Commit();
			
		}else{
			bowl.GetComponent<tk2dSprite>().color = Color.white;
			ramen.GetComponent<tk2dSprite>().color = Color.white;
			overlay.GetComponent<tk2dSprite>().color = Color.white;
			textName.SetActive(true);
			
			tk2dSprite sprite = bowl.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("bowl_"+bowlSize);
			
			sprite = overlay.GetComponent<tk2dSprite>();
			sprite.spriteId = sprite.GetSpriteIdByName("bowl_"+bowlSize+"_overlay");
			
			ramen.GetComponent<tk2dAnimatedSprite>().Play(RecipeController.Instance.recipeNameArray[index]);
			selector.transform.DOMove(new Vector3(transform.position.x, transform.position.y, selector.transform.position.z), 0.25f);
			textName.GetComponent<tk2dTextMesh>().text = Localization.Get("ramen"+index+"Name").Replace("\\n","\n");
			textName.GetComponent<tk2dTextMesh>().Commit();
			
			textDescription.GetComponent<tk2dTextMesh>().text = Localization.Get("ramen"+index+"Desc").Replace("\\n","\n");
			textDescription.GetComponent<tk2dTextMesh>().Commit();
		}
	}
}
