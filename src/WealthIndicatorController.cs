/*
 * Shows the diamond and money totals in two text meshes. They are filled from GameData in Start
 * and refreshed on each update-wealth event while the component is enabled. UpdateWealth reads the
 * current amounts back out of the displayed text. So the money text must keep its one-character
 * yen prefix, and both texts must parse as integers, or int.Parse throws.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

public class WealthIndicatorController : MonoBehaviour {

	public GameObject diamondText;
	public GameObject moneyText;

	bool updateAmountIsRunning = false;


	void OnEnable ()
	{
		EventsManager.onUpdateWealthE += UpdateWealth;
	}
	
	void OnDisable ()
	{
		EventsManager.onUpdateWealthE -= UpdateWealth;
	}


	// Use this for initialization
	void Start () 
	{
		diamondText.GetComponent<tk2dTextMesh>().text = GameData.Instance.diamond.ToString();
		diamondText.GetComponent<tk2dTextMesh>().Commit();
		
		moneyText.GetComponent<tk2dTextMesh>().text = "¥" + GameData.Instance.money.ToString();
		moneyText.GetComponent<tk2dTextMesh>().Commit();

	}


	void UpdateWealth () {
		// Money		
		string moneyInText = moneyText.GetComponent<tk2dTextMesh>().text.Substring(1);
		// Substring(1) drops the yen prefix, so "¥1500" parses as 1500.
		int displayedMoney = int.Parse(moneyInText);
		int displayedDiamond = int.Parse(diamondText.GetComponent<tk2dTextMesh>().text);
		
		// When the display already matches, only the flag changes. Otherwise every branch sets
		// each displayed value to the stored one, so the text always ends equal to GameData.
		if(displayedMoney == GameData.Instance.money && displayedDiamond == GameData.Instance.diamond)
		{
			updateAmountIsRunning = false;
		}
		else
		{
			if(displayedMoney > GameData.Instance.money){
				displayedMoney = GameData.Instance.money;
			} else if (displayedMoney < GameData.Instance.money){
				displayedMoney =  GameData.Instance.money;
			}

			
			if(displayedDiamond > GameData.Instance.diamond){
				displayedDiamond = GameData.Instance.diamond;
			} else if (displayedDiamond < GameData.Instance.diamond){
				displayedDiamond =  GameData.Instance.diamond;
			}
		}
		diamondText.GetComponent<tk2dTextMesh>().text = displayedDiamond.ToString();
		diamondText.GetComponent<tk2dTextMesh>().Commit();
		
		moneyText.GetComponent<tk2dTextMesh>().text = "\u00A5" + displayedMoney.ToString();
		moneyText.GetComponent<tk2dTextMesh>().Commit();
	}
}
