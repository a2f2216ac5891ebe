/*
 * Event hubs that let game systems tell other code about backpack, resource, daily mark, equipment
 * and gain-fly changes. Each hub class is a lazily created singleton holding a list of its nested
 * Listener interface. AddListener skips duplicates, RemoveListener drops one entry, and each
 * Notify method calls every listener in registration order. DelegateEventHandle does the same job
 * with static events instead of listener lists.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Backpack hub: listeners hear about the backpack changing, items gained with gold and diamond
/// amounts, and an item identified by eid being used.
/// </summary>
public class BackPackUpdateNotify
{
    public interface Listener
    {
        void OnBackPackUpdate();
        void OnPropsGainNotify(List<Item> itemList, int gold, int diamond);
        void OnPropsUsed(int eid);
    }

    private static BackPackUpdateNotify instance;
    public static BackPackUpdateNotify Instance
    {
        get
        {
            if (instance == null) instance = new BackPackUpdateNotify();

            return instance;
        }
    }

    /// <summary>
    /// Each notify loop uses foreach, so a listener must not add or remove listeners inside a
    /// callback, because changing the list mid-loop throws.
    /// </summary>
    private List<Listener> listeners = new List<Listener>();

    public void NotifyPropsUsed(int eid)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnPropsUsed(eid);
        }
    }
    public void NotifyBackPackUpdate()
    {
        foreach (Listener listener in listeners)
        {
            listener.OnBackPackUpdate();
        }
    }
    /// <summary>
    /// The same list object reaches every listener, so one listener changing itemList changes what
    /// later listeners see.
    /// </summary>
    public void NotifyPropsGain(List<Item> itemList, int gold, int diamond)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnPropsGainNotify(itemList, gold, diamond);
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }
    /// <summary>
    /// Clears every registration, including ones other systems made.
    /// </summary>
    public void RemoveAllListeners()
    {
        listeners.Clear();
    }
    public void RemoveListener(Listener listener)
    {
        // The Contains check makes removing an unregistered listener a no-op; since AddListener
        // keeps entries unique, one Remove is enough.
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }
}

/// <summary>
/// Resource hub with a single notice that takes no arguments; it follows the same registration
/// rules as the backpack hub.
/// </summary>
public class BaseResUpdateNotify
{
    public interface Listener
    {
        void OnResUpdate();
    }

    private static BaseResUpdateNotify instance;
    public static BaseResUpdateNotify Instance
    {
        get
        {
            if (instance == null) instance = new BaseResUpdateNotify();

            return instance;
        }
    }

    private List<Listener> listeners = new List<Listener>();
    public void NotifyResUpdate()
    {
        foreach (Listener listener in listeners)
        {
            listener.OnResUpdate();
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }
    public void RemoveAllListeners()
    {
        listeners.Clear();
    }
    public void RemoveListener(Listener listener)
    {
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }
}

/// <summary>
/// Hub for the On7DaysUpdate notice, with the same registration rules as the other hubs.
/// </summary>
public class DailyMarkHandleNotify
{
    public interface Listener
    {
        void On7DaysUpdate();
    }

    private static DailyMarkHandleNotify instance;
    public static DailyMarkHandleNotify Instance
    {
        get
        {
            if (instance == null) instance = new DailyMarkHandleNotify();

            return instance;
        }
    }

    private List<Listener> listeners = new List<Listener>();

    public void Notify7DaysUpdate()
    {
        foreach (Listener listener in listeners)
        {
            listener.On7DaysUpdate();
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }
    public void RemoveAllListeners()
    {
        listeners.Clear();
    }
    public void RemoveListener(Listener listener)
    {
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }
}

/// <summary>
/// Static event alternative to the hub classes: code subscribes to the events with += and the
/// notify methods raise them.
/// </summary>
public class DelegateEventHandle
{
    /// <summary>
    /// These nested Action delegates hide System.Action inside this class, so the events below use
    /// them.
    /// </summary>
    public delegate void Action();

    public delegate void Action<T>(T arg);

    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);

    /// <summary>
    /// Static events keep their subscribers reachable until they unsubscribe with -=.
    /// </summary>
    public static event Action<PartnerInfo> OnExpUpdate;
    public static event Action<PartnerInfo> OnLevelUpdate;
    public static event Action<SkillChain> OnSkillUp;
    /// <summary>
    /// On7DayMarkUpdate and OnResUpdate are raised separately from DailyMarkHandleNotify and
    /// BaseResUpdateNotify, so listeners of those hubs do not hear these events.
    /// </summary>
    public static event Action On7DayMarkUpdate;
    public static event Action OnHitBreakTest;
    public static event Action OnResUpdate;

    public static event Action<bool> OnReviveResult;
    public static event Action<int, bool> OnBuyHeroResult;

    public static event Action<bool> OnXianshiUpdate;
    public static event Action<RActivityType, bool> OnRechargeActivityResult;

    public static void ExpUpdateNotify(PartnerInfo pInfo)
    {
        // Each raiser checks for null first, because raising an event with no subscribers would
        // throw a NullReferenceException.
        if (OnExpUpdate != null)
        {
            OnExpUpdate(pInfo);
        }
    }
    public static void LevelUpNotify(PartnerInfo pInfo)
    {
        if (OnLevelUpdate != null)
        {
            OnLevelUpdate(pInfo);
        }
    }
    public static void SkillUpNotify(SkillChain sc)
    {
        if (OnSkillUp != null)
        {
            OnSkillUp(sc);
        }
    }
    public static void SDayMarkNotify()
    {
        if (On7DayMarkUpdate != null)
        {
            On7DayMarkUpdate();
        }
    }

    public static void HitBreakTestNotify()
    {
        if (OnHitBreakTest != null)
        {
            OnHitBreakTest();
        }
    }
    public static void ResUpdateNotify()
    {
        if (OnResUpdate != null)
        {
            OnResUpdate();
        }
    }

    /// <summary>
    /// 战斗中的复活
    /// </summary>
    /// <param name="succ"></param>
    public static void ReviveResultNotify(bool succ)
    {
        if (OnReviveResult != null)
        {
            OnReviveResult(succ);
        }
    }
    public static void BuyHeroNotify(int eid, bool succ)
    {
        if (OnBuyHeroResult != null)
        {
            OnBuyHeroResult(eid, succ);
        }
    }
    public static void XianshiNotify(bool success)
    {
        if (OnXianshiUpdate != null)
        {
            OnXianshiUpdate(success);
        }
    }
    public static void RechargeActivityResult(RActivityType type, bool success)
    {
        if (OnRechargeActivityResult != null)
        {
            OnRechargeActivityResult(type, success);
        }
    }
}

/// <summary>
/// Equipment hub: it passes oldEquip, newEquip and belong unchanged to every listener, with
/// strengthen and JinJie notices kept separate.
/// </summary>
public class EquipUpdateNotify
{
    public interface Listener
    {
        void OnEquipmentStrengthen(Equipment oldEquip, Equipment newEquip, PartnerInfo belong);
        void OnEquipmentJinJie(Equipment oldEquip, Equipment newEquip, PartnerInfo belong);
    }

    private static EquipUpdateNotify instance;
    public static EquipUpdateNotify Instance
    {
        get
        {
            if (instance == null) instance = new EquipUpdateNotify();

            return instance;
        }
    }

    private List<Listener> listeners = new List<Listener>();

    public void NotifyEquipmentStrengthen(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnEquipmentStrengthen(oldEquip, newEquip, belong);
        }
    }
    public void NotifyEquipmentJinJie(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnEquipmentJinJie(oldEquip, newEquip, belong);
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }
    public void RemoveAllListeners()
    {
        listeners.Clear();
    }
    public void RemoveListener(Listener listener)
    {
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }
}

/// <summary>
/// Gain-fly hub with one notice carrying the items and the gold and diamond amounts; it follows the
/// same registration rules as the other hubs.
/// </summary>
public class GainFlyNotify
{
    public interface Listener
    {
        void OnGainFly(List<Item> items, int gold, int diamond);
    }

    private static GainFlyNotify instance;
    public static GainFlyNotify Instance
    {
        get
        {
            if (instance == null) instance = new GainFlyNotify();

            return instance;
        }
    }

    private List<Listener> listeners = new List<Listener>();

    public void NotifyGainFly(List<Item> items, int gold, int diamond)
    {
        foreach (Listener listener in listeners)
        {
            listener.OnGainFly(items, gold, diamond);
        }
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }
    public void RemoveAllListeners()
    {
        listeners.Clear();
    }
    public void RemoveListener(Listener listener)
    {
        if (listeners.Contains(listener))
        {
            listeners.Remove(listener);
        }
    }
}
