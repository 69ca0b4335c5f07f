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
}
