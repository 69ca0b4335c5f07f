/*
 * Holds the catalogue of shop items as a flat list built once in Awake and searched by chapter,
 * category and tier.
 */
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

	/// <summary>
	/// The list is created before filling, so lookups made after Awake see all 84 items: 7
	/// chapters, 3 categories and 4 tiers.
	/// </summary>
	protected override void Awake()
	{
		base.Awake ();

		items = new List<ItemDetails>();
		InitializeItemDetails ();
	}

	public ItemDetails GetItemByCategoryAndId(int chapter, int cat, int id)
	{
		// A linear scan returns the first match; with no match it returns a placeholder whose ids
		// are -1 and whose price is 0.
		foreach (ItemDetails item in items)
		{
			if (item.itemID == id && item.itemCategory == cat && item.itemChapter == chapter)
			{
				return item;
			}
		}

		return new ItemDetails(-1, -1, -1, "none", "none", "none");
	}

	/// <summary>
	/// Every chapter sells three categories of four tiers each: kitchen and interior upgrades for
	/// coins, decorations for diamonds. Names and descriptions are localization keys.
	/// </summary>
	public void InitializeItemDetails()
	{
		for (int chapter = 0; chapter < 7; chapter++)
		{
			for (int category = 0; category < 3; category++)
			{
				for (int id = 0; id < 4; id++)
				{
					// The keys depend only on category and tier, so every chapter shares the same
					// names, descriptions and sprites.
					ItemDetails item = new ItemDetails(chapter, id, category, "shopItem" + category + "_" + id + "Name", "shopItem" + category + "_" + id + "Desc", "shop_item_" + category + "_" + id);
					// Category 2 costs 5, 10, 15 and 20; the others scale with tier, chapter and
					// category, so chapter 2, category 1, tier 3 costs 1000*4*3*2 = 24000.
					item.itemPrice = category == 2 ? 5 * (id + 1) : 1000 * (id + 1) * (chapter + 1) * (category + 1);
					item.itemFormattedPrice = item.itemPrice.ToString();
					items.Add(item);
				}
			}
		}
	}
}
