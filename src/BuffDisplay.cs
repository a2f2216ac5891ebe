/*
 * Mirrors a role's buffs onto a fixed row of icons. Slot i shows the role's buff at index i.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗中角色的buffdisplay
/// </summary>
public class BuffDisplay : MonoBehaviour {
    public Image[] mBuffIcon;

    public void Display(Role target)
    {
        // Only as many buffs as there are icons are shown. Slots with no buff at their index are
        // hidden.
        for (int i = 0; i < mBuffIcon.Length; ++i)
        {
            Buff buff = target.mBuffManager.GetBuffByIndex(i);
            if (buff != null)
            {
                mBuffIcon[i].gameObject.SetActive(true);
                mBuffIcon[i].sprite = AssetUtility.GetItemIcon(buff.mIcon);
            }
            else
            {
                mBuffIcon[i].gameObject.SetActive(false);
            }
        }
    }
}
