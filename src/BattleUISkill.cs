/*
 * Owns the row of skill buttons and keeps them in step with skill events. Awake gives each button
 * its array index and the panel direction, hides the no-cooldown effects, hides the panel at once
 * and registers with SkillBattleNotify; OnDestroy unregisters. Init binds button i to the main
 * role's skill chain i. The start and force-end callbacks then refresh every button's icon.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class BattleUISkill : MonoBehaviour , SkillBattleNotify.Listener{

    public BattleUISkillBtn[] mSkillBtns;
    public SkillPanel mActiveScript;
    public Direction mDir;
    public GameObject[] mNocdEffect;

	void Awake () {

        for (int i = 0; i < mSkillBtns.Length; i++)
        {
            mSkillBtns[i].SetBtnIndex(i, mDir);
        }
        SetNocdEffect(false);
        // The panel starts hidden with no transition and is shown later through SetActiveState.
        SetActiveState(false, true);

        SkillBattleNotify.Instance.AddListener(this);
	}

    public void Init(Role mainRole)
    {
        if (mainRole != null && mainRole.mSkillBattleMgr != null)
        {
            // The button count drives the loop, so chains 0 to mSkillBtns.Length - 1 are
            // requested.
            for (int i = 0; i < mSkillBtns.Length; i++)
            {
                var skillChain = mainRole.mSkillBattleMgr.GetSkillChainByIndex(i);
                mSkillBtns[i].Init(skillChain);
            }
        }
    }


    public void SetActiveState(bool active, bool immediately)
    {
        if (mActiveScript != null)
        {
            mActiveScript.SetActiveState(active, immediately);
        }
    }

    public void SetNocdEffect(bool visible)
    {
        foreach (var go in mNocdEffect)
        {
            go.SetActive(visible);
        }
    }

    void OnDestroy()
    {
        SkillBattleNotify.Instance.RemoveListener(this);
    }

    /// <summary>
    /// Handled exactly like OnSkillStart: the button holding the matching chain gets
    /// OnSkillStarted, and every other button gets OnSkillChanged.
    /// </summary>
    public void OnSkillForceEnd(SkillChain sch, Skill psk)
    {
        foreach(var btn in mSkillBtns)
        {
            if (btn.mSkillChain == sch)
            {
                btn.OnSkillStarted();
            }
            else
            {
                btn.OnSkillChanged();
            }
        }
    }

    public void OnSkillStart(SkillChain sch, Skill psk)
    {
        foreach (var btn in mSkillBtns)
        {
            if (btn.mSkillChain == sch)
            {
                btn.OnSkillStarted();
            }
            else
            {
                btn.OnSkillChanged();
            }
        }
    }
}
