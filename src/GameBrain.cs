/*
 * Central game-logic entry point that applies player actions and rewards to the saved player
 * state. It covers using, selling and buying items, upgrading equipment and skills, granting gold,
 * diamonds, items and hero experience, reviving in battle, and paid purchases. Almost every action
 * follows the same order: validate, change PlayerSelf.Instance (backpack, gold, diamonds,
 * partners), call Save, then fire notifications through BackPackUpdateNotify, EquipUpdateNotify,
 * DelegateEventHandle and similar hubs. Kill rewards, sign-in gifts and first-clear rewards reuse
 * AddGold, AddDiamonds, AddProps and AddExp. Paid flows go through PayController.payRMB with
 * PayCallback, which dispatches on the PayCode to grant coins or activate gift packs.
 */
using UnityEngine;
using System.Collections.Generic;

/*游戏核心逻辑处理中心*/
public class GameBrain
{
    /// <summary>
    /// Created on first read of Instance; the class holds no other fields, so every caller shares
    /// this one object.
    /// </summary>
    private static GameBrain instance = null;
    public static GameBrain Instance
    {
        get
        {
            if (instance == null)
                instance = new GameBrain();
            return instance;
        }
    }
    //使用物品
    public void UseProps(Item item, int count)
    {
        // DeleteProp's result gates everything. When the backpack cannot remove count units of
        // this item, nothing is granted, saved or notified.
        bool ret = PlayerSelf.Instance.mBackPack.DeleteProp(item.EditId, count);
        if (ret)
        {
            TDController.Instance.useItem(item.Name, count);
            List<Item> gainItems = new List<Item>();
            string gainStr = item.Gain;
            // Gain is a semicolon-separated list of "eid,num" pairs. For example, "101,2;102,1"
            // used with count 3 adds 6 of prop 101 and 3 of prop 102.
            string[] gain = gainStr.Split(';');
            foreach (string s in gain)
            {
                string[] g = s.Split(',');
                int eid = 0;
                int num = 1;
                // Entries with fewer than two fields or non-numeric parts are skipped, as are ids
                // that have no props data in DataCache.
                if (g != null && g.Length >= 2 && int.TryParse(g[0], out eid) && int.TryParse(g[1], out num))
                {
                    DataProps ps = DataCache.GetPropsById(eid);
                    if (ps != null)
                    {
                        Item getIt = new Item(ps);
                        // The Item copies in gainItems carry the scaled number for the gain
                        // notification only; ItemAddById on the next step is what changes the
                        // backpack.
                        getIt.Number = num * count;
                        gainItems.Add(getIt);
                        PlayerSelf.Instance.mBackPack.ItemAddById(eid, num * count);
                    }
                }
            }
            // Gold and diamond rewards are defined per unit, so they scale by count. They are
            // added directly rather than through AddGold or AddDiamonds.
            PlayerSelf.Instance.Gold += item.GainGold * count;
            PlayerSelf.Instance.Diamond += item.GainDiamond * count;
            // State is persisted before any of the refresh and gain notifications are sent.
            PlayerSelf.Instance.Save();
            //需要通知背包刷新
            BackPackUpdateNotify.Instance.NotifyBackPackUpdate();
            BackPackUpdateNotify.Instance.NotifyPropsUsed(item.EditId);//传递使用的物品eid
            //需要通知获取了道具等
            BackPackUpdateNotify.Instance.NotifyPropsGain(gainItems, item.GainGold * count, item.GainDiamond * count);
            DelegateEventHandle.ResUpdateNotify();
        }
    }
    //----------------------------
    //战斗中使用物品
    public void UseBattleProps(int eid)
    {
        // Battle props only work inside a battle; outside one the call does nothing.
        BattleMode bMode = ToolUtility.GetBattleMode();
        if (bMode == null)
        {
            return;
        }
        // The stock count is a quick exit only. The actual removal happens later through
        // DeleteProp, whose result decides whether the buff is applied.
        int number = PlayerSelf.Instance.mBackPack.GetTotalNumById(eid);
        if (number > 0)
        {
            DataProps propsData = DataCache.GetPropsById(eid);
            // The prop's buffId links it to a buff definition; props whose buff has no data are
            // ignored.
            DataBuff buffData = DataCache.GetBuffById(propsData.buffId);
            if (buffData != null)
            {
                Partner p = RoleUtility.GetCurControlPartner();
                // The buff goes to the partner the player currently controls, and only while that
                // partner is alive.
                if (p == null || p.IsDead)
                {
                    return;
                }
                //判断英雄是否已经用过同类型道具
                if (p.mBuffManager.CheckHasSameTypeBuff(buffData))
                {
                    // A partner may hold only one buff of a type. A duplicate shows the
                    // Global.BuffSameType tip for 2 seconds and consumes nothing.
                    SystemTip.Instance.Display(Global.BuffSameType, 2.0f, 120);
                }
                else
                {
                    // Exactly one unit is consumed per use.
                    if (PlayerSelf.Instance.mBackPack.DeleteProp(eid, 1))
                    {
                        TDController.Instance.useItem(DataCache.GetPropsById(eid).name, 1);
                        Buff buff = new Buff(propsData.buffId);
                        p.mBuffManager.AddBuff(buff);
                        bMode.BuffEffectTip(buffData);
                        // FirstUseBuff is a one-time flag that the first successful use clears.
                        if (PlayerSelf.Instance.FirstUseBuff)
                        {
                            PlayerSelf.Instance.FirstUseBuff = false;
                        }
                        PlayerSelf.Instance.Save();
                        //需要通知背包刷新
                        BackPackUpdateNotify.Instance.NotifyBackPackUpdate();
                        BackPackUpdateNotify.Instance.NotifyPropsUsed(eid);//传递使用的物品eid
                    }
                }
            }
        }
    }
    //出售物品
    public void SellProps(Item item, int number)
    {
        // Null items and items with CanSell false are refused without any change.
        if (item != null && item.CanSell)
        {
            // Proceeds are unit Price times number; for example, price 20 and number 5 give 100
            // gold. The gold is credited only if DeleteProp succeeds.
            int totalGold = item.Price * number;
            bool ret = PlayerSelf.Instance.mBackPack.DeleteProp(item.EditId, number);
            if (ret)
            {
                TDController.Instance.useItem(item.Name, number);
                PlayerSelf.Instance.Gold += totalGold;
                PlayerSelf.Instance.Save();
                //需要通知背包刷新
                BackPackUpdateNotify.Instance.NotifyBackPackUpdate();
                DelegateEventHandle.ResUpdateNotify();
            }

        }
    }
    //突破装备
    public void JinJieEquip(Equipment target, PartnerInfo belong)
    {
        // Three checks must all pass before anything changes: CanJinjie, at least UpCLNum units of
        // material UpToCL, and at least UpGold gold. Failing any of them returns silently.
        if (belong != null && target != null)
        {
            if (target.CanJinjie == false)
            {
                //不能突破  装备还未到顶阶
                return;
            }
            int itemEid = target.UpToCL;
            int number = target.UpCLNum;
            int itemNumber = PlayerSelf.Instance.mBackPack.GetTotalNumById(itemEid);
            if (itemNumber < number)
            {
                //不能突破  材料不够
                return;
            }
            if (PlayerSelf.Instance.Gold < target.UpGold)
            {
                //金币不够，不能突破
                return;
            }
            int id = target.UpToId;
            // UpToId names the equipment data that replaces the current piece. If that data is
            // missing, the call ends without spending materials or gold.
            DataEquip nextDataEquip = DataCache.GetEquipById(id);
            if (nextDataEquip != null)
            {
                Equipment next = new Equipment(nextDataEquip);
                //当前经验要清零
                next.ExpCur = 0;
                // The piece is swapped on the partner first; the material and gold deductions that
                // follow rely on the stock and gold checks above.
                belong.EquipUpdate(target, next);

                PlayerSelf.Instance.mBackPack.DeleteProp(itemEid, number);
                TDController.Instance.useItem(DataCache.GetPropsById(itemEid).name, number);
                PlayerSelf.Instance.Gold -= target.UpGold;
                PlayerSelf.Instance.FirstJinJie = false;
                PlayerSelf.Instance.Save();

                DelegateEventHandle.ResUpdateNotify();
                // Listeners receive the old piece, the new piece and the owning partner together.
                EquipUpdateNotify.Instance.NotifyEquipmentJinJie(target, next, belong);
            }
        }
    }

