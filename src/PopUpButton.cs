using UnityEngine;

/// <summary>
/// A popup button: pressing it answers the notification with its action.
/// </summary>
public class PopUpButton : MonoBehaviour
{
	public string action;

	void OnPress()
	{
		AudioController.Play("button_select");
		EventsManager.OnNotificationAction(action);
	}
}
