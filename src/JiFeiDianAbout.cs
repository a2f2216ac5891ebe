/*
 * Static per-battle flags decide which of three gift offers to show, and InitEnterBattle must run
 * on entering each battle to clear them. Each offer also needs its global switch on and the
 * player's matching flag unset.
 */
using UnityEngine;

public class JiFeiDianAbout
{
    public static bool DieInThisBattle = false;
    public static bool ReviveInThisBattle = false;
    public static bool LastFailed = false;

    public static bool BuyBuffInThisBattle = false;

    public static void InitEnterBattle()
    {
        BuyBuffInThisBattle = false;
        DieInThisBattle = false;
        ReviveInThisBattle = false;
        LastFailed = false;
    }
    
    public static bool ShowBuffActivity()
    {
        bool show = false;

        if (!PlayerSelf.Instance.mRActivityBuffGift && BuyBuffInThisBattle && !DieInThisBattle && Global.isBuffGiftShow)
        {
            show = true;
        }

        return show;
    }

    public static bool ShowEquipActivity()
    {
        bool show = false;

        // Shown only to players who died and were then revived in this battle.
        if (!PlayerSelf.Instance.mRActivityEquipGift && DieInThisBattle && ReviveInThisBattle && Global.isTopEquipGiftShow)
        {
            show = true;
        }

        return show;
    }

    public static bool ShowJueXingActivity()
    {
        bool show = false;

        // Shown after a death with no revive and no buff bought.
        if (!PlayerSelf.Instance.mRActivityJueXing && !BuyBuffInThisBattle && DieInThisBattle && !ReviveInThisBattle && Global.isJuexingGiftShow)
        {
            show = true;
        }

        return show;
    }
}