    //批量强化装备
    public void StrengthenEquipNew(Equipment target, PartnerInfo belong, List<Item> items, int totalGold)
    {
        // Simulates feeding every unit of every listed item to the equipment, walking the
        // equipment data chain level by level through nextId. The piece is replaced only once, at
        // the end, with the final level and leftover experience.
        if (belong != null && items != null)
        {
            // tmpEid and tmpExp track the simulated level and its current experience; the real
            // equipment is not touched until the loop ends.
            int tmpExp = target.ExpCur;
            int tmpEid = target.EditId;
            int addExp = 0;
            bool isMax = false;
            List<Item> usedItems = new List<Item>();
            for (int i = 0; i < items.Count; i++)
            {
                // Each unit of an item is processed separately, so an item with Number 3
                // contributes its Exp three times.
                for (int j = 0; j < items[i].Number; j++)
                {
                    addExp = items[i].Exp;
                    usedItems.Add(items[i]);
                    while (addExp > 0)
                    {
                        //这里检查装备是否已经是最大级
                        DataEquip levelData = DataCache.GetEquipById(tmpEid);
                        // At the max level, further experience is discarded and the remaining
                        // units of this item are skipped. The outer loop still moves on to the
                        // next item, which stops immediately for the same reason.
                        if (levelData.level >= levelData.levelMax)
                        {
                            isMax = true;
                            break;
                        }
                        // Worked example: ExpCur 30, expneed 100 and an item with Exp 150 give
                        // tmpNeed 70, so the level rises with 80 left over. If the next level
                        // needs 100, that 80 becomes its current experience.
                        int tmpNeed = levelData.expneed - tmpExp;
                        if (addExp >= tmpNeed)
                        {
                            addExp -= tmpNeed;
                            tmpExp = 0;
                            tmpEid = levelData.nextId;
                        }
                        else
                        {
                            tmpExp += addExp;
                            addExp = 0;
                        }
                    }
                    if (isMax)
                    {
                        break;
                    }

                }
            }

            // The final level's data builds a new Equipment carrying the leftover experience, and
            // that piece replaces target on the owner.
            DataEquip dE = DataCache.GetEquipById(tmpEid);
            if (dE != null)
            {
                Equipment eM = new Equipment(dE);
                eM.ExpCur = tmpExp;
                belong.EquipUpdate(target, eM);
                // Every listed item is deleted in its full Number, independent of where the
                // simulation stopped.
                for (int i = 0; i < items.Count; i++)
                {
                    TDController.Instance.useItem(items[i].Name, items[i].Number);
                    PlayerSelf.Instance.mBackPack.DeleteProp(items[i].EditId, items[i].Number);
                }

                // totalGold is computed by the caller and subtracted exactly as given.
                PlayerSelf.Instance.Gold -= totalGold;
                // FirstStrengthToJinjie is set once a strengthened piece reaches LevelMax; nothing
                // here clears it again.
                if (PlayerSelf.Instance.FirstStrengthToJinjie == false)
                {
                    if (eM.Level >= eM.LevelMax)
                    {
                        //强化到突破的引导
                        PlayerSelf.Instance.FirstStrengthToJinjie = true;
                    }
                }
                PlayerSelf.Instance.Save();
                DelegateEventHandle.ResUpdateNotify();
                EquipUpdateNotify.Instance.NotifyEquipmentStrengthen(target, eM, belong);
            }
        }
    }

