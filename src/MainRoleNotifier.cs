/*
 * Lazily created singleton that passes level and VIP changes of the main role to registered
 * listeners, in registration order.
 */
using System;
using System.Collections.Generic;

public class MainRoleNotifier
{
    public interface Listener
    {
        void OnLevelChange(int oldLevel, int newLevel);
        void OnVipChange(Role role);
    }

    private static MainRoleNotifier instance;
    public static MainRoleNotifier Instance
    {
        get
        {
            if (instance == null) instance = new MainRoleNotifier();

            return instance;
        }
    }

    public List<Listener> listeners = new List<Listener>();

    /// <summary>
    /// Duplicates are ignored, so each listener is called once per notice.
    /// </summary>
    public void AddListener(Listener listener)
    {
        if (listeners.Contains(listener) == false) listeners.Add(listener);
    }
    public void RemoveListener(Listener listener)
    {
        listeners.Remove(listener);
    }
    public void NotifyLevelChange(int oldLevel, int newLevel)
    {
        // Null entries are skipped. Listeners must not add or remove themselves inside a callback,
        // because changing the list during foreach throws.
        foreach(Listener listener in listeners)
        {
            if (null != listener) listener.OnLevelChange(oldLevel, newLevel);
        }
    }
    public void NotifyVipChange(Role role)
    {
        foreach (Listener listener in listeners)
        {
            if (null != listener) listener.OnVipChange(role);
        }
    }
}
