/*
 * Lets a touch on this slot object pull out the single tagged bowl, drag it with one finger, and
 * either drop it into the sink or send it back. A press places the bowl under the finger and shows
 * its sprite. The drag that starts on the slot binds one finger index, and only that finger can
 * move or release the bowl. On release, the sink controller's bowlEnteredSink flag decides the
 * outcome: a fixed sink position plus flags on the dishes and sink controllers, or a reset to the
 * origin with the sprite hidden. An enabled MeshRenderer on the sprite is also what marks the bowl
 * as being out.
 */
using UnityEngine;

public class BowlSpawner : MonoBehaviour
{
    public GameObject objPlate;
    public GameObject bowl;

    bool slotIsPressed;
    bool isDraggingBowl;
    bool bowlIsCreated;

    /// <summary>
    /// Finger that owns the current drag; -1 means none, so drag and release events from other
    /// fingers are ignored.
    /// </summary>
    private int bowlDragIndex = -1;

    /// <summary>
    /// Last world point under the finger; SpawnBowl reads it, so On_TouchDown sets it before
    /// calling SpawnBowl.
    /// </summary>
    private Vector3 p;

    void Start()
    {
        // Replaces any bowl assigned in the Inspector with the object tagged Bowl; every later
        // method dereferences this bowl.
        bowl = GameObject.FindGameObjectWithTag("Bowl");
    }

    // Register All Events
    void OnEnable()
    {
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_Drag += OnDragging;
        EasyTouch.On_DragStart += OnDraggingStart;
        EasyTouch.On_DragEnd += OnDraggingEnd;
    }

    // UnRegister All Events
    void OnDisable()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;

        EasyTouch.On_Drag -= OnDragging;
        EasyTouch.On_DragStart -= OnDraggingStart;
        EasyTouch.On_DragEnd -= OnDraggingEnd;

    }

    void On_TouchDown(Gesture gesture)
    {
        if (gesture.pickedObject == this.gameObject && !SingletonMonoBehaviour<DishesController>.Instance.gameIsPaused) {
            // A z of 210 is the distance in front of the camera at which the screen point is
            // projected, so the bowl lands on that depth plane.
            p = Camera.main.ScreenToWorldPoint (new Vector3 (gesture.position.x, gesture.position.y, 210));
            slotIsPressed = true;
            bowlIsCreated = true;
            SpawnBowl ();
        }
    }

    void On_TouchUp(Gesture gesture)
    {
        // Another finger lifting leaves the bowl being dragged alone.
        if (isDraggingBowl && gesture.fingerIndex != bowlDragIndex)
            return;
        // A bowl that did not reach the sink goes back to the origin, hidden; a bowl in the sink
        // stays where OnDraggingEnd put it.
        if(!SingletonMonoBehaviour<SinkController>.Instance.bowlEnteredSink)
        {
            bowl.transform.position = new Vector3 (0, 0, 0);
			bowl.GetComponent<PlateController>().objSprite.GetComponent<MeshRenderer>().enabled = false;
        }
        // Clearing all state here ends a press that never became a drag, as well as a finished
        // drag.
        slotIsPressed = false;
        bowlIsCreated = false;
        isDraggingBowl = false;
        bowlDragIndex = -1;

    }

    void OnDraggingStart(Gesture gesture)
    {
        // The drag must begin on the slot after a press; clearing slotIsPressed stops a second
        // drag start from binding another finger.
        if (slotIsPressed && gesture.pickedObject == this.gameObject) // if pressed on scroll slot and started dragging, the object is picke!
        {
            ObjToCursor(gesture);
            bowlDragIndex = gesture.fingerIndex;
            isDraggingBowl = true;
            slotIsPressed = false;
        }
    }

    void OnDragging(Gesture gesture)
    {
        if (isDraggingBowl && gesture.fingerIndex == bowlDragIndex)
        {
            ObjToCursor(gesture);
        }
    }

    void ObjToCursor(Gesture gesture)
    {
        p = Camera.main.ScreenToWorldPoint(new Vector3(gesture.position.x, gesture.position.y, 210));
        if (bowl != null)
        {
            bowl.transform.position = p;
        }
    }

    void OnDraggingEnd(Gesture gesture)
    {
        if (isDraggingBowl && gesture.fingerIndex == bowlDragIndex)
        {

            //Check if bowlEnteredSink

            if(SingletonMonoBehaviour<SinkController>.Instance.bowlEnteredSink)
            {
                // Fixed resting spot in the sink; the bowl reference is also handed to the sink
                // controller, and the dishes controller's bowlInSink flag is set.
                Vector3 pos = new Vector3(0, -80, 200);
                bowl.transform.position = pos;
                
                SingletonMonoBehaviour<DishesController>.Instance.bowlInSink = true;
                SingletonMonoBehaviour<SinkController>.Instance.bowl = bowl;
                
                //play audio
                AudioController.Play("place_bowl");
            }
            else
            {
                Vector3 pos = new Vector3(0, 0, 0);
                bowl.transform.position = pos;
                bowl.GetComponent<PlateController>().objSprite.GetComponent<MeshRenderer>().enabled = false;
            }

            isDraggingBowl = false;
            bowlDragIndex = -1;
        }
    }

    void SpawnBowl()
    {
		// Only a hidden bowl is moved and shown, so pressing the slot while the bowl is already
		// out leaves it where it is.
		if (!bowl.GetComponent<PlateController>().objSprite.GetComponent<MeshRenderer>().enabled)
		{
        	bowl.transform.position = p;
        	bowl.GetComponent<PlateController>().objSprite.GetComponent<MeshRenderer>().enabled = true;
		}
    }
}
