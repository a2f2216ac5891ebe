/*
 * Holds static game tables loaded from JSON text and serves lookups by key. LoadData picks a table
 * by name and deserializes its rows with Json.NET. It indexes each row into a dictionary and, for
 * some tables, asks the resource managers to preload the assets a row names. Monster groups are
 * assembled from grouped rows, and guide rows go to GuideManager instead. The lists hold rows only
 * during a load and are emptied afterwards, so the dictionaries are the lasting store.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class DataCache
{
    //redersData map json
    static List<DataSkill> SkillList;
    static List<DataSkillChain> SkillChainList;
    static List<DataHero> HeroList;
    static List<DataMonster> MonsterList;
    static List<DataEquip> EquipList;
    static List<DataProps> ItemList;
    static List<DataFuben> FubenList;
    static List<DataGroup> GroupList;
    static List<DataSound> SoundList;
    static List<DataRecharge> RechargeList;
    static List<DataMall> MallList;
    static List<DataSign> SDayList;
    static List<DataGuide> GuideList;
    static List<DataBuff> BuffList;
    static List<DataCharging> ChargeList;

    static bool LoadGameBaseDataDone = false;
     
    //------data map
    static Dictionary<int, DataSkill> SkillMap = new Dictionary<int, DataSkill>();
    static Dictionary<int, DataSkillChain> SkillChainMap = new Dictionary<int, DataSkillChain>();
    static Dictionary<int, DataHero> HeroMap = new Dictionary<int, DataHero>();
    static Dictionary<int, DataMonster> MonsterMap = new Dictionary<int, DataMonster>();
    static Dictionary<int, DataEquip> EquipMap = new Dictionary<int, DataEquip>();
    static Dictionary<int, DataProps> ItemMap = new Dictionary<int, DataProps>();
    static Dictionary<int, DataFuben> FubenMap = new Dictionary<int, DataFuben>();
    /// <summary>
    /// Built from DataGroup rows, keyed by group id rather than by row id.
    /// </summary>
    static Dictionary<int, MonsterGroup> MonsterGroupMap = new Dictionary<int, MonsterGroup>();
    /// <summary>
    /// Sound rows are keyed by a string id.
    /// </summary>
    static Dictionary<string, DataSound> SoundMap = new Dictionary<string, DataSound>();
    static Dictionary<int, DataRecharge> RechargeMap = new Dictionary<int, DataRecharge>();
    static Dictionary<int, DataMall> MallMap = new Dictionary<int, DataMall>();
    /// <summary>
    /// Keyed by each row's fate value, which Get7DayItemById looks up as a day.
    /// </summary>
    static Dictionary<int, DataSign> SDayMap = new Dictionary<int, DataSign>();
    static Dictionary<int, DataBuff> BuffMap = new Dictionary<int, DataBuff>();
    static Dictionary<int, DataCharging> ChargeMap = new Dictionary<int, DataCharging>();

    void LoadAllTables()
    {
    }

    /// <summary>
    /// A name matching no case is ignored. Malformed JSON throws from Json.NET before any row is
    /// stored. A duplicate key, within one text or against an earlier load of the same table, makes
    /// Dictionary.Add throw ArgumentException, and rows added before it stay stored. Preloading
    /// goes through the AudioResMgr and BattleResMgr singletons, so they must be usable when such a
    /// table loads.
    /// </summary>
    public static void LoadData(string name,string content)
    {
        switch (name)
        {
            case "DataSkillChain":
                // A JSON text of null deserializes to a null list, and the foreach then throws
                // NullReferenceException; an empty array adds nothing.
                SkillChainList = JsonConvert.DeserializeObject<List<DataSkillChain>>(content);
                foreach (DataSkillChain skillchain in SkillChainList)
                {
                    // Chain rows use their ID property as the key.
                    SkillChainMap.Add(skillchain.ID, skillchain);
                }
                SkillChainList.Clear();
                break;
            case "DataSkill":
                SkillList = JsonConvert.DeserializeObject<List<DataSkill>>(content);
                foreach (DataSkill skill in SkillList)
                {
                    SkillMap.Add(skill.id, skill);
                    // A resource name is preloaded only when it has at least two characters, so
                    // null, empty and one-character values are skipped. The same test guards every
                    // preload in this method.
                    if (skill.playAudio != null && skill.playAudio.Length > 1)
                    {
                        // Skill sounds go to the audio manager; effects, objects and icons go to
                        // the battle resource manager.
                        AudioResMgr.Instance.PreLoad(skill.playAudio);
                    }
                    if (skill.beHitEffect != null && skill.beHitEffect.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadCharacterEffect(skill.beHitEffect);
                    }
                    if (skill.effect3 != null && skill.effect3.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadObj(skill.effect3);
                    }
                    if (skill.icon != null && skill.icon.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadUISprite(skill.icon);
                    }
                }
                // Clearing empties the list, but the rows stay alive through the map.
                SkillList.Clear();
                break;
            case "DataHero":
                HeroList = JsonConvert.DeserializeObject<List<DataHero>>(content);

                foreach (DataHero hero in HeroList) {
                    HeroMap.Add(hero.id, hero);
                    if (hero.death != null && hero.death.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadCharacterEffect(hero.death);
                    }
                    if (hero.model != null && hero.model.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadRoleModel(hero.model);
                    }
                    if (hero.modelIcon != null && hero.modelIcon.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadUISprite(hero.modelIcon);
                    }
                }


                HeroList.Clear();
                break;

            case "DataMonster":
                MonsterList = JsonConvert.DeserializeObject<List<DataMonster>>(content);

                foreach (DataMonster monster in MonsterList) {
                    MonsterMap.Add(monster.id, monster);
                    if (monster.death != null && monster.death.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadCharacterEffect(monster.death);
                    }
                    if (monster.debut != null && monster.debut.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadCharacterEffect(monster.debut);
                    }
                    if (monster.model != null && monster.model.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadRoleModel(monster.model);
                    }
                }

                MonsterList.Clear();
                break;

            case "DataEquip":
                EquipList = JsonConvert.DeserializeObject<List<DataEquip>>(content);

                foreach (DataEquip equip in EquipList) {
                    EquipMap.Add(equip.id, equip);
                }

                EquipList.Clear();
                break;

            case "DataProps":
                ItemList = JsonConvert.DeserializeObject<List<DataProps>>(content);

                foreach (DataProps item in ItemList) {
                    ItemMap.Add(item.id, item);
                }

                ItemList.Clear();
                break;

            case "DataFuben":
                FubenList = JsonConvert.DeserializeObject<List<DataFuben>>(content);

                foreach (DataFuben fuben in FubenList) {
                    FubenMap.Add(fuben.id, fuben);
                }

                FubenList.Clear();
                break;

            case "DataGroup":
                GroupList = JsonConvert.DeserializeObject<List<DataGroup>>(content);
                // Rows must come grouped by mosters_Id: a new id starts a group and matching ids
                // join it. A group id that reappears after another group throws on Add. Rows with
                // group id 0 match the starting curGroupId, and since no group 0 is in the map, they
                // are dropped.
                int curGroupId =0;
                foreach (DataGroup group in GroupList)
                { 
                    // A MonsterInfo is built for every row before the group test. When the row
                    // matches no stored group, the info is discarded.
                    MonsterInfo info = new MonsterInfo();
                    info.mMonsterId = group.moster_Id;
                    info.mGoldKilled = group.gold_1;
                    // Only a boss value of exactly 1 marks a boss; any other number gives false.
                    info.mIsBoss = group.boss == 1 ? true : false;
                    info.mDrops = group.props_1;
                    info.mHpLines = group.hpNum;
                    info.scale = group.scale;
                    if (curGroupId != group.mosters_Id)
                    {
                        curGroupId = group.mosters_Id;
                        // The first row of a group creates it, so each group lists its monsters in
                        // the order the rows appear.
                        MonsterGroup team = new MonsterGroup();
                        team.mGroupId = group.mosters_Id;
                        team.mMonstersList.Add(info);
                        // Add also throws when an earlier DataGroup load already created this
                        // group id.
                        MonsterGroupMap.Add(group.mosters_Id, team);
                    }
                    else if (MonsterGroupMap.ContainsKey(curGroupId))
                    {
                        MonsterGroupMap[curGroupId].mMonstersList.Add(info);
                    }
                }

                GroupList.Clear();
                break;
            case "DataSound":
                SoundList = JsonConvert.DeserializeObject<List<DataSound>>(content);

                foreach (DataSound item in SoundList)
                {
                    SoundMap.Add(item.id,item);
                }

                SoundList.Clear();
                break;
            case "DataRecharge":
                RechargeList = JsonConvert.DeserializeObject<List<DataRecharge>>(content);

                foreach (DataRecharge item in RechargeList)
                {
                    RechargeMap.Add(item.id, item);
                }

                RechargeList.Clear();
                break;
            case "DataMall":
                MallList = JsonConvert.DeserializeObject<List<DataMall>>(content);

                foreach (DataMall item in MallList)
                {
                    MallMap.Add(item.id, item);
                }

                MallList.Clear();
                break;
            case "DataSign":
                SDayList = JsonConvert.DeserializeObject<List<DataSign>>(content);

                foreach (DataSign item in SDayList)
                {
                    SDayMap.Add(item.fate, item);
                }

                SDayList.Clear();
                break;
            case "DataGuide":
                // Rows are handed over one at a time, so GuideManager receives them in the order
                // they appear in the text.
                GuideList = JsonConvert.DeserializeObject<List<DataGuide>>(content);

                foreach (DataGuide item in GuideList)
                {
                    // Guide rows build no map here, and each one goes to GuideManager in the
                    // Wait state. The int-to-TriggerEvent casts accept any value, including
                    // ones with no named member.
                    GuideItem gItem = new GuideItem();
                    gItem.gId = item.id;
                    gItem.triggerEvent = (TriggerEvent)item.trigger;
                    gItem.needCompId = item.needCompleteId;
                    gItem.state = GuideItemState.Wait;
                    gItem.levelLimit = item.levelLimit;
                    gItem.addiProps = item.hasProps;
                    gItem.actionType = item.actionType;
                    gItem.focusId = item.focusId;
                    gItem.endTrigger = (TriggerEvent)item.endTrigger;
                    gItem.endId = item.endId;
                    gItem.mainIsOver = item.mainIsOver;
                    GuideManager.Instance.AddItem(gItem);
                }

                GuideList.Clear();
                break;
            case "DataBuff":
                BuffList = JsonConvert.DeserializeObject<List<DataBuff>>(content);

                foreach (DataBuff item in BuffList)
                {
                    BuffMap.Add(item.id, item);
                    if (item.effect != null && item.effect.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadCharacterEffect(item.effect);
                    }
                    if (item.tipIcon != null && item.tipIcon.Length > 1)
                    {
                        BattleResMgr.Instance.PreLoadUISprite(item.tipIcon);
                    }
                }

                BuffList.Clear();
                break;
            case "DataCharging":
                ChargeList = JsonConvert.DeserializeObject<List<DataCharging>>(content);

                foreach (DataCharging item in ChargeList)
                {
                    ChargeMap.Add(item.id, item);
                }

                ChargeList.Clear();
                break;
        }
    }

    /// <summary>
    /// Preloads a fixed set of UI prefabs, one character effect and two drop objects by name,
    /// independent of any table.
    /// </summary>
    public static void PreLoadRes()
    {
        BattleResMgr.Instance.PreLoadUIGameobject("HudText");
        BattleResMgr.Instance.PreLoadUIGameobject("SystemTipItem");
        BattleResMgr.Instance.PreLoadUIGameobject("EffectTipItem");
        BattleResMgr.Instance.PreLoadUIGameobject("GoodsGrid");
        BattleResMgr.Instance.PreLoadUIGameobject("ChargeItem");
        BattleResMgr.Instance.PreLoadUIGameobject("MallItem");
        BattleResMgr.Instance.PreLoadCharacterEffect("get_fx");
        BattleResMgr.Instance.PreLoadObj("DropGold");
        BattleResMgr.Instance.PreLoadObj("DropProps");
    }

    /// <summary>
    /// Shared pattern of the getters below: any key not yet loaded returns null rather than
    /// throwing. Found rows are the same objects held in the map, so changes to them are seen by
    /// every later caller.
    /// </summary>
    public static DataSkillChain GetSkillChainById(int eid)
    {
        if (SkillChainMap != null && SkillChainMap.ContainsKey(eid)) {
            return SkillChainMap[eid];
        }
        return null;
    }

    public static DataSkill GetSkillById(int eid)
    {
        if (SkillMap != null && SkillMap.ContainsKey(eid))
        {
            return SkillMap[eid];
        }
        return null;
    }

    public static DataHero GetHeroById(int eid)
    {
        if (HeroMap != null && HeroMap.ContainsKey(eid))
        {
            return HeroMap[eid];
        }
        return null;
    }
    /// <summary>
    /// Returns the cache's own dictionary, so a caller that adds or removes entries changes what
    /// every later lookup sees.
    /// </summary>
    public static Dictionary<int, DataHero> GetAllHeros()
    {
        return HeroMap;
    }

    public static DataMonster GetMonsterById(int eid)
    {
        if (MonsterMap != null && MonsterMap.ContainsKey(eid))
        {
            return MonsterMap[eid];
        }
        return null;
    }

    public static DataProps GetPropsById(int eid)
    {
        if (ItemMap != null && ItemMap.ContainsKey(eid))
        {
            return ItemMap[eid];
        }
        return null;
    }

    public static DataEquip GetEquipById(int eid)
    {
        if (EquipMap != null && EquipMap.ContainsKey(eid))
        {
            return EquipMap[eid];
        }
        return null;
    }

    public static DataFuben GetFubenById(int eid)
    {
        if (FubenMap != null && FubenMap.ContainsKey(eid))
        {
            return FubenMap[eid];
        }
        return null;
    }
    #region 获得可进入副本集合
    
    /// <summary>
    /// Builds a new list on each call of the ids whose shiwan flag is false. Its order follows the
    /// enumeration of FubenMap, which Dictionary does not promise to be load order.
    /// </summary>
    public static List<int> GetAllFubenId()
    {
        List<int> ids = new List<int>();
        foreach (KeyValuePair<int, DataFuben> item in FubenMap)
        {
            //目前该类型副本不可接人
            if (!item.Value.shiwan)
            {
                // The id equals the key, because each row was added under its own id.
                ids.Add(item.Value.id);
            }
        }
        return ids;
    }
    #endregion
    /// <summary>
    /// A group exists only for a nonzero group id that had at least one row when DataGroup was
    /// loaded.
    /// </summary>
    public static MonsterGroup GetMonsterGroupById(int id)
    {
        if (MonsterGroupMap != null && MonsterGroupMap.ContainsKey(id))
        {
            return MonsterGroupMap[id];
        }
        return null;
    }

    /// <summary>
    /// A null id makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public static DataSound GetSoundById(string id)
    {
        if (SoundMap != null && SoundMap.ContainsKey(id))
        {
            return SoundMap[id];
        }
        return null;
    }

    /// <summary>
    /// Like GetAllHeros, these return the live dictionaries.
    /// </summary>
    public static  Dictionary<int,DataRecharge> GetAllRecharge()
    {
        return RechargeMap;
    }

    public static Dictionary<int, DataMall> GetAllMallItems()
    {
        return MallMap;
    }

    public static DataMall GetMallItemById(int id)
    {
        if (MallMap != null && MallMap.ContainsKey(id))
        {
            return MallMap[id];
        }
        return null;
    }
    /// <summary>
    /// day is matched against the fate values of the sign rows.
    /// </summary>
    public static DataSign Get7DayItemById(int day)
    {

        if (SDayMap != null && SDayMap.ContainsKey(day))
        {
            return SDayMap[day];
        }
        return null;
    }

    public static DataBuff GetBuffById(int id)
    {
        if (BuffMap != null && BuffMap.ContainsKey(id))
        {
            return BuffMap[id];
        }
        return null;
    }

    public static DataCharging getChargeItemById(int id)
    {
        if (ChargeMap != null && ChargeMap.ContainsKey(id))
        {
            return ChargeMap[id];
        }
        return null;
    }
}
