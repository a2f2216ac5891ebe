using System;
using System.Collections.Generic;

public class SkillBattleNotify
{
    private static SkillBattleNotify instance;

    public interface Listener
    {
        void OnSkillForceEnd(SkillChain sch, Skill psk);
        void OnSkillStart(SkillChain sch, Skill psk);
    }

    private List<Listener> listeners = new List<Listener>();

    /// <summary>
    /// Created lazily on first access.
    /// </summary>
    public static SkillBattleNotify Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillBattleNotify();
            }
            return instance;
        }
    }

    /// <summary>
    /// Adding the same listener twice has no effect.
    /// </summary>
    public void AddListener(Listener ls)
    {
        if (!listeners.Contains(ls))
        {
            listeners.Add(ls);
        }
    }

    public void RemoveListener(Listener ls)
    {
        listeners.Remove(ls);
    }

    /// <summary>
    /// Callbacks must not add or remove listeners, because changing the list during foreach throws
    /// InvalidOperationException.
    /// </summary>
    public void NotifySkillStart(SkillChain sc, Skill curS)
    {
        foreach (Listener ls in listeners)
        {
            ls.OnSkillStart(sc, curS);
        }
    }

    public void NotifySkillForceEnd(SkillChain sc, Skill curS)
    {
        foreach (Listener ls in listeners)
        {
            ls.OnSkillForceEnd(sc, curS);
        }
    }
}
