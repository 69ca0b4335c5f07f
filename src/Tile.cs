using UnityEngine;
using DG.Tweening;

/// <summary>
/// One symbol on a slot machine reel; slot idx sits idx tile heights above the reel's bottom.
/// </summary>
public class Tile : MonoBehaviour
{
	public int idx;
	public int tileType;
	public float tileHeight = 100f;
	public float tweenTime = 0.1f;

	public void MoveTo(int slot)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, slot * tileHeight, transform.localPosition.z);
	}

	public void SetTileType(int type)
	{
		tileType = type;
		GetComponent<tk2dSprite>().SetSprite("slot_icon_" + type);
	}

	public void TweenMoveTo(int slot, bool isLinear)
	{
		transform.DOLocalMove(new Vector3(transform.localPosition.x, slot * tileHeight, transform.localPosition.z), tweenTime).SetEase(isLinear ? Ease.Linear : Ease.OutBack);
	}
}
