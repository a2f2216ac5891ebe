/*
 * Keeps at most one skill per Id. Adding a skill with an existing Id replaces the old entry and
 * moves it to the end of the list. When asked, it announces the change as an add or as an update
 * carrying both old and new skills.
 */
using UnityEngine;

using System.Collections.Generic;

public class SkillList  {

	public List<Skill> skillList = new List<Skill>();

    public void AddAndUpdateSkill(Skill skill, bool needNotify = false)
    {
        // isNew is true when the id is new; false means an existing skill was replaced.
        bool isNew = true;
        Skill old = null;
        // Only the first skill with a matching Id is found and replaced.
        foreach (Skill s in skillList)
        {
            if (s.Id == skill.Id)
            {
                old = s;
                break;
            }
        }
        if (old != null)
        {
            skillList.Remove(old);
            isNew = false;
        }
        // Appended at the end, so updating a skill changes its position in the list.
        skillList.Add(skill);
        if (needNotify)
        {
            if (isNew)
            {
                SkillNotify.Instance.OnSkillAdd(skill);
            }
            else
            {
                // The replaced skill is passed so listeners can compare old and new.
                SkillNotify.Instance.OnSkillUpdate(old, skill);
            }
        }
    }
}
