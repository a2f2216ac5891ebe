/*
 * Keeps the player's saved state in one lazily created shared instance: heroes, backpack, dungeon
 * manager, guide progress, currencies, daily counters and one-off flags. With OptOut, every public
 * field and property is serialized unless marked JsonIgnore, so the fight selection, ShiWanEId,
 * CtrlEId and TodayHasPopActivity last only for a session. CreateData fills in a new game. Init
 * rebuilds derived state: it calls InitById on each hero and the backpack and hands the saved
 * daily fields and guide list to their managers. Hero lists for display and battle are built from
 * mPartners on demand.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptOut)]
public class PlayerSelf
{
    /// <summary>
    /// Created on the first read of Instance and reused afterwards.
    /// </summary>
    static PlayerSelf instance;

    public List<PartnerInfo> mPartners = new List<PartnerInfo>();
    public BackPack mBackPack = new BackPack();

    public FubenManagerNew fbManager = new FubenManagerNew();

    public List<GuideSaveData> mGuide = new List<GuideSaveData>();

    //-----New Guide
    public int mFirstGame = 0;
    public bool mGuideStart = true;
    public bool FirstFight = true;

    public bool FirstUseBuff = true;
    public bool FirstJinJie = true;

    public bool CanAutoPopActivity = true;

    public PlayerSelf()
    {
    }

    public static PlayerSelf Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerSelf();
            }
            return instance;
        }
    }

    /// <summary>
    /// Starting state for a new game: existing heroes and items are cleared before the default hero
    /// is added at level 1 with one item, and the dungeon manager is pointed at the default step.
    /// </summary>
    public void CreateData()
    {
        //base
        Gold = 10000;
        Diamond = 0;

        //PartnerInfo
        mPartners.Clear();
        AddPartner(Global.DefPartId, 1, false);
        //BackPack
        mBackPack.ClearItem();
        mBackPack.ItemAddById(10001, 1);//add exp item test

        fbManager.mStepId = Global.DefaultFbId;

        XianshiTime = 86400f;
    }


    public void Init()
    {
        ObvaVikSDK.Instance.getMobileOperator();
        ObvaVikSDK.Instance.getTelShow();

        // Passes the saved date, login and draw fields to DailyTimer; the popup flag is then reset
        // for this session.
        DailyTimer.Instance.Load(NearestYear, NearestMonth, NearestDay, LianXuDL, SDayGainCount, TodayHasGain);
        TodayHasPopActivity = false;

        GuideManager.Instance.LoadProgress(mGuide);

        // Hero stats and display values are not serialized, so each loaded hero is rebuilt here
        // from the data tables.
        if (mPartners != null)
        {
            foreach (var part in mPartners)
            {
                part.InitById();
            }
        }

        mBackPack.InitById();

        fbManager.Init();
    }

    #region partnerInfor
    public List<PartnerInfo> GetPartners()
    {
        return mPartners;
    }

    /// <summary>
    /// Insertion sort with the highest FightPoint first and ties broken by higher Level. A hero
    /// goes before the first sorted entry it beats, otherwise to the end, so full ties keep list
    /// order. Example: fight points 300, 500, 500 with levels 2, 3, 5 give the order level 5, level
    /// 3, level 2.
    /// </summary>
    public List<PartnerInfo> GetPartnersBySort()
    {
        List<PartnerInfo> sortedParts = new List<PartnerInfo>();
        for (int i = 0; i < mPartners.Count; i++)
        {
            bool found = false;
            int indexToInsert = 0;
            for (int j = 0; j < sortedParts.Count; j++)
            {
                if (mPartners[i].FightPoint > sortedParts[j].FightPoint)
                {
                    indexToInsert = j;
                    found = true;
                    break;
                }
                else if (mPartners[i].FightPoint == sortedParts[j].FightPoint)
                {
                    if (mPartners[i].Level > sortedParts[j].Level)
                    {
                        indexToInsert = j;
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                sortedParts.Add(mPartners[i]);
            }
            else
            {
                sortedParts.Insert(indexToInsert, mPartners[i]);
            }
        }
        return sortedParts;
    }

    /// <summary>
    /// Same insertion by level, highest first. idResults gets the same insert index as sortedParts, so
    /// the ids line up with the sorted heroes.
    /// </summary>
    public List<int> GetPartnersIdByLevel()
    {
        List<PartnerInfo> sortedParts = new List<PartnerInfo>();
        List<int> idResults = new List<int>();
        for (int i = 0; i < mPartners.Count; i++)
        {
            bool found = false;
            int indexToInsert = 0;
            for (int j = 0; j < sortedParts.Count; j++)
            {
                // Only a strictly higher level moves a hero ahead, so equal levels keep their list
                // order.
                if (mPartners[i].Level > sortedParts[j].Level)
                {
                    indexToInsert = j;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                sortedParts.Add(mPartners[i]);
                idResults.Add(mPartners[i].EditId);
            }
            else
            {
                sortedParts.Insert(indexToInsert, mPartners[i]);
                idResults.Insert(indexToInsert, mPartners[i].EditId);
            }
        }
        return idResults;
    }

    /// <summary>
    /// With no heroes, the List indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public PartnerInfo GetFirstPartner()
    {
        return mPartners[0];
    }

    public PartnerInfo GetPartnerInfo(int eid)
    {
        foreach (var item in mPartners)
        {
            if (item.EditId == eid)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// The ShiWan hero also becomes the controlled one; neither id is saved.
    /// </summary>
    public void SetPartnerForShiWan(int eid)
    {
        ShiWanEId = eid;
        CtrlEId = eid;
    }

    /// <summary>
    /// A non-empty list is kept by reference, not copied, and its first id becomes the controlled
    /// hero. Null or empty clears the selection and sets CtrlEId to 0.
    /// </summary>
    public void SetPartnersForFight(List<int> ids)
    {
        if (ids != null && ids.Count > 0)
        {
            mPForFight = ids;
            CtrlEId = ids[0];
        }
        else
        {
            mPForFight.Clear();
            CtrlEId = 0;
        }
    }

    [JsonIgnore]
    public List<int> mPForFight = new List<int>();

    /// <summary>
    /// 获取战斗中的伙伴
    /// </summary>
    /// <param name="isShiWan"></param>
    /// <returns></returns>
    public List<PartnerInfo> GetPartnersForFight(bool isShiWan)
    {
        List<PartnerInfo> tempPInfos = new List<PartnerInfo>();
        // In normal mode, an owned id resolves to the owned hero object itself, so battle changes
        // apply to it. An unowned id gets a fresh level-1 hero with the table's juexing flag, and
        // an id with no table record is dropped. In ShiWan mode, the list holds only a fresh
        // level-1 hero for ShiWanEId, or nothing.
        if(!isShiWan)
        {
            foreach (var item in mPForFight)
            {
                PartnerInfo pInfo = GetPartnerInfo(item);
                if (pInfo != null)
                {
                    tempPInfos.Add(pInfo);
                }
                else
                {
                    DataHero hero = DataCache.GetHeroById(item);
                    if (hero != null)
                    {
                        pInfo = new PartnerInfo(item);
                        pInfo.Level = 1;
                        pInfo.JueXing = hero.juexing;
                        pInfo.InitById();
                        tempPInfos.Add(pInfo);
                    }
                }
            }
        }
        else
        {
            DataHero hero = DataCache.GetHeroById(ShiWanEId);
            if (hero != null)
            {
                PartnerInfo pInfo = new PartnerInfo(ShiWanEId);
                pInfo.Level = 1;
                pInfo.JueXing = hero.juexing;
                pInfo.InitById();
                tempPInfos.Add(pInfo);
            }
        }

        return tempPInfos;
    }


    /// <summary>
    /// Same test as GetPartnerInfo(eid) != null.
    /// </summary>
    public bool HasTargetPartner(int eid)
    {
        bool found = false;
        foreach (var item in mPartners)
        {
            if (item.EditId == eid)
            {
                found = true;
                break;
            }
        }
        return found;
    }

    //添加英雄
    public void AddPartner(int eid, int level = 1, bool juexing = false)
    {
        // Level and JueXing are set before InitById so that they are in place when it computes
        // stats. No check is made here for an existing hero with the same id.
        PartnerInfo pNew = new PartnerInfo(eid);
        pNew.Level = level;
        pNew.JueXing = juexing;
        pNew.InitById();
        mPartners.Add(pNew);
    }
    #endregion

    public FubenManagerNew GetFbManager()
    {
        return fbManager;
    }

    public void Load()
    {
    }

    public void Save()
    {
        // The whole archive is written through LocalData.
        LocalData.getInstance().saveArchive();
    }

    public void LoadBackPack()
    {
    }
    public void SaveBackPack()
    {
    }

    public void LoadPartners()
    {
    }

    /// <summary>
    /// Public properties over private fields, so these, not mDiamond and mGold, are what OptOut
    /// serialization writes.
    /// </summary>
    public int Diamond 
    {
        get { return mDiamond; }
        set { mDiamond = value; }
    }
    public int Gold
    {
        get { return mGold; }
        set { mGold = value; }
    }

    //status
    public int SDayGainCount = 0;         //每日抽奖免费次数
    public bool TodayHasGain = false;

    /// <summary>
    /// The last stored date and the login streak, handed to DailyTimer.Load in Init.
    /// </summary>
    public int NearestYear = 0;
    public int NearestMonth = 0;
    public int NearestDay = 0;

    public int LianXuDL = 0;       //登陆天数


    private int mDiamond;
    private int mGold;

    public bool mRActivityJueXing = false;
    public bool mRActivityResGift = false;
    public bool mRActivityBuffGift = false;
    public bool mRActivityEquipGift = false;

    /// <summary>
    /// Not saved, so it is false at each start and again after Init.
    /// </summary>
    [JsonIgnore]
    public bool TodayHasPopActivity = false;

    [JsonIgnore]
    public int ShiWanEId = 0;
    [JsonIgnore]
    public int CtrlEId = 0;

    public bool FirstStrengthToJinjie = false;
    public float XianshiTime = 0;
}
