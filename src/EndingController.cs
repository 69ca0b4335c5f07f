/*
 * Shows the ending scene. Start fills in the localized text and picks the main-character art by
 * gender, and once 5 s have passed a tap loads the world map.
 */
using UnityEngine;

public class EndingController : MonoBehaviour {

	public GameObject mainChar;
	public GameObject endingText;
	private bool canSkipEnding;
	
	// Use this for initialization

	void Start () {
		endingText.GetComponent<tk2dTextMesh>().text = Localization.Get("EndingText");	
		endingText.GetComponent<tk2dTextMesh>().Commit();	
		// Any charGender other than "boy" gets ending-main-2.
		if(SingletonMonoBehaviour<GameData>.Instance.charGender == "boy") {
			mainChar.GetComponent<tk2dSprite>().spriteId = mainChar.GetComponent<tk2dSprite>().GetSpriteIdByName("ending-main-1");
		} else {
			mainChar.GetComponent<tk2dSprite>().spriteId = mainChar.GetComponent<tk2dSprite>().GetSpriteIdByName("ending-main-2");
		}
	}
	
	/// <summary>
	/// Skipping is allowed once 5 seconds have passed since this scene loaded.
	/// </summary>
	void FixedUpdate () {
		if(Time.timeSinceLevelLoad > 5.0f) {
			canSkipEnding = true;
			endingText.SetActive(true);
		}
	}

	void OnImageTap() {
		// Taps before then are ignored.
		if(canSkipEnding) {
			Application.LoadLevel("RCWorldMap");	
		}
	}
}
