/*
 * Lays out a fixed set of SkillUpItem rows for a partner's skill chains and relays upgrade clicks
 * to the owning TabPanel. Init must run first, since it passes this panel to every row. SetSkills
 * then fills the rows and sizes the scroll content. OnSkillUpgrade refreshes the row whose chain
 * was upgraded.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class RoleSkillUpgrade : MonoBehaviour
{
    public SkillUpItem[] mSkillUpItems;
    public GameObject mContent;

    private TabPanel mBelongTo;

    void Awake()
    {
    }

    public void Init(TabPanel owner)
    {
        mBelongTo = owner;

        foreach (var item in mSkillUpItems)
        {
            item.Init(this);
        }
    }

    public void SetSkills(List<SkillChain> scs)
    {
        if (scs == null)
        {
            return;
        }

        int shownCount = 0;
        for (int i = 0; i < mSkillUpItems.Length; ++i)
        {
            // Row i shows scs[i + 1], so the first chain in the list is never shown. With four
            // chains, rows 0 to 2 are filled and the rest are hidden.
            if (i + 1 < scs.Count)
            {
                mSkillUpItems[i].gameObject.SetActive(true);
                mSkillUpItems[i].SetSkillUpItem(scs[i + 1]);

                ++shownCount;
            }
            else
            {
                mSkillUpItems[i].gameObject.SetActive(false);
            }
        }

        // The content is 420 tall unless exactly five rows are shown, when it becomes 520.
        // Resetting anchoredPosition returns the scroll to its origin.
        float sizeY = 420f;
        if (shownCount == 5)
        {
            sizeY = 520;
        }

        RectTransform rect = mContent.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeY);
            rect.anchoredPosition = Vector2.zero;
        }
    }

    public void OnSkillUpgrade(SkillChain sc)
    {
        for (int i = 0; i < mSkillUpItems.Length; ++i)
        {
            SkillChain shownChain = mSkillUpItems[i].GetSkillChain();
            // Rows are matched by chain Id. A matching row is redrawn with the new chain and plays
            // its upgrade effect.
            if (shownChain != null && shownChain.Id == sc.Id)
            {
                if (mSkillUpItems[i] != null)
                {
                    mSkillUpItems[i].SetSkillUpItem(sc);
                    mSkillUpItems[i].OnSkillUp();
                }
            }
        }
    }

    public void OnUpgradeClick(SkillChain sc)
    {
        if (mBelongTo != null)
        {
            mBelongTo.OnUpgradeClick(sc);
        }
    }
}
