/*
 * Plays the splash logos. Both sprites start transparent and fade in over one second. After a
 * one-second delay they fade out, and then the RCSplashScreen scene loads.
 */
using UnityEngine;
using DG.Tweening;

public class OpeningController : MonoBehaviour {
	public tk2dSprite[] logoSprite;
	private float fadeSpeed = 1f;
	void Start () {
		SetLogoAlpha(0);
		SplashAnimation();
	}
	
	private void SplashAnimation(){
		SpriteAlphaTransition(0, 1f, 0f, MoveToMain);
	}
	
	private void SetLogoAlpha(float value){
		logoSprite[0].color = new Color(logoSprite[0].color.r, logoSprite[0].color.g, logoSprite[0].color.b, value);
		logoSprite[1].color = new Color(logoSprite[1].color.r, logoSprite[1].color.g, logoSprite[1].color.b, value);
	}

	private void MoveToMain(){
		SpriteAlphaTransition(1f, 0, 1f, LoadMainMenu);
	}

	private void SpriteAlphaTransition(float from, float to, float delay, DG.Tweening.TweenCallback Callback){
		// DOTween animates the captured local from, and each update copies it into both logos'
		// alpha. The callback runs when the tween completes.
		DOTween.To(()=>from, x=> from = x, to, fadeSpeed).SetDelay(delay).OnUpdate(()=>SetLogoAlpha(from)).OnComplete(Callback);
	}
	
	private void LoadMainMenu(){
		Application.LoadLevel("RCSplashScreen");
	}
}
