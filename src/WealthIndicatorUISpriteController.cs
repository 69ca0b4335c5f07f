/*
 * Copies GameData's diamond and money totals into two UI Text fields, once in Start and again on
 * each update-wealth event while enabled. Money gets no currency prefix here, and nothing is
 * parsed back from the text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

public class WealthIndicatorUISpriteController : MonoBehaviour {

	public Text moneyText;
	public Text diamondText;

	void OnEnable () 
	{
		EventsManager.onUpdateWealthE += UpdateWealth;
	}
	
	void OnDisable ()
	{
		EventsManager.onUpdateWealthE -= UpdateWealth;
	}

	// Use this for initialization
	void Start () {
		diamondText.text = GameData.Instance.diamond.ToString();
		moneyText.text = GameData.Instance.money.ToString();
	}


	void UpdateWealth () 
	{
		diamondText.text = GameData.Instance.diamond.ToString();
		moneyText.text = GameData.Instance.money.ToString();
	}
}
