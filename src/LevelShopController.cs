/*
 * Drives the per-chapter level shop screen: it shows the chapter's building, moves a selector to
 * the chosen item, fills in the item's localized name, description and price, and carries out
 * purchases. Every handler is wired to an EventsManager event in OnEnable and unwired in
 * OnDisable, so they run only while the component is enabled. A purchase reads the item from
 * ShopItemData, charges GameData in diamonds or money, marks the item bought, unlocks the next
 * tier and saves. While the premium shop is open, premiumShopIsShowing makes the purchase, back
 * and get-diamond handlers do nothing until the close event clears it.
 */
using UnityEngine;
using DG.Tweening;

public class LevelShopController : MonoBehaviour
{
	public GameObject selector;
	public GameObject selectedHouse;
	public GameObject levelPanel;
	public GameObject backButton;
	public GameObject purchaseButton;
	public GameObject getDiamondButton;

	public GameObject diamondIcon;

	public GameObject itemName;
	public GameObject itemDesc;
	public GameObject itemPrice;

	public GameObject shopCamera;
	/// <summary>
	/// Set when the premium shop prefab is spawned and cleared only by the premium-shop-close
	/// event; in between it blocks the button handlers below.
	/// </summary>
	private bool premiumShopIsShowing;

	void OnEnable()
	{
		EventsManager.onLevelShopSelectorE += OnSelectItem;
		EventsManager.onUpdateShopItemDescriptionE += UpdateItemDescription;
		EventsManager.onPurchaseItemHandlerE += OnPurchaseItem;
		EventsManager.onPremiumShopCloseE += OnPremiumDialogClose;

		EventsManager.onShowDiamondE += OnShowDiamond;
		EventsManager.onHideDiamondE += OnHideDiamond;

		EventsManager.onPhysicalBackPressE += OnPhysicalBackPress;
	}
	
	void OnDisable()
	{
		EventsManager.onLevelShopSelectorE -= OnSelectItem;
		EventsManager.onUpdateShopItemDescriptionE -= UpdateItemDescription;
		EventsManager.onPurchaseItemHandlerE -= OnPurchaseItem;
		EventsManager.onPremiumShopCloseE -= OnPremiumDialogClose;

		EventsManager.onShowDiamondE -= OnShowDiamond;
		EventsManager.onHideDiamondE -= OnHideDiamond;		

		EventsManager.onPhysicalBackPressE -= OnPhysicalBackPress;
	}

	void OnShowDiamond()
	{
		diamondIcon.SetActive(true);
	}

	void OnHideDiamond()
	{
		diamondIcon.SetActive(false);
	}

	void Start()
	{
		diamondIcon.SetActive(false);

		// Each tk2d button is pointed at the camera tagged MainCamera so its hit tests use that
		// view.
		backButton.GetComponent<tk2dButton>().viewCamera =
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		purchaseButton.GetComponent<tk2dButton>().viewCamera = 
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		getDiamondButton.GetComponent<tk2dButton>().viewCamera =
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

		//update selected house sprite
		string houseName = string.Empty;
		// Chapters 0 to 6 each map to a building name; any other value leaves houseName empty.
		switch(SingletonMonoBehaviour<LevelData>.Instance.chapter)
		{
		case 0:
			houseName = "hakodate";
			break;
		case 1:
			houseName = "kitakata";
			break;
		case 2:
			houseName = "fukuoka";
			break;
		case 3:
			houseName = "sapporo";
			break;
		case 4:
			houseName = "tokyo";
			break;
		case 5:
			houseName = "singapore";
			break;
		case 6:
			houseName = "newyork";
			break;

		}

		// The sprite is looked up by name, so chapter 2 selects building_fukuoka.
		selectedHouse.GetComponent<tk2dSprite>().spriteId = selectedHouse.GetComponent<tk2dSprite>().GetSpriteIdByName("building_" + houseName);
	}

	void OnSelectItem(float x, float y)
	{
		// The target is offset by -4 in x and +3 in y, so a request for (10, 20) sends the
		// selector to (6, 23), with z taken from the selector's world position. Completion raises
		// the selector-complete event that NormalShopButton listens to.
		selector.transform.DOLocalMove(new Vector3(x-4f, y+3, selector.transform.position.z), 0.5f).OnComplete(OnSelectorUpdateComplete);
	}

	void OnSelectorUpdateComplete()
	{
		EventsManager.OnSelectorUpdateComplete();
	}

	void UpdateItemDescription(string name, string desc, int price, bool showYen)
	{
		// Name and description arrive as localization keys; Commit makes each tk2d text mesh
		// rebuild after its text changes.
		itemName.GetComponent<tk2dTextMesh>().text = Localization.Get(name);
		itemDesc.GetComponent<tk2dTextMesh>().text = Localization.Get(desc);
		itemName.GetComponent<tk2dTextMesh>().Commit();
		itemDesc.GetComponent<tk2dTextMesh>().Commit();

		if(showYen)
		{
			itemPrice.GetComponent<tk2dTextMesh>().text = "¥" + price.ToString();
		}
		else
		{
			itemPrice.GetComponent<tk2dTextMesh>().text = price.ToString();
		}

		itemPrice.GetComponent<tk2dTextMesh>().Commit();
	}

