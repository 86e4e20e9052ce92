/*
 * Player holds one player's profile, scores, currencies and equipment lists. Its helpers resolve
 * which part to show for a body part type, preferring the initial suit and falling back to
 * sex-based defaults. PlayerPlatformInfo is a singleton that fills a name label, head texture and
 * HeadCtrl for a player. When the head URL is not known yet, the request is queued and a
 * platform-info fetch is sent. Set(Player), called once the URL arrives, drains the matching
 * queued requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    public ulong id;
    public string name = string.Empty;
    public string openID;
    public CommonEnum.Sex sex;

    public TssSdtInt level = 0;
    public TssSdtInt curExp = 0;
    public bool bLevelUp = false;
    private ulong vip = 0;
    public TssSdtInt charm = 0;
    public Populartiy pop = new Populartiy();
    [Obsolete("协议已改变")]
    public int voiceCount = 0;
    [Obsolete("协议已改变")]
    public int rhythmCount = 0;
    public SongScore singScore = new SongScore();
    public SongScore noteScore = new SongScore();
    public Energy energy = new Energy();
    public WorldRank worldRank = new WorldRank();
    public TssSdtInt gold = 0;      // 金币
    public TssSdtInt diamond = 0;	// 钻石
    public string selfIntroduction = string.Empty;	// 自我介绍
    public string url ;
    [Obsolete("Use Profile.Instance.Set instead")]
    public Texture profile;
    #region 韩国运营新增参数
    public ulong dwFollowingNum;				// 关注的人数
    public ulong dwFollowersNum;				// 关注我的人数
    public ulong dwSingerLevel;
    public ulong dwWealthLevel;
    public int wCurrWeekFloorID; 			// floor id
    public uint dwDeltaPopularity; 				// 上周 减少的人气值
    public byte bRelation; 							// 当前主角色与玩家关系
    public ulong ullWealth; 			// 财富
    public ulong ullStarlight; 			// 星光
    public ulong ullThisWeekPopularity; 	// 本周累计获得的人气值
    public ulong ullLastWeekPopularity; 	// 上周累计获得的人气值
    public uint lastSongResID;	//最近演唱歌曲的资源id
    public ulong lastSongGID;	//最近演唱歌曲的gid
    public uint lastSongTime;	//最近演出歌曲的时间
    #endregion
    /// <summary>
    /// Part IDs taken from the initial suit. Like mInitDefaultEquipList, this list is only appended
    /// to by SetInitEquipList.
    /// </summary>
    public List<int> mInitEquipList = new List<int>();//初始装备
    public List<int> mInitDefaultEquipList = new List<int>();//默认装备
    public List<int> mEquipList = new List<int>(); 
    public int InitEquipId = 0;

    public bool mFetchEquip = false;

    public List<csproto.CSSongList> SelfSongList = new List<csproto.CSSongList>();
    public Dictionary<ulong, WebSongInfo> SelfSongDetail = new Dictionary<ulong, WebSongInfo>();
    public int wUploadSongNumLimit = 0;
    public int wLeadingSongNumLimit = 0;
    public List<ulong> LeadingSongList = new List<ulong>();

    /// <summary>
    /// The setter only ever raises the level: assigning 3 after 5 leaves 5. Lower pushes from the
    /// server are ignored the same way.
    /// </summary>
    public ulong VIP
    {
        set
        {
            if (value > vip)
            {
                vip = value;
            }
        }
        get 
        {
            return vip;
        }
    }

    public bool IsLeadingSong(ulong songGID)
    {
        foreach (ulong gid in LeadingSongList)
        {
            if (gid == songGID)
                return true;
        }
        return false;
    }



    /// <summary>
    /// Appends, without clearing, every positive PartID of the suit record for id, then the eight
    /// default part IDs for the player's sex, so each call adds entries again. sex must be set
    /// first, because any value other than Female takes the second set. If the record manager or
    /// suit record is missing, only the defaults are added.
    /// </summary>
    public void SetInitEquipList(int id)
    {        
        CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordmgr != null)
        {
            RecordTable<ResTable.ResAvatarSuit> suitTable = recordmgr.LoadTable<ResTable.ResAvatarSuit>(CRecordMgrSys.cIdxAvatarSuit);
            
            ResTable.ResAvatarSuit suit = suitTable.FindRecord(id);
            if (suit != null)
            { 
                for (int i = 0; i < suit.PartID.Length; i++)
                {
                    if (suit.PartID[i] > 0)
                    {
                        mInitEquipList.Add(suit.PartID[i]);                        
                    }
                }                
            }   
        }

        
        if (sex == CommonEnum.Sex.Female)
        {           
            mInitDefaultEquipList.Add(102010000);
            mInitDefaultEquipList.Add(102020000);
            mInitDefaultEquipList.Add(102030000);
            mInitDefaultEquipList.Add(102040000);
            mInitDefaultEquipList.Add(102050000);
            mInitDefaultEquipList.Add(102060000);
            mInitDefaultEquipList.Add(102070000);
            mInitDefaultEquipList.Add(102080000);
        }
        else
        {
            mInitDefaultEquipList.Add(101010000);
            mInitDefaultEquipList.Add(101020000);
            mInitDefaultEquipList.Add(101030000);
            mInitDefaultEquipList.Add(101040000);
            mInitDefaultEquipList.Add(101050000);
            mInitDefaultEquipList.Add(101060000);
            mInitDefaultEquipList.Add(101070000);
            mInitDefaultEquipList.Add(101080000);
        }           
    }


    //根据部位类型，显示外观
    public int GetInitEquipIdByType(int type)
    {
        CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordmgr == null)
        { 
            return 0;
        }        
        for (int i = 0; i < mInitEquipList.Count; i++)
        {
            ResTable.AvatarConfig_Client avatar = recordmgr.GetRecord<ResTable.AvatarConfig_Client>(CRecordMgrSys.cIdxAvatar, mInitEquipList[i]);
            if (avatar == null)
            {
                continue;
            }
            if (avatar.bPartType == type)
            {
                return mInitEquipList[i];
            }
        }
        for (int i = 0; i < mInitDefaultEquipList.Count; i++)
        {
            ResTable.AvatarConfig_Client avatar = recordmgr.GetRecord<ResTable.AvatarConfig_Client>(CRecordMgrSys.cIdxAvatar, mInitDefaultEquipList[i]);
            if (avatar == null)
            {
                continue;
            }
            if (avatar.bPartType == type)
            {                
                return mInitDefaultEquipList[i];
            }
        }
        return 0;
    }


    //根据部位类型，显示外观
    public int GetInitEquipIdById(int id)
    {
        CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResTable.AvatarConfig_Client desc = recordmgr.GetRecord<ResTable.AvatarConfig_Client>(CRecordMgrSys.cIdxAvatar, id);
        if (desc == null)
        {
            Debug.LogError("could not find descid.iAvatarID" + id);
            return 0;
        }
        if (recordmgr == null)
        {
            return 0;
        }
        for (int i = 0; i < mInitEquipList.Count; i++)
        {
            ResTable.AvatarConfig_Client avatar = recordmgr.GetRecord<ResTable.AvatarConfig_Client>(CRecordMgrSys.cIdxAvatar, mInitEquipList[i]);
            if (avatar == null)
            {
                continue;
            }
            if (avatar.bPartType == desc.bPartType)
            {
                return mInitEquipList[i];
            }
        }
        for (int i = 0; i < mInitDefaultEquipList.Count; i++)
        {
            ResTable.AvatarConfig_Client avatar = recordmgr.GetRecord<ResTable.AvatarConfig_Client>(CRecordMgrSys.cIdxAvatar, mInitDefaultEquipList[i]);
            if (avatar == null)
            {
                continue;
            }
            if (avatar.bPartType == desc.bPartType)
            {
                return mInitDefaultEquipList[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Base version returns the stored charm. Self overrides it to recompute charm from worn
    /// clothing.
    /// </summary>
    virtual public int GetSelfCharm()
    {
        return charm;
    }

    /// <summary>
    /// Orders SelfSongList newest first by descending dwTime. List.Sort is not stable, so entries
    /// with equal times may swap places.
    /// </summary>
    public void sortSongListByTime()
    {
        SelfSongList.Sort
    (
        delegate(csproto.CSSongList left, csproto.CSSongList right) 
        {
            if (left.dwTime > right.dwTime)
            {
                return -1;
            }
            else if (left.dwTime == right.dwTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    );
    }
}

public class PlayerPlatformInfo
{
    /// <summary>
    /// The nested class's static constructor creates the instance the first time Instance is read.
    /// </summary>
    private class Singleton
    {
        public static readonly PlayerPlatformInfo instance;
        static Singleton()
        {
            if (instance == null)
            {
                instance = new PlayerPlatformInfo();
            }
        }
    }
    /// <summary>
    /// One pending display request: the UI targets to fill for a player once its head URL is known.
    /// </summary>
    private class RequestItem
    {
        public EIconPoolType type;
        public Player player;
        public UILabel label;
        public UITexture texture;
        public HeadCtrl headCtrl;
    }

    public static PlayerPlatformInfo Instance
    {
        get
        {
            return Singleton.instance;
        }
    }

    /// <summary>
    /// Requests waiting for a player's head URL. Set(Player) removes each one as it is applied.
    /// </summary>
    List<RequestItem> requestList = new List<RequestItem>();

    public void Set(EIconPoolType type, Player player, UILabel label, UITexture texture)
    {
        Set(type, player, label, texture, null);
    }
    /// <summary>
    /// headCtrl must not be null here, since its m_Txt_Icon is read before the call.
    /// </summary>
    public void Set(EIconPoolType type, Player player, UILabel label, HeadCtrl headCtrl)
    {        
        Set(type, player, label, headCtrl.m_Txt_Icon, headCtrl);
    }

    /// <summary>
    /// Nothing is queued when both label and texture are null. With no URL yet, the request is
    /// queued, and a platform-info fetch is sent unless the player is self. Self's URL arrives with
    /// the account platform response instead. When the URL is already known, the targets are filled
    /// at once.
    /// </summary>
    public void Set(EIconPoolType type, Player player, UILabel label , UITexture texture, HeadCtrl headCtrl)
    {
        if (player == null)
        {
            return;
        }

        if (label == null && texture == null)
        {
            return;
        }

        RequestItem item = new RequestItem();
        item.type = type;
        item.player = player;
        item.label = label;
        item.texture = texture;
        item.headCtrl = headCtrl;
        if (string.IsNullOrEmpty(player.url))
        {
            requestList.Add(item);
            if (CGameRoot.GetGameSystem<PlayerSys>() != null && player != CGameRoot.GetGameSystem<PlayerSys>().self)
            {
                CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(new Player[] { player });
            }
            return;
        }

        Set(item);
    }

    /// <summary>
    /// Walks the queue backwards so that removing the current item does not skip the next one. A
    /// request matches by reference, or by equal id when the id is nonzero, so requests made with a
    /// different Player object for the same id are also applied and removed.
    /// </summary>
    public void Set(Player player)
    {
        if (player == null)
        {
            return;
        }

        for (int i = requestList.Count - 1; i >= 0; --i)
        {
            if (requestList[i].player == player
               || player.id != 0 && requestList[i].player.id == player.id)
            {
                Set(requestList[i]);
                requestList.Remove(requestList[i]);
            }
        }
    }

    /// <summary>
    /// Returns without effect if the player is missing, both targets are missing, or the URL is
    /// still empty. The label uses NGUI color markup [RRGGBB]name[-]; for example, VIP 6 gives
    /// [BBD6FF]name[-]. The texture is set in the LoadHeadIcon callback, which checks the texture
    /// again because it can be null by the time the icon arrives.
    /// </summary>
    void Set(RequestItem item)
    {
        if (item == null)
        {
            return;
        }
        if (item.player == null)
        {
            return;
        }

        if (item.label == null && item.texture == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(item.player.url))
        {
            return;
        }

        if (item.label != null)
        {
            item.label.text = "["+ GetVIPTextColor((int)item.player.VIP)  + "]"+item.player.name+"[-]";
        }

        if (item.texture != null)
        {
            CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(item.type, item.player.id, item.player.url, (icon) =>
            {
                if (item.texture != null)
                {
                    item.texture.mainTexture = icon;
                }
            });
        }

        if (item.headCtrl != null)
        {
            item.headCtrl.id = item.player.id;
            item.headCtrl.SetVipLevel((int)item.player.VIP);            
        }
    }

    /// <summary>
    /// Maps a VIP level to a hex color in five bands: 0, 1–4, 5–7, 8–9 and 10 or more. Negative
    /// levels also fall through to FFFFFF.
    /// </summary>
    public static string GetVIPTextColor(int i)
    {
        if (i == 0)
        {
            return "FFFFFF";
        }
        else if (i >= 1 && i <= 4)
        {
            return "E9C9BA";
        }
        else if (i >= 5 && i <= 7)
        {
            return "BBD6FF";
        }
        else if (i >= 8 && i <= 9)
        {
            return "FFB0ED";
        }
        else if (i > 9)
        {
            return "FFED76";
        }
        return "FFFFFF";
    }
}
