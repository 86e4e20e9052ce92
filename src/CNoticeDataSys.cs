/*
 * Collects notices pushed in as key-value strings and groups them into lists keyed by their Type
 * value; the pop-up and scroll notice systems read those lists through GetNoticeList.
 * UpdateSysNoticeData asks MSDK for three kinds of notice and prunes entries outside their time
 * window. SysEnterCo runs it once and waits briefly for a reply, and SysUpdate repeats it on a
 * timer. NotifyNoticeInfo is the inbound path and sets the flag that SysEnterCo polls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公告数据系统
/// 目前包括两种公告，显示逻辑都不同
/// 1.开服前公告 弹出界面
/// 2.滚动公告  主界面的滚动条
/// </summary>
public class CNoticeDataSys : CGameSystem
{
    public class SysNoticeInfo
    {
        public int mID;
        public DateTime mStartTime;
        public DateTime mEndTime;
        public string mNoticeContent;
    }
    /// <summary>
    /// Key=场景 value=该类型的公告
    /// </summary>
    private Dictionary<int, List<SysNoticeInfo>> mSysNoticeMap = new Dictionary<int, List<SysNoticeInfo>>();
    /// <summary>
    /// Set by NotifyNoticeInfo and cleared at the start of SysEnterCo, so the coroutine can stop
    /// waiting once any notice message has arrived.
    /// </summary>
    private bool bNoticeDataRecv = false;
    /// <summary>
    /// Holds DateTime ticks, not seconds. It starts at 0, so the first SysUpdate call requests data
    /// unless UpdateSysNoticeData already ran.
    /// </summary>
    private long fLastUpdateTime = 0;

    public static int cScrollNoticeSceneID = 24;
    public static int cBeforLoginNoticeSceneID = 1;        // 开服前公告
    public static int cAfterLoginNoticeSceneID = 2;     // 登录后公告

    public static CNoticeDataSys Instance
    {
        get
        {
            return CGameRoot.GetGameSystem<CNoticeDataSys>();
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so callers see later updates and pruning.
    /// Returns null when no message of that type has arrived.
    /// </summary>
    public List<SysNoticeInfo> GetNoticeList(int nSceneId)
    {
        List<SysNoticeInfo> ret = null;
        mSysNoticeMap.TryGetValue(nSceneId, out ret);
        return ret;
    }

    public void NotifyNoticeInfo(string strNoticeInfo)
    {
        Debug.Log(strNoticeInfo);
        KeyValueParser kvParser = new KeyValueParser();
        kvParser.Parse(strNoticeInfo);
        int nType = kvParser.GetIntValue("Type");
        List<SysNoticeInfo> infoList = null;
        mSysNoticeMap.TryGetValue(nType, out infoList);
        if (infoList == null)
        {
            infoList = new List<SysNoticeInfo>();
            mSysNoticeMap[nType] = infoList;
        }
        int nID = kvParser.GetIntValue("ID");
        // An ID of 0 adds nothing, though it still creates the list and sets the received flag. A
        // known ID overwrites the existing entry in place, so a repeated message is not
        // duplicated.
        if (nID != 0)
        {
            SysNoticeInfo ntInfo = infoList.Find((item) =>
                {
                    return item.mID == nID;
                }); 
            if (ntInfo == null)
            {
                ntInfo = new SysNoticeInfo();
                infoList.Add(ntInfo);
            }
            ntInfo.mID = nID;
            ntInfo.mStartTime = CUtility.ServerTimeToLocalTime(kvParser.GetUIntValue("StartTime"));
            ntInfo.mEndTime = CUtility.ServerTimeToLocalTime(kvParser.GetUIntValue("EndTime"));
            ntInfo.mNoticeContent = kvParser.GetStringValue("Content");
        }

        //通知收到公告数据
        bNoticeDataRecv = true;
    }


    public override bool SysEnter()
    {
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        bNoticeDataRecv = false;

        //请求最新数据
        UpdateSysNoticeData();
        float fWaitStart = Time.time;
        // Ends after a notice arrives or after about one second of game time, whichever comes
        // first.
        while (!bNoticeDataRecv && Time.time - fWaitStart <= 1.0f)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="SceneId"></param>
    private void UpdateSysNoticeInfo(eMSG_NOTICETYPE eType, int SceneId)
    {
        MSDK.Instance.UpdateNoticeInfo(eType, SceneId);
        List<SysNoticeInfo> infoList = null;
        mSysNoticeMap.TryGetValue(SceneId, out infoList);
        if (infoList != null)
        {
            //去掉过期的
            for (int i = infoList.Count - 1; i >= 0; i--)
            {
                if (infoList[i].mStartTime.Ticks > DateTime.Now.Ticks ||
                    infoList[i].mEndTime.Ticks < DateTime.Now.Ticks)
                {
                    //未到开始时间则不显示
                    infoList.RemoveAt(i);
                }
            }
        }
    }
    

    private void UpdateSysNoticeData()
    {
        fLastUpdateTime = DateTime.Now.Ticks;
        UpdateSysNoticeInfo(eMSG_NOTICETYPE.eMSG_NOTICETYPE_SCROLL, cScrollNoticeSceneID);
        UpdateSysNoticeInfo(eMSG_NOTICETYPE.eMSG_NOTICETYPE_ALERT, cBeforLoginNoticeSceneID);
        UpdateSysNoticeInfo(eMSG_NOTICETYPE.eMSG_NOTICETYPE_ALERT, cAfterLoginNoticeSceneID);
    }

    public override void SysUpdate()
    {
        //300秒更新一次
        if (DateTime.Now.Ticks - fLastUpdateTime > 300 * (long)10000000)
        {
            UpdateSysNoticeData();
        }
    }
}