    //强化装备
    public void StrengthenEquip(Equipment target, PartnerInfo belong, List<Item> clList)
    {
        // Uses the same level-walking simulation as StrengthenEquipNew, but each list entry counts
        // as a single unit. Only the entries consumed before the max-level stop are deleted, one
        // unit each, and no gold is charged.
        if (belong != null && clList != null)
        {
            //默认使用的cl是永远相同的，所以算的时候的经验值是一致的
            int tmpExp = target.ExpCur;
            int tmpEid = target.EditId;
            int addExp = 0;
            bool isMax = false;
            List<Item> usedItems = new List<Item>();
            for (int i = 0; i < clList.Count; i++)
            {
                addExp = clList[i].Exp;
                // usedItems records only the entries processed before the max-level stop, so later
                // entries stay in the backpack.
                usedItems.Add(clList[i]);
                while (addExp > 0)
                {
                    //这里检查装备是否已经是最大级
                    DataEquip levelData = DataCache.GetEquipById(tmpEid);
                    if (levelData.level >= levelData.levelMax)
                    {
                        isMax = true;
                        break;
                    }
                    int tmpNeed = levelData.expneed - tmpExp;
                    if (addExp >= tmpNeed)
                    {
                        addExp -= tmpNeed;
                        tmpExp = 0;
                        tmpEid = levelData.nextId;
                    }
                    else
                    {
                        tmpExp += addExp;
                        addExp = 0;
                    }
                }
                if (isMax)
                {
                    break;
                }
            }

            DataEquip dE = DataCache.GetEquipById(tmpEid);
            if (dE != null)
            {
                Equipment eM = new Equipment(dE);
                eM.ExpCur = tmpExp;
                belong.EquipUpdate(target, eM);
                for (int i = 0; i < usedItems.Count; i++)
                {
                    // Each recorded entry removes one unit, matching the single item's experience
                    // that was added for it above.
                    TDController.Instance.useItem(usedItems[i].Name, 1);
                    PlayerSelf.Instance.mBackPack.DeleteProp(usedItems[i].EditId, 1);
                }
                PlayerSelf.Instance.Save();
                DelegateEventHandle.ResUpdateNotify();
                EquipUpdateNotify.Instance.NotifyEquipmentStrengthen(target, eM, belong);
            }
        }

    }

