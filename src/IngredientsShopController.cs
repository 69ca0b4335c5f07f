/*
 * Shows the upgrade detail object when the ingredients button handler runs.
 */
using UnityEngine;

public class IngredientsShopController : MonoBehaviour {
	public GameObject UpgradeDetail;
	private void OnIngredientsButtonPress(){
		UpgradeDetail.SetActive (true);
		Debug.LogError ("Try Upgrade Ingredients");
	}
}
