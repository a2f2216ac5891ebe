/*
 * Wraps a single Skill reference supplied at construction.
 */
using UnityEngine;

public class RoleBaPingSkillEnterData
{
    public Skill mSkill;
    public RoleBaPingSkillEnterData(Skill skill)
    {
        mSkill = skill;
    }
}