    //升级技能
    public void UpgradeSkill(SkillChain target,PartnerInfo belong)
    {
        // A skill's level may not exceed its owner's level, so the upgrade is refused once mLevel
        // reaches belong.Level.
        if (belong != null && target != null && target.mLevel < belong.Level)
        {
            // The cost is computed from the current level before it is raised. With too little
            // gold, nothing changes.
            int cost = GameCalculate.Instance.GetSkillChainUpCost(target);
            if (cost <= PlayerSelf.Instance.Gold)
            {
                belong.SkillUpdate(target, target.mLevel + 1);
                PlayerSelf.Instance.Gold -= cost;
                PlayerSelf.Instance.Save();
                SkillUpdateNotify.Instance.NotifySkillUpdate(target.Id, belong);
                DelegateEventHandle.ResUpdateNotify();
            }
        }
    }

    //改变hp
    public void ChangeHpInBattle(Role target, int hp)
    {
        if (target != null)
        {
            // The hp change is applied to the role first. Then RoleHpChange is called if the
            // current game mode is a BattleMode.
            target.ChangeHp(hp);
            BattleMode bMode = (GameSystem.Instance.mClient.mCurrentGameMode as BattleMode);
            if (bMode != null)
            {
                bMode.RoleHpChange(target);
            }
        }
    }

    //设置属性
    public void AddGoldDiamondAndProps(int gold, int diamond, List<Item> items)
    {
        int tmp = PlayerSelf.Instance.Gold + gold;
        // Totals are clamped to 0..Global.GoldMax, so a negative amount cannot push gold below
        // zero; for example, 100 gold plus -300 yields 0.
        PlayerSelf.Instance.Gold = Mathf.Clamp(tmp, 0, Global.GoldMax);
        tmp = PlayerSelf.Instance.Diamond + diamond;
        PlayerSelf.Instance.Diamond = Mathf.Clamp(tmp, 0, Global.DiamondMax);
        // A null list adds no items, but the currencies are still saved and notified.
        if (items != null)
        {
            foreach (Item item in items)
            {
                PlayerSelf.Instance.mBackPack.ItemAddById(item.EditId, item.Number);
            }
        }
        PlayerSelf.Instance.Save();
        BackPackUpdateNotify.Instance.NotifyBackPackUpdate();
        DelegateEventHandle.ResUpdateNotify();
    }

    //获得道具（通用）
    public void AddProps(List<Item> items)
    {
        // A null list returns without saving or notifying.
        if (items != null)
        {
            foreach (Item item in items)
            {
                PlayerSelf.Instance.mBackPack.ItemAddById(item.EditId, item.Number);
            }
            PlayerSelf.Instance.Save();
            BackPackUpdateNotify.Instance.NotifyBackPackUpdate();
        }
    }

    //获得金币（通用）
    public void AddGold(int num)
    {
        int tmp = PlayerSelf.Instance.Gold + num;
        // Uses the same clamp as AddGoldDiamondAndProps, so large rewards stop at Global.GoldMax.
        PlayerSelf.Instance.Gold = Mathf.Clamp(tmp, 0, Global.GoldMax);
        PlayerSelf.Instance.Save();
        DelegateEventHandle.ResUpdateNotify();
    }
    //获得钻石（通用）
    public void AddDiamonds(int num)
    {
        int tmp = PlayerSelf.Instance.Diamond + num;
        // Diamonds are clamped to 0..Global.DiamondMax before saving.
        PlayerSelf.Instance.Diamond = Mathf.Clamp(tmp, 0, Global.DiamondMax);
        PlayerSelf.Instance.Save();
        DelegateEventHandle.ResUpdateNotify();
    }
    //为当前角色添加经验
    public void AddExpToCur(int num)
    {
        // Experience is granted only during battle, and only to the controlled partner whose
        // PartnerInfo PlayerSelf can find.
        BattleMode bMode = ToolUtility.GetBattleMode();
        if (bMode == null)
        {
            return;
        }
        Partner p = RoleUtility.GetCurControlPartner();
        PartnerInfo pInfo = p == null ? null : PlayerSelf.Instance.GetPartnerInfo(p.EId);
        if (pInfo != null)
        {
            AddExp(pInfo, num);
        }
    }

