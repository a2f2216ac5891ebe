/*
 * A lazily created singleton that announces each finished role creation to registered Listener
 * objects. AddListener skips duplicates. Notification uses a forward foreach over the live list,
 * so a listener that adds or removes a registration inside OnRoleCreateComplete makes the
 * enumeration throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;

public class RoleBuildNotify
{

    private static RoleBuildNotify instance;
    private List<Listener> listeners = new List<Listener>();

    public static RoleBuildNotify Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoleBuildNotify();
            }
            return instance;
        }
    }

    /// <summary>
    /// RoleManager calls this for bosses and partners.
    /// </summary>
    public void NotifyPlayerBuild(Role role)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnRoleCreateComplete(role);
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    public void RemoveAllListeners()
    {
        listeners.Clear();
    }

    public void RemoveListener(Listener listener)
    {
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }


    public interface Listener
    {
        void OnRoleCreateComplete(Role role);
    }

}
