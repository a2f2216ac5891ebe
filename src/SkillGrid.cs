/*
 * Shows one skill chain as a clickable icon with optional name and level text, and reports clicks
 * to its RoleAttrAndSkill owner. SetSkill stores the chain and redraws. A null chain makes the
 * icon fully transparent and hides both texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillGrid : MonoBehaviour
{
    public Image mTouch;
    public Image mIcon;
    public Text mName;
    public Text mLevel;

    private RoleAttrAndSkill mBelongTo;
    private SkillChain mSkillChain;

    void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = this.OnSkillGridClick;
    }

    public void Init(RoleAttrAndSkill owner)
    {
        mBelongTo = owner;
    }

    /// <summary>
    /// With showInfo false the icon stays but the name and level are hidden.
    /// </summary>
    public void SetSkill(SkillChain sc, bool showInfo = true)
    {
        mSkillChain = sc;
        Display(showInfo);
    }

    private void Display(bool showInfo)
    {
        if (mSkillChain != null)
        {
            mIcon.sprite = BattleResMgr.Instance.GetUISprite(mSkillChain.mIcon);
            mIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            if (showInfo)
            {
                mName.text = mSkillChain.mName;
                mName.enabled = true;
                mLevel.enabled = true;
                // Rich text colours the level number.
                mLevel.text = string.Format("LV:<color=#720000ff>{0}</color>", mSkillChain.mLevel);
            }
            else
            {
                mName.enabled = false;
                mLevel.enabled  = false;
            }
   
        }
        else
        {
            mIcon.sprite = null;
            mIcon.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            mName.enabled = false;
            mLevel.enabled = false;
        }


    }

    private void OnSkillGridClick(GameObject go)
    {
        // Clicks on an empty grid, or before Init, are dropped.
        if (mBelongTo != null && mSkillChain != null)
        {
            mBelongTo.OnSkillGridClick(mSkillChain);
        }
    }

    void Update()
    {
    }
}
