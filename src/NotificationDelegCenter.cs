/*
 * A single shared event hub: listeners register delegates under a name, and dispatchEvent calls
 * whatever is stored under that name with the note, doing nothing when the name has no listeners.
 * Several adds under one name combine into one multicast delegate, and removing a name drops every
 * delegate registered under it at once.
 */
using System.Collections.Generic;

public class NotificationDelegCenter
{
    private static NotificationDelegCenter instance;

    private Dictionary<string, OnNotificationDelegate> listeners = new Dictionary<string, OnNotificationDelegate>();

    public static NotificationDelegCenter getInstance()
    {
        if (instance == null)
        {
            instance = new NotificationDelegCenter();
        }
        return instance;
    }

    public void addEventListener(string name, OnNotificationDelegate deleg)
    {
        OnNotificationDelegate old;
        listeners.TryGetValue(name, out old);
        // For a new name TryGetValue leaves old null, and null plus deleg is just deleg.
        listeners[name] = old + deleg;
    }

    public void removeEventListener(string name)
    {
        listeners.Remove(name);
    }

    public void dispatchEvent(string name, Notification note)
    {
        OnNotificationDelegate deleg;
        if (listeners.TryGetValue(name, out deleg))
        {
            deleg(note);
        }
    }
}
