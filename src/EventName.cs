/// <summary>
/// Notification types posted through EventsManager.PostNotification.
/// </summary>
public class EventName
{
	public const int OnShareSuccess = 0;
}
