/*
 * PlayerSys caches every known player by account id and keeps the local Self up to date from
 * server responses and pushes. GetPlayer creates a Player the first time it sees an id, so
 * friends, dancers, fans and ranking entries all share the objects held in players. Login fills
 * Self. Friend info rebuilds the friends list and the EnergySys gift entries, then requests names
 * and head URLs. Platform-info responses fill those fields and hand each player to
 * PlayerPlatformInfo to drain queued UI requests. Sort helpers build ordered copies for the
 * invite, result and pairing screens.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

using csproto;

using ResTable;


//个人信息（数值和obj信息）
public class PlayerSys : CGameSystem
{
    public delegate void PlayerChangeDelegate();
    public delegate void ProfileDownloadFinishDelegate(Player player);

    /// <summary>
    /// Replaced by a new Self on a role-change login; anything holding an earlier reference keeps
    /// the old object.
    /// </summary>
    public Self self = new Self();
    /// <summary>
    /// Only grows: GetPlayer adds an entry on a miss, and nothing in this class removes entries, so
    /// players persist across refreshes and logout.
    /// </summary>
    public Dictionary<ulong, Player> players = new Dictionary<ulong, Player>();
    /// <summary>
    /// The reference is readonly. The list is cleared and refilled in place, so holders of the
    /// reference see each refresh.
    /// </summary>
    public readonly List<Player> friends = new List<Player>();
    public List<Player> dancers = new List<Player>();
    public readonly List<Player> m_sysRecommendFriends = new List<Player>();
    public List<Player> fans = new List<Player>();

    public PlayerChangeDelegate playerChangeDelegate;
    public ProfileDownloadFinishDelegate profileDownloadFinishDelegate;
    public VoidDelegate attributeChangeNotifyDelegate;
    public VoidDelegate equipChangeDelegate;

    public Dictionary<int, int> m_giftMap = new Dictionary<int, int>();

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            //登陆账号返回消息
            new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, this.OnNetResponse_AccountLogin),

            //返回账号平台信息
            new SEventData(csprotoMacros.CS_RES_ACCOUNT_PLATFORM_INFO, this.OnNetResponse_AccountPlatformInfo),
           
            //获取friend的游戏信息
            new SEventData(csprotoMacros.CS_RES_GET_FRIEND_GAMEINFO, this.OnNetResponse_GetFriendGameinfo),

            //获取平台信息
            new SEventData(csprotoMacros.CS_RES_GET_PLATFORM_INFO, this.OnNetResponse_GetPlatformInfo),

            //世界排行榜
            new SEventData(csprotoMacros.CS_RES_GET_GLOB_RANK, this.OnNetResponse_GetGlobRank),

            new SEventData(csprotoMacros.CS_RES_HOMEPAGE_GET_FOLLOWING_DETAIL, OnNetResponse_GetFollowingDetail),
            
            #region 推送消息
            //推送评分
            new SEventData(csprotoMacros.CS_NOTIFY_TOTAL_GAMESCORE, this.OnNetNotify_TotalGameScore),

            //推送玩家属性数值
            new SEventData(csprotoMacros.CS_NOTIFY_ATTR_VALUE, this.OnNetNotify_AttributeValue),

            //升级
            new SEventData(csprotoMacros.CS_NOTIFY_LEVEL_UP, this.OnNetNotify_LevelUp),

            //魅力推送
            new SEventData(csprotoMacros.CS_NOTIFY_POPULARITY_INFO, this.OnNetNotify_PopularityInfo),

            //新属性(财富值，星光)
            new SEventData(csprotoMacros.CS_NOTIFY_ABILITYATTR, OnNetNotify_AbilityAttr),

            //魅力值排名前8玩家
            new SEventData(csprotoMacros.CS_NOTIFY_GAME_PUSH_DANCER, OnNetNotify_GamePushDancer),

            //vip升级推送，不需要回复
            new SEventData(csprotoMacros.CS_NOTIFY_VIP_LEVEL_CHANGE, OnNetNotify_VIPLevelChange),
            #endregion

            //邀请好友后刷新金钱数量
            new SEventData((int)ESysEvent.FriendsMoneyChange, OnEventNotify_FriendsMoneyChange),

            //退出账号的时候清理数据
            new SEventData((int)ESysEvent.LoginOut,OnEventNotify_LoginOut),
        };
    }


    /// <summary>
    /// Get-or-create: a miss inserts a new Player with only id set. Its other fields keep their
    /// defaults until a response fills them.
    /// </summary>
    public Player GetPlayer(ulong id)
    {
        Player player = null;
        if (!this.players.ContainsKey(id))
        {
            var newPlayer = new Player();
            newPlayer.id = id;

            players.Add(id, newPlayer);

            player = newPlayer;
        }
        else
            player = players[id];

        return player;
    }

    public Player GetFriendPlayer(ulong id)
    {
        for (int i = 0; i < friends.Count; ++i)
        {
            if (friends[i].id == id)
            {
                return friends[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Searches friends before dancers. Both lists are filled through GetPlayer, so a player in
    /// both is the same object either way.
    /// </summary>
    public Player GetDancer(ulong id)
    {
        for (int i = 0; i < friends.Count; ++i)
        {
            if (friends[i].id == id)
            {
                return friends[i];
            }
        }
        for (int i = 0; i < dancers.Count; ++i)
        {
            if (dancers[i].id == id)
            {
                return dancers[i];
            }
        }
        return null;
    }
    //***********************  SendMessage

    //请求好友游戏资料
    public void SendRequest_GetFriendGameInfo()
    {
        // Both the net and login systems must exist or nothing is sent. The request carries
        // nothing beyond its type.
        CNetSys Net = CGameRoot.GetGameSystem<CNetSys>();
        if (Net == null) return;

        CLoginSys login = CGameRoot.GetGameSystem<CLoginSys>();
        if (login == null) return;

        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_GET_FRIEND_GAMEINFO);

        Net.SendMsg(body, csprotoMacros.CS_REQ_GET_FRIEND_GAMEINFO);
    }

    // 获取平台信息
    // 默认获取所有Player平台信息
    public void SendRequest_GetPlatformInfo()
    {
        // Passes every cached player; the ICollection<Player> overload then keeps only those still
        // missing both name and URL.
        SendRequest_GetPlatformInfo(players.Values);
    }

    // 获取平台信息
    public void SendRequest_GetPlatformInfo(ICollection<ulong> val)
    {
        // Ids not present in players are skipped, and if none remain no request is sent.
        var list = new List<Player>();

        foreach (var item in val)
        {
            if (!players.ContainsKey(item))
                continue;

            list.Add(players[item]);
        }

        if (list.Count == 0) return;

        SendRequest_GetPlatformInfo(list);
    }

    // 获取平台信息
    public void SendRequest_GetPlatformInfo(ICollection<Player> val)
    {
        // Only players whose name and url are both empty are included, at most 20 per request.
        // Example: with 25 candidates, slots 0 to 19 are filled and the loop stops when num
        // reaches 20; the other 5 wait for a later call. With no candidates, nothing is sent.
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_GET_PLATFORM_INFO);

        sbyte num = 0;
        foreach (var item in val)
        {
            if (!string.IsNullOrEmpty(item.name) ||
                !string.IsNullOrEmpty(item.url))
                continue;

            body.stGetPlatformInfo.PlayerGID[num++] = item.id;
            if (num >= 20) break;
        }

        if (num == 0)
            return;

        body.stGetPlatformInfo.iPlayerNum = num;

        CNetSys Net = CGameRoot.GetGameSystem<CNetSys>();
        Net.SendMsg(body, (ushort)csprotoMacros.CS_REQ_GET_PLATFORM_INFO);
    }

    //*****************************  OnNetResponse
    //登录游戏成功消息
    private bool OnNetResponse_AccountLogin(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSResAccountLogin body = e.mMsg.stBody.stAccLogin;

        // On a nonzero dwResult the handler logs a warning and returns, leaving Self unchanged.
        if (body.dwResult != 0)
        {
            Debug.LogWarning("Result error: " + body.dwResult + " (" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + ")");
            return false;
        }

        // On a role change, Self and friends are reset before filling, so none of the previous
        // role's data carries over into them.
        if (CGameRoot.GetGameSystem<CLoginSys>().CurLoginMsgType == ELoginMsgType.RoleChange)
        {
            self = new Self();
            friends.Clear();
        }
        
        self.id = body.stDetail.stAccInfo.ullAccountGID;
        self.level = (int)body.stDetail.stAccInfo.stBasic.wLevel;
        self.sex = (body.stDetail.stAccInfo.stBasic.chGender == 1) ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;
        self.VIP = body.stDetail.stAccInfo.stBasic.wVipLevel;
        self.lovePoint = body.stDetail.stAccInfo.stBasic.iLovePoint;
        self.gold = body.stDetail.stAccInfo.stBasic.iGold;
        self.diamond = body.stDetail.stAccInfo.stBasic.iDiamond;
        self.ullWealth = body.stDetail.stAccInfo.stAbilityInfo.ullWealth;
        // Each weekly score falls back to last week's value when this week's is 0 or below;
        // isLastWeek records which one is held.
        self.singScore.isLastWeek = body.stDetail.stAccInfo.stScoreAttr.iThisWeekSingScore <= 0;
        self.singScore.score = self.singScore.isLastWeek ? body.stDetail.stAccInfo.stScoreAttr.iLastWeekSingScore : body.stDetail.stAccInfo.stScoreAttr.iThisWeekSingScore;
        self.noteScore.isLastWeek = body.stDetail.stAccInfo.stScoreAttr.iThisWeekRhythmScore <= 0;
        self.noteScore.score = self.noteScore.isLastWeek ? body.stDetail.stAccInfo.stScoreAttr.iLastWeekRhythmScore : body.stDetail.stAccInfo.stScoreAttr.iThisWeekRhythmScore;
        
        self.mEquipList.Clear();
        CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
        // Charm is rebuilt as the sum of iCharm over worn items found in the equip table. Items
        // without a record are neither added to mEquipList nor counted.
        self.charm = 0;
        for (int i = 0; i < body.stDetail.stAccInfo.stWearList.bCount; ++i)
        {
            int idResId = body.stDetail.stAccInfo.stWearList.astEquip[i].iResID;
            ResTable.ResEquip isShopEquip = record.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, idResId);
            if (isShopEquip != null)
            {
                self.mEquipList.Add(idResId);
                self.charm += isShopEquip.iCharm;
            }
        }

        // Puts Self into the shared map, replacing any plain Player cached under the same id, so
        // later lookups return Self.
        players[self.id] = self;
        LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.Level);
        LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.Gold);
        LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.Diamond);
        LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.LovePoint);

        this.OnAttributeChange();

        self.FreeLikeCount = body.stDetail.stAccInfo.wLeftFreeLikeSongNum;

        SingleChatSys sys = CGameRoot.GetGameSystem<SingleChatSys>();
        // SingleChatSys is loaded only after Self's id and other fields are set.
        sys.Load();

        return false;
    }

    //返回账号平台信息
    private bool OnNetResponse_AccountPlatformInfo(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSResAccountPlatformInfo body = e.mMsg.stBody.stAccPlatInfo;

        self.name = CUtility.TdrBytesToString(body.szNickName);

        // Decodes the head URL up to its first zero byte with Encoding.Default, and appends /64
        // when CLoginSys.IsWeiXin is true.
        self.url = Encoding.Default.GetString(body.szHeadURL, 0, tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(body.szHeadURL))
                 + ((CGameRoot.GetGameSystem<CLoginSys>().IsWeiXin == true) ? "/64" : string.Empty);

        // Applies any UI requests queued for self now that its URL is known.
        PlayerPlatformInfo.Instance.Set(self);
        return false;
    }

    //返回在线好友游戏信息
    private bool OnNetResponse_GetFriendGameinfo(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSResGetFriendGameInfo body = e.mMsg.stBody.stGetFriendGameInfo;
        // Rebuilds friends from scratch. Each entry reuses the cached Player and overwrites its
        // charm, level, sex, scores and lead-song fields.
        friends.Clear();

        for (int i = 0; i < body.wCount; ++i)
        {
            ulong accGid = body.astAppFriendGameInfo[i].ullAccGid;
            Player player = GetPlayer(accGid);
            friends.Add(player);
            player.charm = body.astAppFriendGameInfo[i].iCharm;
            player.level = body.astAppFriendGameInfo[i].wLevel;
            player.sex = (body.astAppFriendGameInfo[i].chGender == 1) ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;

            // Replaces this friend's gift entry in EnergySys with the server's accept flag and
            // next gift time.
            CGameRoot.GetGameSystem<EnergySys>().giveEnergyPlayers[player] = new GiveEnergy(body.astAppFriendGameInfo[i].chIsAccept, body.astAppFriendGameInfo[i].dwGiveLovePointTime);

            // Both counts reset to 0, then become -1 if the id appears in the matching free dancer
            // list. The charm sorts put -1 first.
            player.voiceCount = 0;
            player.rhythmCount = 0;
            for (int j = 0; j < body.stVoiceDancer.bDancerCount; ++j)
            {
                if (body.stVoiceDancer.FreeDancer[j] == accGid)
                {
                    player.voiceCount = -1;
                }
            }
            for (int j = 0; j < body.stRhythmDancer.bDancerCount; ++j)
            {
                if (body.stRhythmDancer.FreeDancer[j] == accGid)
                {
                    player.rhythmCount = -1;
                }
            }

            player.singScore.isLastWeek = body.astAppFriendGameInfo[i].iThisWeekSingScore <= 0;
            player.singScore.score = player.singScore.isLastWeek ? body.astAppFriendGameInfo[i].iLastWeekSingScore : body.astAppFriendGameInfo[i].iThisWeekSingScore;

            player.noteScore.isLastWeek = body.astAppFriendGameInfo[i].iThisWeekRhythmScore <= 0;
            player.noteScore.score = player.noteScore.isLastWeek ? body.astAppFriendGameInfo[i].iLastWeekRhythmScore : body.astAppFriendGameInfo[i].iThisWeekRhythmScore;

            csproto.CSAppFriendGameInfo item = body.astAppFriendGameInfo[i];
            player.ullWealth = item.ullWealth;
            player.ullStarlight = item.ullStarlight;
            player.ullThisWeekPopularity = item.ullThisWeekPopularity;
            player.ullLastWeekPopularity = item.ullLastWeekPopularity;
            player.lastSongResID = body.astAppFriendGameInfo[i].dwLeadingSongResID;
            player.lastSongGID = body.astAppFriendGameInfo[i].ullLeadingSongGID;
            player.lastSongTime = body.astAppFriendGameInfo[i].dwLeadingSongTime;
        }

        // Requests names and URLs only for friends that still lack both, then notifies listeners.
        SendRequest_GetPlatformInfo(friends);

        if (playerChangeDelegate != null)
        {
            playerChangeDelegate();
        }

        return false;
    }

    //返回好友平台信息
    private bool OnNetResponse_GetPlatformInfo(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSResGetPlatfromInfo body = e.mMsg.stBody.stGetPlatformInfo;

        // An empty response returns early.
        if (body.iPlayerNum == 0) return false;

        for (int i = 0; i < body.iPlayerNum; ++i)
        {
            var player = GetPlayer(body.astPlayerInfo[i].ullAccountGID);
            player.name = CUtility.TdrBytesToString(body.astPlayerInfo[i].szNickName);
            // Uses the same /64 rule as the self URL. VIP goes through the setter, so it can only
            // rise.
            player.url = CUtility.TdrBytesToString(body.astPlayerInfo[i].szHeadUrl)
                       + ((CGameRoot.GetGameSystem<CLoginSys>().IsWeiXin == true) ? "/64" : string.Empty);

            player.VIP = body.astPlayerInfo[i].wVipLevel;
            // Drains queued UI requests for this player, then tells SingleChatSys its info
            // changed.
            PlayerPlatformInfo.Instance.Set(player);

            CGameRoot.GetGameSystem<SingleChatSys>().UpdatePlayerInfoCallBack(body.astPlayerInfo[i].ullAccountGID);
        }
        return false;
    }

    // 排行榜
    private bool OnNetResponse_GetGlobRank(IEvent evt)
    {
        Debug.Log(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name);
        CNetSysEvent e = evt as CNetSysEvent;
        CSResGlobalRank body = e.mMsg.stBody.stGetGlobalRank;

        // For Song and Power, the caller's own entry is written only when its value is positive,
        // and it is marked as last week's.
        var type = RankSys.GetType((GLOBAL_RANK_TYPE)body.chType);
        switch (type)
        {
            case RankController.RankType.Song:
                if (body.ullMyValue > 0)
                {
                    self.worldRank.singScore.isLastWeek = true;
                    self.worldRank.singScore.score = (int)body.ullMyValue;
                    self.worldRank.singScore.rank = (int)body.wMyRank;
                }
                break;
            case RankController.RankType.Power:
                if (body.ullMyValue > 0)
                {
                    self.worldRank.noteScore.isLastWeek = true;
                    self.worldRank.noteScore.score = (int)body.ullMyValue;
                    self.worldRank.noteScore.rank = (int)body.wMyRank;
                }
                break;
            // The two popularity types and Wealth share self.worldRank.pop, so whichever of these
            // responses arrives last wins. They are written even when the value is 0.
            case RankController.RankType.Pop_Week:
            case RankController.RankType.Pop_Month:
            case RankController.RankType.Wealth:
                self.worldRank.pop.value = (int)body.ullMyValue;
                self.worldRank.pop.rank = (int)body.wMyRank;
                break;
        }

        for (int i = 0; i < body.bDataNum; ++i)
        {
            ulong accGid = body.astRankList[i].ullAccGid;
            var player = GetPlayer(accGid);

            player.level = body.astRankList[i].wLevel;
            player.sex = (body.astRankList[i].chGender == 1) ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;

            // Listed players get the value for the rank type. Song and Power values are marked
            // current-week; other types leave the score fields untouched.
            switch (type)
            {
                case RankController.RankType.Song:
                    player.worldRank.singScore.isLastWeek = false;
                    player.worldRank.singScore.score = (int)body.astRankList[i].ullValue;
                    break;
                case RankController.RankType.Power:
                    player.worldRank.noteScore.isLastWeek = false;
                    player.worldRank.noteScore.score = (int)body.astRankList[i].ullValue;
                    break;
                case RankController.RankType.Pop_Week:
                case RankController.RankType.Pop_Month:
                case RankController.RankType.Wealth:
                    player.worldRank.pop.value = (int)body.astRankList[i].ullValue;
                    break;
                default:
                    break;
            }
        }

        // Afterwards requests names and URLs for all cached players still missing both.
        SendRequest_GetPlatformInfo();
        return false;
    }

    // 获取魅力度 和 粉丝礼包
    private bool OnNetResponse_GetFollowingDetail(IEvent evt)
    {
        // Reads the body through GetParam1 as a CSMsgResponse, unlike the other handlers, which
        // use CNetSysEvent.mMsg.
        var msg = evt.GetParam1() as CSMsgResponse;
        var body = msg.stBody.stGetFollowingDetail;

        // Rebuilds fans from scratch, refreshing level, sex and lead-song fields on the shared
        // Player objects.
        fans.Clear();
        for (int i = 0; i < body.bCount; ++i)
        {
            var player = GetPlayer(body.astDetailInfo[i].ullGID);
            fans.Add(player);

            player.level = body.astDetailInfo[i].bPlayerLevel;
            player.sex = (body.astDetailInfo[i].chGender == 1) ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;
            player.lastSongResID = body.astDetailInfo[i].dwLeadingSongResID;
            player.lastSongGID = body.astDetailInfo[i].ullLeadingSongGID;
            player.lastSongTime = body.astDetailInfo[i].dwLeadingSongTime;
        }

        return false;
    }

    #region 推送消息

    //自己的属性改变(金币,钻石)
    private bool OnNetNotify_AttributeValue(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyAttrValue body = e.mMsg.stBody.stAttrValue;

        // Only diamond, gold, experience and love point types are handled; other types change
        // nothing. Experience updates no label.
        switch (body.wAttrType)
        {
            case csprotoMacros.CS_ATTR_TYPE_DIAMOND:
                self.diamond = body.iAttrValue;
                LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.Diamond);
                break;

            case csprotoMacros.CS_ATTR_TYPE_GOLD:
                self.gold = body.iAttrValue; //金币,财富需要区分
                LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.Gold);
                break;

            case csprotoMacros.CS_ATTR_TYPE_EXP:
                self.curExp = body.iAttrValue;
                Debug.Log("csprotoMacros.CS_ATTR_TYPE_EXP, curExp =" + self.curExp);
                break;

            case csprotoMacros.CS_ATTR_TYPE_LOVEPOINT:
                self.lovePoint = body.iAttrValue;
                LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.LovePoint);
                break;
        }

        return false;
    }

    //自己的单曲和节奏评分
    private bool OnNetNotify_TotalGameScore(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyTotalGameScore body = e.mMsg.stBody.stNotifyTotalGameScore;

        // Only positive scores overwrite, and they switch the score to current-week. A 0 leaves
        // both the old score and its flag.
        if (body.iSingScore > 0)
        {
            self.singScore.isLastWeek = false;
            self.singScore.score = body.iSingScore;
        }

        if (body.iRhythmScore > 0)
        {
            self.noteScore.isLastWeek = false;
            self.noteScore.score = body.iRhythmScore;
        }

        if (playerChangeDelegate != null)
        {
            playerChangeDelegate();
        }

        return false;
    }

    //自己的升级
    private bool OnNetNotify_LevelUp(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyLevelUp body = e.mMsg.stBody.stLevelUp;

        // 每次 wLevel 都会收到
        self.bLevelUp = body.wLevel > this.self.level;

        self.level = body.wLevel;
        self.curExp = body.iExp;
        LabelDataBinding.Instance.Reset(LabelDataBinding.DataType.Level);

        return false;
    }

    //自己的魅力
    private bool OnNetNotify_PopularityInfo(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyPopularityInfo body = e.mMsg.stBody.stNotifyPopularityInfo;

        self.pop.value = (int)body.ullPopularity;
        self.ullThisWeekPopularity = body.ullThisWeekPopularity;
        self.ullLastWeekPopularity = body.ullLastWeekPopularity;

        return false;
    }

    //新属性(财富值，星光)
    private bool OnNetNotify_AbilityAttr(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyAbilityAttr body = e.mMsg.stBody.stNotifyAbilityAttr;
        // Type 0 sets wealth and type 1 sets starlight; types 2 and 3 are accepted and ignored.
        switch (body.wAttrType)
        {
            case 0:
                self.ullWealth = body.ullAttrValue;
                break;
            case 1:

                // A reward is shown only for a rise over a nonzero previous value, so the first
                // starlight value received sets it silently. Example: 100 then 130 gives SetReward
                // with 30.
                if (self.ullStarlight > 0 && body.ullAttrValue - self.ullStarlight > 0)
                {
                    var iPoint = (int)(body.ullAttrValue - self.ullStarlight);
                    if (iPoint > 0)
                    {
                        StarPointBoxSys starPointSys = CGameRoot.GetGameSystem<StarPointBoxSys>();
                        starPointSys.SetReward(EStateType.None, iPoint);
                    }
                }
                self.ullStarlight = body.ullAttrValue;
                break;
            case 2:
                break;
            case 3:
                break;
        }
        return false;
    }

    //魅力推送
    public bool OnNetNotify_GamePushDancer(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyGamePushDancer body = e.mMsg.stBody.stGamePushDancer;

        // Replaces dancers with the pushed list, reusing cached players and updating only their
        // charm.
        dancers.Clear();

        for (int i = 0; i < body.chCount; ++i)
        {
            ulong accGid = body.astDancer[i].ullAccGID;
            var player = GetPlayer(accGid);

            player.charm = body.astDancer[i].iCharm;

            dancers.Add(player);
        }

        return false;
    }

    //vip升级推送，不需要回复
    private bool OnNetNotify_VIPLevelChange(IEvent evt)
    {
        CNetSysEvent e = evt as CNetSysEvent;
        CSNotifyVipLevelChange body = e.mMsg.stBody.stNotifyVipLevelChange;

        self.VIP = body.wNewLevel;
        return false;
    }
    #endregion
    //开通vip，邀请好友后的赠送
    private bool OnEventNotify_FriendsMoneyChange(IEvent evt)
    {
        // Param1 is the game mode. For each cached player whose id is in
        // CSelectFriendsSys.FriendGIDList, the count for that mode becomes 1 if it was 0 or -1,
        // and is otherwise incremented; for example, -1 becomes 1 and 2 becomes 3. Any other mode
        // changes nothing.
        int type = (int)evt.GetParam1();

        CSelectFriendsSys selectFriendSys = CGameRoot.GetGameSystem<CSelectFriendsSys>();
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (type == (int)CommonEnum.GameMode.Note)//节奏大师.
        {
            foreach (KeyValuePair<ulong,Player> item in playerSys.players)
            {
                for(int j = 0; j<selectFriendSys.FriendGIDList.Count;j++ )
                {
                    if (item.Key == selectFriendSys.FriendGIDList[j])
                    {
                        if (item.Value.rhythmCount == 0 || item.Value.rhythmCount == -1)
                        {
                            item.Value.rhythmCount = 1;
                        }
                        else
                        {
                            item.Value.rhythmCount += 1;
                        }
                    }
                }
                
            }
        }
        else if (type == (int)CommonEnum.GameMode.Sing)//歌唱高手.
        {
            foreach (KeyValuePair<ulong, Player> item in playerSys.players)
            {
                for (int j = 0; j < selectFriendSys.FriendGIDList.Count; j++)
                {
                    if (item.Key == selectFriendSys.FriendGIDList[j])
                    {
                        if (item.Value.voiceCount == 0 || item.Value.voiceCount == -1)
                        {
                            item.Value.voiceCount = 1;
                        }
                        else
                        {
                            item.Value.voiceCount += 1;
                        }
                    }
                }
            }
        }
        return false;
    }

	//退出账号,清空数据
	private bool OnEventNotify_LoginOut(IEvent evt)
	{
		//清除装备列表
		foreach (Player item in this.players.Values)
		{
			if (item != null)
			{
				item.mEquipList.Clear();
                item.mFetchEquip = false;				
			}
		}

		return false;
	}

    //显示新手礼包星光值
    private void ShowStarPoint(int nPoint)
    {
        // Does nothing for 0 or less. Otherwise it instantiates the star point box prefab from
        // Resources and passes it the value.
        if (nPoint > 0)
        {
            string strPath = "UI/Mail/StarpointBox";

            GameObject prefab = (GameObject)Resources.Load(strPath);
            GameObject StarpointObj = (GameObject)GameObject.Instantiate(prefab);

            StarpointBoxCtrl StarpointBoxCtrl = StarpointObj.GetComponent<StarpointBoxCtrl>();
            if (StarpointBoxCtrl)
            {
                StarpointBoxCtrl.SetStarPoint(nPoint);
            }
        }
    }

    private void OnAttributeChange()
    {
        if (attributeChangeNotifyDelegate != null)
        {
            attributeChangeNotifyDelegate();
        }
    }

    // 根据魅力排序
    // 用于邀请好友UI
    public List<Player> SortByCharm()
    {
        // Copies friends, then dancers, into a new list, so a player in both lists is included
        // once per list. Voice mode orders by voiceCount and any other mode by rhythmCount: -1
        // first, then charm descending.
        var list = new List<Player>(friends);
        if (dancers != null)
        {
            for (int i = 0; i < dancers.Count; ++i)
            {
                list.Add(dancers[i]);
            }
        }

        CSelectSongSys selectSongSys = CGameRoot.GetGameSystem<CSelectSongSys>();
        if (selectSongSys.GetSelectMode() == SelectMode.VoiceMode)
        {
            list.Sort(CharmCompareVoice);
        }
        else
        {
            list.Sort(CharmCompareRhythm);
        }


        return list;
    }

    // 根据分数排序
    // 用于对战结束后的结算界面
    public List<Player> SortByScore(CommonEnum.GameMode mode)
    {
        // Friends plus self. Modes other than Sing and Note return the list unsorted.
        var list = new List<Player>(friends);
        list.Add(self);

        if (mode == CommonEnum.GameMode.Sing)
        {
            list.Sort(SingScoreCompare);
        }
        else if (mode == CommonEnum.GameMode.Note)
        {
            list.Sort(NoteScoreCompare);
        }
        return list;
    }

    // 根据合唱曲目排序
    // 用于好友配对UI的，好友列表界面
    public List<Player> SortBySong(List<Player> players)
    {
        // Keeps only players whose lead song id, gid and time are all nonzero, newest time first;
        // the input list is left unchanged.
        var values = new List<Player>();
        foreach (var item in players)
        {
            if (item.lastSongResID == 0) continue;
            if (item.lastSongGID == 0) continue;
            if (item.lastSongTime == 0) continue;

            values.Add(item);
        }

        values.Sort((obj1, obj2) =>
        {
            return obj2.lastSongTime.CompareTo(obj1.lastSongTime);
        });

        return values;
    }

    /// <summary>
    /// Current-week scores sort before last-week ones, then higher score first. Example: 900
    /// against 700 returns 700 − 900 = −200, so 900 comes first. NoteScoreCompare does the same
    /// with noteScore.
    /// </summary>
    static int SingScoreCompare(Player obj1, Player obj2)
    {
        // 历史记录排在最后

        if (obj1.singScore.isLastWeek && !obj2.singScore.isLastWeek)
            return 1;
        if (!obj1.singScore.isLastWeek && obj2.singScore.isLastWeek)
            return -1;

        return obj2.singScore.score - obj1.singScore.score;
    }

    static int NoteScoreCompare(Player obj1, Player obj2)
    {
        // 历史记录排在最后

        if (obj1.noteScore.isLastWeek && !obj2.noteScore.isLastWeek)
            return 1;
        if (!obj1.noteScore.isLastWeek && obj2.noteScore.isLastWeek)
            return -1;

        return obj2.noteScore.score - obj1.noteScore.score;
    }

    /// <summary>
    /// A count of -1 marks a player found in the free dancer list; those come first, then charm
    /// descending. CharmCompareRhythm does the same with rhythmCount.
    /// </summary>
    static int CharmCompareVoice(Player obj1, Player obj2)
    {
        // 未配对过的排在最前
        if (obj1.voiceCount == -1 && obj2.voiceCount != -1)
            return -1;
        if (obj1.voiceCount != -1 && obj2.voiceCount == -1)
            return 1;


        return obj2.charm - obj1.charm;
    }

    static int CharmCompareRhythm(Player obj1, Player obj2)
    {
        // 未配对过的排在最前
        if (obj1.rhythmCount == -1 && obj2.rhythmCount != -1)
            return -1;
        if (obj1.rhythmCount != -1 && obj2.rhythmCount == -1)
            return 1;


        return obj2.charm - obj1.charm;
    }
}

public class Populartiy
{
    public TssSdtInt value = 0;
    public TssSdtInt rank = 0;
}

/// <summary>
/// Local player's record. GetSelfCharm recomputes charm from CShopSys worn clothing, overwriting
/// the value set at login.
/// </summary>
public class Self : Player
{
    // 用于主角点击炫耀
    public int vipValue = 0;
    public int lovePoint = 0;
    public int FreeLikeCount = 0;
    public override int GetSelfCharm()
    {
        CShopSys shopSys = CGameRoot.GetGameSystem<CShopSys>();
        CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
        charm = 0;
        for (int i = 0; i < shopSys.m_listWearClothing.Count; ++i)
        {
            ResTable.ResEquip isShopEquip = record.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, shopSys.m_listWearClothing[i].iResID);
            if (isShopEquip != null)
            {
                charm += isShopEquip.iCharm;
            }
        }
        return this.charm;
    }

    public void SetEquip(List<int> equiplist)
    {
        mEquipList.Clear();
        // Copies element by element, so later changes to equiplist do not affect mEquipList.
        for (int i = 0;i < equiplist.Count;++i)
        {
            mEquipList.Add(equiplist[i]);
        }
    }
}

public class SongScore
{
    public TssSdtInt score;
    public bool isLastWeek;
    public TssSdtInt rank;

    /// <summary>
    /// When the held score is last week's, val replaces it; otherwise val is added. Example: score
    /// 500 with isLastWeek true gives 20 after Add(20), and 520 when false. isLastWeek itself is
    /// left unchanged.
    /// </summary>
    public void Add(int val)
    {
        if (isLastWeek)
        {
            score = val;
        }
        else
        {
            score += val;
        }
    }
}
