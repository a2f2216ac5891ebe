/*
 * Tracks the seven-day login reward from the last login date, the login streak and the count of
 * rewards claimed. After Load, each Update compares today with the last login date. A consecutive
 * day offers the next reward day, capped at 7. A broken streak starts over at day 1. Date changes
 * and claims are written back to PlayerSelf and saved.
 */
using UnityEngine;
using System;

public class DailyTimer
{
    private static DailyTimer instance;
    
    /// <summary>
    /// Update does nothing until Load has run.
    /// </summary>
    private bool IsLoadOver = false;
    // 最近登录日
    private int NearestYear = 0;      
    private int NearestMonth = 0;      
    private int NearestDay = 0;    
    // 连续登录天数
    private int LianXuDL = 0; 
    // 今日是否领奖
    private bool TodayHasGain = false;      
    // 已领取数目
    private int SDayGainCount = 0;     
    // 可领取日
    private int CurCanGain;         
       
    public DailyTimer()
	{

	}

    public static DailyTimer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DailyTimer();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Restores saved state. The claimable day is cleared here and worked out again by the next
    /// Update.
    /// </summary>
    public void Load(int year, int month, int day, int days, int gaincount, bool todayGain)
    {
        IsLoadOver = true;
        NearestYear = year;
        NearestMonth = month;
        NearestDay = day;
        LianXuDL = days;
        SDayGainCount = gaincount;
        TodayHasGain = todayGain;
        CurCanGain = 0;
    }

    /// <summary>
    /// Records a claim: one more reward collected, nothing left to claim today, and the state
    /// saved.
    /// </summary>
    public void GainCurSucc()
    {
        SDayGainCount++;
        CurCanGain = 0;
        TodayHasGain = true;
        
        // 保存
        PlayerSelf.Instance.SDayGainCount = SDayGainCount;
        PlayerSelf.Instance.TodayHasGain = TodayHasGain;
        PlayerSelf.Instance.Save();
    }
    
    /// <summary>
    /// dayIndex is 0-based. With 3 rewards claimed and day 4 claimable, indices 0 to 2 give HasGet,
    /// index 3 gives CanGet and the rest give UnGet.
    /// </summary>
    public SDayGainState Get7DayGainState(int dayIndex)
    {
        if (dayIndex <= SDayGainCount - 1)
        {
            return SDayGainState.HasGet;           
        }
        else if (dayIndex == CurCanGain - 1)
        {
            return SDayGainState.CanGet;           
        }
        return SDayGainState.UnGet;        
     }
    
    private void Sync(int year, int month, int day)
    {
        // On the same day, an unclaimed reward makes the next day number claimable.
        if (NearestYear == year && NearestMonth == month && NearestDay == day)
        {
            if (!TodayHasGain)
            {
                CurCanGain = SDayGainCount + 1;
                TodayHasGain = true;
            }
        }        
        else
        {
            // AddDays handles month and year edges, so 1 March compares against the last day of
            // February.
            DateTime yesterday = new DateTime(year, month, day).AddDays(-1);
            if (NearestYear == yesterday.Year && NearestMonth == yesterday.Month && NearestDay == yesterday.Day)
            {
                // With 2 rewards claimed, logging in the next day makes day 3 claimable. Past 7
                // claimed, day 7 stays the claimable day.
                LianXuDL++;
                CurCanGain = SDayGainCount + 1;
                if (CurCanGain > 7)
                {
                    CurCanGain = 7;
                }
            }
            else
            {
                // A gap of more than one day restarts the streak, the claimed count and the
                // claimable day at the start.
                LianXuDL = 1;
                SDayGainCount = 0;
                CurCanGain = 1;
            }
            NearestYear = year;
            NearestMonth = month;
            NearestDay = day;
            // The new date has no claim yet. The stored date means this branch runs only once per
            // day.
            TodayHasGain = false;

            // 保存
            PlayerSelf.Instance.LianXuDL = LianXuDL;
            PlayerSelf.Instance.SDayGainCount = SDayGainCount;
            PlayerSelf.Instance.TodayHasGain = TodayHasGain;
            PlayerSelf.Instance.NearestYear = NearestYear;
            PlayerSelf.Instance.NearestMonth = NearestMonth;
            PlayerSelf.Instance.NearestDay = NearestDay;
            PlayerSelf.Instance.Save();
        }        
    }
    
    public void Update()
    {
        if (!IsLoadOver)
        {
            return;
        }        
        // Uses the device's local date, read from System.DateTime.Now.
        Sync(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
    }
}
