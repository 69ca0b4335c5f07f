using UnityEngine;

/// <summary>
/// An item of the level shop: a tap selects it, moving the selector and showing its name,
/// description and price; the selected item is the one the purchase button buys.
/// </summary>
public class LevelShopItemButton : MonoBehaviour
{
	public int category;
	public int itemId;
	bool isSelected;

	void OnEnable()
	{
		EventsManager.onLevelShopSelectorE += OnSelectorMoved;
		EventsManager.onCheckPurchaseSelectionE += OnCheckPurchaseSelection;
	}

	void OnDisable()
	{
		EventsManager.onLevelShopSelectorE -= OnSelectorMoved;
		EventsManager.onCheckPurchaseSelectionE -= OnCheckPurchaseSelection;
	}

	void OnClick()
	{
		AudioController.Play("button_select");
		ShopItemData.ItemDetails item = SingletonMonoBehaviour<ShopItemData>.Instance.GetItemByCategoryAndId(SingletonMonoBehaviour<LevelData>.Instance.chapter, category, itemId);

		// Every item, this one too, deselects on the selector event; this one is then selected.
		EventsManager.OnLevelShopSelector(transform.localPosition.x, transform.localPosition.y);
		isSelected = true;

		// Prices under 100 are in diamonds, the others in yen.
		EventsManager.OnUpdateShopItemDescription(item.itemName, item.itemDesc, item.itemPrice, item.itemPrice >= 100);
		if (item.itemPrice < 100)
			EventsManager.OnShowDiamond();
		else
			EventsManager.OnHideDiamond();
	}

	void OnSelectorMoved(float x, float y)
	{
		isSelected = false;
	}

	void OnCheckPurchaseSelection()
	{
		if (isSelected)
			EventsManager.OnPurchaseItemHandler(category, itemId);
	}
}