	void OnPurchaseButtonPress()
	{
		if (!premiumShopIsShowing)
		{
			AudioController.Play("button_next");
			EventsManager.OnCheckPurchaseSelection();
		}
	}

	void OnPurchaseItem(int category, int itemId)
	{
		// An item already bought only plays the error sound and skips the refresh and save below.
		if (SingletonMonoBehaviour<GameData>.Instance.purchasedItems[SingletonMonoBehaviour<LevelData>.Instance.chapter] [category, itemId])
		{
			AudioController.Play("wrong_sound");
		}
		else
		{
			ShopItemData.ItemDetails _itemDetails = SingletonMonoBehaviour<ShopItemData>.
				Instance.
					GetItemByCategoryAndId(SingletonMonoBehaviour<LevelData>.Instance.chapter, category, itemId);

			Debug.Log("money is " + SingletonMonoBehaviour<GameData>.Instance.money.ToString());
			Debug.Log("item price is " + _itemDetails.itemPrice.ToString());

			// Prices under 100 are charged in diamonds and others in money; ShopItemData prices
			// category 2 at 5 to 20 and the rest at 1000 or more.
			if(_itemDetails.itemPrice < 100)
			{
				//diamond purchase
				if(SingletonMonoBehaviour<GameData>.Instance.diamond >= _itemDetails.itemPrice)
				{
					AudioController.Play("money");
					SingletonMonoBehaviour<GameData>.Instance.AddDiamond(-_itemDetails.itemPrice);
					SingletonMonoBehaviour<GameData>.Instance.purchasedItems[SingletonMonoBehaviour<LevelData>.Instance.chapter][category, itemId] = true;
					// Analytics receives the chapter as 1-based.
					EventsManager.OnAnalyticsCheckUpgrade(SingletonMonoBehaviour<LevelData>.Instance.chapter + 1,
						                                    SingletonMonoBehaviour<LevelData>.Instance.level,
					                                        _itemDetails.itemName);

					// Tiers run 0 to 3, so buying tier 1 unlocks tier 2 while tier 3 has no next
					// tier.
					if (itemId < 3)
						SingletonMonoBehaviour<GameData>.Instance.unlockedItems[SingletonMonoBehaviour<LevelData>.Instance.chapter][category, itemId + 1] = true;
				}
				else
				{
					AudioController.Play("wrong_sound");
				}
			}
			else
			{
				//money purchase
				if(SingletonMonoBehaviour<GameData>.Instance.money >= _itemDetails.itemPrice)
				{
					AudioController.Play("money");
					SingletonMonoBehaviour<GameData>.Instance.AddMoney(-_itemDetails.itemPrice);
					SingletonMonoBehaviour<GameData>.Instance.purchasedItems[SingletonMonoBehaviour<LevelData>.Instance.chapter][category, itemId] = true;
					EventsManager.OnAnalyticsCheckUpgrade(SingletonMonoBehaviour<LevelData>.Instance.chapter + 1,
						                                      SingletonMonoBehaviour<LevelData>.Instance.level,
					                                          _itemDetails.itemName);

					if (itemId < 3)
						SingletonMonoBehaviour<GameData>.Instance.unlockedItems[SingletonMonoBehaviour<LevelData>.Instance.chapter][category, itemId + 1] = true;
				}
				else
				{
					AudioController.Play("wrong_sound");
				}
			}

			// Runs after both successful and refused payments, refreshing the wealth display and
			// item buttons and saving progress.
			EventsManager.OnUpdateWealth();
			EventsManager.OnUpdateItemButton();
			SingletonMonoBehaviour<GameData>.Instance.SaveProgress();
		}
	}

	void OnBackButtonPressed()
	{
		if (!premiumShopIsShowing)
		{
			AudioController.Play("button_back");
			// Slides the level panel back to x = -225 and announces that the shop has closed.
			levelPanel.transform.DOLocalMoveX(-225, 0.5f);
			EventsManager.OnLevelShopClose();
		}
	}

	void OnGetDiamond()
	{
		if (!premiumShopIsShowing)
		{
			AudioController.Play("button_next");
			// The premium shop prefab is loaded from Resources and spawned at a fixed position
			// with this object's rotation; the shop camera stays off until OnPremiumDialogClose
			// turns it back on.
			Vector3 pos = new Vector3(-112, -180, 80);

			GameObject shopObj = Resources.Load("Shop/Premium_Shop") as GameObject; 
			Instantiate(shopObj, pos, gameObject.transform.rotation);

			shopCamera.SetActive(false);
			premiumShopIsShowing = true;
		}
	}

	void OnPremiumDialogClose()
	{
		premiumShopIsShowing = false;
		shopCamera.SetActive(true);
	}

	void OnPhysicalBackPress()
	{
		// The device back key goes through the same premium-shop check as the on-screen back
		// button.
		OnBackButtonPressed();
	}
}