    //为英雄增加经验
    public void AddExp(PartnerInfo pInfo, int expValue)
    {
        // Experience carries across levels. While the total reaches the current requirement, the
        // requirement is subtracted, the level rises, and the next requirement comes from
        // GetHeroExpNeed. Example: Exp 50, ExpMax 100 and adding 200 give 250, leaving 150 at
        // level 2; level 2 needs 1100, so the loop stops with 150.
        int curExp = pInfo.Exp + expValue;
        int maxExp = pInfo.ExpMax;
        int level = pInfo.Level;
        while (curExp >= maxExp)
        {
            curExp -= maxExp;
            // At MaxLevel the surplus is dropped and experience is pinned to zero.
            if (level < pInfo.MaxLevel)
            {
                level++;
                maxExp = GameCalculate.Instance.GetHeroExpNeed(level);
            }
            else
            {
                curExp = 0;
                maxExp = 0;
                break;
            }
        }
        if (level == pInfo.Level)
        {
            //等级不变，无须通知
        }
        else
        {
            // updateLevel is reported to TDController only when the new level exceeds the highest
            // partner level that RoleUtility returns.
            int max = RoleUtility.GetPartnersMaxLevel();
            if (level > max)
            {
                TDController.Instance.updateLevel(level);
            }
        }
        // LevelChangeUpdate runs even when the level is unchanged, so the new experience value is
        // still stored.
        pInfo.LevelChangeUpdate(level, curExp);
        PlayerSelf.Instance.Save();
    }

    //杀死对方处理
    public void KilledTarget(Role attacker, Role beAttacker, bool needNotify = true)
    {
        // Nothing happens unless the target is already dead; this method only hands out rewards
        // and the death notice.
        if (beAttacker.IsDead)
        {
            BattleMode bMode = ToolUtility.GetBattleMode();

            BattleScene bScene = ToolUtility.GetBattleScene();
            // In a ShiWan battle scene no experience, gold or items are granted, but the death
            // notice below is still sent.
            if (bScene != null && bScene.ShiWan)
            {
            }
            else
            {
                // Experience goes only to a Partner attacker; gold and KillGoods items are granted
                // whatever the attacker type.
                Partner p = (attacker as Partner);
                if (p != null)
                {
                    PartnerInfo pInfo = PlayerSelf.Instance.GetPartnerInfo(p.EId);
                    if (pInfo != null)
                    {
                        AddExp(pInfo, beAttacker.mRoleBase.KillExp);
                    }
                }
                AddGold(beAttacker.mRoleBase.KillGold);
                // KillGoods is converted to items by ToolUtility.GetItemsByString, and the same
                // list feeds both the backpack and the battle statistics.
                List<Item> items = ToolUtility.GetItemsByString(beAttacker.mRoleBase.KillGoods);
                AddProps(items);
                //剧情统计
                if (bMode != null)
                {
                    bMode.mStatistic.ExpGain(beAttacker.mRoleBase.KillExp);
                    bMode.mStatistic.GoldGain(beAttacker.mRoleBase.KillGold);
                    bMode.mStatistic.ItemsGain(items);
                }
            }
            //加强代码健壮性
            if (bMode != null && needNotify)
            {
                bMode.RoleDead(attacker, beAttacker);
            }
        }
    }

