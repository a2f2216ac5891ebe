/*
 * Holds one hero's saved progress (owned flag, id, experience, level, JueXing flag, skill chains,
 * equipment) plus stat and display values filled from the DataHero record that DataCache returns
 * for its id. Stats are layered: base and ratio values are copied from the record, self values are
 * computed by GameCalculate from this object, equipment values are copied per slot, and totals are
 * the sum of self and equipment. InitById runs the whole chain in order (record copy, skill
 * chains, equipment, self, equipment, total). The methods that change level, equipment or skills
 * refresh only the layers they touch and then recompute the fight point. Only the JsonProperty
 * members are serialized under OptIn, so after loading, InitById must rebuild every derived value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class PartnerInfo
{
    bool mHave = false;				//是否已有
    int mEditId = 0;					//对应前端ID
    int mExp = 0;					//经验
    int mLevel = 1;					//角色等级
    bool mJueXing = false;				//是否觉醒
    /// <summary>
    /// InitSkillChains re-initialises existing entries by list position instead of replacing them,
    /// so a loaded list keeps its objects.
    /// </summary>
    List<SkillChain> mSkillChains = new List<SkillChain>();	//技能列表
    List<Equipment> mEquipments = new List<Equipment>();	//装备列表

    #region  string base info

    string mName;

    #endregion

    #region Base Attribute
    int mBHp;						//生命基本
    int mBAttack = 0;					//攻击基本
    int mBDefense = 0;					//防御基本
    float mBCrit = 0;					//暴击基本
    int mBTough = 0;					//韧性基本
    int mBUpExp = 0;					//升级所需经验	基本
    #endregion

    #region Revise attribute
    int mHpRatio;
    int mAttRatio;
    int mDefRatio;
    float mCritRatio;
    int mToughRatio;
    int mMaxLevel;

    #endregion

    #region Model attribute
    string mModelName;						//模型
    string mModelIcon;						//头像
    string mSmallIcon;
    float mDangerousRange;					//危险范围
    bool mIsShortRange;				//近程
    string mDeathEffect;					//死亡模型
    string mBornEffect;
    string mSpurtAni;
    string mSpurtEff1;
    string mSpurtEff2;
    #endregion

    #region Attr

    //Self
    int mSHp;
    int mSAttack;
    int mSDefense;
    float mSCrit;
    int mSTough;	

    //Equip
    int mEHp;
    int mEAttack;
    int mEDefense;
    float mECrit;
    int mETough;

    int mExpMax;
    //Total
    int mHp;
    int mHpMax;
    int mAttack;
    int mDefense;
    float mCrit;
    int mTough;

    
    float mMoveSpeed;                       //移动速度

    /// <summary>
    /// Cached GameCalculate result for this hero, recomputed by UpdateTotalAttr and after level,
    /// equipment and skill changes; PlayerSelf sorts heroes by it.
    /// </summary>
    int mFightPoint;
    #endregion

    #region Get Attribute
    /// <summary>
    /// Public parameterless constructor, which Newtonsoft uses when deserializing before it sets
    /// the JsonProperty members.
    /// </summary>
    public PartnerInfo()
    {

    }

    /// <summary>
    /// Sets only the id; PlayerSelf sets Level and JueXing on the new object and then calls
    /// InitById to fill everything else.
    /// </summary>
    public PartnerInfo(int eid)
    {
        mEditId = eid;
    }

    /// <summary>
    /// Copies base and ratio stats from the given record and builds skill chains and equipment.
    /// Unlike InitById, it sets no small icon, no effects and no self, equipment or total stats. A
    /// null record leaves every field at its default.
    /// </summary>
    public PartnerInfo(DataHero data)
    {
        if (data != null)
        {
            mEditId = data.id;
            mName = data.HeroName;
            mMaxLevel = data.maxLevel;
            mModelName = data.model;
            mModelIcon = data.modelIcon;
            mBHp = data.hp;
            mHpRatio = data.hpRatio;
            mBAttack = data.attakc;
            mAttRatio = data.attackRatio;
            mBDefense = data.defense;
            mDefRatio = data.defRatio;
            mBCrit = data.crit;
            mCritRatio = data.critRatio;
            mBTough = data.tough;
            mToughRatio = data.toughRatio;
            mBUpExp = data.Exp;
            mMoveSpeed = data.moveSpeed;

            InitSkillChains(data);
            InitEquipment(data);
        }
    }

    /// <summary>
    /// Reloads the record for mEditId and rebuilds the derived state in dependency order: self
    /// stats, then equipment stats, then totals, since UpdateTotalAttr sums the first two. If the
    /// record is missing, the copy and the record-based builds are skipped, but existing equipment
    /// is still re-initialised and all stats are recomputed from the current fields.
    /// </summary>
    public void InitById()
    {
        DataHero heroBase = DataCache.GetHeroById(mEditId);
        if (heroBase != null)
        {
            mName = heroBase.HeroName;
            mMaxLevel = heroBase.maxLevel;
            mModelName = heroBase.model;
            mModelIcon = heroBase.modelIcon;
            mSmallIcon = heroBase.iconSmall;
            float jueXing = 1.0f;
            if(JueXing)
            {
                jueXing = 1.0f;
            }

            // Each int field is cast after the float multiply, which truncates toward zero; crit
            // and critRatio stay float.
            mBHp = (int)(heroBase.hp * jueXing);
            mHpRatio = (int)(heroBase.hpRatio * jueXing);
            mBAttack = (int)(heroBase.attakc * jueXing);
            mAttRatio = (int)(heroBase.attackRatio * jueXing);
            mBDefense = (int)(heroBase.defense * jueXing);
            mDefRatio = (int)(heroBase.defRatio * jueXing);
            mBCrit = heroBase.crit * jueXing;
            mCritRatio = heroBase.critRatio * jueXing;
            mBTough = (int)(heroBase.tough * jueXing);
            mToughRatio = (int)(heroBase.toughRatio * jueXing);
            mBUpExp = heroBase.Exp;
            mMoveSpeed = heroBase.moveSpeed;

            mDeathEffect = heroBase.death;
            // The born effect is not read from the record, so it is empty after every InitById.
            mBornEffect = String.Empty;
            mSpurtAni = heroBase.spurtAni;
            mSpurtEff1 = heroBase.spurtEffect1;
            mSpurtEff2 = heroBase.spurtEffect2;
        }

        InitSkillChains(heroBase);
        InitEquipment(heroBase);
        UpdateSelfAttr();
        UpdateEquipAttr();
        UpdateTotalAttr();
    }

    /// <summary>
    /// Gathers the record's six skill ids. Positions already in the list are re-initialised with
    /// their index and this hero, while positions past the end are created from DataCache. Ids with
    /// no matching data are skipped, so the list can end up with fewer than six chains. Example:
    /// with two loaded chains, indices 0 and 1 are re-initialised and ids 3 to 6 are looked up and
    /// appended.
    /// </summary>
    public void InitSkillChains(DataHero baseHero)
    {
        if (baseHero == null)
            return;

        List<int> ids = new List<int>();
        ids.Add(baseHero.skill_1);
        ids.Add(baseHero.skill_2);
        ids.Add(baseHero.skill_3);
        ids.Add(baseHero.skill_4);
        ids.Add(baseHero.skill_5);
        ids.Add(baseHero.skill_6);

        //对mSkillChains为null时进行初始化
        if (mSkillChains == null) 
        {
            mSkillChains = new List<SkillChain>();
        }

        for (int i = 0; i < ids.Count; i++)
        {
            if (i < mSkillChains.Count)
            {
                mSkillChains[i].InitById(i,this);
                continue;
            }

            DataSkillChain skillChain = DataCache.GetSkillChainById(ids [i]);
            if (skillChain != null)
            {
                mSkillChains.Add(new SkillChain(skillChain, i ,this));
            }
        }
    }

    /// <summary>
    /// Equipment already present is only re-initialised from its own ids. The record's equip ids
    /// are read only when the list is null or empty. A fresh list gets one Equipment per id, four
    /// in all, built from whatever DataCache returns for each.
    /// </summary>
    void InitEquipment(DataHero baseHero)
    {
        if (mEquipments != null && mEquipments.Count > 0)
        {
            foreach(var equip in mEquipments)
            {
                equip.InitById();
            }
            return;
        }
        if (baseHero == null)
        {
            return;
        }
        mEquipments = new List<Equipment>();

        List<int> ids = new List<int>();
        ids.Add(baseHero.equip_1);
        ids.Add(baseHero.equip_2);
        ids.Add(baseHero.equip_3);
        ids.Add(baseHero.equip_4);

        foreach (int equipId in ids)
        {
            DataEquip equipData = DataCache.GetEquipById(equipId);
            Equipment equip = new Equipment(equipData);
            mEquipments.Add(equip);
        }
    }
    #endregion

    #region Edit
    /// <summary>
    /// 换装备，只刷新装备
    /// </summary>
    /// <param name="part"></param>
    /// <param name="newId"></param>
    public void ChangeEquipmentOnly(EPartType part,int newId)
    {
        // Every item whose slot type equals part gets the new id, is re-initialised and has its
        // current exp reset to 0. Stats are not recomputed here, so the totals change only after
        // UpdateEquipAttr and UpdateTotalAttr run.
        foreach(var item in mEquipments)
        {
            if(item.SType == part)
            {
                item.EditId = newId;
                item.InitById();
                item.ExpCur = 0;
            }
        }
    }
    #endregion

    #region Refresh
    /// <summary>
    /// 刷新 英雄自身属性
    /// </summary>
    public void UpdateSelfAttr()
    {
        // Each self stat and the exp needed come from GameCalculate with this hero as input, so
        // whatever the hero holds at call time, such as the new Level set by LevelChangeUpdate,
        // feeds the result.
        mSHp = GameCalculate.Instance.GetHeroSelfHp(this);
        mSAttack = GameCalculate.Instance.GetHeroSelfAttack(this);
        mSDefense = GameCalculate.Instance.GetHeroSelfDefense(this);
        mSCrit = GameCalculate.Instance.GetHeroSelfCrit(this);
        mSTough = GameCalculate.Instance.GetHeroSelfTough(this);
        mExpMax = GameCalculate.Instance.GetHeroExpNeed(this);
    }
    /// <summary>
    /// 刷新 英雄装备提供的属性
    /// </summary>
    public void UpdateEquipAttr()
    {
        // An item's slot type picks the single stat it supplies. If two items share a slot, the
        // later one wins, because each field is overwritten rather than added to.
        foreach(var item in mEquipments)
        {
            switch(item.SType)
            {
                    case EPartType.Toukui:
                    mEHp = item.Hp;
                    break;
                    case EPartType.Wuqi:
                    mEAttack = item.Attack;
                    break;
                    case EPartType.Kaijia:
                    mEDefense = item.Defense;
                    break;
                    case EPartType.Jiezhi:
                    mECrit = item.Crit;
                    break;
            }
        }
    }
    /// <summary>
    /// 建议当装备变化时刷新
    /// </summary>
    public void UpdateTotalAttr()
    {
        // Hp is set back to the new maximum on each call. Example: self hp 500 plus helmet hp 120
        // gives HpMax and Hp of 620. The fight point is then computed from this object after the
        // sums.
        mHpMax = mHp = mSHp + mEHp;
        mAttack = mSAttack + mEAttack;
        mDefense = mSDefense + mEDefense;
        mCrit = mSCrit + mECrit;
        mTough = mSTough + mETough;

        mFightPoint = GameCalculate.Instance.GetHeroFightPoint(this);
    }

    /// <summary>
    /// The flag is set before InitById so that it is already in place when the record stats are
    /// copied and the self stats computed.
    /// </summary>
    public void JueXingOption()
    {
        JueXing = true;
        InitById();
    }

    #endregion

    /// <summary>
    /// Sums mLevel over all chains; an empty list gives 0.
    /// </summary>
    public int GetSkillLevelTotal()
    {
        int total =0;
        foreach(var item in mSkillChains)
        {
            total = total + item.mLevel;
        }
        return total;
    }

    public int GetAttackByEquip()
    {
        return mEAttack;
    }
    
    /// <summary>
    /// 强化默认显示
    /// </summary>
    /// <returns></returns>
    public Equipment GetDefaultEquipForStrengthen()
    {
        // This method and GetFirstEquip both return the first list entry, or null when there is no
        // equipment.
        if(mEquipments.Count <= 0)
        {
            return null;
        }
        return mEquipments[0];
    }

    public Equipment GetFirstEquip()
    {
        if(mEquipments.Count <= 0)
        {
            return null;
        }
        return mEquipments[0];
    }

    public Equipment GetEquipByType(EPartType type)
    {
        if (mEquipments.Count <= 0)
        {
            return null;
        }
        // Maps the slot type to a list position as its enum value minus one. This assumes the item
        // of type value n sits at index n-1; for example, value 2 reads mEquipments[1].
        int index = (int)type - 1;
        return mEquipments[index];
    }

    /// <summary>
    /// 经验变化
    /// </summary>
    /// <param name="levelTo"></param>
    /// <param name="expTo"></param>
    public void LevelChangeUpdate(int levelTo, int expTo)
    {
        // Exp is stored on every call. Stats, fight point, the battle hook and the level-up notice
        // run only when the level actually changes. The exp notice always comes last.
        Exp = expTo;
        if(levelTo != Level)
        {
            Level = levelTo;
            UpdateSelfAttr();
            UpdateTotalAttr();
            mFightPoint = GameCalculate.Instance.GetHeroFightPoint(this);

            //升级战斗时的血量变化
            BattleMode battle = ToolUtility.GetBattleMode();
            // The battle mode, when one exists, is told of the change only after the new totals,
            // including the reset Hp, are in place.
            if (battle != null)
            {
                battle.LevelChangeInBattle(this);
            }

            DelegateEventHandle.LevelUpNotify(this);
        }
        DelegateEventHandle.ExpUpdateNotify(this);
    }

    public void EquipUpdate(Equipment oldEquip, Equipment newEquip)
    {
        // Replaces the first entry whose id equals the old one in place, so slot order is kept. If
        // no entry matches, the list stays the same, but stats and fight point are still
        // recomputed.
        if (oldEquip == null || newEquip == null)
            return;
        for(int i = 0; i < mEquipments.Count;i++)
        {
            if(mEquipments[i].EditId == oldEquip.EditId)
            {
                mEquipments[i] = newEquip;
                break;
            }
        }
        UpdateEquipAttr();
        UpdateTotalAttr();
        mFightPoint = GameCalculate.Instance.GetHeroFightPoint(this);
    }

    public void SkillUpdate(SkillChain sc, int toLevel)
    {
        if (sc == null)
            return;
        // Only the first chain with the same Id gets the new level. Self and total stats are left
        // alone; only the fight point is recomputed.
        for (int i = 0; i < mSkillChains.Count; i++)
        {
            if (mSkillChains[i].Id == sc.Id)
            {
                mSkillChains[i].mLevel = toLevel;
                break;
            }
        }
        mFightPoint = GameCalculate.Instance.GetHeroFightPoint(this);
    }

    /// <summary>
    /// Linear search by Id; returns null when absent.
    /// </summary>
    public SkillChain GetSkillChain(int scId)
    {
        for (int i = 0; i < mSkillChains.Count; i++)
        {
            if (mSkillChains[i].Id == scId)
            {
                return mSkillChains[i];
            }
        }
        return null;
    }

    #region Properties
    /// <summary>
    /// These seven JsonProperty members are all that is saved for a hero; everything below them is
    /// rebuilt by InitById.
    /// </summary>
    [JsonProperty]
    public bool IsHave
    {
        get { return mHave; }
        set { mHave = value; }
    }

    [JsonProperty]
    public int EditId
    {
        get { return mEditId; }
        set { mEditId = value; }
    }
    [JsonProperty]
    public int Exp
    {
        get { return mExp; }
        set { mExp = value; }
    }
    [JsonProperty]
    public int Level
    {
        get { return mLevel; }
        set { mLevel = value; }
    }

    [JsonProperty]
    public bool JueXing
    {
        get { return mJueXing; }
        set { mJueXing = value; }
    }

    [JsonProperty]
    public List<SkillChain> SkillChains
    {
        get { return mSkillChains; }
        set { mSkillChains = value; }
    }
    [JsonProperty]
    public List<Equipment> Equipments
    {
        get { return mEquipments; }
        set { mEquipments = value; }
    }
    public string Name
    {
        get { return mName; }
    }
    public string ModelName
    {
        get { return mModelName; }
    }
    public string ModelIcon
    {
        get { return mModelIcon; }
    }
    public string SmallIcon
    {
        get { return mSmallIcon; }
    }
    public int MaxLevel
    {
        get { return mMaxLevel; }
    }
    public int ExpMax
    {
        get { return mExpMax; }
        set { mExpMax = value; }
    }
    public int HpMax
    {
        get { return mHpMax; }
        set { mHpMax = value; }
    }
    /// <summary>
    /// Current hp, settable from outside and reset to HpMax by each UpdateTotalAttr.
    /// </summary>
    public int Hp
    {
        get { return mHp; }
        set { mHp = value; }
    }
    public int Attack
    {
        get { return mAttack; }
        set { mAttack = value; }
    }
    public int Defense
    {
        get { return mDefense; }
        set { mDefense = value; }
    }
    public float Crit
    {
        get { return mCrit; }
        set { mCrit = value; }
    }
    public int Tough
    {
        get { return mTough; }
        set { mTough = value; }
    }

    public float DangerousRange
    {
        get { return mDangerousRange; }
    }

    public bool IsShortRange
    {
        get { return mIsShortRange; }
    }

    public float MoveSpeed
    {
        get { return mMoveSpeed; }
        set { mMoveSpeed = value; }
    }

    /// <summary>
    /// These return the raw record values, while Hp, Attack and the other totals include self
    /// calculation and equipment.
    /// </summary>
    public int HpBase
    {
        get
        {
            return mBHp;
        }
    }
    public int AttBase
    {
        get
        {
            return mBAttack;
        }
    }
    public int DefBase
    {
        get
        {
            return mBDefense;
        }
    }
    public float CritBase
    {
        get
        {
            return mBCrit;
        }
    }
    public int ToughBase
    {
        get
        {
            return mBTough;
        }
    }

    public int HpRatio
    {
        get { return mHpRatio; }
    }
    public int AttRatio
    {
        get { return mAttRatio; }
    }
    public int DefRatio
    {
        get { return mDefRatio; }
    }
    public float CritRatio
    {
        get { return mCritRatio; }
    }
    public int ToughRatio
    {
        get { return mToughRatio; }
    }

    public int FightPoint
    {
        get { return mFightPoint; }
    }

    public string DeathEffect
    {
        get { return mDeathEffect; }
    }
    public string BornEffect
    {
        get { return mBornEffect; }
    }
    public string SpurtAni
    {
        get { return mSpurtAni; }
    }
    public string SpurtEff1
    {
        get { return mSpurtEff1; }
    }
    public string SpurtEff2
    {
        get { return mSpurtEff2; }
    }
    #endregion
}
