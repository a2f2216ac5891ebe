/*
 * Stackable inventory item whose static data (name, icon, type, price, rewards, source list) comes
 * from a DataProps record. Its saved state is only UniqueId, EditId and Number under opt-in JSON.
 * A new Item starts at a count of 1, and after loading, InitById must run to refill the static
 * data from DataCache. Add and Reduce change the count and keep the stack cap, and BackPack uses
 * the overflow returned by Add to spread counts across stacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具类，采用分层继承的原则 具体参见设计文档
/// </summary>
using Newtonsoft.Json;
using DarkTonic.MasterAudio;
[JsonObject(MemberSerialization.OptIn)]
public class Item
{
    private int mUniqueId;
    public Item()
    {
    }

    /// <summary>
    /// data must not be null, since its fields are read directly.
    /// </summary>
    public Item(DataProps data)
    {
        this.EditId = data.id;
        this.Name = data.name;
        this.Icon = data.icon;
        this.UseLevel = data.uselevel;
        this.NumberMax = data.numMax;
        this.Des = data.describe;
        this.Number = 1;
        this.BType = (ItemBigType)(data.type);
        this.Price = data.price;
        this.CanSell = data.sell;
        this.CanUse = data.use;
        this.HasDetail = data.situation;
        this.Quality = (ItemQuality)data.quality;
        this.Exp = data.gainExp;
        this.Gain = data.gain;
        this.GainGold = data.gainGold;
        this.GainDiamond = data.gainDiamond;
        mSourceIds = GetSourceIds(data.sorce);
    }
    /// <summary>
    /// Leaves UniqueId, EditId and Number as they are; an EditId missing from DataCache leaves the
    /// object unchanged.
    /// </summary>
    public void InitById()
    {
        DataProps dProps = DataCache.GetPropsById(mEditId);
        if (dProps != null)
        {
            this.Name = dProps.name;
            this.Icon = dProps.icon;
            this.UseLevel = dProps.uselevel;
            this.NumberMax = dProps.numMax;
            this.Des = dProps.describe;
            this.BType = (ItemBigType)(dProps.type);
            this.Price = dProps.price;
            this.CanSell = dProps.sell;
            this.CanUse = dProps.use;
            this.HasDetail = dProps.situation;
            this.Quality = (ItemQuality)dProps.quality;
            this.Exp = dProps.gainExp;
            this.Gain = dProps.gain;
            this.GainGold = dProps.gainGold;
            this.GainDiamond = dProps.gainDiamond;
            mSourceIds = GetSourceIds(dProps.sorce);
        }
    }
    /// <summary>
    /// Parses a comma-separated id list and drops entries that are not integers, zeros and repeats:
    /// "3,0,x,3,7" gives [3, 7]. source must not be null.
    /// </summary>
    List<int> GetSourceIds(string source)
    {
        List<int> sourceList = new List<int>();
        char[] splitF = { ',' };
        string[] sidList = source.Split(splitF);
        int sid;
        for (int i = 0; i < sidList.Length; i++)
        {
            if (int.TryParse(sidList[i], out sid) && sid != 0)
            {
                if (!sourceList.Contains(sid))
                {
                    sourceList.Add(sid);
                }
            }
        }
        return sourceList;
    }
    /// <summary>
    /// Returns the part that did not fit. Example: with 90 held and a cap of 99, Add(20) sets 99
    /// and returns 11; with force it sets 110 and returns 0.
    /// </summary>
    public int Add(int count, bool force = false)
    {
        int total = mNumber + count;
        if (total > mNumberMax && !force)
        {
            this.mNumber = mNumberMax;
            return total - mNumberMax;
        }
        else
        {
            this.mNumber = total;
            return 0;
        }
    }

    /// <summary>
    /// Refuses without any change when count exceeds the number held; removing exactly all leaves
    /// 0, and removing the empty entry is left to the caller.
    /// </summary>
    public bool Reduce(int count)
    {
        if (count > mNumber)
        {
            return false;
        }
        else
        {
            mNumber -= count;
            return true;
        }
    }

    /// <summary>
    /// Always reports the item as not expired.
    /// </summary>
    public bool CheckExpire(float curTime)
    {
        return false;
    }
    bool mCanSell;
    bool mHasDetail;
    bool mCanUse;
    public bool CanSell
    {
        get
        {
            return mCanSell;
        }

        set
        {
            mCanSell = value;
        }
    }

    public bool CanUse
    {
        get
        {
            return mCanUse;
        }

        set
        {
            mCanUse = value;
        }
    }

    public bool HasDetail
    {
        get
        {
            return mHasDetail;
        }

        set
        {
            mHasDetail = value;
        }
    }
    /// <summary>
    /// Key that ItemContainer uses to find and replace items; BackPack matches on EditId instead.
    /// </summary>
    [JsonProperty]
    public int UniqueId
    {
        get
        {
            return mUniqueId;
        }

        set
        {
            mUniqueId = value;
        }
    }
    /// <summary>
    /// 编辑器id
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
    /// 数量
    /// </summary>
    [JsonProperty]
    public int Number
    {
        get
        {
            return mNumber;
        }

        // No cap check here; only Add clamps to NumberMax.
        set
        {
            mNumber = value;
        }
    }

    /// <summary>
    /// Stack cap; it is not serialized and is restored by InitById.
    /// </summary>
    public int NumberMax
    {
        get
        {
            return mNumberMax;
        }

        set
        {
            mNumberMax = value;
        }
    }
    #region 属性

    /// <summary>
    /// 名字
    /// </summary>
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

    /// <summary>
    /// 图标
    /// </summary>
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

    /// <summary>
    /// 消耗等级
    /// </summary>
    public int UseLevel
    {
        get
        {
            return mUseLevel;
        }

        set
        {
            mUseLevel = value;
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
    /// Backed by the sell price field.
    /// </summary>
    public int Price
    {
        get
        {
            return mSellPrice;
        }

        set
        {
            mSellPrice = value;
        }
    }

    public ItemBigType BType
    {
        get
        {
            return mBType;
        }

        set
        {
            mBType = value;
        }
    }
    public ItemQuality Quality
    {
        get
        {
            return mQuality;
        }

        set
        {
            mQuality = value;
        }
    }

    public int Exp
    {
        get
        {
            return mExp;
        }

        set
        {
            mExp = value;
        }
    }

    public string Gain
    {
        get
        {
            return mGain;
        }

        set
        {
            mGain = value;
        }
    }

    public int GainGold
    {
        get
        {
            return mGainGold;
        }

        set
        {
            mGainGold = value;
        }
    }

    public int GainDiamond
    {
        get
        {
            return mGainDiamond;
        }

        set
        {
            mGainDiamond = value;
        }
    }

    /// <summary>
    /// Set by GetSourceIds in the constructor and in InitById; null on an instance created empty
    /// until InitById finds its record.
    /// </summary>
    public List<int> SourceIds
    {
        get
        {
            return mSourceIds;
        }

        set
        {
            mSourceIds = value;
        }
    }


    #endregion


    /// <summary>
    /// Only fields behind [JsonProperty] properties are saved; the rest below is refilled from
    /// DataCache.
    /// </summary>
    private int mNumber = 0;

    private int mNumberMax;

    private string mName;

    private string mIcon;

    private int mUseLevel = 0;
    /// <summary>
    /// 大类型 
    /// </summary>
    ItemBigType mBType;


    /// <summary>
    /// 超时时间，单位s
    /// </summary>
    float mExpireTime = 0;

    /// <summary>
    /// 出售价格
    /// </summary>
    private int mSellPrice = 0;
    private int mEditId;
    private string mDes;
    ItemQuality mQuality;
    int mExp;
    string mGain;
    int mGainGold;
    int mGainDiamond;
    List<int> mSourceIds;
}
