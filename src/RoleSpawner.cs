/*
 * Keeps every spawned Role in a dictionary keyed by id and drives their per-frame update.
 * SpawnRole returns the existing role for a known id, otherwise it creates, stores and announces a
 * new one. Update ticks each role only while a game mode with a scene exists, and removes the
 * roles flagged for removal after the loop. Enemy queries count roles that are alive and in
 * CampTwo.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 角色生成器基类
/// </summary>
public class RoleSpawner
{
    /// <summary>
    /// 角色列表
    /// </summary>
    protected Dictionary<int,Role> roleMap = new Dictionary<int,Role> ();
    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public virtual Role SpawnRole(RoleCreateData data)
    {
        // A repeated id returns the stored role without constructing or notifying again.
        if (roleMap.ContainsKey(data.mUniqueId))
            return roleMap[data.mUniqueId];
        Role role = new Role(data);
        roleMap.Add(role.ID,role);
        // The build notification fires only for newly created roles.
        RoleBuildNotify.Instance.NotifyPlayerBuild(role);
        return role;
    }
    /// <summary>
    /// 获得所有的存活的敌人的数量
    /// </summary>
    /// <returns></returns>
    public int GetAllAliveEnemyCount()
    {
        int count = 0;
        foreach (var kvp in roleMap)
        {
            // An enemy is a role that is not dead and belongs to CampTwo; other camps never count.
            if (!kvp.Value.IsDead && kvp.Value.Camp == RoleCamp.CampTwo)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// 获得所有的存活的敌人
    /// </summary>
    /// <returns></returns>
    public List<Role> GetAllAliveEnemy()
    {
        List<Role> enemies = new List<Role>();
        foreach (var kvp in roleMap)
        {
            if (!kvp.Value.IsDead && kvp.Value.Camp == RoleCamp.CampTwo)
            {
                enemies.Add(kvp.Value);
            }
        }
        return enemies;
    }
    /// <summary>
    /// 根据指定ID获得角色
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Role GetRoleById(int id)
    {
        Role role;
        if(roleMap.TryGetValue(id, out role))
        {
            return role;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获得当前角色列表的数量
    /// </summary>
    /// <returns></returns>
    public int GetRoleCount()
    {
        return roleMap.Count;
    }
    /// <summary>
    ///  移除指定ID的角色
    /// </summary>
    /// <param name="id"></param>
    public void RemoveRole(int id)
    {
        Role role;
        if (roleMap.TryGetValue(id, out role))
        {
            // Release runs before the entry is dropped. An unknown id is ignored.
            role.Release();
            roleMap.Remove(id);
		}
	}
    /// <summary>
    /// 移除所有角色
    /// </summary>
    public void RemoveAllRoles()
    {
        // Every role is released before the map is emptied.
        foreach (KeyValuePair<int, Role> kvp in roleMap)
        {
            kvp.Value.Release();
        }
        roleMap.Clear();
    }
    /// <summary>
    /// 角色列表的更新
    /// </summary>
    public virtual void Update()
    {
        // Without a current game mode and scene, no role is updated or removed this frame.
        if (GameSystem.Instance.mClient.mCurrentGameMode != null
            && GameSystem.Instance.mClient.mCurrentGameMode.GetGameScene() != null)
        {
            // Removal is deferred because a Dictionary cannot be modified while it is being
            // enumerated.
            List<Role> tempList = new List<Role>();
            foreach (KeyValuePair<int, Role> kvp in roleMap)
            {
                // A role flagged for removal skips its Update in the frame it is collected.
                if (kvp.Value.mRemoveFromMainLogic)
                {
                    tempList.Add(kvp.Value);
                }
                else
                {
                    kvp.Value.Update();
                }
            }

            if(tempList.Count > 0)
            {
                foreach (Role role in tempList)
                {
                    RemoveRole(role.ID);
                }
                tempList.Clear();
            }
        }
    }
    public virtual void LateUpdate()
    {
    }
}
