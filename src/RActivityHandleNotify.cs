/*
 * A lazily created singleton that broadcasts activity updates, a type plus a success flag, to
 * registered Listener objects. AddListener ignores a listener that is already registered, so each
 * one is called once per notification. Notification runs from the last listener to the first, so a
 * listener can remove itself inside its callback without another listener being skipped. A
 * listener added during a notification is not called until the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class RActivityHandleNotify
{

    private static RActivityHandleNotify instance;
    private List<Listener> listeners = new List<Listener>();

    public static RActivityHandleNotify Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RActivityHandleNotify();
            }
            return instance;
        }
    }

    public void NotifyRActivityUpdate(RActivityType type, bool success)
    {
        // Counting down keeps the indices still to visit stable when the current entry is removed.
        for (int i = listeners.Count - 1; i >= 0; --i)
        {
            listeners[i].OnRActivityUpdate(type, success);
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
        // Matching uses the list's equality check, so the same reference registered once is
        // removed once.
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }


    public interface Listener
    {
        void OnRActivityUpdate(RActivityType type, bool success);
    }
}
