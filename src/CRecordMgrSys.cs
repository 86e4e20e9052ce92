/*
 * Loads every table registered in mRegTableInfo as raw bytes through ResourceSys, parses each into
 * a RecordTable<T> and caches it in mTables under its table index, then raises
 * ESysEvent.TableLoaded. SysEnterCo runs LoadTableCo, and until that finishes, LoadTable(tableIdx)
 * and GetRecord find nothing and return null or default. A lookup goes from GetRecord, which turns
 * any integer id into uint, to LoadTable(tableIdx) for the cached table, then to
 * RecordTable.FindRecord for the row with that key. RecordTable<T> also keeps its rows by position
 * and maps section ids for sectioned tables such as the song table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResTable;
using System.Collections;

public class CRecordMgrSys : CGameSystem
{
    /// <summary>
    /// The three song-info indexes share -1 and have no entry in mRegTableInfo. LoadTable throws
    /// for them, and GetTablePath(int) fails its dictionary lookup.
    /// </summary>
    public const int cIdxSongInfoSingle				= -1;
    public const int cIdxSongInfoChorus				= -1;		//重唱
    public const int cIdxSongInfoRhythmMode			= -1;
    /// <summary>
    /// LoadTableCo reads each table's bytes from reqList.mList at the position equal to its index,
    /// so the requests must land in the list in index order 0 to 33, the order they are registered
    /// in. A new table needs the next free number, an entry in mRegTableInfo and a LoadTable call
    /// in LoadTableCo.
    /// </summary>
    public const int cIdxAvatar						= 0;
    public const int cIdxRoleCreateFigture			= 1;
    public const int cIdxAvatarSuit					= 2;
    public const int cIdxMartMoney					= 3;		//货币基础信息表
    public const int cIdxEquip						= 4;		//装备表
    public const int cIdxMartEquip					= 5;		//装备市场信息表
    public const int cIdxSong						= 6;		//歌曲录音列表
    public const int cIdxRoomAction					= 7;
    public const int cIdxAlbum						= 8;		//唱片信息表
    public const int cIdxRhythmFloor				= 9;
    public const int cIdxNotifyTxt					= 10;
    public const int cIdxGift						= 11;
    public const int cIdxNotice						= 12;
    public const int cIdxPopulariyTitle				= 13;
    public const int cIdxLevelUpExp					= 14;
    public const int cIdxLoginBonus					= 15;
    public const int cIdxTask						= 16;
    public const int cIdxLogCfg						= 17;
    public const int cIdxRoomSelectSceneCfg			= 18;
    public const int cIdxGlobalVal					= 19;
    public const int cIdxGuider						= 20;
    public const int cIdxLikeSong					= 21;
    public const int cIdxVip						= 22;
    public const int cIdxLotteryTable				= 23;
    public const int cIdxLotteryAward				= 24;
    public const int cIdxMartProps					= 25;
    public const int cIdxSkillAttr					= 26;
    public const int cIdxSkillAttrLevelUp			= 27;
    public const int cIdxSkillAttrCourse			= 28;
    public const int cIdxSkillAttrCompose			= 29;
    public const int cIdxEquipUpgrade				= 30;
    public const int cIdxEquipUpgradeConsume		= 31;
    public const int cIdxProp						= 32;
    public const int cIdxLotteryCountLimit			= 33;

    /// <summary>
    /// The same four values form the section list registered for C_Song, which GetTableIdxSect
    /// reads through the song table.
    /// </summary>
    public const int cSongIdxSect_SongMode        = 0;
    public const int cSongIdxSect_RhythmMode      = 100000;
    public const int cSongIdxSect_PaPaMode        = 200000;
    public const int cSongIdxSect_PaPaModeEnd     = 300000;

    /// <summary>
    /// The registration entry for one table: its file name under Table/, the key size copied into
    /// RecordTable.mKeysize, and the section ids passed to RecordTable.Load, where null means no
    /// sections.
    /// </summary>
    public class CRecordInfo                                    //资源表信息描述
    {
        public string	mName;
        /// <summary>
        /// Every registered table uses 4 except the rhythm floor table, which uses 2.
        /// </summary>
        public int		mIdxSize;
        public uint[]	mIdxSection;	//主索引域所属段IDs
        public CRecordInfo()
        {
        }
        public CRecordInfo(string name, int idxSize)
        {
            mName		= name;
            mIdxSize	= idxSize;
        }
        public CRecordInfo(string name, int idxSize, uint[] idxSection)
        {
            mName		= name;
            mIdxSize	= idxSize;
            mIdxSection = idxSection;
        }
    }

    /// <summary>
    /// Read by RecordTable's constructor and by GetTablePath as well as by LoadTableCo, whose byte
    /// lookup also depends on the registration order.
    /// </summary>
    public static readonly Dictionary<int, CRecordInfo> mRegTableInfo = new Dictionary<int, CRecordInfo>()						//!!!一旦配置后,请勿改变这个表,会导致各处发生状况,目前请不要更改指定资源号资源。
	{
		{cIdxAvatar,				    new CRecordInfo("C_Avatar.bin.bytes",			4, null)},					//客户端部件表
		{cIdxRoleCreateFigture,		    new CRecordInfo("C_RoleCreateRes.bin.bytes",	4, null)},					//角色的初始部件表
		{cIdxAvatarSuit,			    new CRecordInfo("C_AvatarSuitRes.bin.bytes",	4, null)},					//客户端套装表
        {cIdxMartMoney,                 new CRecordInfo("C_MartMoney.bin.bytes",        4, null)},                  //货币基础信息表
        {cIdxEquip,                     new CRecordInfo("C_Equip.bin.bytes",            4, null)},                  //装备表
        {cIdxMartEquip,                 new CRecordInfo("C_MartEquip.bin.bytes",        4, null)},                  //装备市场信息表
        {cIdxSong,					    new CRecordInfo("C_Song.bin.bytes",				4, new uint[]{0, 100000, 200000, 300000})},		//歌曲表
		{cIdxRoomAction,			    new CRecordInfo("C_RoomAction.bin.bytes",		4, null)},					//房间动作资源表
		{cIdxAlbum,					    new CRecordInfo("C_Album.bin.bytes",            4, null)},					//唱片信息表
		{cIdxRhythmFloor,			    new CRecordInfo("C_RhythmFloorInfo.bin.bytes",	2, null)},					//譬噗mog地板列表

        {cIdxNotifyTxt,                 new CRecordInfo("C_NotifyTxt.bin.bytes",        4, null)},                  //通知文本表
        {cIdxGift,                      new CRecordInfo("C_Gift.bin.bytes",             4, null)},                  //赠礼物品表
        {cIdxNotice,                    new CRecordInfo("C_Notice.bin.bytes",           4, null)},                  //帐号公告信息表
        {cIdxPopulariyTitle,            new CRecordInfo("C_PopularityTitle.bin.bytes",  4, null)},                  //人气称号表
        {cIdxLevelUpExp,                new CRecordInfo("C_LevelExp.bin.bytes",         4, null)},                  //人物升级经验表
        {cIdxLoginBonus,                new CRecordInfo("C_Award.bin.bytes",            4, null)},                  //奖励表
        {cIdxTask,                      new CRecordInfo("C_ResTask.bin.bytes",          4, null)},                  //任务表
        {cIdxLogCfg,                    new CRecordInfo("C_LogCfg.bin.bytes",           4, null)},                  //日志资源表
        {cIdxRoomSelectSceneCfg,        new CRecordInfo("C_RoomSelectSceneRes.bin.bytes",4,null)},                  //房间场景资源表
        {cIdxGlobalVal,                 new CRecordInfo("C_ResGlobal.bin.bytes",        4, null)},                  //全局变量表
        {cIdxGuider,                    new CRecordInfo("C_ResNewbie.bin.bytes",        4, null)},                  //新手指引表
        {cIdxLikeSong,                  new CRecordInfo("C_ResLikeSong.bin.bytes",      4, null)},                  //点歌资源表
        {cIdxVip,                       new CRecordInfo("C_ResVipPrivilege.bin.bytes",  4, null)},                  //VIP特权表
        {cIdxLotteryTable,              new CRecordInfo("C_LotteryInfo.bin.bytes",      4, null)},                  //抽奖资源表
        {cIdxLotteryAward,              new CRecordInfo("C_LotteryAward.bin.bytes",     4, null)},                  //抽奖获得物品表
        {cIdxMartProps,                 new CRecordInfo("C_MartProps.bin.bytes",        4, null)},                  //道具市场表
        {cIdxSkillAttr,                 new CRecordInfo("C_SkillAttrDec.bin.bytes",     4, null)},                  //技能属性表
        {cIdxSkillAttrLevelUp,          new CRecordInfo("C_SkillAttrLevelUp.bin.bytes", 4, null)},                  //技能属性升级表
        {cIdxSkillAttrCourse,           new CRecordInfo("C_SkillAttrCourse.bin.bytes",  4, null)},                  //技能属性过期表
        {cIdxSkillAttrCompose,          new CRecordInfo("C_SkillAttrCompose.bin.bytes", 4, null)},                  //技能属性合成莉表
        {cIdxEquipUpgrade,              new CRecordInfo("C_EquipUpgrade.bin.bytes",     4, null)},                  //装备升级表
        {cIdxEquipUpgradeConsume,       new CRecordInfo("C_EquipUpgradeConsume.bin.bytes",4,null)},                 //装备升级材料消耗表
        {cIdxProp,                      new CRecordInfo("C_Prop.bin.bytes",             4, null)},                  //道具表
        {cIdxLotteryCountLimit,         new CRecordInfo("C_DailyLotteryLimit.bin.bytes",4, null)},                  //每日抽奖限制表
	};

    /// <summary>
    /// Maps a table index to a RecordTable&lt;T&gt; stored as object. Callers must ask with the
    /// same T the table was loaded with, or the as casts in LoadTable yield null.
    /// </summary>
    private Hashtable mTables	= new Hashtable();								//RecordTable

    override public bool SysEnter()
    {
        return true;
    }

    /// <summary>
    /// SysEnter only returns true; the table loading happens here, and this coroutine ends when
    /// LoadTableCo does.
    /// </summary>
    override public IEnumerator SysEnterCo()
    {
        yield return StartCoroutine(LoadTableCo());
    }

    public IEnumerator LoadTableCo()
    {
        // One request per registered table, added in mRegTableInfo's enumeration order, which
        // lines up mList positions with the table indexes used below.
        CLoadReqList reqList = new CLoadReqList();			//加载资源表

        foreach (KeyValuePair<int, CRecordInfo> info in mRegTableInfo)
        {
            reqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.Table, info.Value.mName));
        }

        ResourceSys.AddLoadRequestList(reqList);

        // Yields one frame at a time until reqList reports AllDone; mHaveError is checked only
        // after that.
        while (!reqList.AllDone)
        {
            yield return null;
        }

        // On an error nothing is parsed, the tables already cached stay in place and TableLoaded
        // is not raised.
        if (!reqList.mHaveError)
        {
            // Cleared first because LoadTable(tableIdx, data) keeps any table already cached under
            // that index and ignores the new bytes; without this, a reload would keep the old
            // rows.
            ClearTables();
            // Each cast expects the request's mObject to be a byte array. The row type chosen here
            // is the T that every later GetRecord or LoadTable call must use for that index.
            LoadTable<AvatarConfig_Client>(cIdxAvatar, (byte[])reqList.mList[cIdxAvatar].mObject);
            LoadTable<RoleCreateFigure_C>(cIdxRoleCreateFigture, (byte[])reqList.mList[cIdxRoleCreateFigture].mObject);
            LoadTable<ResAvatarSuit>(cIdxAvatarSuit, (byte[])reqList.mList[cIdxAvatarSuit].mObject);
            LoadTable<ResMartMoney>(cIdxMartMoney, (byte[])reqList.mList[cIdxMartMoney].mObject);
            LoadTable<ResEquip>(cIdxEquip, (byte[])reqList.mList[cIdxEquip].mObject);
            LoadTable<ResMartEquip>(cIdxMartEquip, (byte[])reqList.mList[cIdxMartEquip].mObject);
            LoadTable<Song_Client>(cIdxSong, (byte[])reqList.mList[cIdxSong].mObject);
            LoadTable<RoomAction_Client>(cIdxRoomAction, (byte[])reqList.mList[cIdxRoomAction].mObject);
            LoadTable<ResAlbum>(cIdxAlbum, (byte[])reqList.mList[cIdxAlbum].mObject);
            LoadTable<ResRhythmFloorInfo>(cIdxRhythmFloor, (byte[])reqList.mList[cIdxRhythmFloor].mObject);

            LoadTable<ResNotifyTxt>(cIdxNotifyTxt, (byte[])reqList.mList[cIdxNotifyTxt].mObject);
            LoadTable<ResGift>(cIdxGift, (byte[])reqList.mList[cIdxGift].mObject);
            LoadTable<ResNotice>(cIdxNotice, (byte[])reqList.mList[cIdxNotice].mObject);
            LoadTable<ResPopularityTitle>(cIdxPopulariyTitle, (byte[])reqList.mList[cIdxPopulariyTitle].mObject);
            LoadTable<ResLevelExp>(cIdxLevelUpExp, (byte[])reqList.mList[cIdxLevelUpExp].mObject);
            LoadTable<ResAward>(cIdxLoginBonus, (byte[])reqList.mList[cIdxLoginBonus].mObject);
            LoadTable<ResTask>(cIdxTask, (byte[])reqList.mList[cIdxTask].mObject);
            LoadTable<ResLogCfg>(cIdxLogCfg, (byte[])reqList.mList[cIdxLogCfg].mObject);
            LoadTable<RoomSelectSceneRes>(cIdxRoomSelectSceneCfg, (byte[])reqList.mList[cIdxRoomSelectSceneCfg].mObject);
            LoadTable<ResGlobal>(cIdxGlobalVal, (byte[])reqList.mList[cIdxGlobalVal].mObject);
            LoadTable<ResNewbie>(cIdxGuider, (byte[])reqList.mList[cIdxGuider].mObject);
            LoadTable<ResLikeSong>(cIdxLikeSong, (byte[])reqList.mList[cIdxLikeSong].mObject);
            LoadTable<ResVipPrivilege>(cIdxVip, (byte[])reqList.mList[cIdxVip].mObject);
            LoadTable<ResLotteryInfo>(cIdxLotteryTable, (byte[])reqList.mList[cIdxLotteryTable].mObject);
            LoadTable<ResLotteryAward>(cIdxLotteryAward, (byte[])reqList.mList[cIdxLotteryAward].mObject);
            LoadTable<ResMartProps>(cIdxMartProps, (byte[])reqList.mList[cIdxMartProps].mObject);
            LoadTable<ResSkillAttrDesc>(cIdxSkillAttr, (byte[])reqList.mList[cIdxSkillAttr].mObject);
            LoadTable<ResSkillAttrLevelUp>(cIdxSkillAttrLevelUp, (byte[])reqList.mList[cIdxSkillAttrLevelUp].mObject);
            LoadTable<ResSkillAttrCourse>(cIdxSkillAttrCourse, (byte[])reqList.mList[cIdxSkillAttrCourse].mObject);
            LoadTable<ResSkillAttrCompose>(cIdxSkillAttrCompose, (byte[])reqList.mList[cIdxSkillAttrCompose].mObject);
            LoadTable<ResEquipUpgrade>(cIdxEquipUpgrade, (byte[])reqList.mList[cIdxEquipUpgrade].mObject);
            LoadTable<ResEquipUpgradeConsume>(cIdxEquipUpgradeConsume, (byte[])reqList.mList[cIdxEquipUpgradeConsume].mObject);
            LoadTable<ResProp>(cIdxProp, (byte[])reqList.mList[cIdxProp].mObject);
            LoadTable<ResDailyLotteryLimit>(cIdxLotteryCountLimit, (byte[])reqList.mList[cIdxLotteryCountLimit].mObject);

            // Released only after every table has been parsed from its bytes.
            reqList.Release();

            //1表刷新完毕
            CGameEvent gameEvent = new CGameEvent((int)ESysEvent.TableLoaded);
            // Raised last, so handlers find every table already in mTables.
            EventMgr.TriggerEvent(gameEvent);
        }
    }

    /// <summary>
    /// Returns the value the table holds for secId, or -1 when no table is cached under tableIdx;
    /// RecordTable.GetIdxSect also returns -1 for an unknown section id.
    /// </summary>
    public int GetTableIdxSect<T>(int tableIdx, uint secId) where T : tsf4g_csharp_interface, new()
    {
        if (mTables.Contains(tableIdx))
        {
            RecordTable<T> table = mTables[tableIdx] as RecordTable<T>;

            return table.GetIdxSect(secId);
        }
        return -1;
    }

    void ClearTables()
    {
        mTables.Clear();
    }

    /// <summary>
    /// This overload only reads the cache. It throws for an unregistered index and returns null
    /// when the table is not loaded yet or was loaded with another T.
    /// </summary>
    public RecordTable<T> LoadTable<T>(int tableIdx)  where T : tsf4g_csharp_interface, new()
    {
        if (!mRegTableInfo.ContainsKey(tableIdx))
        {
            throw (new Exception("No reg this table : " + tableIdx));
        }

        if (mTables.Contains(tableIdx))
        {
            return mTables[tableIdx] as RecordTable<T>;
        }

        return null;
    }

    /// <summary>
    /// Parses data into a new table only when none is cached under tableIdx, and returns the cached
    /// table either way. Null or empty data logs an error and returns null before the registration
    /// check, so an unregistered index with empty data does not throw.
    /// </summary>
    public RecordTable<T> LoadTable<T>(int tableIdx, byte[] data) where T : tsf4g_csharp_interface, new()
    {
        if (data == null || data.Length == 0)
        {
            Log(ELogLevel.Error, ELogTag.Table, string.Format("read table error: tableIdx {0}", tableIdx));
            return null;
        }

        if (!mRegTableInfo.ContainsKey(tableIdx))
        {
            throw(new Exception("No reg this table : "+tableIdx));
        }

        if (!mTables.Contains(tableIdx))
        {
            RecordTable<T> table = new RecordTable<T>(tableIdx);
            // A failed parse is only logged. The table is still cached, so this index is not
            // parsed again until ClearTables runs.
            if (!table.Load(data, mRegTableInfo[tableIdx].mIdxSection))
            {
                Log(ELogLevel.Error, ELogTag.Table,  string.Format("read table error: tableIdx {0}. please check whether the tdr description file match the binary bin", tableIdx));
            }

            mTables.Add(tableIdx, table);
        }
        
        // After the add above the key is present; the as cast still gives null when T differs from
        // the type of a table cached earlier.
        if (mTables.Contains(tableIdx))
        {
            return mTables[tableIdx] as RecordTable<T>;
        }
        return null;
    }

    /// <summary>
    /// The ushort, short and int overloads all convert to uint. The short and int overloads use a
    /// plain cast, so a negative id wraps: -1 becomes 4294967295 and finds no row unless a key has
    /// that value.
    /// </summary>
    public T GetRecord<T>(int tableIdx, ushort id) where T : tsf4g_csharp_interface, new()
    {
        return GetRecord<T>(tableIdx, (uint)id);
    }

    public T GetRecord<T>(int tableIdx, short id) where T : tsf4g_csharp_interface, new()
    {
        return GetRecord<T>(tableIdx, (uint)id);
    }

    public T GetRecord<T>(int tableIdx, int id) where T : tsf4g_csharp_interface, new()
    {
        return GetRecord<T>(tableIdx, (uint)id);
    }

    /// <summary>
    /// Returns default(T), which is null for a class row type, when the table is not cached or was
    /// cached with a different T. Otherwise it returns the row with key id, or default(T) when that
    /// key is missing.
    /// </summary>
    public T GetRecord<T>(int tableIdx, uint id) where T : tsf4g_csharp_interface, new()
    {
        RecordTable<T> table = LoadTable<T>(tableIdx);
        if (table == null)
        {
            return default(T);
        }

        return table.FindRecord(id);
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an index not in mRegTableInfo, such
    /// as the -1 song-info constants.
    /// </summary>
    public static string GetTablePath(int tableIdx)
    {
        return "Table/" + mRegTableInfo[tableIdx].mName;
    }

    /// <summary>
    /// RecordTable's constructor passes the registered file name here, so for one table this
    /// overload and the int overload give the same path.
    /// </summary>
    public static string GetTablePath(string name)
    {
        return "Table/" + name;
    }
}

public partial class RecordTable<T> where T : tsf4g_csharp_interface, new()
{
    const int cHeadsize = 140;

    /// <summary>
    /// Maps a section id to the int that GetIdxSect returns; the constructor does not assign it.
    /// </summary>
    private Dictionary<uint, int> mIdxSection;

    /// <summary>
    /// Defaults to 4 and is replaced in the constructor by the registered mIdxSize.
    /// </summary>
    int mKeysize = 4;
    string mResPath;

    /// <summary>
    /// Row lookup by key for FindRecord. A Hashtable compares boxed keys with Equals, and a boxed
    /// int never equals a boxed uint, so keys must be stored as uint for FindRecord(uint) to match.
    /// </summary>
    Hashtable mItemMap = new Hashtable();
    /// <summary>
    /// Rows by position for Count and GetRecord(int), kept apart from the keyed map.
    /// </summary>
    List<T> mItemList = new List<T>();

    /// <summary>
    /// Reads the registration for idx, so an unregistered idx throws KeyNotFoundException here.
    /// </summary>
    public RecordTable(int idx)
    {
        mKeysize = CRecordMgrSys.mRegTableInfo[idx].mIdxSize;
        mResPath = CRecordMgrSys.GetTablePath(CRecordMgrSys.mRegTableInfo[idx].mName);
    }

    public int GetIdxSect(uint secId)
    {
        if (mIdxSection.ContainsKey(secId))
        {
            return mIdxSection[secId];
        }

        return -1;
    }

    public string ResPath
    {
        get
        {
            return mResPath;
        }
    }

    public int Count
    {
        get
        {
            return mItemList.Count;
        }
    }

    /// <summary>
    /// Works by position, unlike FindRecord: 0 is the first row whatever its key, and any index out
    /// of range, including a negative one, gives default(T).
    /// </summary>
    public T GetRecord(int idx)
    {
        if (idx >= 0 && idx < mItemList.Count)
        {
            return mItemList[idx];
        }

        return default(T);
    }

    /// <summary>
    /// Casts to uint so that a key stored as uint can match; a negative id wraps to a large value.
    /// </summary>
    public T FindRecord(int id)
    {
        return FindRecord((uint)id);
    }

     public T FindRecord(uint id)
    {
        if (mItemMap.ContainsKey(id))
        {
            return (T)mItemMap[id];
        }
        return default(T);
    }
}
