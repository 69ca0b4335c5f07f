using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The popup (UI/PopUpScreen): shows the text of the next notification and one button per entry,
/// each answering with its action. The caller destroys the popup.
/// </summary>
public class PopUpController : MonoBehaviour
{
	public tk2dTextMesh text;
	public GameObject buttons;
	bool shown;

	void OnEnable()
	{
		EventsManager.onNotificationE += OnNotification;
	}

	void OnDisable()
	{
		EventsManager.onNotificationE -= OnNotification;
	}

	void OnNotification(string message, Dictionary<string, string> buttonAndAction)
	{
		if (shown)
			return;
		shown = true;
		text.text = message;
		text.Commit();

		float x = -100f * (buttonAndAction.Count - 1);
		foreach (KeyValuePair<string, string> entry in buttonAndAction)
		{
			GameObject button = new GameObject(entry.Key);
			button.transform.parent = buttons.transform;
			button.transform.localPosition = new Vector3(x, 0, -1);
			x += 200f;
			button.AddComponent<PopUpButton>().action = entry.Value;
			tk2dButton press = button.AddComponent<tk2dButton>();
			press.targetObject = button;
			press.messageName = "OnPress";
		}
	}
}
