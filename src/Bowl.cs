using UnityEngine;
using PathologicalGames;

/// <summary>
/// A bowl of ramen. A prepared bowl is carried with one finger and, let go while its tracker has a
/// customer in range, handed to that customer; a finished (dirty) bowl is cleared with a tap.
/// </summary>
public class Bowl : MonoBehaviour
{
	public string size = "small";
	public int recipeIndex;
	public int customerSeatNumber;
	public int customerSecondSeat;
	public GameObject ramenOwner;
	public int ramenOwnerCode;
	public bool isLastBowl;
	public bool isFinished;

	GameObject bowlCustomer;
	Vector3 startPosition;

	void Start()
	{
		startPosition = transform.position;
	}

	void OnEnable()
	{
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragEnd += On_DragEnd;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable()
	{
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	bool IsCarried(Gesture gesture)
	{
		return gesture.pickedObject == gameObject && ramenOwner == null && !isFinished;
	}

	public void SetBowlCustomer(GameObject customer)
	{
		bowlCustomer = customer;
	}

	public void MakeDirtyBowl()
	{
		GetComponent<tk2dSprite>().SetSprite("bowl_" + size + "_dirty");
	}

	void Follow(Gesture gesture)
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, transform.position.z));
		transform.position = point;
	}

	/// <summary>
	/// The tracker only looks for customers while the bowl is carried.
	/// </summary>
	void On_DragStart(Gesture gesture)
	{
		if (!IsCarried(gesture))
			return;
		bowlCustomer = null;
		GetComponent<AreaTargetTracker>().enabled = true;
		Follow(gesture);
	}

	void On_Drag(Gesture gesture)
	{
		if (IsCarried(gesture))
			Follow(gesture);
	}

	void On_DragEnd(Gesture gesture)
	{
		if (!IsCarried(gesture))
			return;
		AreaTargetTracker tracker = GetComponent<AreaTargetTracker>();
		tracker.enabled = false;

		// The tracker reports only when it has a target, so the remembered customer may be out of range.
		bool inRange = bowlCustomer && tracker.targets.Exists(t => t.gameObject == bowlCustomer);
		CustomerController customer = inRange ? bowlCustomer.GetComponent<CustomerController>() : null;
		if (customer != null && customer.ramen == null && !customer.isFadingIn && !customer.isFadingOut)
		{
			bowlCustomer.GetComponent<tk2dSprite>().color = Color.white;
			customer.ramen = gameObject;
			customer.lastCollidingRamen = gameObject;
			customer.bowlOrder = recipeIndex;
			customer.selected = true;
		}
		else
		{
			transform.position = startPosition;
		}
	}

	/// <summary>
	/// Clearing a finished bowl lets its owner take another and frees its seats once empty.
	/// </summary>
	void On_TouchUp(Gesture gesture)
	{
		if (gesture.pickedObject != gameObject || !isFinished)
			return;
		if (ramenOwner && ramenOwner.GetComponent<CustomerController>().ramen == gameObject)
			ramenOwner.GetComponent<CustomerController>().ramen = null;
		EventsManager.OnRemoveBowl(customerSeatNumber);
		if (customerSecondSeat > 0)
			EventsManager.OnRemoveBowl(customerSecondSeat);
		Destroy(gameObject);
	}
}
