/*
 * Boss role that names its scene object "Boss" and hides its health bar after the base build;
 * death handling is left to Role.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class Boss : Role
{
    public Boss(RoleCreateData data) : base(data)
    {
        
    }
    public override void Build()
    {
        base.Build();
        mRoleGO.name = "Boss";
        SetHpVisible(false);
    }
    public override void OnDeadOver()
    {
        base.OnDeadOver();
    }
}
