/*
 * Process-wide broadcaster for skill start and forced end. Each listener is registered once, with
 * duplicates ignored, and each notify calls every registered listener in registration order.
 */
using System;
using System.Collections.Generic;

public class SkillBattleNotify
{
    private static SkillBattleNotify instance;

    public interface Listener
    {
        void OnSkillForceEnd(SkillChain sc, Skill curSkill);
        void OnSkillStart(SkillChain sc, Skill curSkill);
    }

    private List<Listener> listeners = new List<Listener>();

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

    public void NotifySkillStart(SkillChain sc, Skill curSkill)
    {
        // Listeners must not add or remove listeners inside a callback, since changing the list
        // during this foreach throws InvalidOperationException.
        foreach (Listener ls in listeners)
        {
            ls.OnSkillStart(sc, curSkill);
        }
    }

    public void NotifySkillForceEnd(SkillChain sc, Skill curSkill)
    {
        foreach (Listener ls in listeners)
        {
            ls.OnSkillForceEnd(sc, curSkill);
        }
    }
}
