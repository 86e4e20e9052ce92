/*
 * Wraps a protocol equipment item held in the bag as a resource id plus an expiry time. Durative
 * items keep the server expiry and its local-time conversion. Permanent items store 0, which marks
 * them as forever. The query methods compare the local expiry against GameTime.Now, and
 * GetLeftTime formats the remaining time with Chinese units.
 */
using System;
using UnityEngine;

using csproto;

public class CBagClothing
{
    public int mID;
    private uint mBuyOverTime;
    /// <summary>
    /// For item types other than durative or permanent, this keeps the construction time and mID
    /// stays 0.
    /// </summary>
    private DateTime mBagOverTime = DateTime.Now;

    public CBagClothing(csproto.CSEquipItem item)
    {
        if(item.bType == (byte)CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_DURATIVE)
        {
            mID = item.iResID;
            mBuyOverTime = item.stData.stDurEquip.dwExpTime;
            mBagOverTime = CUtility.ServerTimeToLocalTime(mBuyOverTime);
        }
        else if(item.bType == (byte)CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_PERMANENT)
        {
            mID = item.iResID;
            mBuyOverTime = 0;
            mBagOverTime = CUtility.ServerTimeToLocalTime(mBuyOverTime);
        }
    }

    public uint GetBuyOverTime()
    {
        return mBuyOverTime;
    }

    // 永久
    public bool IsForever()
    {
        return (mBuyOverTime == 0);
    }

    public bool IsUnexpired()
    {
        return mBagOverTime > GameTime.Now;
    }

    // 已过期
    public bool IsExpired()
    {
        // Permanent items never count as expired, whatever their converted time.
        return IsForever() == false && mBagOverTime < GameTime.Now;
    }

    // 剩余时间
    public string GetLeftTime()
    {
        // Returns null when the item is permanent or its expiry is not after now.
        if (IsForever() || IsUnexpired() == false)
        {
            return null;
        }

        TimeSpan ts = mBagOverTime - GameTime.Now;
        string leftTime = string.Empty;

        // Seconds are always dropped, and minutes are dropped once days are shown: 1 day 3 h 20
        // min gives "1天3小时", while 0 days 2 h 5 min gives "2小时5分".
        if(ts.Days == 0)
        {
            if(ts.Hours == 0)
            {
                leftTime = ts.Minutes.ToString() + "分";
            }
            else
            {
                leftTime = ts.Hours.ToString() + "小时" + ts.Minutes.ToString() + "分";
            }
        }
        else
        {
            leftTime = ts.Days.ToString() + "天" + (ts.Hours).ToString() + "小时";
        }

        return leftTime;
    }
}