    //复活
    public void Revive()
    {
        // Reviving costs Global.ReviveGoodsNeed diamonds. With fewer, the failure result is sent
        // and nothing else changes.
        if (PlayerSelf.Instance.Diamond < Global.ReviveGoodsNeed)
        {
            DelegateEventHandle.ReviveResultNotify(false);
            return;
        }
        // Partners are removed and rebuilt through CreateRoles rather than restored in place. Each
        // new partner then enters the revive state and gets the Global.ReviveWudiId buff.
        GameSystem.Instance.mClient.mRoleManager.RemoveAllPartners();
        BattleScene bScene = ToolUtility.GetBattleScene();
        if (bScene != null)
        {
            bScene.CreateRoles();
            List<Partner> partners = GameSystem.Instance.mClient.mRoleManager.mPartners;
            foreach (Partner p in partners)
            {
                p.fsm.ChangeSingleState(new RoleStateRevive(p.fsm));
                Buff buff = new Buff(Global.ReviveWudiId);
                p.mBuffManager.AddBuff(buff);
                BattleMode bMode = ToolUtility.GetBattleMode();
                if (bMode != null)
                {
                    DataBuff buffData = DataCache.GetBuffById(Global.ReviveWudiId);
                    bMode.BuffEffectTip(buffData);
                }
            }
        }
        // The diamond charge, save and notifications run whether or not a battle scene was found.
        PlayerSelf.Instance.Diamond -= Global.ReviveGoodsNeed;
        PlayerSelf.Instance.Save();
        DelegateEventHandle.ReviveResultNotify(true);
        DelegateEventHandle.ResUpdateNotify();
        // Records that a revive happened in this battle.
        JiFeiDianAbout.ReviveInThisBattle = true;
        //------TD
        TDController.Instance.purchaseItem("复活", 1, Global.ReviveGoodsNeed);
    }
    //通过副本
    public void PassedFuben(int sceneId)
    {
        // Only when fbManager.PassedAFuben returns true is the scene's firstBlood diamond reward
        // granted. It is also counted in battle statistics when in battle, and reported.
        if (PlayerSelf.Instance.fbManager.PassedAFuben(sceneId))
        {
            DataFuben fb = DataCache.GetFubenById(sceneId);
            if (fb == null)
            {
                return;
            }
            BattleMode bMode = (GameSystem.Instance.mClient.mCurrentGameMode as BattleMode);
            if (bMode != null)
            {
                bMode.mStatistic.DiamondGain(fb.firstBlood);
            }
            //TD
            TDController.Instance.onRewardVirtualCurrency(fb.firstBlood, "首胜" + sceneId);
            // Granted through AddDiamonds, so the amount is clamped, saved and notified.
            AddDiamonds(fb.firstBlood);
        }
    }

    //购买金币钻石
    public void BuyCoin(int coinNum, CoinType coinType, int rmb,bool is360)
    {
        // Gold2w is the fallback code when coinType is neither Gold nor Diamond; otherwise
        // PayController maps coinNum to the matching code. Rewards come later, in PayCallback,
        // only after the payment reports success.
        PayCode payCode = PayCode.Gold2w;
        if (coinType == CoinType.Gold)
        {
            payCode = PayController.Instance.getPayCodeGold(coinNum);
        }
        else if (coinType == CoinType.Diamond)
        {
            payCode = PayController.Instance.getPayCodeDiamond(coinNum);
        }
        PayController.Instance.payRMB(payCode, PayCallback, is360);
    }
    //付费回调
    void PayCallbackForXianshi(PayCode payCode, bool isSuccess)
    {
        // On success this grants the same gift as the GDGift case in PayCallback.
        if (isSuccess)
        {
            ActivationResGift();
        }
    }
    //付费回调
    void PayCallback(PayCode payCode, bool isSuccess)
    {
        // Failed payments are ignored entirely.
        if (!isSuccess)
        {
            return;
        }
        switch (payCode)
        {
            case PayCode.Gold2w:
            case PayCode.Gold4w:
            case PayCode.Gold9w:
            case PayCode.Gold15w:
            case PayCode.Gold40w:
            case PayCode.Diamond20:
            case PayCode.Diamond45:
            case PayCode.Diamond96:
            case PayCode.Diamond160:
            case PayCode.Diamond450:
                {
                    // Coin packs look up their reward by the PayCode's integer value. rewardType 1
                    // means gold and 2 means diamonds, and rewardNum is parsed with int.Parse,
                    // which throws on non-numeric text.
                    DataCharging chargeItem = DataCache.getChargeItemById((int)payCode);
                    if (chargeItem.rewardType == 1)
                    {
                        int coinNum = int.Parse(chargeItem.rewardNum);
                        BuyCoinCallback(coinNum, CoinType.Gold);
                    }
                    else if (chargeItem.rewardType == 2)
                    {
                        int coinNum = int.Parse(chargeItem.rewardNum);
                        BuyCoinCallback(coinNum, CoinType.Diamond);
                    }
                    break;
                }
            // The remaining codes activate gift packs; codes not listed in this switch grant
            // nothing.
            case PayCode.WakeUp:
                {
                    ActivationJXJueXing();
                    break;
                }
            case PayCode.BUFFGift:
                {
                    ActivationBuffGift();
                    break;
                }
            case PayCode.EndEquip:
                {
                    ActivationEquipment();
                    break;
                }
            case PayCode.GDGift:
                {
                    ActivationResGift();
                    break;
                }
        }
    }

