/*
 * Runs the ocha slot, whose stock is bought with diamonds and saved through GameData instead of
 * being made in timed batches. Awake loads the saved count, and Start copies it into
 * ingredientQuantity. Dragging spawns a pooled Drink as the drink slots do, and a served ocha
 * calls ReduceOchaQuantity, which writes the count back. When stock runs out, OchaClicked pauses
 * the game on a popup where BuyOcha refills it. An active ocha boost swaps in an unlimited count
 * and skips saving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Edelweiss.Coroutine;
using PathologicalGames;

public class Ocha: MonoBehaviour {
	
	public GameObject quantityLabel;
	public tk2dTextMesh quantityTextMesh;
	public bool updateQuantityIsRunning = false;
	public bool checkQueueIsRunning = false;
	private GameObject drink;
	private Transform drinkObj;
	public int ingredientQuantity;

	public GameObject productImage;
	public bool ingredientIsCreated = false;
	public bool isDraggingIngredient = false;
	public bool slotIsPressed = false;

	public GameObject rackController;
	public int slotNumber;
	
	private tk2dSprite sprite;
	private string spriteName;

	private bool isCreating = false;
	private int drinkQueueLength = 0;
	private int ingredientDragIndex = -1;
	public GameObject BuyButton;
	public GameObject PopUpOchaScreen;

	/// <summary>
	/// Diamonds spent per refill of 10.
	/// </summary>
	int OchaPrice = 2;
	private Ray DragRay;
	private RaycastHit DragHit;

	private Vector3 DragPosition;
	private Drink DragDrink;
	private tk2dSprite DragSprite;
	
	void Awake() {
		SingletonMonoBehaviour<GameData>.Instance.LoadOcha();
		// The buy button is hidden while saved stock remains. ReduceOchaQuantity shows it again
		// when stock reaches 0.
		if (SingletonMonoBehaviour<GameData>.Instance.OchaQuantity > 0) {
			BuyButton.SetActive(false);
		}

	}

	void Start(){

		spriteName = "drink_"+SingletonMonoBehaviour<RecipeController>.Instance.drinkNameArray[slotNumber];
		spriteName = spriteName.ToLower();		
		sprite = productImage.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
		
		quantityTextMesh = quantityLabel.GetComponent<tk2dTextMesh>();
		// Stock starts from the saved count each time the slot starts.
		ingredientQuantity = SingletonMonoBehaviour<GameData>.Instance.OchaQuantity;
		this.StartSafeCoroutine(UpdateDrinkQuantity());
	}

	void OnEnable() {
		EasyTouch.On_Drag						+= On_Drag;
		EasyTouch.On_DragStart					+= On_DragStart;
		EasyTouch.On_DragEnd					+= On_DragEnd;
		EventsManager.onUpdateOchaE				+= UpdateOcha;
		EventsManager.onDrinkFinishProcessingE	+= OnDrinkFinish;
		// Restarts the polling that OnDisable ended; the first time, Start runs it.
		if (sprite != null) {
			this.StartSafeCoroutine(UpdateDrinkQuantity());
		}
	}
	
	void OnDisable() {
		EasyTouch.On_Drag						-= On_Drag;
		EasyTouch.On_DragStart					-= On_DragStart;
		EasyTouch.On_DragEnd					-= On_DragEnd;
		EventsManager.onUpdateOchaE				-= UpdateOcha;
		EventsManager.onDrinkFinishProcessingE	-= OnDrinkFinish;
		updateQuantityIsRunning = false;
	}

	private void On_DragStart(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			if(!ingredientIsCreated && ingredientQuantity > 0 && !SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused){

				DragPosition = Camera.main.ScreenToWorldPoint( new Vector3(gesture.position.x, gesture.position.y, 175));
				
				//spawn the drink
				drinkObj = PathologicalGames.PoolManager.Pools["drinks"].Spawn("Drinks", DragPosition, transform.rotation);

				DragDrink = drinkObj.GetComponent<Drink>();
				DragSprite = drinkObj.GetComponent<tk2dSprite>();
				// Unlike DrinkSlots, the name, sprite and slot are set at once rather than at the
				// end of the frame.
				DragDrink.drinkName = SingletonMonoBehaviour<RecipeController>.Instance.drinkNameArray[slotNumber];
				DragSprite.spriteId = DragSprite.GetSpriteIdByName(spriteName);
				DragDrink.drinkSlot = gameObject;
				
				ingredientIsCreated = true;
				
			}

			//set the position of the drink to cursor
			ObjToCursor(gesture);

			// These lines run for every drag that starts on this slot, whether or not a drink was
			// spawned.
			ingredientDragIndex = gesture.fingerIndex;
			isDraggingIngredient = true;
			slotIsPressed = false;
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

	private void ObjToCursor(Gesture gesture){
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, 175));
		if(drinkObj != null){
			drinkObj.transform.position = p;
		}
	}
	
	private void On_DragEnd(Gesture gesture){
		if(gesture.pickedObject == gameObject){
			if(isDraggingIngredient && gesture.fingerIndex == ingredientDragIndex){
				
				this.StartSafeCoroutine(DragEnded());
				isDraggingIngredient = false;
				ingredientDragIndex = -1;
			}
		}
	}
	
	IEnumerator DragEnded(){
		EventsManager.OnDrinkDragEnd();
		yield return new WaitForSeconds(0.1f);
			
		// The next drag can begin 0.1 s after release, or sooner if OnDrinkFinish clears the flag.
		ingredientIsCreated = false;
			
		
	}

	/// <summary>
	/// Polls every 0.1 s instead of updating the label at each change; it stops when the object is
	/// disabled and starts again when it is enabled.
	/// </summary>
	IEnumerator UpdateDrinkQuantity(){
		updateQuantityIsRunning = true;
		while(updateQuantityIsRunning){
			quantityTextMesh.text = ingredientQuantity.ToString();
			quantityTextMesh.Commit();
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	void OchaClicked()
	{
		//open popupReloadingBar
		if (ingredientQuantity <= 0 && !SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused 
		    && SingletonMonoBehaviour<LevelController>.Instance.gameIsStarted) 
		{
			//pause game
			SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused = true;

			PopUpOchaScreen.SetActive(true);
		}
	}

	void CloseOchaScreen()
	{
		//close button
		PopUpOchaScreen.SetActive(false);
		SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused = false;
	}

	void BuyOcha()
	{
		//close popup
		if (ingredientQuantity <= 0)
		{
			// A purchase needs empty stock and at least OchaPrice diamonds: 5 diamonds become 3
			// and stock becomes 10. Without enough diamonds, only a sound plays and the popup
			// stays open.
			if (SingletonMonoBehaviour<GameData>.Instance.diamond >= OchaPrice)
			{
				AudioController.Play("money");
				ingredientQuantity = 10;
				SingletonMonoBehaviour<GameData>.Instance.OchaQuantity = 10;
				SingletonMonoBehaviour<GameData>.Instance.AddDiamond(-OchaPrice);
				BuyButton.SetActive(false);
				// With the boost on, the count is not saved.
				if(!SingletonMonoBehaviour<LevelController>.Instance.ochaBoostEnabled){
					SingletonMonoBehaviour<GameData>.Instance.SaveOcha();
				}
				PopUpOchaScreen.SetActive(false);
				SingletonMonoBehaviour<LevelController>.Instance.gameIsPaused = false;
			}
			else
			{
				AudioController.Play ("wrong_sound");
			}
		
		}		
	}

	public void ReduceOchaQuantity()
	{
		// Each serve writes the count back to GameData, and going from 1 to 0 brings back the buy
		// button.
		ingredientQuantity -= 1;
		SingletonMonoBehaviour<GameData>.Instance.OchaQuantity = ingredientQuantity;
		if (ingredientQuantity <= 0)
		{
			BuyButton.SetActive(true);
		}
		if(!SingletonMonoBehaviour<LevelController>.Instance.ochaBoostEnabled){
					SingletonMonoBehaviour<GameData>.Instance.SaveOcha();
		}
	}

	void OnDrinkFinish(){
		ingredientIsCreated = false;
	
	}	

	private void UpdateOcha()
	{
		// With the boost off this handler does nothing. With it on, the slot shows the unlimited
		// sprite and hides the count label.
		if(SingletonMonoBehaviour<LevelController>.Instance.ochaBoostEnabled){
				sprite.spriteId = sprite.GetSpriteIdByName("unlimited_ocha");
				ingredientQuantity = 99999; // we set this higher so that the track wouldnt interfere with it
				quantityLabel.SetActive(false);
			}
	}
}
