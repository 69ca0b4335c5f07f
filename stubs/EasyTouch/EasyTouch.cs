// Stand-in for EasyTouch: fingers put down, moved and lifted by the host or a test; the picked object is the one under the finger at touch-down.
using UnityEngine;

public class Gesture
{
	public GameObject pickedObject;
	public Vector2 position;
	public int fingerIndex;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void TouchHandler(Gesture gesture);
	public static event TouchHandler On_TouchDown, On_TouchUp, On_Drag, On_DragStart, On_DragEnd;
	static GameObject[] picked = new GameObject[10];
	static bool[] down = new bool[10], dragging = new bool[10];

	static Gesture At(Vector2 position, int finger) { return new Gesture { pickedObject = picked[finger], position = position, fingerIndex = finger }; }

	/// <summary>Host and tests: a finger (the first unless named) touches the screen at a point.</summary>
	public static void FingerDown(Vector2 position, int finger = 0)
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		picked[finger] = cam != null && Physics.Raycast(cam.ScreenPointToRay(position), out hit, cam.farClipPlane) ? hit.collider.gameObject : null;
		down[finger] = true; dragging[finger] = false;
		On_TouchDown?.Invoke(At(position, finger));
	}

	public static void FingerMove(Vector2 position, int finger = 0)
	{
		if (!down[finger]) return;
		if (!dragging[finger]) { dragging[finger] = true; On_DragStart?.Invoke(At(position, finger)); }
		else On_Drag?.Invoke(At(position, finger));
	}

	public static void FingerUp(Vector2 position, int finger = 0)
	{
		if (!down[finger]) return;
		down[finger] = false;
		if (dragging[finger]) On_DragEnd?.Invoke(At(position, finger));
		dragging[finger] = false;
		On_TouchUp?.Invoke(At(position, finger));
	}
}
