/*
 * Keeps, for each viewed player id, the last time the current player looked at them. The data
 * lives in a dictionary that is mirrored to one XML file per account. A successful login response
 * reloads the dictionary from that file. Each RefreshLastLookTime call updates one entry and
 * rewrites the whole file, while GetLastLookTime reads only from memory.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;


public class CLastLookCache : CGameSystem
{	
	/// <summary>
	/// Keyed by viewed player id, and each value's ullPlayerId equals its key, so saving and then
	/// reloading rebuilds the same map.
	/// </summary>
	private Dictionary<ulong, LastLookData> m_LastWatchDataMap;
    private static CLastLookCache m_LastWatchCache;

    private CLastLookCache()
    {
        m_LastWatchDataMap = new Dictionary<ulong, LastLookData>();
    }

    public static CLastLookCache Instance
    {
        get
        {
            return CGameRoot.GetGameSystem<CLastLookCache>();
        }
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
            // 登陆成功，加载本地缓存
            if (netSysEvt.mMsg.stBody.stAccLogin.dwResult == 0)
            {
                LoadFromFile();
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilt on every access from the current player's id, so each account has its own file; for
    /// id 42 the path ends in /42/LastLook.xml.
    /// </summary>
    private string CacheFile
    {
        get
        {
            ulong id = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            return string.Format("{0}/{1}/LastLook.xml", CResPathMgr.GetLocalSongPath(), id);
        }
    }

    public void LoadFromFile()
    {
        // Cleared first so that entries from an earlier account do not survive when the file is
        // missing and deserialization yields null.
        m_LastWatchDataMap.Clear();
        LastLookDataList vRecords = (LastLookDataList)XMLHelper.DeSerializerObject(CacheFile, typeof(LastLookDataList));
        if (vRecords != null)
        {
            for (int i = 0; i < vRecords.m_LastWatchData.Length; ++i)
            {
                // Because the indexer assigns, a player id that appears twice in the file keeps
                // its last record instead of throwing.
                m_LastWatchDataMap[vRecords.m_LastWatchData[i].ullPlayerId] = vRecords.m_LastWatchData[i];
            }
        }
    }

    private void SaveToFile()
    {
        // Creates the per-player folder before the serializer writes into it.
        if (!Directory.Exists(Path.GetDirectoryName(CacheFile)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(CacheFile));
        }

        List<LastLookData> togo = new List<LastLookData>();
        foreach (var info in m_LastWatchDataMap)
        {
            togo.Add(info.Value);
        }

        LastLookDataList vRecords = new LastLookDataList();
        vRecords.m_LastWatchData = togo.ToArray();
        XMLHelper.SerializerObject(CacheFile, vRecords);
    }

    public long GetLastLookTime(ulong uPlayerId)
    {
        if (m_LastWatchDataMap.ContainsKey(uPlayerId))
        {
            return m_LastWatchDataMap[uPlayerId].uLastWatchTime;
        }
        return 0;
    }

    public void RefreshLastLookTime(ulong uPlayerId, long uLastLookTime)
    {
        // An existing record is changed in place and an unseen id gets a new record; either way
        // the whole map is saved afterwards.
        if (m_LastWatchDataMap.ContainsKey(uPlayerId))
        {
            m_LastWatchDataMap[uPlayerId].uLastWatchTime = uLastLookTime;
        }
        else
        {
            LastLookData ldata = new LastLookData();
            ldata.ullPlayerId = uPlayerId;
            ldata.uLastWatchTime = uLastLookTime;
            m_LastWatchDataMap[uPlayerId] = ldata;
        }

        SaveToFile();
    }

    public class LastLookData
    {
        public ulong ullPlayerId;         // 查看的玩家Id
        public long uLastWatchTime;       // 上次查看的时间
    }

    public class LastLookDataList
    {
        public LastLookData[] m_LastWatchData;
    }
};
