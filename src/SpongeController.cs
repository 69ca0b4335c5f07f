/*
 * Moves a sponge to the touch point while a dirty bowl is in the sink. While the sponge overlaps
 * the bowl, each drag step longer than minDelta pixels lowers dirtiness by one and plays a scrub
 * sound. Releasing the touch marks the bowl clean once its dirtiness phase is zero, then parks the
 * sponge away from the bowl.
 */
using UnityEngine;

public class SpongeController : MonoBehaviour {
	public GameObject objCamera;
	public float minDelta = 60.0f;
	
	private bool isHittingBowl;
	private Vector2 lastPos;
	private Vector3 spongePosition;
	
	void OnEnable() {
		//subscribe to events
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable() {
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
	
	void On_DragStart(Gesture gesture) {
		lastPos = gesture.position;
	}
	
	void On_Drag(Gesture gesture) {
		// Distance is measured from the previous drag event, not the drag start, so each single
		// event must move more than minDelta pixels to scrub; at phase 0 dirtiness stops dropping
		// but the sound still plays.
		if(isHittingBowl && Vector2.Distance(gesture.position, lastPos) > minDelta) {
			if(SinkController.Instance.bowl.GetComponent<PlateController>().dirtinessPhase > 0)
				EventsManager.OnUpdateDirtiness(-1);
			
			AudioController.Play("scrub_bowl");
		}
		lastPos = gesture.position;
	}
	
	void On_TouchDown(Gesture gesture) {
		if(DishesController.Instance.gameIsPaused)
		{
			return;
		}
		
		if(DishesController.Instance.bowlInSink && !DishesController.Instance.bowlIsClean) {
			spongePosition = Camera.main.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, 205.0f));
			transform.position = spongePosition;
		}
	}
	
	void On_TouchUp(Gesture gesture) {
		if(DishesController.Instance.gameIsPaused)
		{
			return;
		}
			
		if(DishesController.Instance.bowlInSink) {
			if(SinkController.Instance.bowl.GetComponent<PlateController>().dirtinessPhase == 0)
				DishesController.Instance.bowlIsClean = true;
			
			gameObject.GetComponent<TrailRenderer>().enabled = false;
			// Sends the sponge to screen y 1000 at the same depth, away from the bowl; the trail
			// is turned off first so no streak is drawn.
			spongePosition = Camera.main.ScreenToWorldPoint(new Vector3(gesture.position.x, 1000, 205.0f));
			transform.position = spongePosition;
		}
	}
	
	void OnTriggerEnter(Collider col) {
		// Only the "Bowl" sets the flag, and only its exit clears it.
		if(col.gameObject.CompareTag("Bowl"))
			isHittingBowl = true;
	}
	
	void OnTriggerExit(Collider col) {
		if(col.gameObject.CompareTag("Bowl"))
			isHittingBowl = false;
	}
}
