/*
 * A lazily created singleton that reports skill upgrades, as a skill-chain id and its PartnerInfo,
 * to every registered Listener. Registrations are deduplicated by the list's equality check.
 * Delivery is a forward foreach over the live list, so adding or removing a listener from inside
 * OnSkillUpgrade throws InvalidOperationException and ends the broadcast.
 */
using System;
using System.Collections.Generic;

public class SkillUpdateNotify
{

    private static SkillUpdateNotify instance;
    private List<Listener> listeners = new List<Listener>();

    public static SkillUpdateNotify Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillUpdateNotify();
            }
            return instance;
        }
    }

    public void NotifySkillUpdate(int scId, PartnerInfo pInfo)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnSkillUpgrade(scId, pInfo);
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
        void OnSkillUpgrade(int scId, PartnerInfo pInfo);
    }
}
