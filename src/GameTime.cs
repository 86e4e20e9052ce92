/*
 * Keeps a static game clock that starts at device time, is reset to server time on a successful
 * account login and moves forward each fixed step. TimeLeft uses it to format the time until the
 * next given weekday and time of day.
 */
using System;
using UnityEngine;

public class GameTime : CGameSystem
{
    public static DateTime Now = DateTime.Now;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnNetResponse_AccountLogin),
        };
    }

    void FixedUpdate()
    {
        // Adds the fixed-step interval instead of rereading the device clock, so the clock stays
        // based on the server value.
        Now = Now.AddSeconds(Time.fixedDeltaTime);
    }

    bool OnNetResponse_AccountLogin(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        csproto.CSResAccountLogin msg = evt2.mMsg.stBody.stAccLogin;
        // A nonzero result leaves the clock unchanged.
        if (msg.dwResult != 0u)
        {
            return false;
        }
        Now = CUtility.ServerTimeToLocalTime(msg.stDetail.stAccInfo.dwSvrTime);
        return false;
    }

    public static string TimeLeft(System.DayOfWeek targetDay, TimeSpan targetTime)
    {
        int diffDay = 0;
        // Example: Friday 10:00 with target Monday 08:00 gives diffDay 1-5+7=3 and diffTime -2h,
        // so Monday 08:00 is 2 days 22 hours away, shown as "2天".
        if ((int)Now.DayOfWeek > (int)targetDay || (Now.DayOfWeek == targetDay && Now.TimeOfDay > targetTime))
        {
            diffDay = (int)targetDay - (int)Now.DayOfWeek + 7;
        }
        else
        {
            diffDay = (int)targetDay - (int)Now.DayOfWeek;
        }
        var diffTime = targetTime - Now.TimeOfDay;

        DateTime target = new DateTime(Now.AddDays(diffDay).Add(diffTime).Ticks);
        TimeSpan left = target - Now;
        string timeLeft;
        if (left.TotalDays >= 1)
        {
            timeLeft = Mathf.FloorToInt((float)left.TotalDays).ToString() + "天";
        }
        else if (left.TotalHours > 1)
        {
            timeLeft = Mathf.FloorToInt((float)left.TotalHours).ToString() + "小时";
        }
        else
        {
            timeLeft = "小于1小时";
        }
        return timeLeft;
    }
}
