/*
 * Fills one profile slot's text meshes with the player name, chapter, money, diamonds and stars
 * held in its public fields. The meshes are found by name, using the slot id as a suffix. SetText
 * must run after those fields are set.
 */
using UnityEngine;

public class Profile : MonoBehaviour {

	public int id;
	public string chapter;
	public string money, diamond, star;
	public bool firstTimePlay;

	
	public void SetText(){
		tk2dTextMesh playerProfileName = GameObject.Find("ButtonTxt"+id).GetComponent<tk2dTextMesh>();
		tk2dTextMesh playerProfileChapter = GameObject.Find("ChapterTxt"+id).GetComponent<tk2dTextMesh>();
		tk2dTextMesh playerProfileMoney = GameObject.Find ("MoneyTxt"+id).GetComponent<tk2dTextMesh>();
		tk2dTextMesh playerProfileDiamond = GameObject.Find ("DiamondTxt"+id).GetComponent<tk2dTextMesh>();
		tk2dTextMesh playerProfileStars = GameObject.Find ("StarsTxt"+id).GetComponent<tk2dTextMesh>();
		// Ids 0 to 2 each read their own custom name field. An empty name falls back to "Profile
		// n", so id 1 shows Profile 2. Any other id leaves the name text as it was.
		switch(id){
			case 0 :
				if(GameData.Instance.playerCustomName1 != string.Empty)
					playerProfileName.text = GameData.Instance.playerCustomName1;
				else
					playerProfileName.text = ("Profile " + (id + 1));
				break;
			case 1 :
				if(GameData.Instance.playerCustomName2 != string.Empty)
					playerProfileName.text = GameData.Instance.playerCustomName2;
				else
					playerProfileName.text = ("Profile " + (id + 1));
				break;
			case 2 :
				if(GameData.Instance.playerCustomName3 != string.Empty)
					playerProfileName.text = GameData.Instance.playerCustomName3;
				else
					playerProfileName.text = ("Profile " + (id + 1));
				break;
		}
			
		playerProfileName.Commit();
		playerProfileChapter.text = "Chapter " + chapter;
		playerProfileChapter.Commit ();
		playerProfileMoney.text = money;
		playerProfileMoney.Commit ();
		playerProfileDiamond.text = diamond;
		playerProfileDiamond.Commit ();
		playerProfileStars.text = star;
		playerProfileStars.Commit ();
	}
}
