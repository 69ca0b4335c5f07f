/*
 * Moves an animal sprite across the scene in an endless loop: a 10-second tween to x = -1000, a
 * jump back to its starting position, a pause, then the next pass, with the animal's sound played
 * during each pass.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class AnimalController : MonoBehaviour {

	tk2dSprite cacheSprite;
	Transform cacheTransform;
	Vector3    cacheTransformDefaultPosition;
	public string animalName;

	void Awake () {
		cacheTransform = this.transform;
		cacheTransformDefaultPosition = this.transform.position;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(DoMovement());
	}

	IEnumerator DoMovement () {
		cacheTransform.DOLocalMove(new Vector3(-1000f, -cacheTransform.position.y, cacheTransform.position.z), 10f).OnComplete(()=>{
			StartCoroutine(OnCompleteMovement());
		});
		// The int overload of Random.Range excludes the maximum, so this wait is 1 or 2 seconds;
		// the later pause is likewise 3 or 4 seconds.
		yield return new WaitForSeconds(Random.Range(1,3));
		AudioController.Play(animalName);
	}

	IEnumerator OnCompleteMovement () {
		yield return new WaitForEndOfFrame();
		cacheTransform.DOLocalMove(new Vector3(cacheTransformDefaultPosition.x, cacheTransformDefaultPosition.y, cacheTransformDefaultPosition.z), 0f);
		yield return new WaitForSeconds(Random.Range(3,5));
		StartCoroutine(DoMovement());
	}

	float RandomizeVar (float min, float max) {
		return Random.Range(min, max);
	}
}
