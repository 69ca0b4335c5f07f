/*
 * Runs one pooled drink that the player drags: it tracks which customer triggers overlap it,
 * highlights the customer who would receive it, and settles the serve when the drag ends.
 * OnTriggerEnter, OnTriggerExit and OnCustomerLeaving keep collidingCustomers current. The
 * CheckDrinkCustomer loop is started in OnSpawned and stopped in OnDespawned, and it picks
 * selectedCustomer once per frame. OnDrinkDragEnd reads that choice, takes stock from the slot in
 * drinkSlot, despawns the drink into the "drinks" pool and then raises OnDrinkFinishProcessing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Edelweiss.Coroutine;
using PathologicalGames;

public class Drink : MonoBehaviour {

	public string drinkName;
	public int drinkCode;

	/// <summary>
	/// Customers whose trigger overlaps this drink, in entry order. Entries can be destroyed
	/// objects, so each reader tests an entry before using it.
	/// </summary>
	public List<GameObject> collidingCustomers;
	public GameObject drinkSlot;
	/// <summary>
	/// Written by the selection loop and read by OnDrinkDragEnd. It keeps its last value after that
	/// customer stops overlapping, which is why OnDrinkDragEnd also requires a non-empty list.
	/// </summary>
	public GameObject selectedCustomer;

	private SafeCoroutine DrinkCoroutine;

	private GameObject tmpGO;
	private GameObject closestCustomerToBowl;
	private CustomerController tmpGoController;
	private CustomerController selectedCustomerController;
	private CustomerController closestCustomerController;

	private GameObject previousCustomer;

	private float closestDistance;
	private float customerDistance;

	void OnEnable() {
		EventsManager.onRemoveCustomerE			+= OnCustomerLeaving;
		EventsManager.onDrinkDragEndE			+= OnDrinkDragEnd;
	}
	
	void OnDisable() {
		EventsManager.onRemoveCustomerE			-= OnCustomerLeaving;
		EventsManager.onDrinkDragEndE			-= OnDrinkDragEnd;
	}

	void OnSpawned() {
		// The handle is kept so OnDespawned can stop the loop. The fresh list means a reused pool
		// instance starts with no customers left over from its last use.
		DrinkCoroutine = this.StartSafeCoroutine(CheckDrinkCustomer());
		collidingCustomers = new List<GameObject>();
	}
	
	void OnDespawned() {
		if(DrinkCoroutine != null && DrinkCoroutine.IsRunning){
			DrinkCoroutine.Stop();
		}
	}

	void Start(){
		//get the drinkCode
		drinkCode = System.Array.IndexOf(SingletonMonoBehaviour<RecipeController>.Instance.drinkNameArray, drinkName);
	}

	IEnumerator CheckDrinkCustomer(){
		while(true){
			if(DrinkCoroutine!= null && DrinkCoroutine.IsRunning){

				closestDistance = 10000000000;			// start high so the nearest customer is found again every frame
				closestCustomerToBowl = null;

				//if only 1 person on the list is a subject for drink , then default get the drink name
				if(collidingCustomers.Count == 1){
					for(int i=0;i<collidingCustomers.Count;i++){

						tmpGO = collidingCustomers[i];
						if(tmpGO){
							tmpGoController = tmpGO.GetComponent<CustomerController>();
							// A customer who is fading in or out is not selected. With a single
							// overlap, the previous selection is then left as it was.
							if(!tmpGoController.isFadingIn && !tmpGoController.isFadingOut){
								tmpGO.GetComponent<tk2dSprite>().color = Color.yellow;
								selectedCustomer = tmpGO;
								selectedCustomerController =  selectedCustomer.GetComponent<CustomerController>();
								selectedCustomerController.drinkHighlight = true;
								selectedCustomerController.drinkReceivedName = drinkName;
								selectedCustomerController.drinkReceivedCode = drinkCode;
							}
						}
					}
				}else if(collidingCustomers.Count > 1){
					
					for(int i=0;i<collidingCustomers.Count;i++){
						tmpGO = collidingCustomers[i];
						if(tmpGO){
							tmpGoController = tmpGO.GetComponent<CustomerController>();
							
							tmpGO.GetComponent<tk2dSprite>().color = Color.white;
							tmpGoController.highlighted = false;
							
							Vector3 diff = (tmpGO.transform.position - transform.position);
							// Squared distance gives the same order as true distance without a
							// square root. Offsets (3,4,0) and (6,0,0) give 25 and 36, so the
							// first customer wins.
							float curDistance = diff.sqrMagnitude;
							
							if (curDistance < closestDistance) {
								closestCustomerToBowl = tmpGO;
								closestCustomerController = tmpGoController;
								closestDistance = curDistance;
							}
							

						}
					}
					
					// When the nearest customer is fading, nobody is highlighted this frame and
					// selectedCustomer keeps its earlier value.
					if(closestCustomerToBowl && !closestCustomerController.isFadingIn && !closestCustomerController.isFadingOut){
						closestCustomerToBowl.GetComponent<tk2dSprite>().color = Color.yellow;
						selectedCustomer = closestCustomerToBowl;
						selectedCustomerController = closestCustomerController;
						selectedCustomerController.drinkHighlight = true;
						selectedCustomerController.drinkReceivedName = drinkName;
						
					}
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Handler for onRemoveCustomerE. It drops each entry seated at seatNumber and each entry that
	/// tests false, such as a destroyed customer.
	/// </summary>
	private void OnCustomerLeaving(int seatNumber)
	{
		GameObject tmpCustomerObj = null;
		//Loop in reverse order.
		for(int i = collidingCustomers.Count - 1; i >= 0; i--){
			tmpCustomerObj = collidingCustomers[i];
			if(tmpCustomerObj){
				//the room is occupied
				if (tmpCustomerObj.GetComponent<CustomerController>().seatNumber == seatNumber){
					collidingCustomers.Remove(tmpCustomerObj);
				}
			}else{
				//seatnumber is empty so we should remove gameobject from the collidingcustomers list
				collidingCustomers.Remove(tmpCustomerObj);
			}
		}
		
	}

	
	void OnTriggerEnter(Collider col)
	{
		// Only objects tagged Customer are tracked. The selection code fetches their
		// CustomerController and tk2dSprite without null checks, so both components must be
		// present.
		if (col.gameObject.CompareTag("Customer"))
		{
			collidingCustomers.Add(col.gameObject);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.CompareTag("Customer"))
		{
			collidingCustomers.Remove(col.gameObject);
			// Leaving the overlap undoes the yellow tint and the drinkHighlight set by the
			// selection loop.
			col.GetComponent<tk2dSprite>().color = Color.white;
			col.GetComponent<CustomerController>().drinkHighlight = false;
		}
	}

	/// <summary>
	/// Makes the same choice as the loop in CheckDrinkCustomer, with three differences: it compares
	/// true distances, it clears drinkHighlight rather than highlighted on the losers, and it
	/// fetches CustomerController on each use.
	/// </summary>
	private void UpdateSelectedCustomer()
	{
		float closest = 10000000000;			// start high so the nearest customer is found
		
		float diff;
		GameObject closestCustomerToBowl = null;
		
		//if only 1 person on the list is a subject for drink , then default get the drink name
		if(collidingCustomers.Count == 1){
			foreach(GameObject customer in collidingCustomers){
				if(customer && !customer.GetComponent<CustomerController>().isFadingIn && !customer.GetComponent<CustomerController>().isFadingOut){
					customer.GetComponent<tk2dSprite>().color = Color.yellow;
					
					selectedCustomer = customer;
					selectedCustomer.GetComponent<CustomerController>().drinkHighlight = true;
					selectedCustomer.GetComponent<CustomerController>().drinkReceivedName = drinkName;
					selectedCustomer.GetComponent<CustomerController>().drinkReceivedCode = drinkCode;
				}
				
			}

		}else if(collidingCustomers.Count > 1){
			
			foreach(GameObject customer in collidingCustomers){
				if(customer){
					customer.GetComponent<tk2dSprite>().color = Color.white;
					customer.GetComponent<CustomerController>().drinkHighlight = false;
					
					diff = Vector3.Distance(customer.transform.position, transform.position);
					if (diff < closest) {
						closest = diff;
						closestCustomerToBowl = customer;
					}
				}
				
			}
			if(closestCustomerToBowl && !closestCustomerToBowl.GetComponent<CustomerController>().isFadingIn && !closestCustomerToBowl.GetComponent<CustomerController>().isFadingOut){
				Debug.Log("masuk sini cuki");
				closestCustomerToBowl.GetComponent<tk2dSprite>().color = Color.yellow;
				selectedCustomer = closestCustomerToBowl;
				selectedCustomer.GetComponent<CustomerController>().drinkHighlight = true;
				selectedCustomer.GetComponent<CustomerController>().drinkReceivedName = drinkName;
				
			}
		}
	}

	private void OnDrinkDragEnd(){
		//if drag succeeded. near to customer (hit);
		if(collidingCustomers.Count != 0 && selectedCustomer && selectedCustomer.GetComponent<CustomerController>().earningMultiplier != 0){

			collidingCustomers.Clear();
			selectedCustomer.GetComponent<tk2dSprite>().color = Color.white;
			// Ocha stock lives in the Ocha component, which also saves it. Other slots lose a
			// serving only when this drink matches the customer's drinkOrderName, so a wrong drink
			// costs no stock.
			if(drinkName == "ocha"){
				drinkSlot.GetComponent<Ocha>().ReduceOchaQuantity();
			}else{
				if(selectedCustomer.GetComponent<CustomerController>().drinkOrderName == drinkName){
					drinkSlot.GetComponent<DrinkSlots>().ingredientQuantity -= 1;
				}
			}
			
			PathologicalGames.PoolManager.Pools["drinks"].Despawn(transform);
			
		}else{
			//if not.
			PathologicalGames.PoolManager.Pools["drinks"].Despawn(transform);
		}

		// Raised after every drag end, served or not. The slots clear ingredientIsCreated on this
		// event so that a new drink can be dragged.
		EventsManager.OnDrinkFinishProcessing();

	}

}
