/// <summary>
/// The handler type that NotificationDelegCenter stores per event name and calls on dispatch.
/// </summary>
public delegate void OnNotificationDelegate(Notification note);