    //付费成功后得到一次性货币的回调
    private void BuyCoinCallback(int coinNum, CoinType coinType)
    {
        if (coinType == CoinType.Gold)
        {
            // Goes through AddGold or AddDiamonds for clamping and saving, then shows the gain
            // with no item list.
            AddGold(coinNum);
            GainFlyNotify.Instance.NotifyGainFly(null, coinNum, 0);
        }
        else if (coinType == CoinType.Diamond)
        {
            AddDiamonds(coinNum);
            GainFlyNotify.Instance.NotifyGainFly(null, 0, coinNum);
        }
    }

    //购买游戏商城内的道具
    public void BuyMallItem(int mallId, int number)
    {
        DataMall mallItem = DataCache.GetMallItemById(mallId);
        if (mallItem == null)
        {
            return;
        }
        // Cost is unit price times number; for example, price 50 and number 3 cost 150. The player
        // receives count times number units, so count 2 gives 6.
        int totalPrice = mallItem.price * number;
        bool ret = false;
        // coinType selects gold or diamonds. With too little currency, or any other coinType, ret
        // stays false and nothing is bought or charged.
        if (mallItem.coinType == (int)CoinType.Gold)
        {
            if (totalPrice <= PlayerSelf.Instance.Gold)
            {
                PlayerSelf.Instance.Gold -= totalPrice;
                ret = true;
            }
            else
            {
            }
        }
        else if (mallItem.coinType == (int)CoinType.Diamond)
        {
            if (totalPrice <= PlayerSelf.Instance.Diamond)
            {
                PlayerSelf.Instance.Diamond -= totalPrice;
                ret = true;
            }
            else
            {
            }
        }
        if (ret)
        {
            int eid = mallItem.eid;
            int num = mallItem.count * number;
            //1. 增加背包
            PlayerSelf.Instance.mBackPack.ItemAddById(eid, num);
            PlayerSelf.Instance.Save();
            //需要通知背包刷新
            DelegateEventHandle.ResUpdateNotify();
            BackPackUpdateNotify.Instance.NotifyBackPackUpdate();
            List<Item> items = new List<Item>();
            DataProps data = DataCache.GetPropsById(eid);
            // The fly notification gets one Item built straight from the prop data, without
            // setting Number to the purchased quantity.
            Item it = new Item(data);
            items.Add(it);
            GainFlyNotify.Instance.NotifyGainFly(items, 0, 0);

            float priceNum;
            // A coinType of 0 reports a price of zero; otherwise the unit price is reported along
            // with the purchased count.
            if (mallItem.coinType == 0)
            {
                priceNum = 0;
            }
            else
            {
                priceNum = mallItem.price;
            }
            //--td
            TDController.Instance.purchaseItem(mallItem.name, number, priceNum);
        }
    }


    //领取签到每日礼物
    public void Gain7DaysGift(int day)
    {
        // day is 1-based: the gain state is read at index day - 1, while the reward row is looked
        // up by day itself. Only the CanGet state proceeds.
        SDayGainState dayState = DailyTimer.Instance.Get7DayGainState(day - 1);
        if (dayState != SDayGainState.CanGet)
        {
            return;
        }
        DataSign item = DataCache.Get7DayItemById(day);
        if (item != null)
        {
            List<Item> items = ToolUtility.GetItemsByString(item.gain);
            // Gold, diamonds and items go through AddGoldDiamondAndProps. DailyTimer.GainCurSucc
            // then records the claim before the mark and gain notifications are sent.
            AddGoldDiamondAndProps(item.gainGold, item.gainDiamond, items);
            DailyTimer.Instance.GainCurSucc();
            DelegateEventHandle.SDayMarkNotify();
            BackPackUpdateNotify.Instance.NotifyPropsGain(items, item.gainGold, item.gainDiamond);
        }
        else
        {
        }

    }

    /// <summary>
    /// 限时礼包充值
    /// </summary>
    public void XianshiActivity(int value)
    {
        // Starts a GDGift payment; the reward is granted through PayCallback when it succeeds.
        PayController.Instance.payRMB(PayCode.GDGift, PayCallback, false);
    }

    /// <summary>
    /// 充值活动
    /// </summary>
    public void RechargeActivity(RActivityType type, int value)
    {
        // Each activity type maps to one PayCode; types not listed start no payment.
        switch (type)
        {
            case RActivityType.JSJueXing:
                PayController.Instance.payRMB(PayCode.WakeUp, PayCallback, false);
                break;
            case RActivityType.BuffGift:
                PayController.Instance.payRMB(PayCode.BUFFGift, PayCallback, false);
                break;
            case RActivityType.EquipGift:
                PayController.Instance.payRMB(PayCode.EndEquip, PayCallback, false);
                break;
        }
    }

