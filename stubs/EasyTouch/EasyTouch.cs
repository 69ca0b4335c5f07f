// Stand-in for EasyTouch: one finger put down, moved and lifted by the host or a test; the picked object is the one under the finger at touch-down.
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
	static GameObject picked;
	static bool down, dragging;

	static Gesture At(Vector2 position) { return new Gesture { pickedObject = picked, position = position }; }

	/// <summary>Host and tests: the finger touches the screen at a point.</summary>
	public static void FingerDown(Vector2 position)
	{
		Camera cam = Camera.main;
		RaycastHit hit;
		picked = cam != null && Physics.Raycast(cam.ScreenPointToRay(position), out hit, cam.farClipPlane) ? hit.collider.gameObject : null;
		down = true; dragging = false;
		On_TouchDown?.Invoke(At(position));
	}

	public static void FingerMove(Vector2 position)
	{
		if (!down) return;
		if (!dragging) { dragging = true; On_DragStart?.Invoke(At(position)); }
		else On_Drag?.Invoke(At(position));
	}

	public static void FingerUp(Vector2 position)
	{
		if (!down) return;
		down = false;
		if (dragging) On_DragEnd?.Invoke(At(position));
		dragging = false;
		On_TouchUp?.Invoke(At(position));
	}
}
