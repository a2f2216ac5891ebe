/*
 * Developer toggle that holds the controlled partner's HP, max HP, attack and defense at 99999 on
 * every LateUpdate while mSwitch is on. Turning the switch off restores the partner's battle
 * attributes once, from PlayerSelf's stored partner info, on the frame the switch changes.
 */
using UnityEngine;

public class Whosyourdaddy : MonoBehaviour
{
    public bool mSwitch;

    private bool IsEnabled;

	// Use this for initialization
	void Start ()
    {
	
	}

    void LateUpdate()
    {
        if (mSwitch != IsEnabled)
        {
            IsEnabled = mSwitch;
            if (!IsEnabled)
            {
                Partner role = RoleUtility.GetCurControlPartner();

                if (null != role)
                {
                    role.UpdateAttrInBattle(PlayerSelf.Instance.GetPartnerInfo(role.EId));
                }
            }
        }
    
        if (IsEnabled)
        {
            Partner role = RoleUtility.GetCurControlPartner();

            if (null != role)
            {
                role.mRoleBattleAttr.HpMax = 99999;
                role.mRoleBattleAttr.Hp = 99999;
                role.mRoleBattleAttr.Attack = 99999;
                role.mRoleBattleAttr.Defense = 99999;
            }
        }
    }
}
