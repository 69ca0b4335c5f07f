/*
 * Runs one drink slot on the rack: it makes servings in timed batches and lets the player drag
 * single servings to customers. A tap, meaning a press and release without a drag, queues a batch.
 * CheckDrinkQueue then starts the batch with a loading bar, and BuyDrink refills the stock after
 * drinkTime. A drag spawns a pooled Drink that follows the finger that started it, and releasing
 * it raises OnDrinkDragEnd, which the Drink settles. Slots past a chapter limit stay locked under
 * the lid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Edelweiss.Coroutine;
using PathologicalGames;

public class DrinkSlots : MonoBehaviour {
	
	public GameObject quantityLabel;
	public GameObject queueQuantityLabel;
	public GameObject Lid;
	
	public tk2dTextMesh quantityTextMesh;
	
	public bool updateQuantityIsRunning = false;
	public bool checkQueueIsRunning = false;
	
	private GameObject drink;
	private Transform drinkObj;
	
	public int ingredientQuantity;
	private int MaxQuantity;
	private int drinkProfitBonus;
	/// <summary>
	/// -1 means no finger owns a drag. Otherwise it holds the finger that started one, so On_Drag
	/// and On_DragEnd ignore other fingers.
	/// </summary>
	private int ingredientDragIndex = -1;
	
	public GameObject productImage;
	public bool ingredientIsCreated = false;
	public bool isDraggingIngredient = false;
	public bool slotIsPressed = false;
	
	public GameObject rackController;
	public int slotNumber;
	
	private tk2dSprite sprite;
	private string spriteName;
	private string drinkName;
	
	private bool isCreating = false;
	/// <summary>
	/// Queued batches. On_TouchUp adds one only when this is 0, and BuyDrink removes one when a
	/// batch is done.
	/// </summary>
	private int drinkQueueLength = 0;
	private float drinkTime;

	private Vector3 DragPosition;
	private Drink DragDrink;
	private tk2dSprite DragSprite;
	private Vector3 p;

	void Start(){
		
		bool IsLidAppear = false;
		// Chapter 0 locks slots above 3, chapter 1 locks slots above 4 and chapter 2 locks slots
		// above 5. Slot 5 is locked in chapter 1 but open in chapter 2, and other chapters lock no
		// slot.
		if (slotNumber > 3 && SingletonMonoBehaviour<LevelData>.Instance.chapter == 0)
		{
			IsLidAppear = true;
		}
		else if (slotNumber > 4 && SingletonMonoBehaviour<LevelData>.Instance.chapter == 1)
		{
			IsLidAppear = true;
		}else if (slotNumber > 5 && SingletonMonoBehaviour<LevelData>.Instance.chapter == 2)
		{
			IsLidAppear = true;
		}
		
		if (IsLidAppear){
			// A locked slot loses its collider so touches cannot pick it, and its loops do not
			// start here. Its sprite stays null, so OnEnable does not start them either.
			collider.enabled = false;
			quantityLabel.SetActive(false);
			queueQuantityLabel.SetActive(false);
			Lid.SetActive(true);
		}else{
			
			spriteName = "drink_"+SingletonMonoBehaviour<RecipeController>.Instance.drinkNameArray[slotNumber];
			spriteName = spriteName.ToLower();		
			sprite = productImage.GetComponent<tk2dSprite>();
			
			// get the drink sprite to display based on the tier of the drink bought
			for(int i=3; i>=0; i--) {				
				//check from the highest tier first.. if it was bought then this is the tier available
				if (SingletonMonoBehaviour<GameData>.Instance.purchasedDrinks[SingletonMonoBehaviour<LevelData>.Instance.chapter][slotNumber-1, i] == true) {					
					// purchasedDrinks and the tier name use slotNumber-1, while drinkNameArray
					// uses slotNumber. So slot 2 whose best tier is 1 gets drinkName "1_1" and
					// entry 1 of each upgrade table. With no tier bought, MaxQuantity stays 0 and
					// taps queue nothing.
					drinkName = (slotNumber-1)+"_"+i;
					sprite.spriteId = sprite.GetSpriteIdByName(drinkName);
					MaxQuantity = UpgradeItemData.DrinkUpgradeQuantity[i];
					drinkTime = UpgradeItemData.DrinkTime[i];
					drinkProfitBonus = UpgradeItemData.DrinkUpgradeProfit[i];		
					break;
				}
			}
			
			quantityTextMesh = quantityLabel.GetComponent<tk2dTextMesh>();

			this.StartSafeCoroutine(UpdateDrinkQuantity());
			this.StartSafeCoroutine(CheckDrinkQueue());
		}
	}
	
	void OnEnable() {
		EasyTouch.On_TouchDown					+= On_TouchDown;
		EasyTouch.On_TouchUp					+= On_TouchUp;
		EasyTouch.On_Drag						+= On_Drag;
		EasyTouch.On_DragStart					+= On_DragStart;
		EasyTouch.On_DragEnd					+= On_DragEnd;
		EventsManager.onDrinkFinishProcessingE += OnDrinkFinish;
		// Restarts the loops that OnDisable ended; the first time, Start runs them.
		if (sprite != null) {
			this.StartSafeCoroutine(UpdateDrinkQuantity());
			this.StartSafeCoroutine(CheckDrinkQueue());
		}
	}
	
	void OnDisable() {
		EasyTouch.On_TouchDown					-= On_TouchDown;
		EasyTouch.On_TouchUp					-= On_TouchUp;
		EasyTouch.On_Drag						-= On_Drag;
		EasyTouch.On_DragStart					-= On_DragStart;
		EasyTouch.On_DragEnd					-= On_DragEnd;
		EventsManager.onDrinkFinishProcessingE -= OnDrinkFinish;
		// Clearing these flags ends both polling loops at their next check.
		updateQuantityIsRunning = false;
		checkQueueIsRunning = false;
	}
	
	private void On_TouchDown(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			if(!ingredientIsCreated && !SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused){
				slotIsPressed = true;
			}
		}
	}
	
	private void On_TouchUp(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			// A tap queues a batch only when no drag is running, the press began here, the game is
			// not paused, nothing is queued and stock is below the maximum. At 3 of 5 it queues
			// one; at 5 of 5 it only clears the press.
			if(!isDraggingIngredient && slotIsPressed && !SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused && drinkQueueLength == 0) {
				ingredientIsCreated = false;
				slotIsPressed = false;
				if (ingredientQuantity < MaxQuantity){
					drinkQueueLength +=1;
				}
			}
		}
	}
	
	private void On_DragStart(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			
			if(!ingredientIsCreated && ingredientQuantity > 0 && !isCreating && !SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused){
				
				DragPosition = Camera.main.ScreenToWorldPoint( new Vector3(gesture.position.x, gesture.position.y, 175));
				
				//spawn the drink
				drinkObj = PathologicalGames.PoolManager.Pools["drinks"].Spawn("Drinks", DragPosition, transform.rotation);

				slotIsPressed = false;
				
				DragDrink = drinkObj.GetComponent<Drink>();
				
				DragSprite = drinkObj.GetComponent<tk2dSprite>();
				this.StartSafeCoroutine(SetDrink());
				
				ingredientIsCreated = true;
				isDraggingIngredient = true;

				//set the position of the drink to cursor
				ObjToCursor(gesture);
			
				ingredientDragIndex = gesture.fingerIndex;
				
			}
		}
	}
	
	private void On_Drag(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			if(isDraggingIngredient && gesture.fingerIndex == ingredientDragIndex){
				//set the position of the drink to cursor
				ObjToCursor(gesture);
			}
		}
	}
	
	private void On_DragEnd(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			if(isDraggingIngredient && gesture.fingerIndex == ingredientDragIndex){

				// These flags reset at once. ingredientIsCreated is cleared later, by DragEnded or
				// by OnDrinkFinish.
				this.StartSafeCoroutine(DragEnded());
				isDraggingIngredient = false;
				ingredientDragIndex = -1;
			}
		}
	}

	private void ObjToCursor(Gesture gesture){
		p = Camera.main.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, 175));
		if(drinkObj != null){
			drinkObj.transform.position = p;
		}
	}

	IEnumerator DragEnded(){
		EventsManager.OnDrinkDragEnd();
		// Another drag can start no sooner than 0.1 s after release, unless OnDrinkFinish clears
		// the flag first.
		yield return new WaitForSeconds(0.1f);

		ingredientIsCreated = false;
		
	}
	
	IEnumerator SetDrink(){
		yield return new WaitForEndOfFrame();
		DragDrink.drinkName 	= SingletonMonoBehaviour<RecipeController>.Instance.drinkNameArray[slotNumber];
		
		// drinkName here is the tier sprite name set in Start, such as "1_1", not the
		// drinkNameArray entry given to the Drink.
		DragSprite.spriteId = DragSprite.GetSpriteIdByName(drinkName);
		DragDrink.drinkSlot = gameObject;

	}
	
	IEnumerator UpdateDrinkQuantity(){
		updateQuantityIsRunning = true;
		while(updateQuantityIsRunning){
			quantityTextMesh.text = ingredientQuantity.ToString();
			quantityTextMesh.Commit();
			queueQuantityLabel.GetComponent<tk2dTextMesh>().text = drinkQueueLength.ToString();
			queueQuantityLabel.GetComponent<tk2dTextMesh>().Commit();
			if (drinkQueueLength > 1)
			{
				queueQuantityLabel.SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	IEnumerator BuyDrink(){
		yield return new WaitForSeconds(drinkTime);
		// Stock is set to the maximum, not added to, so 2 left of 5 becomes 5.
		ingredientQuantity = MaxQuantity;
		drinkQueueLength -= 1;
		isCreating = false;
		if (SingletonMonoBehaviour<LevelData>.Instance.levelIndex == 0)
		{
			SingletonMonoBehaviour<TutorialController>.Instance.drinkHasCreated = true;
		}
	}
	
	void OnDrinkFinish(){
		ingredientIsCreated = false;
	}

	IEnumerator CheckDrinkQueue(){
		checkQueueIsRunning = true;
		while(checkQueueIsRunning){
			// Only one batch runs at a time: isCreating stays true until BuyDrink finishes, and
			// the lid covers the slot until then.
			if(drinkQueueLength > 0 && !isCreating ) {
				GameObject loadingBarPrefab = Resources.Load("UI/LoadingBar") as GameObject;
				Vector3 p = new Vector3 (transform.position.x, transform.position.y + 50, transform.position.z - 30);
				// The bar is parented to the slot, 50 units above it. It destroys itself when its
				// fill ends after drinkTime.
				GameObject loadingBar = Instantiate(loadingBarPrefab, p, transform.rotation) as GameObject;
				loadingBar.transform.parent = gameObject.transform;
				loadingBar.GetComponent<LoadingBarController>().StartLoading(drinkTime); 
				isCreating = true;
				Lid.SetActive(true);
				this.StartSafeCoroutine(BuyDrink());
				AudioController.Play("make_drink");
			}

			if(!isCreating || drinkQueueLength == 1 || drinkQueueLength == 0) {
				queueQuantityLabel.SetActive(false);
			}

			if(!isCreating && drinkQueueLength == 0) {
				Lid.SetActive(false);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}
}
