/*
 * Extends RoleSpawner, whose roleMap holds every spawned role by ID, with partner and main-role
 * bookkeeping. Partners live both in roleMap and in mPartners, so code that adds or removes one
 * has to keep both in step. The main role is created once and kept across clears. The query
 * methods scan mPartners or roleMap linearly and return the first match or a count.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleManager : RoleSpawner
{
    public List<Partner> mPartners = new List<Partner>();
    public MainRole mMainRole { get; private set; }


    public override Role SpawnRole(RoleCreateData data)
    {
        return base.SpawnRole(data);
    }

    /// <summary>
    /// A role already stored under mUniqueId is returned without building or notifying again. The
    /// as-cast gives null if that role is not a Boss.
    /// </summary>
    public Boss SpawnBoss(RoleCreateData data)
    {
        if (roleMap.ContainsKey(data.mUniqueId))
        {
            return roleMap[data.mUniqueId] as Boss;
        }
        Boss boss = new Boss(data);
        roleMap.Add(boss.ID, boss);
        RoleBuildNotify.Instance.NotifyPlayerBuild(boss);

        Debug.Log("Boss Create!!!");
        return boss;
    }

    /// <summary>
    /// There is no duplicate check: Dictionary.Add throws ArgumentException if partner.ID is
    /// already in roleMap. The partner under the player's control gets its HP bar hidden, and all
    /// others show it.
    /// </summary>
    public Partner SpawnPartner(RoleCreateData data)
    {
        Partner partner = new Partner(data);
        roleMap.Add(partner.ID, partner);
        mPartners.Add(partner);

        if (partner.EId == PlayerSelf.Instance.CtrlEId)
        {
            partner.SetHpVisible(false);
        }
        else
        {
            partner.SetHpVisible(true);
        }

        RoleBuildNotify.Instance.NotifyPlayerBuild(partner);
        return partner;
    }

    /// <summary>
    /// Only the first call builds the main role. Later calls ignore data and return the existing
    /// one, and the main role is never announced through RoleBuildNotify.
    /// </summary>
    public MainRole SpawnMainRole(RoleCreateData data)
    {
        if (mMainRole == null)
        {
            mMainRole = new MainRole(data);
            roleMap.Add(mMainRole.ID, mMainRole);
        }

        return mMainRole;
    }

    /// <summary>
    /// Returns null when no partner matches PlayerSelf's controlled id.
    /// </summary>
    public Partner GetCurControlPartner()
    {
        Partner found = null;
        foreach (Partner partner in mPartners)
        {
            if (partner.EId == PlayerSelf.Instance.CtrlEId)
            {
                found = partner;
                break;
            }
        }
        return found;
    }

    public Partner GetPartnerById(int eid)
    {
        Partner found = null;
        foreach (Partner partner in mPartners)
        {
            if (partner.EId == eid)
            {
                found = partner;
                break;
            }
        }
        return found;
    }


    /// <summary>
    /// Returns the first living partner in spawn order, or null if all are dead or none exist.
    /// </summary>
    public Partner GetAPartnerAlive()
    {
        Partner found = null;
        foreach (Partner partner in mPartners)
        {
            if (!partner.IsDead)
            {
                found = partner;
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// Every role that is not a Partner and not dead is counted, so mMainRole is counted too unless
    /// its type derives from Partner.
    /// </summary>
    public int GetEnemyAliveCount()
    {
        int count = 0;
        foreach (KeyValuePair<int, Role> kvp in roleMap)
        {
            if (kvp.Value is Partner)
            {

            }
            else
            {
                if (!kvp.Value.IsDead)
                {
                    count++;
                    continue;
                }
            }
        }

        return count;
    }

    public int GetPartnerAliveCount()
    {
        int count = 0;
        foreach (Partner partner in mPartners)
        {
            if (!partner.IsDead)
            {
                count++;
            }
        }
        return count;
    }


    /// <summary>
    /// The base class removes each partner from the map before the list is emptied.
    /// </summary>
    public void RemoveAllPartners()
    {
        foreach (Partner partner in mPartners)
        {
            RemoveRole(partner.ID);
        }
        mPartners.Clear();
    }

    public List<Role> GetAllPlayerExceptTarget(Role target)
    {
        List<Role> list = new List<Role>();

        foreach (KeyValuePair<int, Role> kvp in roleMap)
        {
            if (kvp.Value != target)
            {
                list.Add(kvp.Value);
            }
        }
        return list;
    }

    public List<Role> GetAllPlayerExceptMainRole()
    {
        List<Role> list = new List<Role>();

        foreach (KeyValuePair<int, Role> kvp in roleMap)
        {
            if (kvp.Value != mMainRole)
            {
                list.Add(kvp.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Every other role is released directly, not through RemoveRole. The map is then rebuilt with
    /// only the main role, so mMainRole must already exist or the final Add throws.
    /// </summary>
    public void RemoveAllPlayerExceptMainRole()
    {
        foreach (KeyValuePair<int, Role> kvp in roleMap)
        {
            if (kvp.Value != mMainRole)
            {
                kvp.Value.Release();
            }
        }
        roleMap.Clear();
        mPartners.Clear();
        roleMap.Add(mMainRole.ID, mMainRole);
    }

    public override void Update()
    {
        base.Update();
    }
    public override void LateUpdate()
    {
        base.LateUpdate();
    }

    /// <summary>
    /// mMainRole is not reset here. After Release, SpawnMainRole returns the old object without
    /// putting it back into roleMap.
    /// </summary>
    public void Release()
    {
        RemoveAllRoles();
        mPartners.Clear();
    }
}
