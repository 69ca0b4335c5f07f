/*
 * Picks background music from the loaded scene name whenever the object is enabled or a new level
 * loads. It then applies the saved volumes to the Music, Sound and Voice categories. A track is
 * started only when it is not already playing, so scenes that share a track keep it going.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MusicController : MonoBehaviour {
	private string scenePath;
    private static Dictionary<String, int> bma;

	void OnLevelWasLoaded(int level){
		scenePath = Application.loadedLevelName;

		PlayMusic (scenePath);
	}

	void OnEnable(){
		scenePath = Application.loadedLevelName;
		
		PlayMusic (scenePath);
	}

	void PlayMusic(string scene){
		switch(scene){
		case "RCSplashScreen" :
			CheckAndPlayMusic("main_menu");
			break;
		case "RCSplashScreenNGUI" :
			CheckAndPlayMusic("main_menu");
			break;
		case "RCMainMenu":
			CheckAndPlayMusic("main_menu");
			break;
		case "RCWorldMap":
			CheckAndPlayMusic("main_menu");
			break;
		case "RCEnding":
			CheckAndPlayMusic("main_menu");
			break;
		case "RCGame": 
			// Chapter 5 reuses the chapter_2 track. Any other chapter n plays chapter_(n+1); for
			// example, chapter 0 plays chapter_1.
			if(LevelData.Instance.chapter == 5)
				CheckAndPlayMusic("chapter_2");
			else
				CheckAndPlayMusic("chapter_" + (LevelData.Instance.chapter + 1));
			break;
		case "RCCompetition":
			CheckAndPlayMusic("chapter_" + (LevelData.Instance.chapter + 1));
			break;
		case "RCDishes":
			CheckAndPlayMusic("dishes_song");
			break;
		case "RCLoadingScreen":
			AudioController.StopMusic();
			break;
		case "RCSlotMachine":
			CheckAndPlayMusic("casino");
			break;
		default:
			break;
		}

		// Cutscenes play the menu track at half volume whenever music is not muted, overriding the
		// saved music volume.
		if (scene == "RCCutscene" && GameData.Instance.musicVolume != 0f) {
			Debug.Log ("kecilin suara bgm");
			CheckAndPlayMusic ("main_menu");
			AudioController.SetCategoryVolume ("Music", .5f);
		} else {
			AudioController.SetCategoryVolume("Music", GameData.Instance.musicVolume);
		}
		AudioController.SetCategoryVolume("Sound", GameData.Instance.soundVolume);

		// Voice is on only when sound is on: 1 in cutscenes, 0.8 elsewhere.
		if (GameData.Instance.soundVolume != 0f) {
			if (scene == "RCCutscene") {
				AudioController.SetCategoryVolume("Voice", 1f);
			} else {
				AudioController.SetCategoryVolume("Voice", .8f);
			}
		} else {
			AudioController.SetCategoryVolume("Voice", 0f);
		}
	}
	void CheckAndPlayMusic(string music){
		if(!AudioController.IsPlaying(music)){
			// Music volume is raised to 1 around PlayMusic, then put back to the saved value.
			AudioController.SetCategoryVolume ("Music", 1f);
			AudioController.PlayMusic(music);			
			AudioController.SetCategoryVolume("Music", GameData.Instance.musicVolume);
		}
	}

}
