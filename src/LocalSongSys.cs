/*
 * Keeps two per-account song lists, recordings and downloads, each persisted to its own XML file
 * in a folder named after the account GID. A successful account login response loads the lists for
 * that GID, dropping entries whose files no longer exist. Adding, index-based removal and GID
 * clearing rewrite the matching file, and caps of 100 recordings and 10 downloads are kept by
 * evicting one entry before adding. Lookups by GID search recordings before downloads.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;
using csproto;

public class LocalSongSys : CGameSystem
{
	private List<LocalSongInfo> m_LocalSongList;
	private List<LocalSongInfo> m_DownloadSongList;

	/// <summary>
	/// GID whose lists are loaded; it starts at 0, so LoadLocalSong(0) on a fresh instance loads
	/// nothing.
	/// </summary>
	private ulong m_CurPlayerId;

	public const int MAX_LOCAL_SONG_COUNT = 100;
	public const int MAX_DOWNLOAD_SONG_COUNT = 10;

	/// <summary>
	/// Creates the shared song folder; per-account subfolders are created later by SaveConfig.
	/// </summary>
	public LocalSongSys()
	{
		if (!Directory.Exists(CResPathMgr.GetLocalSongPath()))
			Directory.CreateDirectory(CResPathMgr.GetLocalSongPath());
	}

	public override SEventData[] GetEventMap()
	{
		return new SEventData[] { new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnAccountLogin) };
	}

	public bool OnAccountLogin(IEvent evt)
	{
		CNetSysEvent netEvent = evt as CNetSysEvent;
		if (netEvent != null)
		{
			if (netEvent.mMsg.stBody.stAccLogin.dwResult == 0)
			{
				ulong gid = netEvent.mMsg.stBody.stAccLogin.stDetail.stAccInfo.ullAccountGID;
				LoadLocalSong(gid);
			}
		}
		return false;
	}

	public override void SysUpdate()
	{
		
	}

	private string GetDownloadConfigFilePath()
	{
		return string.Format("{0}/{1}/DownloadSongInfo.xml", CResPathMgr.GetLocalSongPath(), m_CurPlayerId);
	}

	private string GetLocalConfigFilePath()
	{
		return string.Format("{0}/{1}/SongInfo.xml", CResPathMgr.GetLocalSongPath(), m_CurPlayerId);
	}

	/// <summary>
	/// Walks backwards so RemoveAt does not shift entries still to be checked; kept entries are
	/// marked as local recordings. A null deserialization result leaves the list null.
	/// </summary>
	private void LoadLocalSongConfig()
	{
		m_LocalSongList = XMLHelper.DeSerializerObject(GetLocalConfigFilePath(), typeof(List<LocalSongInfo>)) as List<LocalSongInfo>;
		if(m_LocalSongList != null)
		{
			for(int i = m_LocalSongList.Count - 1; i >= 0; i--)
			{
				m_LocalSongList[i].IsLocalFile = true;
				if(!File.Exists(m_LocalSongList[i].FilePath))
				{
					m_LocalSongList.RemoveAt(i);
				}
			}
		}
	}
	/// <summary>
	/// Same pruning as for recordings, but entries are marked as not local.
	/// </summary>
	private void LoadDownloadSongConfig()
	{
		m_DownloadSongList = XMLHelper.DeSerializerObject(GetDownloadConfigFilePath(), typeof(List<LocalSongInfo>)) as List<LocalSongInfo>;
		if (m_DownloadSongList != null)
		{
			for(int i = m_DownloadSongList.Count - 1; i >= 0; i--)
			{
				m_DownloadSongList[i].IsLocalFile = false;
				if (!File.Exists(m_DownloadSongList[i].FilePath))
				{
					m_DownloadSongList.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// Reloads only when the GID changes, so a repeated login for the same account keeps the
	/// in-memory lists and their upload state.
	/// </summary>
	public void LoadLocalSong(ulong uPlayerId)
	{
		if (m_CurPlayerId != uPlayerId)
		{
			m_CurPlayerId = uPlayerId;
			LoadLocalSongConfig();
			LoadDownloadSongConfig();
		}
	}
	public void Save()
	{
		// 不存在，不做任何存储，以免生成空文件
		SaveConfig(GetLocalConfigFilePath(), m_LocalSongList);
		SaveConfig(GetDownloadConfigFilePath(), m_DownloadSongList);
	}

	/// <summary>
	/// Creates the account folder on first save; for GID 42 the recordings go to the song folder's
	/// 42/SongInfo.xml.
	/// </summary>
	private void SaveConfig(string strConfig, List<LocalSongInfo> songList)
	{
		if (songList == null)
			return;
		if (!Directory.Exists(Path.GetDirectoryName(strConfig)))
			Directory.CreateDirectory(Path.GetDirectoryName(strConfig));

		XMLHelper.SerializerObject(strConfig, songList);
	}

	override public bool SysEnter()
	{
		return true;
	}

	public int LocalSongCount
	{
		get
		{
			if (m_LocalSongList != null)
				return m_LocalSongList.Count;
			return 0;
		}
	}

	/// <summary>
	/// The friend list is read from the friend-selection system at call time. With 100 entries
	/// already present, the one with the smallest SongSingTime is deleted together with its file
	/// before appending, e.g. times 5, 3, 9 evict index 1, so the count stays at 100.
	/// </summary>
	public LocalSongInfo AddLocalSong(uint nSongResId, ulong SongGID, int Score, int Grade, string filePath, long SingTime, bool bComplete)
	{
		if (m_LocalSongList == null)
		{
			m_LocalSongList = new List<LocalSongInfo>();
		}

		// 获取选择的好友列表
		List<ulong> FriendList = CGameRoot.GetGameSystem<CSelectFriendsSys>().FriendGIDList;

		LocalSongInfo LocalCfg = new LocalSongInfo();
		LocalCfg.FriendGIDList  = FriendList.ToArray();
		LocalCfg.SongId = nSongResId;
		LocalCfg.SongGID = SongGID;
		LocalCfg.SongSingTime = SingTime;
		LocalCfg.SongFileName = Path.GetFileName(filePath);
		LocalCfg.FriendGIDList = FriendList.ToArray();
		LocalCfg.IsComplete = bComplete;
		LocalCfg.IsLocalFile = true;
		LocalCfg.nScore = Score;
		LocalCfg.nGrade = Grade;

		// 限制超过最大值
		if (m_LocalSongList.Count >= MAX_LOCAL_SONG_COUNT)
		{
			int oldest = 0;
			for (int i = 1; i < m_LocalSongList.Count; i++)
			{
				if (m_LocalSongList[i].SongSingTime < m_LocalSongList[oldest].SongSingTime)
					oldest = i;
			}
			RemoveLocalSongAt(oldest);
		}

		m_LocalSongList.Add(LocalCfg);
		SaveConfig(GetLocalConfigFilePath(), m_LocalSongList);
		return LocalCfg;
	}

	/// <summary>
	/// Completed songs sort before incomplete ones, newest SongSingTime first within each group;
	/// (complete,10), (incomplete,20), (complete,30) becomes 30, 10, 20.
	/// </summary>
	public void sortSongListByTime()
    {
		if(m_LocalSongList != null)
			m_LocalSongList.Sort(delegate(LocalSongInfo left, LocalSongInfo right)
			{
				if (left.IsComplete == right.IsComplete)
				{
					if (left.SongSingTime > right.SongSingTime)
						return -1;
					else if (left.SongSingTime == right.SongSingTime)
						return 0;
					return 1;
				}
				if (left.IsComplete == false)
					return 1;
				return -1;
			});
    }

	public LocalSongInfo GetLocalSongConfig(int index)
	{
		if (m_LocalSongList != null && index >= 0 && index < m_LocalSongList.Count)
		{
			return m_LocalSongList[index];
		}
		return null;
	}

	/// <summary>
	/// Out-of-range indexes or a null list do nothing; otherwise the file and the entry are removed
	/// and the list saved.
	/// </summary>
	public void RemoveLocalSongAt(int nIndex)
	{
		if (m_LocalSongList != null && nIndex >= 0 && nIndex < m_LocalSongList.Count)
		{
			LocalSongInfo info = m_LocalSongList[nIndex];
			info.DeleteFile();
			m_LocalSongList.RemoveAt(nIndex);
			SaveConfig(GetLocalConfigFilePath(), m_LocalSongList);	
		}
	}

	/// <summary>
	/// Unlike RemoveLocalSongAt this does not save, so the removal is persisted only by a later
	/// save.
	/// </summary>
	public void RemoveLocalSong(LocalSongInfo songInfo)
	{
		songInfo.DeleteFile();
		if (m_LocalSongList != null)
		{
			m_LocalSongList.Remove(songInfo);
		}
	}

	/// <summary>
	/// Resets the first recording with this GID to 0 so it uploads from scratch next time, then
	/// saves.
	/// </summary>
	public void NotifyUploadSongDelete(ulong uSongGID)
	{
		if (m_LocalSongList != null)
		{
			LocalSongInfo info =  m_LocalSongList.Find((LocalSongInfo _info)=>{
				return _info.SongGID == uSongGID;
			});

			if(info != null)
			{
				info.SongGID = 0;
				SaveConfig(GetLocalConfigFilePath(), m_LocalSongList);
			}
		}
	}

	/// <summary>
	/// Partner GIDs are copied into FriendGIDList, which stays null when none are given. At 10
	/// entries index 0 is evicted first; if its file cannot be deleted the entry stays and the list
	/// grows past 10.
	/// </summary>
	public void AddDownloadSong(uint nSongResId, ulong SongGID, string filePath, long SingTime, ulong[] PartnerGidArr)
	{
		if (m_DownloadSongList == null)
		{
			m_DownloadSongList = new List<LocalSongInfo>();
		}

		LocalSongInfo songInfo = new LocalSongInfo();
		songInfo.SongId = nSongResId;
		songInfo.SongGID = SongGID;
		songInfo.SongSingTime = SingTime;
		songInfo.SongFileName = Path.GetFileName(filePath);
		songInfo.IsLocalFile = false;
		//下载的favlist是用来记录被录制歌曲的分享列表
		if (PartnerGidArr != null)
		{
			List<ulong> sharelist = new List<ulong>();
			for (int i = 0; i < PartnerGidArr.Length; i++)
			{
				sharelist.Add(PartnerGidArr[i]);
			}
			songInfo.FriendGIDList = sharelist.ToArray();
		}

		// 限制超过最大值
		if (m_DownloadSongList.Count >= MAX_DOWNLOAD_SONG_COUNT)
		{
			RemoveDownloadSongAt(0);
		}

		m_DownloadSongList.Add(songInfo);
		SaveConfig(GetDownloadConfigFilePath(), m_DownloadSongList);
	}

	public LocalSongInfo GetSongDownloadInfo(int index)
	{
		if (m_DownloadSongList != null && index >= 0 && index < m_DownloadSongList.Count)
		{
			return m_DownloadSongList[index];
		}
		return null;
	}

	/// <summary>
	/// If deleting the file throws, the entry is kept and nothing is saved.
	/// </summary>
	public void RemoveDownloadSongAt(int nIndex)
	{
		if (m_DownloadSongList != null && nIndex >= 0 && nIndex < m_DownloadSongList.Count)
		{
			LocalSongInfo configInfo = m_DownloadSongList[nIndex];

			try
			{
				File.Delete(configInfo.FilePath);
			}
			catch (System.Exception e)
			{
				Debug.LogError(e.ToString());
				return;
			}

			m_DownloadSongList.RemoveAt(nIndex);
			SaveConfig(GetDownloadConfigFilePath(), m_DownloadSongList);
		}
	}

	/// <summary>
	/// Recordings are searched before downloads; a GID of 0 matches any entry whose SongGID was
	/// cleared.
	/// </summary>
	public bool IsLocalCached(ulong ullSongGID)
	{
		LocalSongInfo info = null;
		if (m_LocalSongList != null)
		{
			info = m_LocalSongList.Find( (LocalSongInfo _info) =>
			{
				return _info.SongGID == ullSongGID;
			});
		}

		if(info == null && m_DownloadSongList != null)
		{
			info = m_DownloadSongList.Find( (LocalSongInfo _info) =>
			{
				return _info.SongGID == ullSongGID;
			});
		}
		return info != null;
	}
	/// <summary>
	/// Same search order as IsLocalCached, returning the entry or null.
	/// </summary>
	public LocalSongInfo GetLocalCachedInfo(ulong ullSongGID)
	{
		LocalSongInfo info = null;
		if (m_LocalSongList != null)
		{
			info = m_LocalSongList.Find((LocalSongInfo _info) =>
			{
				return _info.SongGID == ullSongGID;
			});
		}

		if (info == null && m_DownloadSongList != null)
		{
			info = m_DownloadSongList.Find((LocalSongInfo _info) =>
			{
				return _info.SongGID == ullSongGID;
			});
		}
		return info;
	
	}
}
