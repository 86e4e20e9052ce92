/*
 * Wraps one server room snapshot (CSNewRoomData) and builds a per-account player table from its
 * position slots. The constructor and ResetData both scan the slots in order. For each occupied,
 * open slot whose account is not yet listed, they build a CRoomPlayerData holding the slot index,
 * ready flag, owner flag, gender and wear. Slot lookups read the snapshot array directly, while
 * player lookups go through mPlayerDic and its stored slot index. Both views have to be kept in
 * step when slots change.
 */
using UnityEngine;
using System.Collections.Generic;
using csproto;

public class CRoomData
{
    /// <summary>
    /// Upper bound for the index-checked slot accessors; the scanning loops use the length of
    /// astPositionList instead.
    /// </summary>
    public static int MaxRoomPosionCount = 4;
    public CSNewRoomData mNewRoomData;
    /// <summary>
    /// Keyed by account gid, so one account maps to at most one slot. Only players from open slots
    /// with a nonzero gid are added.
    /// </summary>
    public Dictionary<ulong, CRoomPlayerData> mPlayerDic = new Dictionary<ulong, CRoomPlayerData>();

    /// <summary>
    /// Returns null for a null snapshot instead of building an empty room, so callers must
    /// null-check the result.
    /// </summary>
    public static CRoomData CreateRoomData(CSNewRoomData data)
    {
        if (data == null)
        {
            return null;
        }
        return new CRoomData(data);
    }

    private CRoomData(CSNewRoomData data)
    {
        mNewRoomData = data;
        mPlayerDic.Clear();
        for (int i = 0; i < mNewRoomData.astPositionList.Length; i++)
        {
            // A gid of 0 marks an empty slot, and a gid already added is skipped, so the first
            // slot wins. Example: slots [A, 0, B closed, A] yield only A at index 0.
            if (mNewRoomData.astPositionList[i].ullAccountGid != 0 && !mPlayerDic.ContainsKey(mNewRoomData.astPositionList[i].ullAccountGid))
            {
                // Occupied but closed slots get no player entry.
                if (mNewRoomData.astPositionList[i].bIsClose == 1)
                {
                    continue;
                }
                CRoomPlayerData tPlayer = new CRoomPlayerData();

                tPlayer.mId = mNewRoomData.astPositionList[i].ullAccountGid;
                // The stored slot index is how GetPositionInfoByUId, GetRoomPlayerByIdx and
                // IsAllReady get back from a player to its slot.
                tPlayer.mPlayerIdx = i;
                tPlayer.mReady = mNewRoomData.astPositionList[i].bPlayerStat == 1;
                // Ownership is decided only by comparing against the snapshot's ullOwnerGid.
                if (mNewRoomData.ullOwnerGid == mNewRoomData.astPositionList[i].ullAccountGid)
                {
                    tPlayer.mOwner = true;
                }
                else
                {
                    tPlayer.mOwner = false;
                }

                tPlayer.mSex = mNewRoomData.astPositionList[i].bGender;

                tPlayer.CopyWear(mNewRoomData.astPositionList[i].stWearEquipInfo);
                mPlayerDic.Add(tPlayer.mId, tPlayer);
            }
        }
    }

    #region 数据访问

    /// <summary>
    /// These properties read mNewRoomData on every access, so after ResetData they reflect the new
    /// snapshot.
    /// </summary>
    public string Name            { get { return CUtility.TdrBytesToString(mNewRoomData.szRoomName); } }
    public uint   RoomId          { get { return mNewRoomData.dwRoomNum; } }
    public bool   IsLock          { get { return mNewRoomData.bIsLock==1; } }
    public uint   GameModel       { get { return mNewRoomData.stRoomGameInfo.dwGameModel; } }
    public uint   SongLevel       { get { return mNewRoomData.stRoomGameInfo.dwSongLevel; } }
    public uint   SongResID       { get { return mNewRoomData.stRoomGameInfo.dwSongResID; } }
    public uint   SceneResID      { get { return mNewRoomData.stRoomGameInfo.dwSceneResID; } }
   


    #endregion

    /// <summary>
    /// Returns the live slot object from the snapshot array, so changes made through it alter
    /// mNewRoomData. Indices outside 0..MaxRoomPosionCount-1 give null.
    /// </summary>
    public CSPositionInfo GetPositionInfo(int nPostion)
    {
        if (nPostion >=0 && nPostion < MaxRoomPosionCount)
        {
            return mNewRoomData.astPositionList[nPostion];
        }

        return null;
    }

