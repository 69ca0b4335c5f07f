using UnityEngine;
using System.Collections.Generic;

public class ShopItemData : SingletonMonoBehaviour<ShopItemData> {

	public struct ItemDetails
	{
		public int itemChapter;
		public int itemID;
		public int itemCategory;
		public int itemType;
		public string itemName;
		public string itemSpriteID;
		public string itemDesc;

		public string itemProductID;
		public int itemPrice;
		public string itemFormattedPrice;

		/// <summary>
		/// Type, product id, price and formatted price start at 0 or empty here and have to be set
		/// after construction.
		/// </summary>
		public ItemDetails(int chapter, int id, int category, string name, string desc, string sprite)
		{
			itemChapter = chapter;
			itemID = id;
			itemCategory = category;
			itemName = name;
			itemSpriteID = sprite;
			itemType = 0;
			itemProductID = string.Empty;
			itemPrice = 0;
			itemFormattedPrice = string.Empty;
			itemDesc = desc;
		}
	}

	public List<ItemDetails> items;

	protected override void Awake()
	{
		base.Awake ();

		items = new List<ItemDetails>();
		InitializeItemDetails ();
	}

	/// <summary>
	/// Does a linear scan over items. When nothing matches, it returns a placeholder with chapter,
	/// id and category set to -1 and itemPrice 0, so callers still get a value.
	/// </summary>
	public ItemDetails GetItemByCategoryAndId(int chapter, int cat, int id)
	{
		foreach (ItemDetails item in items)
		{
			if (item.itemID == id && item.itemCategory == cat && item.itemChapter == chapter)
			{
				return item;
			}
		}

		// The placeholder has a price of 0, which passes the gem check in OnPurchaseItem for any
		// balance.
		return new ItemDetails(-1, -1, -1, "none", "none", "none");
	}

	public void InitializeItemDetails()
	{
	}
}
