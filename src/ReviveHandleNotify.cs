/*
 * A lazily created singleton that tells registered Listener objects whether a revive succeeded.
 * Registration is deduplicated, so repeated AddListener calls do not cause repeated callbacks.
 * NotifyReviveResult walks the list from its end, so a listener may unregister itself during
 * OnReviveResult without the remaining listeners shifting past the loop.
 */
using System;
using System.Collections.Generic;

public class ReviveHandleNotify
{
    private static ReviveHandleNotify instance;
    private List<Listener> listeners = new List<Listener>();

    public static ReviveHandleNotify Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ReviveHandleNotify();
            }
            return instance;
        }
    }

    public void NotifyReviveResult(bool isSucc)
    {
        for (int i = listeners.Count - 1; i >= 0; --i)
        {
            listeners[i].OnReviveResult(isSucc);
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    /// <summary>
    /// Drops every registration, including ones from objects that never called RemoveListener.
    /// </summary>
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
        void OnReviveResult(bool isSucc);
    }
}
