/*
 * Equipment instance built from a DataEquip record, either directly through the constructor or by
 * EditId through InitById. Under opt-in JSON only EditId and ExpCur are saved, so after loading
 * InitById must run to restore the name, stats and upgrade fields from DataCache. InitById leaves
 * ExpCur untouched. The read-only properties expose the record's upgrade values, and CanJinjie
 * turns the record's integer flag into a bool.
 */
using UnityEngine;
using Newtonsoft.Json;
using DarkTonic.MasterAudio;
[JsonObject(MemberSerialization.OptIn)]
public class Equipment
{
    int mEditId;
    int mExpCur;
    string mName;
    string mIcon;
    int mLevelCur;
    int mLevelMax;
    EPartType mSType;
    string mDes;
    int mHp;
    int mAttack;
    int mDefense;
    float mCrit;
    int mExpNeed;
    int mCanJinJie;
    int mNextId;
    int mUpTo;
    int mUpCL;
    int mUpCLNum;
    int mUpGold;
    ItemQuality mQuality;

    /// <summary>
    /// Lets the JSON deserializer create an empty instance, with every field at its default until
    /// InitById runs.
    /// </summary>
    public Equipment()
    {

    }

    /// <summary>
    /// A null record leaves every field at its default; otherwise every field is copied and ExpCur
    /// starts at 0.
    /// </summary>
    public Equipment(DataEquip equip)
    {
        if (equip != null)
        {
            EditId = equip.id;
            Name = equip.name;
            mIcon = equip.icon;
            LevelMax = equip.levelMax;
            Level = equip.level;
            mSType = (EPartType)equip.partType;
            mDes = equip.des;
            mQuality=(ItemQuality)equip.quality;
            Hp = equip.hp;
            mAttack = equip.attakc;
            mDefense = equip.defense;
            mCrit = equip.crit;
            mExpNeed = equip.expneed;
            mExpCur = 0;
            mCanJinJie = equip.canJinjie;
            mNextId = equip.nextId;
            mUpTo = equip.upto;
            mUpCL = equip.xxx;
            mUpCLNum = equip.yyy;
            mUpGold = equip.zzz;
        }
    }

    /// <summary>
    /// Refreshes everything except EditId and ExpCur, so saved progress survives; an id missing
    /// from DataCache leaves the object unchanged.
    /// </summary>
    public void InitById()
    {
        DataEquip dEquip = DataCache.GetEquipById(mEditId);
        if (dEquip != null)
        {
            Name = dEquip.name;
            mIcon = dEquip.icon;
            LevelMax = dEquip.levelMax;
            Level = dEquip.level;
            mSType = (EPartType)dEquip.partType;
            mDes = dEquip.des;
            mQuality = (ItemQuality)dEquip.quality;
            Hp = dEquip.hp;
            mAttack = dEquip.attakc;
            mDefense = dEquip.defense;
            mCrit = dEquip.crit;
            mExpNeed = dEquip.expneed;
            mCanJinJie = dEquip.canJinjie;
            mNextId = dEquip.nextId;
            mUpTo = dEquip.upto;
            mUpCL = dEquip.xxx;
            mUpCLNum = dEquip.yyy;
            mUpGold = dEquip.zzz;
        }
    }
    /// <summary>
    /// True only while Level is strictly below LevelMax; at or above the cap it is false.
    /// </summary>
    public bool CanBeStrengthen()
    {
        bool bCan = false;
        if (Level < LevelMax)
        {
            bCan = true;
        }
        return bCan;
    }

    /// <summary>
    /// One of only two properties written to and read from JSON.
    /// </summary>
    [JsonProperty]
    public int EditId
    {
        get
        {
            return mEditId;
        }

        set
        {
            mEditId = value;
        }
    }

    /// <summary>
    /// Saved so that experience toward the next level is kept across loads; the constructor resets
    /// it to 0 and InitById does not touch it.
    /// </summary>
    [JsonProperty]
    public int ExpCur
    {
        get
        {
            return mExpCur;
        }

        set
        {
            mExpCur = value;
        }
    }

    public string Name
    {
        get
        {
            return mName;
        }

        set
        {
            mName = value;
        }
    }

    public string Icon
    {
        get
        {
            return mIcon;
        }

        set
        {
            mIcon = value;
        }
    }

    public int Level
    {
        get
        {
            return mLevelCur;
        }

        set
        {
            mLevelCur = value;
        }
    }

    public int LevelMax
    {
        get
        {
            return mLevelMax;
        }

        set
        {
            mLevelMax = value;
        }
    }

    public int Hp
    {
        get
        {
            return mHp;
        }

        set
        {
            mHp = value;
        }
    }

    public int Attack
    {
        get
        {
            return mAttack;
        }

        set
        {
            mAttack = value;
        }
    }

    public int Defense
    {
        get
        {
            return mDefense;
        }

        set
        {
            mDefense = value;
        }
    }

    public float Crit
    {
        get
        {
            return mCrit;
        }

        set
        {
            mCrit = value;
        }
    }



    public EPartType SType
    {
        get
        {
            return mSType;
        }

        set
        {
            mSType = value;
        }
    }

    public string Des
    {
        get
        {
            return mDes;
        }

        set
        {
            mDes = value;
        }
    }

    /// <summary>
    /// This and the remaining properties are read-only and come only from the DataEquip record.
    /// </summary>
    public int ExpNeed
    {
        get
        {
            return mExpNeed;
        }
    }

    public int NextId
    {
        get
        {
            return mNextId;
        }
    }

    public int UpToId
    {
        get
        {
            return mUpTo;
        }
    }

    public int UpToCL
    {
        get
        {
            return mUpCL;
        }
    }

    public int UpCLNum
    {
        get
        {
            return mUpCLNum;
        }
    }

    public int UpGold
    {
        get
        {
            return mUpGold;
        }
    }

    /// <summary>
    /// Any stored value other than 1, including 0 or 2, reads as false.
    /// </summary>
    public bool CanJinjie
    {
        get
        {
            return mCanJinJie == 1;
        }
    }

    public ItemQuality Quality
    {
        get
        {
            return mQuality;
        }
    }
}
