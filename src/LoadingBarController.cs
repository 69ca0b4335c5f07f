/*
 * Grows the bar's x scale linearly to 1 over loadTime, then destroys the whole loading bar object.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingBarController : MonoBehaviour {

	public GameObject loadingBar;
	
	public void StartLoading(float loadTime)
	{
		loadingBar.transform.DOScaleX(1.0f, loadTime).OnComplete(OnLoadComplete).SetEase(Ease.Linear);
	}
	
	void OnLoadComplete()
	{
		Destroy(gameObject);
	}
}