    /// <summary>
    /// Finds the slot through the player's stored index. Accounts not in the table, such as ones
    /// sitting in closed slots, give null.
    /// </summary>
    public CSPositionInfo GetPositionInfoByUId(ulong id)
    {
        foreach (KeyValuePair<ulong, CRoomPlayerData> kv in mPlayerDic)
        {
            if (kv.Key == id)
            {
                CSPositionInfo info = GetPositionInfo(kv.Value.mPlayerIdx);
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Only sets the closed flag in the snapshot. mPlayerDic is not touched, so a player already
    /// listed for that slot stays listed.
    /// </summary>
    public void UpdatePosition(int nPostion,byte bIsClose)
    {
        if (nPostion >= 0 && nPostion < MaxRoomPosionCount)
        {
            mNewRoomData.astPositionList[nPostion].bIsClose = bIsClose;
        }
    }

    /// <summary>
    /// Empties the account's slot by zeroing its gid and closed flag and dropping its wear; the
    /// mPlayerDic entry itself is left in place.
    /// </summary>
    public void ResetPositionData(ulong id)
    {
        CSPositionInfo info = GetPositionInfoByUId(id);
        if (info != null)
        {
            info.bIsClose = 0;
            info.ullAccountGid = 0;
            info.stWearEquipInfo = null;
        }
    }

    public CSPositionInfo GetPosiontionItem(int nPostion)
    {
        if (nPostion >= 0 && nPostion < MaxRoomPosionCount)
        {
            return mNewRoomData.astPositionList[nPostion];
        }
        return null;
    }

    /// <summary>
    /// Linear search over the table. Returns null when no listed player sits at that slot,
    /// including empty and closed slots.
    /// </summary>
    public CRoomPlayerData GetRoomPlayerByIdx(int idx)
    {
        foreach(KeyValuePair<ulong, CRoomPlayerData> kv in mPlayerDic)
        {
            if (kv.Value.mPlayerIdx == idx)
            {
                return kv.Value;
            }
        }
        return null;
    }

	/// <summary>
	/// Replaces the snapshot, removes the listed accounts from the table, then adds newcomers by
	/// the same rules as the constructor. Accounts already listed keep the entry built earlier,
	/// including its slot index, ready and owner flags. remvelist must not be null.
	/// </summary>
	public void ResetData(CSNewRoomData data,List<ulong> remvelist)
	{
        mNewRoomData = data;
        for (int i = 0; i < remvelist.Count; i++)
        {
            if (mPlayerDic.ContainsKey(remvelist[i]))
            {
                mPlayerDic.Remove(remvelist[i]);
            }
        }
        for (int i = 0; i < mNewRoomData.astPositionList.Length; i++)
        {
            if (mNewRoomData.astPositionList[i].ullAccountGid != 0 && !mPlayerDic.ContainsKey(mNewRoomData.astPositionList[i].ullAccountGid))
            {
                if (mNewRoomData.astPositionList[i].bIsClose == 1)
                {
                    continue;
                }
                CRoomPlayerData tPlayer = new CRoomPlayerData();

                tPlayer.mId = mNewRoomData.astPositionList[i].ullAccountGid;
                tPlayer.mPlayerIdx = i;
                tPlayer.mReady = mNewRoomData.astPositionList[i].bPlayerStat == 1;
                if (mNewRoomData.ullOwnerGid == mNewRoomData.astPositionList[i].ullAccountGid)
                {
                    tPlayer.mOwner = true;
                }
                else
                {
                    tPlayer.mOwner = false;
                }

                tPlayer.mSex = mNewRoomData.astPositionList[i].bGender;

                tPlayer.CopyWear(mNewRoomData.astPositionList[i].stWearEquipInfo);
                mPlayerDic.Add(tPlayer.mId, tPlayer);
            }
        }
    }
    /// <summary>
    /// Returns the first listed player flagged as owner, or 0 when there is none.
    /// </summary>
    public ulong GetRoomOwner()
    {
        foreach (KeyValuePair<ulong, CRoomPlayerData> kv in mPlayerDic)
        {
            if (kv.Value.mOwner)
            {
                return kv.Key;
            }
        }

        return 0;
    }
    /// <summary>
    /// True when any slot is both empty (gid 0) and open; closed empty slots do not count as space.
    /// </summary>
    public bool HaveSpace()
    {
        for (int i = 0; i < mNewRoomData.astPositionList.Length; i++)
        {
            if (mNewRoomData.astPositionList[i].ullAccountGid == 0 && mNewRoomData.astPositionList[i].bIsClose == 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Every open slot needs a listed player who is the owner or ready, and closed slots are
    /// ignored. Example: with slots 0 and 1 open, an owner at 0 and an unready player at 1 gives
    /// false. An open empty slot also gives false.
    /// </summary>
    public bool IsAllReady()
    {
        for (int i = 0; i < mNewRoomData.astPositionList.Length; i++)
        {
            if (mNewRoomData.astPositionList[i].bIsClose == 0)
            {
                bool haveplayer = false;
                foreach (KeyValuePair<ulong, CRoomPlayerData> kv in mPlayerDic)
                {
                    if (kv.Value.mPlayerIdx == i)
                    {
                        if (kv.Value.mOwner || kv.Value.mReady)
                        {
                            haveplayer = true;
                        }
                    }
                }
                if (!haveplayer)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
