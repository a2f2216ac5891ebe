using UnityEngine;

public class QuickForPC : MonoBehaviour {
    public bool IsEnable = true;
    private KeyCode[] keyCodes = new KeyCode[]{KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.U, KeyCode.I, KeyCode.O};
	void Start () {
        IsEnable = false;
	}

    void LateUpdate()
    {
        if (!IsEnable)
        {
            return;
        }
        Partner role = RoleUtility.GetCurControlPartner();

        if (Input.GetKeyDown(KeyCode.M) && role != null)
        {
            RoleStateBase roleStateBase = role.fsm.CurrentState as RoleStateBase;
            roleStateBase.mAniControl.StopAll();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            DelegateEventHandle.HitBreakTestNotify();
        }

        if (role  != null && role.mSkillInput != null)
        {
            MainRoleSkillInput input = role.mSkillInput as MainRoleSkillInput;
            if (input != null)
            {
                int len = keyCodes.Length;
                for (int i = 0; i < len; i++)
                {
                    // Every slot is written every frame, so each key reads down only on the frame
                    // it was pressed and up on all other frames.
                    if (Input.GetKeyDown(keyCodes[i]))
                    {
                        input.SetAttackKeyDownInPC(i, true, Direction.Right);
                    }
                    else
                    {
                        input.SetAttackKeyDownInPC(i, false, Direction.Right);
                    }
                }
            }
        }
    }
}
