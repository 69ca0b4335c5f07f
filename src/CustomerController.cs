using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// A customer at the counter. Regular customers fade in, wait out their patience and leave, which
/// frees their seat; customers with a state machine of their own (Ramsey) run it instead.
/// </summary>
public class CustomerController : MonoBehaviour
{
	public int customerCode;
	public string customerGender;
	public GameObject theSeat;
	public GameObject extraSumoSeat;
	public int seatNumber;
	public int secondSeat;
	public bool isTutorial;

	public bool isFadingIn;
	public bool isFadingOut;
	public float alphaValue;
	public tk2dSprite customerSprite;

	public GameObject ramen;
	public GameObject lastCollidingRamen;
	public bool selected;
	public bool highlighted;

	public bool drinkHighlight;
	public string drinkReceivedName = string.Empty;
	public int drinkReceivedCode;
	public string drinkOrderName = string.Empty;

	public GameObject orderBaloon;
	public tk2dSprite baloonSprite;
	public GameObject orderFood;
	public GameObject orderDrink;
	public GameObject eatingOverlay;
	public GameObject steamEffect;
	public tk2dClippedSprite PatienceProgress;

	public float patienceTime;
	public float currPatienceTime;
	public float timeDeprecationRate = 1f;
	public float readingMenuTime = 3f;
	public float eatingTime = 4f;

	public int orderAmount = 1;
	public int customerOrder;
	public int bowlOrder = -1;
	public string orderBowlSize = string.Empty;
	public int earningMultiplier = 3;

	public bool hasReceivedMenu;
	public bool hasOrdered;
	public bool hasDoneEating;
	public bool hasFinishedEatingAnimation;

	public bool fsmIsRunning;
	public bool patienceTimerIsRunning;
	public bool eatingTimerIsRunning;
	public bool menuTimerIsRunning;

	// Recipes each chapter serves: the first N of RecipeController's list, as the recipe book opens
	// them; chapter 6 serves them all.
	static readonly int[] chapterRecipes = new int[] { 4, 7, 13, 18, 24, 27, 30 };
	static readonly string[] bowlSizes = new string[] { "small", "medium", "large" };
	bool drinkDelivered;

	void OnEnable()
	{
		EasyTouch.On_TouchDown += On_TouchDown;
		EventsManager.onDrinkDragEndE += OnDrinkDragEnd;
	}

	void OnDisable()
	{
		EasyTouch.On_TouchDown -= On_TouchDown;
		EventsManager.onDrinkDragEndE -= OnDrinkDragEnd;
	}

	/// <summary>
	/// A tap on a customer who is waiting hands over the menu.
	/// </summary>
	void On_TouchDown(Gesture gesture)
	{
		if (gesture.pickedObject == gameObject && !isFadingIn && !isFadingOut && !hasReceivedMenu)
			hasReceivedMenu = true;
	}

	/// <summary>
	/// A drink let go while this customer is the one it would serve is delivered to them.
	/// </summary>
	void OnDrinkDragEnd()
	{
		if (drinkHighlight && earningMultiplier != 0)
			drinkDelivered = true;
		drinkHighlight = false;
	}

	public virtual void Start()
	{
		customerSprite = gameObject.GetComponent<tk2dSprite>();
		if (!(this is ITFSMClient))
			StartCoroutine(Visit());
	}

	IEnumerator Visit()
	{
		patienceTime = SingletonMonoBehaviour<CustomerData>.Instance.customerPatience[customerCode];
		currPatienceTime = patienceTime;
		isFadingIn = true;
		DOTween.To(() => alphaValue, alpha => alphaValue = alpha, 1, 0.5f).OnUpdate(() => Fading(alphaValue)).OnComplete(() => isFadingIn = false);

		patienceTimerIsRunning = true;
		while (currPatienceTime > 0)
		{
			yield return new WaitForSeconds(1.0f);
			if (patienceTimerIsRunning)
				currPatienceTime -= timeDeprecationRate;
		}

		isFadingOut = true;
		DOTween.To(() => alphaValue, alpha => alphaValue = alpha, 0, 0.5f).OnUpdate(() => Fading(alphaValue)).OnComplete(Leave);
	}

	void Leave()
	{
		EventsManager.RemoveCustomerFromSeat(seatNumber);
		if (secondSeat > 0)
			EventsManager.RemoveCustomerFromSeat(secondSeat);
		Destroy(gameObject);
	}

	public void Fading(float alpha)
	{
		customerSprite.color = new Color(customerSprite.color.r, customerSprite.color.g, customerSprite.color.b, alpha);
	}

	/// <summary>
	/// Orders one of the chapter's recipes in a random bowl size, with one of the chapter's drinks
	/// one time in three, and shows the balloon.
	/// </summary>
	public void CreateOrderIndicator()
	{
		RecipeController recipes = SingletonMonoBehaviour<RecipeController>.Instance;
		int chapter = SingletonMonoBehaviour<LevelData>.Instance.chapter;

		customerOrder = Random.Range(0, chapterRecipes[chapter]);
		orderBowlSize = bowlSizes[Random.Range(0, 3)];
		orderBaloon.SetActive(true);
		orderFood.SetActive(true);
		orderFood.GetComponent<tk2dSprite>().SetSprite("ramen_" + recipes.recipeNameArray[customerOrder] + "_" + orderBowlSize);

		if (Random.Range(0, 3) == 0)
		{
			drinkOrderName = recipes.drinkNameArray[Random.Range(1, System.Math.Min(4 + chapter, 7))];
			orderDrink.SetActive(true);
			orderDrink.GetComponent<tk2dSprite>().SetSprite("drink_" + drinkOrderName);
		}
		else
		{
			drinkOrderName = string.Empty;
			orderDrink.SetActive(false);
		}
	}

	public void DestroyBaloon()
	{
		if (orderBaloon)
			orderBaloon.SetActive(false);
	}

	public void SteamEffectState(bool on)
	{
		steamEffect.SetActive(on);
	}

	/// <summary>
	/// A bowl the customer cannot take stays where it was dropped, free to be carried again.
	/// </summary>
	public void WrongAction()
	{
		AudioController.Play("wrong_sound");
		ramen = null;
		lastCollidingRamen = null;
	}

	public void Pay(float amount)
	{
		AudioController.Play("money");
		SingletonMonoBehaviour<GameData>.Instance.AddMoney((int)amount);
		SingletonMonoBehaviour<LevelController>.Instance.moneyEarned += (int)amount;
		EventsManager.OnUpdateWealth();
	}

	/// <summary>
	/// The tip is a tenth of the bill for each point of earningMultiplier, so a happier customer
	/// tips more.
	/// </summary>
	public void PayTipsBonus(float amount)
	{
		Pay(amount * earningMultiplier / 10);
	}

	/// <summary>
	/// A delivered drink that is the one ordered clears the drink order; with the food also
	/// served, the order is complete.
	/// </summary>
	public void CheckDrink()
	{
		if (!drinkDelivered)
			return;
		drinkDelivered = false;
		if (orderDrink == null || !orderDrink.activeSelf || drinkReceivedName != drinkOrderName)
			return;

		orderDrink.SetActive(false);
		drinkOrderName = string.Empty;
		if (!orderFood.activeSelf)
		{
			DestroyBaloon();
			orderAmount--;
		}
	}
}