    /// <summary>
    /// Applies JueXingOption to partner 10001 if the player owns it, and records mRActivityJueXing
    /// in either case.
    /// </summary>
    void ActivationJXJueXing()
    {
        PartnerInfo pInfo = PlayerSelf.Instance.GetPartnerInfo(10001);
        if (pInfo != null)
        {
            pInfo.JueXingOption();
        }
        PlayerSelf.Instance.mRActivityJueXing = true;
        PlayerSelf.Instance.Save();
        DelegateEventHandle.RechargeActivityResult(RActivityType.JSJueXing, true);
    }
    /// <summary>
    /// Adds one unit of prop 10009 and sets mRActivityResGift before saving and sending
    /// XianshiNotify.
    /// </summary>
    void ActivationResGift()
    {
        int resEid = 10009;
        PlayerSelf.Instance.mBackPack.ItemAddById(resEid, 1);
        PlayerSelf.Instance.mRActivityResGift = true;
        PlayerSelf.Instance.Save();
        DataProps pData = DataCache.GetPropsById(resEid);
        if (pData != null)
        {
            Item item = new Item(pData);
            List<Item> list = new List<Item>();
            list.Add(item);
        }
        DelegateEventHandle.XianshiNotify(true);
    }
    /// <summary>
    /// Adds one unit of prop 10012 and sets mRActivityBuffGift before saving and reporting the
    /// BuffGift result.
    /// </summary>
    void ActivationBuffGift()
    {
        int resEid = 10012;
        PlayerSelf.Instance.mBackPack.ItemAddById(resEid, 1);
        PlayerSelf.Instance.mRActivityBuffGift = true;
        PlayerSelf.Instance.Save();
        DataProps pData = DataCache.GetPropsById(resEid);
        if (pData != null)
        {
            Item item = new Item(pData);
            List<Item> list = new List<Item>();
            list.Add(item);
        }
        DelegateEventHandle.RechargeActivityResult(RActivityType.BuffGift, true);
    }
    /// <summary>
    /// Replaces four equipment parts on partner 10001 with fixed ids, then recomputes equipment
    /// attributes before total attributes. mRActivityEquipGift is recorded even if that partner is
    /// not owned.
    /// </summary>
    void ActivationEquipment()
    {
        int toukuiEid = 1010078;
        int wuqiEid = 1020078;
        int kaijiaEid = 1030078;
        int jiezhiEid = 1040078;
        int partnerEid = 10001;
        PartnerInfo pInfo = PlayerSelf.Instance.GetPartnerInfo(partnerEid);
        if (pInfo != null)
        {
            pInfo.ChangeEquipmentOnly(EPartType.Toukui, toukuiEid);
            pInfo.ChangeEquipmentOnly(EPartType.Wuqi, wuqiEid);
            pInfo.ChangeEquipmentOnly(EPartType.Kaijia, kaijiaEid);
            pInfo.ChangeEquipmentOnly(EPartType.Jiezhi, jiezhiEid);
            pInfo.UpdateEquipAttr();
            pInfo.UpdateTotalAttr();
        }
        PlayerSelf.Instance.mRActivityEquipGift = true;
        PlayerSelf.Instance.Save();
        DelegateEventHandle.RechargeActivityResult(RActivityType.EquipGift, true);
    }

    //购买英雄
    public void BuyHero(int eid)
    {
        // A hero the player already has cannot be bought again.
        bool hasTarget = PlayerSelf.Instance.HasTargetPartner(eid);
        if (hasTarget)
        {
            return;
        }
        DataHero hero = DataCache.GetHeroById(eid);
        if (hero != null)
        {
            int price = hero.price;
            // With enough diamonds, the partner is added at the data's HeroLevel and juexing
            // values before the price is deducted.
            if (PlayerSelf.Instance.Diamond >= price)
            {
                PlayerSelf.Instance.AddPartner(eid, hero.HeroLevel, hero.juexing);
                PlayerSelf.Instance.Diamond -= price;
                PlayerSelf.Instance.Save();
                //需要发出通知
                DelegateEventHandle.ResUpdateNotify();
                DelegateEventHandle.BuyHeroNotify(eid, true);//传递购买的英雄eid
                TDController.Instance.purchaseItem(hero.HeroName, 1, hero.price);
            }
        }
    }

}
