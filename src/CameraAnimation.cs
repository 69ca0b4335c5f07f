/*
 * Runs a zoom-in intro: SetScale puts the camera size and four scene objects at their start
 * values, and StartAnimation tweens all of them to their end values over the same duration, then
 * starts the level.
 */
using UnityEngine;
using DG.Tweening;

public class CameraAnimation : MonoBehaviour {
    public Camera targetCamera;
    public float startOrthoSizeValue;
    public float endOrthoSizeValue;

    public float duration;
    public GameObject Wall;
    public GameObject ServeTable;
    public GameObject Food;
    public GameObject TrashCan;

    public Vector3 startWallSizeValue;
    public Vector3 endWallSizeValue;

    public Vector3 startTableSizeValue;
    public Vector3 endTableSizeValue;

    public Vector3 startFoodSizeValue;
    public Vector3 endFoodSizeValue;

    public Vector3 startTrashCanSizeValue;
    public Vector3 endTrashCanSizeValue;

    void Awake () {
        if(targetCamera == null) 
            targetCamera = Camera.main;
    }
   
    public void SetScale () {
        // Chapter 0, level 1 keeps its current sizes; every other level begins from the start
        // values.
        if (SingletonMonoBehaviour<LevelData>.Instance.chapter != 0 || SingletonMonoBehaviour<LevelData>.Instance.level != 1) {
            targetCamera.orthographicSize = startOrthoSizeValue;
            Wall.transform.localScale = startWallSizeValue;
            ServeTable.transform.localScale = startTableSizeValue;
            Food.transform.localScale = startFoodSizeValue;
            TrashCan.transform.localScale = startTrashCanSizeValue;
        }
    }

    public void StartAnimation () {
        // The getter and setter lambdas let DOTween drive orthographicSize, which is a camera
        // property rather than a transform value.
        DOTween.To(() => targetCamera.orthographicSize, delegate (float targetSize) { targetCamera.orthographicSize = targetSize; }, endOrthoSizeValue, duration);

        Wall.transform.DOScale(endWallSizeValue, duration);
        Food.transform.DOScale(endFoodSizeValue, duration);
        ServeTable.transform.DOScale(endTableSizeValue, duration);
        // All five tweens share one duration, so starting the game when the trash can tween
        // completes means the whole animation has finished.
        TrashCan.transform.DOScale(endTrashCanSizeValue, duration).OnComplete(SingletonMonoBehaviour<LevelController>.Instance.StartGame);
    }

    float getSize () {
        return targetCamera.orthographicSize;
    }

    void setSize (float targetSize) {
        targetCamera.orthographicSize = targetSize;
    }
}
