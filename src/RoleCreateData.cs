/*
 * A plain data bag describing a role to spawn. It holds identity and resource fields, spawn
 * position and camp, combat and growth stats, skill chains, kill rewards, and the names of birth,
 * death and spurt animations or effects. No defaults are set, so any field the creator leaves out
 * is zero or null.
 */
using System.Collections.Generic;
using UnityEngine;
public class RoleCreateData
{
    public int mEditId;
    /// <summary>
    /// RoleManager.SpawnBoss looks up this value in the role map before building a new Boss.
    /// </summary>
    public int mUniqueId;
    public string mName;
    public Vector3 mPos;
    public RoleCamp mCamp;
    public string mRes;
    public EntityType mType;

    public float mDangerousRange;
    public bool mIsShortRange;

    public float mScale;
    public int mHpLines;
    public int mLevel;

    public int mHpMax;
    public int mHp;
    public int mExpMax;
    public int mExp;
    public float mMoveSpeed;
    public float mAttack;
    public float mDefense;
    public float mCrit;
    public float mTough;

    public int mEquipAttack;
    public int mFightPoint;

    public List<SkillChain> mSkillChains;

    public int mKillExp;
    public int mKillGold;
    public string mKillGoods;

    public string mDeathEffect;
    public string mBornEffect;

    public string mSpurtAni;
    public string mSpurtEffect1;
    public string mSpurtEffect2;
}
