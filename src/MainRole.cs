/*
 * Player-controlled role that reads attacks from a MainRoleSkillInput. It renames its object to
 * RoleSelf after building, updates the input each frame, and hands messages to its state machine.
 */
using UnityEngine;

public class MainRole : Role
{
    public int mLastLobbySceneId = 0;

    public MainRole(RoleCreateData data)
        : base(data)
    {
        mSkillInput = new MainRoleSkillInput();
    }
    public override void Build()
    {
        base.Build();
        mRoleGO.name = "RoleSelf";
    }
    public override void Update()
    {
        base.Update();
        if (mSkillInput!= null) mSkillInput.Update();
    }

    public override void OnDeadOver()
    {
    }
    
    public override bool HandleMessage(Telegram telegram)
    {
        return fsm.HandleMessage(telegram);
    }
}
