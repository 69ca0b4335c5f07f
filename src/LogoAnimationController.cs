/*
 * Animates a title logo: the object bobs on Y forever, two spotlights swing back and forth, a star
 * clip plays, and the neon and title layers each reappear on their own timed loops. The neon loop
 * restarts itself after each one-second flash. The title loop is restarted from the animator's
 * completion callback instead, so each showing lasts as long as its clip.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LogoAnimationController : MonoBehaviour {

	public Transform[] Spotlight;

	Transform cacheTransform;

	public tk2dSpriteAnimator StarAnimation;
	public tk2dSpriteAnimator TitleAnimation;
	public GameObject NeonAnimation;
	public GameObject TitleGO;
	public float TitleAnimationDelay;
	public float NeonAnimationDelay;

	void Awake(){
		cacheTransform = transform;
	}
	
	void Start () {

		cacheTransform.DOMoveY(-90.0f, 0.75f).SetLoops (-1,LoopType.Yoyo);

		StartCoroutine(ToogleNeonAnimation());

		StartCoroutine(ToogleTitleAnimation());

		StarAnimation.Play();
		
		// Hooked before the title coroutine first plays the clip, so every clip end hides TitleGO
		// and schedules the next showing.
		TitleAnimation.AnimationCompleted = TitleAnimationCompleted;
		
		Spotlight [0].DOLocalRotate (new Vector3 (0, Spotlight [0].eulerAngles.y, 0), 1.0f).SetLoops (-1, LoopType.Yoyo);
		
		Spotlight [1].DOLocalRotate (new Vector3 (0, Spotlight [1].eulerAngles.y, 0), 1.0f).SetLoops (-1, LoopType.Yoyo);

	}

	IEnumerator ToogleNeonAnimation(){
		yield return new WaitForSeconds(NeonAnimationDelay);
		NeonAnimation.SetActive(true);
		yield return new WaitForSeconds(1f);
		NeonAnimation.SetActive(false);
		StartCoroutine(ToogleNeonAnimation());
	}

	IEnumerator ToogleTitleAnimation(){
		yield return new WaitForSeconds(TitleAnimationDelay);
		TitleGO.SetActive(true);
		TitleAnimation.Play();
		yield return new WaitForSeconds(1f);
	}

	void TitleAnimationCompleted(tk2dSpriteAnimator TitleAnim,tk2dSpriteAnimationClip TitleClip){
		TitleGO.SetActive(false);
		StartCoroutine(ToogleTitleAnimation());
	}

}
