/*
 * Lazily created singleton that registers with MainRoleNotifier in Init, so its VIP and level
 * callbacks are only called after Init has run. openSkillList starts empty, and nothing shown here
 * adds to it.
 */
using System.Collections.Generic;

// 检查和开启技能
public class SkillOpenManager : MainRoleNotifier.Listener
{
    private static SkillOpenManager instance;
    public static SkillOpenManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillOpenManager();
            }
            return instance;
        }
    }

    // 保存一下没播放过的开启技能
    public List<Skill> openSkillList = new List<Skill>();

    public void Init()
    {
        // Init is the only place the listener is registered.
        MainRoleNotifier.Instance.AddListener(this);
    }

    private void CheckAndOpenSkill()
    {
    }

    public void OnVipChange(Role role)
    {
    }

    public void OnLevelChange(int oldLevel, int newLevel)
    {
        if (newLevel > oldLevel)
        {
        }
    }
}
