/*
 * Allied role that takes skill input like the main role and names its object after its role data.
 * During battle it copies live stats from PartnerInfo. On death it only plays the effect and flags
 * itself for removal, without running the base death handling.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class Partner : Role
{
    public Partner(RoleCreateData data) : base(data)
    {
        mSkillInput = new MainRoleSkillInput();
    }
    public override void Build()
    {
        base.Build();
        mRoleGO.name = mRoleBase.Name;
    }

    /// <summary>
    /// 实时更新战斗中的属性
    /// </summary>
    /// <param name="pInfo"></param>
    public void UpdateAttrInBattle(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return;
        }
        // Hp is refilled to the new HpMax, and mRoleBattleAttr is refreshed last so that it sees
        // every updated value.
        mRoleBase.Level = pInfo.Level;
        mRoleBase.HpMax = pInfo.HpMax;
        mRoleBase.Hp = mRoleBase.HpMax;
        mRoleBase.Attack = pInfo.Attack;
        mRoleBase.Defense = pInfo.Defense;
        mRoleBase.Crit = pInfo.Crit;
        mRoleBase.Tough = pInfo.Tough;
        mRoleBattleAttr.UpdateInBattle();
    }

    public override void OnDeadOver()
    {
        PlayDeathEffect();
        mRemoveFromMainLogic = true;
    }
}
