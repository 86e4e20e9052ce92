/*
 * Tracks server-imposed time limits. Each limit notification becomes an entry holding its local
 * end time and type, and a countdown message is shown; types 2, 3 and 4 also clear a mode flag.
 * SysUpdate checks the entries every frame, and once an end time passes it restores the flag,
 * announces it for those types and drops the entry. SysLeave sets both flags back to true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using csproto;


public class IDIPSys : CGameSystem
{
    /// <summary>
    /// Cleared by a type 3 limit and set again when that limit expires or the system is left.
    /// </summary>
    public bool IsRhythemGaming = true;
    /// <summary>
    /// Cleared by type 2 and type 4 limits alike, so if both are active, whichever expires first
    /// sets it back to true.
    /// </summary>
    public bool IsSoundGaming = true;

    List<IDIPInfo> m_AllIDIPList = new List<IDIPInfo>();

    #region events handler
    public override SEventData[] GetEventMap()
    {
        return new SEventData[] { 
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_SEC_LIMIT_INFO, OnNotifyLimInfo)  
        };
    }

    bool OnNotifyLimInfo(IEvent evt)
    {
        CNetSysEvent ievent = evt as CNetSysEvent;
        if (ievent != null)
        {
            CSNotifySecLimitInfo limitInfo = ievent.mMsg.stBody.stNotifySecLimitInfo;

            int iErrorType = limitInfo.iType;

            IDIPInfo oldInfo = new IDIPInfo();

            // Converts the server end time to local time so it can be compared with DateTime.Now.
            DateTime toTime = CUtility.ServerTimeToLocalTime(limitInfo.dwLimitEndTime);

            DateTime dtM = DateTime.Now;

            TimeSpan DtSpan = toTime - dtM;

            string strTime = string.Empty;


            // The text includes only the non-zero parts; for example 1 day, 0 hours, 5 minutes and
            // 30 seconds yields 1天5分30秒.
            if (DtSpan.Days > 0)
            {
                strTime += DtSpan.Days + "天";
            }

            if (DtSpan.Hours > 0)
            {
                strTime += DtSpan.Hours + "小时";
            }

            if (DtSpan.Minutes > 0)
            {
                strTime += DtSpan.Minutes + "分";
            }

            if (DtSpan.Seconds > 0)
            {
                strTime += DtSpan.Seconds + "秒";
            }

            oldInfo.EndTime = toTime;

            oldInfo.ErrorType = iErrorType;

            // The entry is queued even when it has already expired, so the next SysUpdate removes
            // it and, for types 2, 3 and 4, shows the matching message.
            m_AllIDIPList.Add(oldInfo);

            // No restriction message or flag change happens for a limit whose end time has already
            // passed.
            if (DtSpan.TotalSeconds <= 0)
            {
                return true;
            }

            string strM = string.Empty;

            //1为不能获得收益，2为不能进入歌唱，3为不能游戏闯关
            if (iErrorType == 1)
            {
                strM = "您在" + strTime + "无收益";
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", strM, null);
            }
            else if (iErrorType == 2)
            {
                strM = "您在" + strTime + "无法进入歌唱模式";
                IsSoundGaming = false;
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", strM, null);
            }
            else if (iErrorType == 3)
            {
                strM = "您在" + strTime + "无法进入闯关模式";
                IsRhythemGaming = false;
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", strM, null);
            }
            else if (iErrorType == 4)
            {
                strM = "您在" + strTime + "无法进入房间模式";
                IsSoundGaming = false;
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", strM, null);
            }
            else if (iErrorType == 5)
            {
                strM = "您在" + strTime + "无法进行排行";
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", strM, null);
            }
        }

        return true;
    }



    #endregion

    public override void SysUpdate()
    {
        int iCount = m_AllIDIPList.Count;

        if (iCount <= 0)
            return;

        // Walks backwards so that RemoveAt does not shift any entry that has not been visited yet.
        for (int i = m_AllIDIPList.Count - 1; i >= 0; i--)
        {
            IDIPInfo Info = m_AllIDIPList[i];

            DateTime dtM = DateTime.Now;

            TimeSpan DtSpan = Info.EndTime - dtM;

            int iErrorType = Info.ErrorType;

            if (DtSpan <= TimeSpan.Zero)
            {
                //游戏
                if (iErrorType == 3)
                {
                    IsRhythemGaming = true;
                    CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "你可以进入闯关了", null);
                }
                else if (iErrorType == 2)
                {
                    IsSoundGaming = true;
                    CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "你可以进入唱歌了", null);
                }
                else if (iErrorType == 4)
                {
                    IsSoundGaming = true;
                    CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "你可以进入房间了", null);
                }
                // Types 1 and 5, and any other code, are removed with no message and no flag
                // change.
                m_AllIDIPList.RemoveAt(i);
            }
        }
    }

    public override void SysLeave()
    {
        // Leaving sets both modes back to true, whatever entries are still queued.
        IsSoundGaming = true;
        IsRhythemGaming = true;
    }


    /// <summary>
    /// One queued limit: the local end time and the server type code.
    /// </summary>
    class IDIPInfo
    {
        public DateTime EndTime;
        public int ErrorType;
    }
}
