/*
 * Lazily created singleton that passes skill add and update events on to registered listeners.
 * AddListener ignores a listener already present, so each registered listener gets each event
 * once. Events go out in registration order.
 */
using System;
using System.Collections.Generic;


public class SkillNotify
{
    public interface Listener
    {
        void OnSkillAdd(Skill skill);
        void OnSkillUpdate(Skill oldSkill, Skill newSkill);
    }

    private static SkillNotify instance;
    public static SkillNotify Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillNotify();
            }
            return instance;
        }
    }

    private List<Listener> lstListener = new List<Listener>();

    public void AddListener(Listener ls)
    {
        // The Contains check keeps one entry per listener.
        if (!lstListener.Contains(ls))
        {
            lstListener.Add(ls);
        }
    }

    public void RemoveListener(Listener ls)
    {
        // Removing a listener that is not registered does nothing.
        lstListener.Remove(ls);
    }


    public void OnSkillAdd(Skill skill)
    {
        foreach (Listener ls in lstListener)
        {
            ls.OnSkillAdd(skill);
        }
    }

    public void OnSkillUpdate(Skill oldSkill, Skill newSkill)
    {
        foreach (Listener ls in lstListener)
        {
            ls.OnSkillUpdate(oldSkill, newSkill);
        }
    }
}
