/*
 * Remembers, for each song id, when the current player last liked it and last triggered its egg,
 * stored as DateTime ticks in a list capped at 100 entries. The list is loaded from a per-account
 * XML file after a successful login and written back after every Set call. The getters read only
 * from memory and return 0 for an unknown song or when no list is loaded.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

public class CSongLikeHelper : CGameSystem
{
    /// <summary>
    /// Both times are local DateTime.Now.Ticks; a new record starts with both at zero, so 0 reads
    /// as never set.
    /// </summary>
    public class SongLikeInfo
    {
        public ulong uSongId;
        public long lLikeTime;
        public long lEggTime;
    }

    /// <summary>
    /// Stays null until a file loads or a Set call creates it, and SaveToFile writes nothing while
    /// it is null.
    /// </summary>
    List<SongLikeInfo> m_SongLikeInfo = null;

    //Singleton
    private static CSongLikeHelper s_SongLikeHelper = null;
    public CSongLikeHelper() { }

    /// <summary>
    /// Recomputed from the current player's id on every access, which gives each account its own
    /// file.
    /// </summary>
    private string filePath
    {
        get
        {
            ulong id = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            return string.Format("{0}/{1}/{2}", CResPathMgr.GetLocalSongPath(), id.ToString(),"/SongLikeHelper.xml");
        }
    }

    public static CSongLikeHelper Instance
    {
        get { return CGameRoot.GetGameSystem<CSongLikeHelper>(); }
    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnAccountLogin)
        };
    }

    // 收到返回 登陆消息处理函数
    public bool OnAccountLogin(IEvent evt)
    {
        CNetSysEvent netSysEvt = evt as CNetSysEvent;
        if (null != netSysEvt)
        {
            // 登陆成功，加载本地记录
            if (netSysEvt.mMsg.stBody.stAccLogin.dwResult == 0)
            {
                LoadFromFile();
            }
        }

        return false;
    }


    public void LoadFromFile()
    {
        // A missing file leaves the list null, which the getters treat as no records.
        object retObj = XMLHelper.DeSerializerObject(filePath, typeof(List<SongLikeInfo>));
        if (retObj != null)
        {
            m_SongLikeInfo = (List<SongLikeInfo>)retObj;
        }
        else
        {
            m_SongLikeInfo = null;
        }
    }

    public void SaveToFile()
    {
        if (m_SongLikeInfo != null)
        {
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            XMLHelper.SerializerObject(filePath, m_SongLikeInfo);
        }
    }

    public void SetLikeTime(ulong uSongGid)
    {
        if (m_SongLikeInfo == null)
        {
            m_SongLikeInfo = new List<SongLikeInfo>();
        }

        // Linear search by song id. A record is added only when none matches, so each id has at
        // most one record.
        SongLikeInfo info = m_SongLikeInfo.Find(delegate(SongLikeInfo info2) 
            { return info2.uSongId == uSongGid; });
        if (info == null)
        {
            // At the cap the record at index 0, the oldest one inserted, is dropped. For example,
            // liking a 101st distinct song evicts the first song added along with its egg time;
            // liking a song already in the list does not move it.
            if (m_SongLikeInfo.Count >= 100)
            {
                m_SongLikeInfo.RemoveAt(0);
            }
            info = new SongLikeInfo();
            info.uSongId = uSongGid;
            m_SongLikeInfo.Add(info);
        }

        // Only the like time changes, so an existing record keeps its egg time.
        info.lLikeTime = System.DateTime.Now.Ticks;
        SaveToFile();
    }

    public long GetLastLikeTime(ulong uSongGid)
    {
        if (m_SongLikeInfo != null)
        {
            SongLikeInfo info = m_SongLikeInfo.Find(delegate(SongLikeInfo info2)
            { return info2.uSongId == uSongGid; });
            if (info != null)
            {
                return info.lLikeTime;
            }
        }
        return 0;
    }


    /// <summary>
    /// Works the same way as SetLikeTime on the same records and the same 100-entry cap, but stamps
    /// lEggTime and leaves lLikeTime untouched.
    /// </summary>
    public void SetEggTime(ulong uSongGid)
    {
        if (m_SongLikeInfo == null)
        {
            m_SongLikeInfo = new List<SongLikeInfo>();
        }

        SongLikeInfo info = m_SongLikeInfo.Find(delegate(SongLikeInfo info2)
        { return info2.uSongId == uSongGid; });
        if (info == null)
        {
            if (m_SongLikeInfo.Count >= 100)
            {
                m_SongLikeInfo.RemoveAt(0);
            }
            info = new SongLikeInfo();
            info.uSongId = uSongGid;
            m_SongLikeInfo.Add(info);
        }

        info.lEggTime = System.DateTime.Now.Ticks;
        SaveToFile();
    }

    public long GetLastEggTime(ulong uSongGid)
    {
        if (m_SongLikeInfo != null)
        {
            SongLikeInfo info = m_SongLikeInfo.Find(delegate(SongLikeInfo info2)
            { return info2.uSongId == uSongGid; });
            if (info != null)
            {
                return info.lEggTime;
            }
        }
        return 0;
    }

}
