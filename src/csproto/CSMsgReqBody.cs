using tsf4g_tdr_csharp;
namespace csproto
{
/// <summary>
/// Body of a client request, shaped like a union: the request type code passed as the selector
/// decides which single member is built, packed or unpacked. Members not chosen by the current
/// selector keep whatever they held from earlier calls.
/// </summary>
public class CSMsgReqBody
{
    /// <summary>
    /// Each payload member stays null until select() is first called with its request type. From
    /// then on the same instance is reused.
    /// </summary>
    public CSReqHello stHello;
    public CSReqAccountLogin stAccLogin;
    public CSReqAccountRegister stAccRegister;
    public CSReqAccountLogout stAccLogout;
    public CSReqGMCommand stGMCommand;
    public CSReqQueryDiamond stQueryDiamond;
    public CSReqGetAsynValue stGetAsynValue;
    public CSReqGetPlatfromInfo stGetPlatformInfo;
    public CSReqTransAntiHackerData stTransAntiHackerData;
    public CSReqGetWearInfo stGetWearInfo;
    public CSReqContLoginAward stContLoginAward;
    public CSReqNewbieChoose stNewbieTeachChoose;
    public CSReqWriteDebugLog stWriteDebugLog;
    public CSReqGetAccountOpenID stGetAccountOpenID;
    public CSReqReportSNSFlow stReportSNSFlow;
    public CSReqSkillAttrData stReqSkillAttrData;
    public CSReqCourseData stReqCourseData;
    public CSReqLearCourse stReqLearCourse;
    public CSReqRefreshCourse stReqRefreshCourse;
    public CSReqAdvancedAttr stReqAdvancedAttr;
    public CSReqAddLearnTimes stReqAddLearnTimes;
    public CSReqGetRechargeRewards stGetRechargeRewards;
    public CSReqGetMonthRebate stGetMonthRebate;
    public CSReqUpdateWearEquip stUpdateWear;
    public CSReqClearExpireEquip stClrExpEquip;
    public CSReqDeleteBagEquip stDeleteEquip;
    public CSReqEquipLevelUp stEquipLevelUp;
    public CSReqEquipStepUp stEquipStepUp;
    public CSReqDeleteBagProp stDeleteProp;
    public CSReqStartVoiceStage stStartVoiceStage;
    public CSReqFinishVoiceStage stFinishVoiceStage;
    public CSReqGetSongHighScore stGetSongScore;
    public CSReqStartRhythmFloor stStartRhythmFloor;
    public CSReqFinishRhythmFloor stFinishRhythmFloor;
    public CSReqGetRhythmFloorInfo stGetRhythmFloorInfo;
    public CSReqRhythmFloorReliveInfo stRhythmFloorReliveInfo;
    public CSReqRhythmFloorRelive stRhythmFloorRelive;
    public CSReqRhythmFloorPassInfo stRhythmFloorPassInfo;
    public CSReqRhythmFloorPass stRhythmFloorPass;
    public CSReqBatchGetSongHighScore stBatchGetSongScore;
    public CSReqGetSongSingCount stGetSongSingCount;
    public CSReqGetFriendGameInfo stGetFriendGameInfo;
    public CSReqGiveFriendEnergy stGiveFriendEnergy;
    public CSReqChangeAcceptPresent stChangeAcceptPresent;
    public CSReqGetFriendWearEquip stGetFriendWearEquip;
    public CSReqGlobalRank stGetGlobalRank;
    public CSReqGlobalRankNew stGetGlobalRankNew;
    public CSReqGetFriendSongScore stGetFriendSongScore;
    public CSReqGiveFriendLovePoint stGiveFriendLovePoint;
    public CSReqAskFriendLovePoint stAskFriendLovePoint;
    /// <summary>
    /// Both neighbour lookups and city ranking use CReqLbs, but each request type has its own
    /// instance. Filling one does not change the other.
    /// </summary>
    public CReqLbs stGetNeighbor;
    /// <summary>
    /// Plain value member for REQ_DELETE_POSITION. select() never returns it, so construct, pack
    /// and unpack handle it in their own switch cases as a signed byte.
    /// </summary>
    public sbyte chDeletePosition;
    public CReqLbs stGetCityRank;
    public CSReqDeleteMail stDeleteMail;
    public CSReqGetMailList stGetMailList;
    public CSReqGetNewMailNum stGetNewMailCount;
    public CSReqGetMailAccessory stGetMailAccessory;
    public CSReqBatGetMailAccessory stBatGetMailAccessory;
    public CSReqGetTaskData stGetTaskDetail;
    public CSReqRefreshAwardTask stRefreshAwardTask;
    public CSReqDrawTaskAward stDrawTaskAward;
    public CSReqTriggerTaskEvent stTriggerTaskEvent;
    public CSReqOpenNewTask stOpenNewTask;
    public CSReqInstantFinishTask stInstantFinishTask;
    public CSReqGetSingleTaskData stGetSingleTaskDetail;
    public CSReqChat stChatReq;
    public CSClientSendMsg stSendMsg;
    public CSPushMsgAck stPushMsgAck;
    public CSReqMartBuyEquip stMartBuyEquip;
    public CSReqMartBuyMoney stMartBuyMoney;
    public CSReqMartRechargeEquip stRechargeEquip;
    public CSReqMartBuyProps stMartBuyProps;
    public CSReqMediaUploadInfo stMediaGetUploadInfo;
    public CSReqMediaDownloadInfo stMediaGetDownloadInfo;
    public CSReqMediaCheckComplete stMediaCheckComplete;
    public CSReqDelFile stMediaDelFile;
    public CSReqHomepage stHomepage;
    public CSReqSongList stSongList;
    public CSReqSongDetail stSongDetail;
    public CSReqCollectSong stCollectSong;
    public CSReqDeleteSong stDeleteSong;
    public CSReqGetSongComment stGetSongComment;
    public CSReqWriteSongComment stWriteSongComment;
    public CSReqFollowPlayer stFollowPlayer;
    public CSReqUnFollowPlayer stUnFollowPlayer;
    public CSReqGetFollowingList stGetFollowingList;
    public CSReqGetFollowersList stGetFollowersList;
    public CSReqGetFollowPlayerDetail stGetFollowPlayerDetail;
    public CSReqGetFollowingDetail stGetFollowingDetail;
    public CSReqGetFollowersDetail stGetFollowersDetail;
    public CSReqExpandUploadSongLimit stExpandUploadSongLimit;
    public CSReqSetLeadingSong stSetLeadingSong;
    public CSReqExpandLeadingSongLimit stExpandLeadingSongLimit;
    public CSReqDelLeadingSong stDelLeadingSong;
    public CSReqLikeSong stLikeSong;
    public CSReqGetLeadingSong stGetLeadingSong;
    public CSReqGetStrangerInfo stGetStrangerInfo;
    public CSReqDeleteSongComment stDeleteSongComment;
    public CSReqSongLikeRank stSongLikeRank;
    public CSReqShareSong stShareSong;
    public CSReqDisLikeSong stDisLikeSong;
    public CSReqGiftValueRank stGiftValueRank;
    public CSReqSongSimpleInfo stSongSimpleInfo;
    public CSReqUpdateSelfIntroduction stUpdateSelfIntroduction;
    public CSReqGetFollowerNotice stGetFollowerNotice;
    public CSReqGetPlayerGifts stGetPlayerGifts;
    public CSReqGetGiveGifts stGetGiveGifts;
    public CSReqGetPlayerGiftsList stGetGiftList;
    public CSReqGetGiftsNotice stGetGiftsNotice;
    public CSReqRoomCreateParty stCreateParty;
    public CSReqRoomGotoParty stGotoParty;
    public CSReqRoomSearchParty stSearchParty;
    public CSReqPartyList stGetPartyList;
    public CSReqRoomOperateInfo stRoomOperate;
    public CSReqRoomLoginSvr stLoginRoomSvr;
    public CSReqRoomPublicChat stPublicChat;
    public CSReqRoomLogoutSvr stLogoutRoomSvr;
    public CSReqNewCreateRoom stCreateRoom;
    public CSReqNewJoinRoom stJoinRoom;
    public CSReqNewExitRoom stExitRoom;
    public CSReqNewChgRoomName stChgRoomName;
    public CSReqNewChgRoomPW stChgRoomPW;
    public CSReqSetRoomGameInfo stSetRoomGameInfo;
    public CSReqNewSearchRoom stSearchRoom;
    public CSReqNewLockPosition stLockPosition;
    public CSReqChangeRoomReadyState stReqChangeRoomReadyState;
    public CSReqStartRoomGame stStartRoomGame;
    public CSReqReportGameLoadFinish stReqGameLoadFinish;
    public CSReqReportRoomSyncInfo stReqRoomSyncInfo;
    public CSReqReportRoomGameEndScore stRoomGameEndScore;
    public CSReqNewKickRoom stKickRoom;
    public CSReqNewChgRoomOwner stChgRoomOwner;
    public CSReqNewGetRoomList stGetRoomList;
    /// <summary>
    /// Plain value members for REQ_ENTER_HALLINFO and REQ_LEAVE_HALLINFO. Like chDeletePosition,
    /// they go through the fallback switches as one unsigned byte each, not through select().
    /// </summary>
    public byte bEnterRoomHall;
    public byte bLeaveRoomHall;
    public CSReqGetRoomHallPlayers stGetRoomHallPlayers;
    public CSReqInvitePlayerJoinRoom stInvitePlayerJoinRoom;
    public CSReqAcceptPlayerInvite stAcceptPlayerInvite;
    public CSReqChangeBeInviteState stChangeBeInviteState;
    public CSReqRoomData stGetRoomData;
    public CSReqPauseOrResumeRoomGame stPauseOrResumeRoomGame;
    public CSReqCancelAotuGameStart stCancelAotuGameStart;
    public CSReqLottery stLottery;
    public CSReqGetDailyLottery stGetDailyLottery;
    /// <summary>
    /// A cut version is clamped into BASEVERSION..CURRVERSION before any field is packed or
    /// unpacked. Raising CURRVERSION changes what a cutVer of 0 means, because 0 is treated as
    /// "current".
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 5;
    /// <summary>
    /// Both equal CURRVERSION. Neither is read in this class.
    /// </summary>
    public static readonly uint VERSION_stSendMsg = 5;
    public static readonly uint VERSION_stPushMsgAck = 5;
    /// <summary>
    /// Returns the payload object for a request type, creating it on first use. It never clears an
    /// existing instance, so a reused object keeps old field values until construct() is called.
    /// </summary>
    public tsf4g_csharp_interface select(long selector)
    {
        switch(selector)
        {
            case (long)REQTYPE_EVENT.REQ_HELLO:
            {
                if (stHello == null)
                {
                    stHello =  new CSReqHello();
                }
                return stHello;
            }

            case (long)REQTYPE_EVENT.REQ_ACCOUNT_LOGIN:
            {
                if (stAccLogin == null)
                {
                    stAccLogin =  new CSReqAccountLogin();
                }
                return stAccLogin;
            }

            case (long)REQTYPE_EVENT.REQ_ACCOUNT_REGISTER:
            {
                if (stAccRegister == null)
                {
                    stAccRegister =  new CSReqAccountRegister();
                }
                return stAccRegister;
            }

            case (long)REQTYPE_EVENT.REQ_ACCOUNT_LOGOUT:
            {
                if (stAccLogout == null)
                {
                    stAccLogout =  new CSReqAccountLogout();
                }
                return stAccLogout;
            }

            case (long)REQTYPE_EVENT.REQ_GMCOMMAND:
            {
                if (stGMCommand == null)
                {
                    stGMCommand =  new CSReqGMCommand();
                }
                return stGMCommand;
            }

            case (long)REQTYPE_EVENT.REQ_QUERY_DIAMOND:
            {
                if (stQueryDiamond == null)
                {
                    stQueryDiamond =  new CSReqQueryDiamond();
                }
                return stQueryDiamond;
            }

            case (long)REQTYPE_EVENT.REQ_GETASYNVALUE:
            {
                if (stGetAsynValue == null)
                {
                    stGetAsynValue =  new CSReqGetAsynValue();
                }
                return stGetAsynValue;
            }

            case (long)REQTYPE_EVENT.REQ_GET_PLATFORMINFO:
            {
                if (stGetPlatformInfo == null)
                {
                    stGetPlatformInfo =  new CSReqGetPlatfromInfo();
                }
                return stGetPlatformInfo;
            }

            case (long)REQTYPE_EVENT.REQ_TRANSFER:
            {
                if (stTransAntiHackerData == null)
                {
                    stTransAntiHackerData =  new CSReqTransAntiHackerData();
                }
                return stTransAntiHackerData;
            }

            case (long)REQTYPE_EVENT.REQ_GETWEARINFO:
            {
                if (stGetWearInfo == null)
                {
                    stGetWearInfo =  new CSReqGetWearInfo();
                }
                return stGetWearInfo;
            }

            case (long)REQTYPE_EVENT.REQ_CONTLOGIN_ACWARD:
            {
                if (stContLoginAward == null)
                {
                    stContLoginAward =  new CSReqContLoginAward();
                }
                return stContLoginAward;
            }

            case (long)REQTYPE_EVENT.REQ_NEWBIE_CHOOSE:
            {
                if (stNewbieTeachChoose == null)
                {
                    stNewbieTeachChoose =  new CSReqNewbieChoose();
                }
                return stNewbieTeachChoose;
            }

            case (long)REQTYPE_EVENT.REQ_WRITE_DEBUGLOG:
            {
                if (stWriteDebugLog == null)
                {
                    stWriteDebugLog =  new CSReqWriteDebugLog();
                }
                return stWriteDebugLog;
            }

            case (long)REQTYPE_EVENT.REQ_GET_ACCOUNTOPENID:
            {
                if (stGetAccountOpenID == null)
                {
                    stGetAccountOpenID =  new CSReqGetAccountOpenID();
                }
                return stGetAccountOpenID;
            }

            case (long)REQTYPE_EVENT.REQ_REPORT_SNSFLOW:
            {
                if (stReportSNSFlow == null)
                {
                    stReportSNSFlow =  new CSReqReportSNSFlow();
                }
                return stReportSNSFlow;
            }

            case (long)REQTYPE_EVENT.REQ_SKILLATTR_DATA:
            {
                if (stReqSkillAttrData == null)
                {
                    stReqSkillAttrData =  new CSReqSkillAttrData();
                }
                return stReqSkillAttrData;
            }

            case (long)REQTYPE_EVENT.REQ_COURSE_DATA:
            {
                if (stReqCourseData == null)
                {
                    stReqCourseData =  new CSReqCourseData();
                }
                return stReqCourseData;
            }

            case (long)REQTYPE_EVENT.REQ_LEAR_COURSE:
            {
                if (stReqLearCourse == null)
                {
                    stReqLearCourse =  new CSReqLearCourse();
                }
                return stReqLearCourse;
            }

            case (long)REQTYPE_EVENT.REQ_REFRESH_COURSE:
            {
                if (stReqRefreshCourse == null)
                {
                    stReqRefreshCourse =  new CSReqRefreshCourse();
                }
                return stReqRefreshCourse;
            }

            case (long)REQTYPE_EVENT.REQ_ADVANCE_ATTR:
            {
                if (stReqAdvancedAttr == null)
                {
                    stReqAdvancedAttr =  new CSReqAdvancedAttr();
                }
                return stReqAdvancedAttr;
            }

            case (long)REQTYPE_EVENT.REQ_ADD_LEARNTIMES:
            {
                if (stReqAddLearnTimes == null)
                {
                    stReqAddLearnTimes =  new CSReqAddLearnTimes();
                }
                return stReqAddLearnTimes;
            }

            case (long)REQTYPE_EVENT.REQ_GET_RECHARGE_REWARDS:
            {
                if (stGetRechargeRewards == null)
                {
                    stGetRechargeRewards =  new CSReqGetRechargeRewards();
                }
                return stGetRechargeRewards;
            }

            case (long)REQTYPE_EVENT.REQ_MONTH_REBATE:
            {
                if (stGetMonthRebate == null)
                {
                    stGetMonthRebate =  new CSReqGetMonthRebate();
                }
                return stGetMonthRebate;
            }

            case (long)REQTYPE_EVENT.REQ_UPDATE_WEAR:
            {
                if (stUpdateWear == null)
                {
                    stUpdateWear =  new CSReqUpdateWearEquip();
                }
                return stUpdateWear;
            }

            case (long)REQTYPE_EVENT.REQ_CLEAR_EXPIREEQUIP:
            {
                if (stClrExpEquip == null)
                {
                    stClrExpEquip =  new CSReqClearExpireEquip();
                }
                return stClrExpEquip;
            }

            case (long)REQTYPE_EVENT.REQ_DELETE_EQUIP:
            {
                if (stDeleteEquip == null)
                {
                    stDeleteEquip =  new CSReqDeleteBagEquip();
                }
                return stDeleteEquip;
            }

            case (long)REQTYPE_EVENT.REQ_EQUIP_LVLUP:
            {
                if (stEquipLevelUp == null)
                {
                    stEquipLevelUp =  new CSReqEquipLevelUp();
                }
                return stEquipLevelUp;
            }

            case (long)REQTYPE_EVENT.REQ_EQUIP_STEPUP:
            {
                if (stEquipStepUp == null)
                {
                    stEquipStepUp =  new CSReqEquipStepUp();
                }
                return stEquipStepUp;
            }

            case (long)REQTYPE_EVENT.REQ_DELETE_PROP:
            {
                if (stDeleteProp == null)
                {
                    stDeleteProp =  new CSReqDeleteBagProp();
                }
                return stDeleteProp;
            }

            case (long)REQTYPE_EVENT.REQ_START_VOICESTAGE:
            {
                if (stStartVoiceStage == null)
                {
                    stStartVoiceStage =  new CSReqStartVoiceStage();
                }
                return stStartVoiceStage;
            }

            case (long)REQTYPE_EVENT.REQ_FINISH_VOICESTAGE:
            {
                if (stFinishVoiceStage == null)
                {
                    stFinishVoiceStage =  new CSReqFinishVoiceStage();
                }
                return stFinishVoiceStage;
            }

            case (long)REQTYPE_EVENT.REQ_GET_SONGSCORE:
            {
                if (stGetSongScore == null)
                {
                    stGetSongScore =  new CSReqGetSongHighScore();
                }
                return stGetSongScore;
            }

            case (long)REQTYPE_EVENT.REQ_STARTFLOOR:
            {
                if (stStartRhythmFloor == null)
                {
                    stStartRhythmFloor =  new CSReqStartRhythmFloor();
                }
                return stStartRhythmFloor;
            }

            case (long)REQTYPE_EVENT.REQ_FINISHFLOOR:
            {
                if (stFinishRhythmFloor == null)
                {
                    stFinishRhythmFloor =  new CSReqFinishRhythmFloor();
                }
                return stFinishRhythmFloor;
            }

            case (long)REQTYPE_EVENT.REQ_GET_RHYTHM_FLOOR_INFO:
            {
                if (stGetRhythmFloorInfo == null)
                {
                    stGetRhythmFloorInfo =  new CSReqGetRhythmFloorInfo();
                }
                return stGetRhythmFloorInfo;
            }

            case (long)REQTYPE_EVENT.REQ_RHYTHM_FLOOR_RELIVE_INFO:
            {
                if (stRhythmFloorReliveInfo == null)
                {
                    stRhythmFloorReliveInfo =  new CSReqRhythmFloorReliveInfo();
                }
                return stRhythmFloorReliveInfo;
            }

            case (long)REQTYPE_EVENT.REQ_RHYTHM_FLOOR_RELIVE:
            {
                if (stRhythmFloorRelive == null)
                {
                    stRhythmFloorRelive =  new CSReqRhythmFloorRelive();
                }
                return stRhythmFloorRelive;
            }

            case (long)REQTYPE_EVENT.REQ_RHYTHM_FLOOR_PASS_INFO:
            {
                if (stRhythmFloorPassInfo == null)
                {
                    stRhythmFloorPassInfo =  new CSReqRhythmFloorPassInfo();
                }
                return stRhythmFloorPassInfo;
            }

            case (long)REQTYPE_EVENT.REQ_RHYTHM_FLOOR_PASS:
            {
                if (stRhythmFloorPass == null)
                {
                    stRhythmFloorPass =  new CSReqRhythmFloorPass();
                }
                return stRhythmFloorPass;
            }

            case (long)REQTYPE_EVENT.REQ_BATCHGETSONGSCORE:
            {
                if (stBatchGetSongScore == null)
                {
                    stBatchGetSongScore =  new CSReqBatchGetSongHighScore();
                }
                return stBatchGetSongScore;
            }

            case (long)REQTYPE_EVENT.REQ_GET_SONGCOUNT:
            {
                if (stGetSongSingCount == null)
                {
                    stGetSongSingCount =  new CSReqGetSongSingCount();
                }
                return stGetSongSingCount;
            }

            case (long)REQTYPE_EVENT.REQ_GET_FRIENDGAMEINFO:
            {
                if (stGetFriendGameInfo == null)
                {
                    stGetFriendGameInfo =  new CSReqGetFriendGameInfo();
                }
                return stGetFriendGameInfo;
            }

            case (long)REQTYPE_EVENT.REQ_GIVEFRIENDENERGY:
            {
                if (stGiveFriendEnergy == null)
                {
                    stGiveFriendEnergy =  new CSReqGiveFriendEnergy();
                }
                return stGiveFriendEnergy;
            }

            case (long)REQTYPE_EVENT.REQ_REJECTPROSENT:
            {
                if (stChangeAcceptPresent == null)
                {
                    stChangeAcceptPresent =  new CSReqChangeAcceptPresent();
                }
                return stChangeAcceptPresent;
            }

            case (long)REQTYPE_EVENT.REQ_FRIENDEQUIPEQUIPINFO:
            {
                if (stGetFriendWearEquip == null)
                {
                    stGetFriendWearEquip =  new CSReqGetFriendWearEquip();
                }
                return stGetFriendWearEquip;
            }

            case (long)REQTYPE_EVENT.REQ_GLOBALRANK:
            {
                if (stGetGlobalRank == null)
                {
                    stGetGlobalRank =  new CSReqGlobalRank();
                }
                return stGetGlobalRank;
            }

            case (long)REQTYPE_EVENT.REQ_GLOBALRANK_NEW:
            {
                if (stGetGlobalRankNew == null)
                {
                    stGetGlobalRankNew =  new CSReqGlobalRankNew();
                }
                return stGetGlobalRankNew;
            }

            case (long)REQTYPE_EVENT.REQ_FRIENDSONGSCORE:
            {
                if (stGetFriendSongScore == null)
                {
                    stGetFriendSongScore =  new CSReqGetFriendSongScore();
                }
                return stGetFriendSongScore;
            }

            case (long)REQTYPE_EVENT.REQ_GIVEFRIENDLOVEPOINT:
            {
                if (stGiveFriendLovePoint == null)
                {
                    stGiveFriendLovePoint =  new CSReqGiveFriendLovePoint();
                }
                return stGiveFriendLovePoint;
            }

            case (long)REQTYPE_EVENT.REQ_ASKFRIENDLOVEPOINT:
            {
                if (stAskFriendLovePoint == null)
                {
                    stAskFriendLovePoint =  new CSReqAskFriendLovePoint();
                }
                return stAskFriendLovePoint;
            }

            case (long)REQTYPE_EVENT.REQ_GET_NEIGHBOR:
            {
                if (stGetNeighbor == null)
                {
                    stGetNeighbor =  new CReqLbs();
                }
                return stGetNeighbor;
            }

            case (long)REQTYPE_EVENT.REQ_CITYRANK:
            {
                if (stGetCityRank == null)
                {
                    stGetCityRank =  new CReqLbs();
                }
                return stGetCityRank;
            }

            case (long)REQTYPE_EVENT.REQ_DELETE_MAIL:
            {
                if (stDeleteMail == null)
                {
                    stDeleteMail =  new CSReqDeleteMail();
                }
                return stDeleteMail;
            }

            case (long)REQTYPE_EVENT.REQ_GETMAIL_LIST:
            {
                if (stGetMailList == null)
                {
                    stGetMailList =  new CSReqGetMailList();
                }
                return stGetMailList;
            }

            case (long)REQTYPE_EVENT.REQ_GET_NEWMAIL:
            {
                if (stGetNewMailCount == null)
                {
                    stGetNewMailCount =  new CSReqGetNewMailNum();
                }
                return stGetNewMailCount;
            }

            case (long)REQTYPE_EVENT.REQ_GET_MAIL_ACCESSORY:
            {
                if (stGetMailAccessory == null)
                {
                    stGetMailAccessory =  new CSReqGetMailAccessory();
                }
                return stGetMailAccessory;
            }

            case (long)REQTYPE_EVENT.REQ_BATGET_MAIL_ACCESORRY:
            {
                if (stBatGetMailAccessory == null)
                {
                    stBatGetMailAccessory =  new CSReqBatGetMailAccessory();
                }
                return stBatGetMailAccessory;
            }

            case (long)REQTYPE_EVENT.REQ_GET_TASKDETAIL:
            {
                if (stGetTaskDetail == null)
                {
                    stGetTaskDetail =  new CSReqGetTaskData();
                }
                return stGetTaskDetail;
            }

            case (long)REQTYPE_EVENT.REQ_REFRESH_AWARDTASK:
            {
                if (stRefreshAwardTask == null)
                {
                    stRefreshAwardTask =  new CSReqRefreshAwardTask();
                }
                return stRefreshAwardTask;
            }

            case (long)REQTYPE_EVENT.REQ_DRAW_TASKAWARD:
            {
                if (stDrawTaskAward == null)
                {
                    stDrawTaskAward =  new CSReqDrawTaskAward();
                }
                return stDrawTaskAward;
            }

            case (long)REQTYPE_EVENT.REQ_TRIGGER_TASKEVENT:
            {
                if (stTriggerTaskEvent == null)
                {
                    stTriggerTaskEvent =  new CSReqTriggerTaskEvent();
                }
                return stTriggerTaskEvent;
            }

            case (long)REQTYPE_EVENT.REQ_OPEN_NEWTASK:
            {
                if (stOpenNewTask == null)
                {
                    stOpenNewTask =  new CSReqOpenNewTask();
                }
                return stOpenNewTask;
            }

            case (long)REQTYPE_EVENT.REQ_INSTANT_FINISHTASK:
            {
                if (stInstantFinishTask == null)
                {
                    stInstantFinishTask =  new CSReqInstantFinishTask();
                }
                return stInstantFinishTask;
            }

            case (long)REQTYPE_EVENT.REQ_GET_SINGLETASKDETAIL:
            {
                if (stGetSingleTaskDetail == null)
                {
                    stGetSingleTaskDetail =  new CSReqGetSingleTaskData();
                }
                return stGetSingleTaskDetail;
            }

            case (long)REQTYPE_EVENT.REQ_CHAT:
            {
                if (stChatReq == null)
                {
                    stChatReq =  new CSReqChat();
                }
                return stChatReq;
            }

            case (long)REQTYPE_EVENT.REQ_CLIENTSENDMSG:
            {
                if (stSendMsg == null)
                {
                    stSendMsg =  new CSClientSendMsg();
                }
                return stSendMsg;
            }

            case (long)REQTYPE_EVENT.REQ_PUSHMESSAGE_ACK:
            {
                if (stPushMsgAck == null)
                {
                    stPushMsgAck =  new CSPushMsgAck();
                }
                return stPushMsgAck;
            }

            case (long)REQTYPE_EVENT.REQ_MART_BUYEQUIP:
            {
                if (stMartBuyEquip == null)
                {
                    stMartBuyEquip =  new CSReqMartBuyEquip();
                }
                return stMartBuyEquip;
            }

            case (long)REQTYPE_EVENT.REQ_MART_BUY_MONEY:
            {
                if (stMartBuyMoney == null)
                {
                    stMartBuyMoney =  new CSReqMartBuyMoney();
                }
                return stMartBuyMoney;
            }

            case (long)REQTYPE_EVENT.REQ_MART_IMPROVEEQUIP:
            {
                if (stRechargeEquip == null)
                {
                    stRechargeEquip =  new CSReqMartRechargeEquip();
                }
                return stRechargeEquip;
            }

            case (long)REQTYPE_EVENT.REQ_MART_BUYPROPS:
            {
                if (stMartBuyProps == null)
                {
                    stMartBuyProps =  new CSReqMartBuyProps();
                }
                return stMartBuyProps;
            }

            case (long)REQTYPE_EVENT.REQ_MEDIA_GETUPLOADINFO:
            {
                if (stMediaGetUploadInfo == null)
                {
                    stMediaGetUploadInfo =  new CSReqMediaUploadInfo();
                }
                return stMediaGetUploadInfo;
            }

            case (long)REQTYPE_EVENT.REQ_MEDIA_GETDOWNLOADINFO:
            {
                if (stMediaGetDownloadInfo == null)
                {
                    stMediaGetDownloadInfo =  new CSReqMediaDownloadInfo();
                }
                return stMediaGetDownloadInfo;
            }

            case (long)REQTYPE_EVENT.REQ_MEDIA_CHECKCOMPLETE:
            {
                if (stMediaCheckComplete == null)
                {
                    stMediaCheckComplete =  new CSReqMediaCheckComplete();
                }
                return stMediaCheckComplete;
            }

            case (long)REQTYPE_EVENT.REQ_MEDIA_DELFILE:
            {
                if (stMediaDelFile == null)
                {
                    stMediaDelFile =  new CSReqDelFile();
                }
                return stMediaDelFile;
            }

            case (long)REQTYPE_EVENT.REQ_HOMEPAGE:
            {
                if (stHomepage == null)
                {
                    stHomepage =  new CSReqHomepage();
                }
                return stHomepage;
            }

            case (long)REQTYPE_EVENT.REQ_SONGLIST:
            {
                if (stSongList == null)
                {
                    stSongList =  new CSReqSongList();
                }
                return stSongList;
            }

            case (long)REQTYPE_EVENT.REQ_SONGDETAIL:
            {
                if (stSongDetail == null)
                {
                    stSongDetail =  new CSReqSongDetail();
                }
                return stSongDetail;
            }

            case (long)REQTYPE_EVENT.REQ_COLLECT_SONG:
            {
                if (stCollectSong == null)
                {
                    stCollectSong =  new CSReqCollectSong();
                }
                return stCollectSong;
            }

            case (long)REQTYPE_EVENT.REQ_DELETE_SONG:
            {
                if (stDeleteSong == null)
                {
                    stDeleteSong =  new CSReqDeleteSong();
                }
                return stDeleteSong;
            }

            case (long)REQTYPE_EVENT.REQ_GET_SONGCOMMENT:
            {
                if (stGetSongComment == null)
                {
                    stGetSongComment =  new CSReqGetSongComment();
                }
                return stGetSongComment;
            }

            case (long)REQTYPE_EVENT.REQ_WRITE_SONGCOMMENT:
            {
                if (stWriteSongComment == null)
                {
                    stWriteSongComment =  new CSReqWriteSongComment();
                }
                return stWriteSongComment;
            }

            case (long)REQTYPE_EVENT.REQ_FOLLOW_PLAYER:
            {
                if (stFollowPlayer == null)
                {
                    stFollowPlayer =  new CSReqFollowPlayer();
                }
                return stFollowPlayer;
            }

            case (long)REQTYPE_EVENT.REQ_UNFOLLOW_PLAYER:
            {
                if (stUnFollowPlayer == null)
                {
                    stUnFollowPlayer =  new CSReqUnFollowPlayer();
                }
                return stUnFollowPlayer;
            }

            case (long)REQTYPE_EVENT.REQ_GET_FOLLOWINGLIST:
            {
                if (stGetFollowingList == null)
                {
                    stGetFollowingList =  new CSReqGetFollowingList();
                }
                return stGetFollowingList;
            }

            case (long)REQTYPE_EVENT.REQ_GET_FOLLOWERSLIST:
            {
                if (stGetFollowersList == null)
                {
                    stGetFollowersList =  new CSReqGetFollowersList();
                }
                return stGetFollowersList;
            }

            case (long)REQTYPE_EVENT.REQ_GET_FOLLOWPLAYERDETAIL:
            {
                if (stGetFollowPlayerDetail == null)
                {
                    stGetFollowPlayerDetail =  new CSReqGetFollowPlayerDetail();
                }
                return stGetFollowPlayerDetail;
            }

            case (long)REQTYPE_EVENT.REQ_GET_FOLLOWINGDETAIL:
            {
                if (stGetFollowingDetail == null)
                {
                    stGetFollowingDetail =  new CSReqGetFollowingDetail();
                }
                return stGetFollowingDetail;
            }

            case (long)REQTYPE_EVENT.REQ_GET_FOLLOWERSDETAIL:
            {
                if (stGetFollowersDetail == null)
                {
                    stGetFollowersDetail =  new CSReqGetFollowersDetail();
                }
                return stGetFollowersDetail;
            }

            case (long)REQTYPE_EVENT.REQ_EXPAND_UPLOADSONG_LIMIT:
            {
                if (stExpandUploadSongLimit == null)
                {
                    stExpandUploadSongLimit =  new CSReqExpandUploadSongLimit();
                }
                return stExpandUploadSongLimit;
            }

            case (long)REQTYPE_EVENT.REQ_SETLEADINGSONG:
            {
                if (stSetLeadingSong == null)
                {
                    stSetLeadingSong =  new CSReqSetLeadingSong();
                }
                return stSetLeadingSong;
            }

            case (long)REQTYPE_EVENT.REQ_EXPAND_LEADINGLIMIT:
            {
                if (stExpandLeadingSongLimit == null)
                {
                    stExpandLeadingSongLimit =  new CSReqExpandLeadingSongLimit();
                }
                return stExpandLeadingSongLimit;
            }

            case (long)REQTYPE_EVENT.REQ_DELLEADINGSONG:
            {
                if (stDelLeadingSong == null)
                {
                    stDelLeadingSong =  new CSReqDelLeadingSong();
                }
                return stDelLeadingSong;
            }

            case (long)REQTYPE_EVENT.REQ_LIKE_SONG:
            {
                if (stLikeSong == null)
                {
                    stLikeSong =  new CSReqLikeSong();
                }
                return stLikeSong;
            }

            case (long)REQTYPE_EVENT.REQ_GET_LEADING_SONG:
            {
                if (stGetLeadingSong == null)
                {
                    stGetLeadingSong =  new CSReqGetLeadingSong();
                }
                return stGetLeadingSong;
            }

            case (long)REQTYPE_EVENT.REQ_GET_STRANGERINFO:
            {
                if (stGetStrangerInfo == null)
                {
                    stGetStrangerInfo =  new CSReqGetStrangerInfo();
                }
                return stGetStrangerInfo;
            }

            case (long)REQTYPE_EVENT.REQ_DELETE_SONGCOMMENT:
            {
                if (stDeleteSongComment == null)
                {
                    stDeleteSongComment =  new CSReqDeleteSongComment();
                }
                return stDeleteSongComment;
            }

            case (long)REQTYPE_EVENT.REQ_SONG_LIKERANK:
            {
                if (stSongLikeRank == null)
                {
                    stSongLikeRank =  new CSReqSongLikeRank();
                }
                return stSongLikeRank;
            }

            case (long)REQTYPE_EVENT.REQ_SHARESONG:
            {
                if (stShareSong == null)
                {
                    stShareSong =  new CSReqShareSong();
                }
                return stShareSong;
            }

            case (long)REQTYPE_EVENT.REQ_DISLIKE_SONG:
            {
                if (stDisLikeSong == null)
                {
                    stDisLikeSong =  new CSReqDisLikeSong();
                }
                return stDisLikeSong;
            }

            case (long)REQTYPE_EVENT.REQ_GIFTVALUE_RANK:
            {
                if (stGiftValueRank == null)
                {
                    stGiftValueRank =  new CSReqGiftValueRank();
                }
                return stGiftValueRank;
            }

            case (long)REQTYPE_EVENT.REQ_SONGSIMPLEINFO:
            {
                if (stSongSimpleInfo == null)
                {
                    stSongSimpleInfo =  new CSReqSongSimpleInfo();
                }
                return stSongSimpleInfo;
            }

            case (long)REQTYPE_EVENT.REQ_UPDATEINTRODUCTION:
            {
                if (stUpdateSelfIntroduction == null)
                {
                    stUpdateSelfIntroduction =  new CSReqUpdateSelfIntroduction();
                }
                return stUpdateSelfIntroduction;
            }

            case (long)REQTYPE_EVENT.REQ_GETFOLLOWER_NOTICE:
            {
                if (stGetFollowerNotice == null)
                {
                    stGetFollowerNotice =  new CSReqGetFollowerNotice();
                }
                return stGetFollowerNotice;
            }

            case (long)REQTYPE_EVENT.REQ_GETPLAYERGIFTS:
            {
                if (stGetPlayerGifts == null)
                {
                    stGetPlayerGifts =  new CSReqGetPlayerGifts();
                }
                return stGetPlayerGifts;
            }

            case (long)REQTYPE_EVENT.REQ_GETGIVEGIFTS:
            {
                if (stGetGiveGifts == null)
                {
                    stGetGiveGifts =  new CSReqGetGiveGifts();
                }
                return stGetGiveGifts;
            }

            case (long)REQTYPE_EVENT.REQ_GETGIFTLIST:
            {
                if (stGetGiftList == null)
                {
                    stGetGiftList =  new CSReqGetPlayerGiftsList();
                }
                return stGetGiftList;
            }

            case (long)REQTYPE_EVENT.REQ_GETGIFTSNOTICE:
            {
                if (stGetGiftsNotice == null)
                {
                    stGetGiftsNotice =  new CSReqGetGiftsNotice();
                }
                return stGetGiftsNotice;
            }

            case (long)REQTYPE_EVENT.REQ_CREATEPARTY:
            {
                if (stCreateParty == null)
                {
                    stCreateParty =  new CSReqRoomCreateParty();
                }
                return stCreateParty;
            }

            case (long)REQTYPE_EVENT.REQ_GOTOPARTY:
            {
                if (stGotoParty == null)
                {
                    stGotoParty =  new CSReqRoomGotoParty();
                }
                return stGotoParty;
            }

            case (long)REQTYPE_EVENT.REQ_SEARCHPARTY:
            {
                if (stSearchParty == null)
                {
                    stSearchParty =  new CSReqRoomSearchParty();
                }
                return stSearchParty;
            }

            case (long)REQTYPE_EVENT.REQ_GET_PARTYLIST:
            {
                if (stGetPartyList == null)
                {
                    stGetPartyList =  new CSReqPartyList();
                }
                return stGetPartyList;
            }

            case (long)REQTYPE_EVENT.REQ_GETROOMINFO:
            {
                if (stRoomOperate == null)
                {
                    stRoomOperate =  new CSReqRoomOperateInfo();
                }
                return stRoomOperate;
            }

            case (long)REQTYPE_EVENT.REQ_LOGIN_ROOMSVR:
            {
                if (stLoginRoomSvr == null)
                {
                    stLoginRoomSvr =  new CSReqRoomLoginSvr();
                }
                return stLoginRoomSvr;
            }

            case (long)REQTYPE_EVENT.REQ_ROOMPUBLICCHAT:
            {
                if (stPublicChat == null)
                {
                    stPublicChat =  new CSReqRoomPublicChat();
                }
                return stPublicChat;
            }

            case (long)REQTYPE_EVENT.REQ_LOGOUT_ROOMSVR:
            {
                if (stLogoutRoomSvr == null)
                {
                    stLogoutRoomSvr =  new CSReqRoomLogoutSvr();
                }
                return stLogoutRoomSvr;
            }

            case (long)REQTYPE_EVENT.REQ_NEWCREATEROOM:
            {
                if (stCreateRoom == null)
                {
                    stCreateRoom =  new CSReqNewCreateRoom();
                }
                return stCreateRoom;
            }

            case (long)REQTYPE_EVENT.REQ_NEWJOINROOM:
            {
                if (stJoinRoom == null)
                {
                    stJoinRoom =  new CSReqNewJoinRoom();
                }
                return stJoinRoom;
            }

            case (long)REQTYPE_EVENT.REQ_NEWEXITROOM:
            {
                if (stExitRoom == null)
                {
                    stExitRoom =  new CSReqNewExitRoom();
                }
                return stExitRoom;
            }

            case (long)REQTYPE_EVENT.REQ_NEWCHGROOMNAME:
            {
                if (stChgRoomName == null)
                {
                    stChgRoomName =  new CSReqNewChgRoomName();
                }
                return stChgRoomName;
            }

            case (long)REQTYPE_EVENT.REQ_NEWCHGROOMPW:
            {
                if (stChgRoomPW == null)
                {
                    stChgRoomPW =  new CSReqNewChgRoomPW();
                }
                return stChgRoomPW;
            }

            case (long)REQTYPE_EVENT.REQ_SETROOMGAMEINFO:
            {
                if (stSetRoomGameInfo == null)
                {
                    stSetRoomGameInfo =  new CSReqSetRoomGameInfo();
                }
                return stSetRoomGameInfo;
            }

            case (long)REQTYPE_EVENT.REQ_NEWSEARCHROOM:
            {
                if (stSearchRoom == null)
                {
                    stSearchRoom =  new CSReqNewSearchRoom();
                }
                return stSearchRoom;
            }

            case (long)REQTYPE_EVENT.REQ_NEWLOCKPOSITION:
            {
                if (stLockPosition == null)
                {
                    stLockPosition =  new CSReqNewLockPosition();
                }
                return stLockPosition;
            }

            case (long)REQTYPE_EVENT.REQ_CHANGEREADYSTATE:
            {
                if (stReqChangeRoomReadyState == null)
                {
                    stReqChangeRoomReadyState =  new CSReqChangeRoomReadyState();
                }
                return stReqChangeRoomReadyState;
            }

            case (long)REQTYPE_EVENT.REQ_STARTGAME:
            {
                if (stStartRoomGame == null)
                {
                    stStartRoomGame =  new CSReqStartRoomGame();
                }
                return stStartRoomGame;
            }

            case (long)REQTYPE_EVENT.REQ_GAMELOADFINISH:
            {
                if (stReqGameLoadFinish == null)
                {
                    stReqGameLoadFinish =  new CSReqReportGameLoadFinish();
                }
                return stReqGameLoadFinish;
            }

            case (long)REQTYPE_EVENT.REQ_SYNCSCORE:
            {
                if (stReqRoomSyncInfo == null)
                {
                    stReqRoomSyncInfo =  new CSReqReportRoomSyncInfo();
                }
                return stReqRoomSyncInfo;
            }

            case (long)REQTYPE_EVENT.REQ_GAMEENDSCORE:
            {
                if (stRoomGameEndScore == null)
                {
                    stRoomGameEndScore =  new CSReqReportRoomGameEndScore();
                }
                return stRoomGameEndScore;
            }

            case (long)REQTYPE_EVENT.REQ_NEWKICKROOM:
            {
                if (stKickRoom == null)
                {
                    stKickRoom =  new CSReqNewKickRoom();
                }
                return stKickRoom;
            }

            case (long)REQTYPE_EVENT.REQ_NEWCHGROOMOWNER:
            {
                if (stChgRoomOwner == null)
                {
                    stChgRoomOwner =  new CSReqNewChgRoomOwner();
                }
                return stChgRoomOwner;
            }

            case (long)REQTYPE_EVENT.REQ_NEWGETROOMLIST:
            {
                if (stGetRoomList == null)
                {
                    stGetRoomList =  new CSReqNewGetRoomList();
                }
                return stGetRoomList;
            }

            case (long)REQTYPE_EVENT.REQ_GETHALL_INFO:
            {
                if (stGetRoomHallPlayers == null)
                {
                    stGetRoomHallPlayers =  new CSReqGetRoomHallPlayers();
                }
                return stGetRoomHallPlayers;
            }

            case (long)REQTYPE_EVENT.REQ_INVITEJOINROOM:
            {
                if (stInvitePlayerJoinRoom == null)
                {
                    stInvitePlayerJoinRoom =  new CSReqInvitePlayerJoinRoom();
                }
                return stInvitePlayerJoinRoom;
            }

            case (long)REQTYPE_EVENT.REQ_ACCEPTJOINROOM:
            {
                if (stAcceptPlayerInvite == null)
                {
                    stAcceptPlayerInvite =  new CSReqAcceptPlayerInvite();
                }
                return stAcceptPlayerInvite;
            }

            case (long)REQTYPE_EVENT.REQ_CHANGEBEINSTATE:
            {
                if (stChangeBeInviteState == null)
                {
                    stChangeBeInviteState =  new CSReqChangeBeInviteState();
                }
                return stChangeBeInviteState;
            }

            case (long)REQTYPE_EVENT.REQ_GETROOM_DATA:
            {
                if (stGetRoomData == null)
                {
                    stGetRoomData =  new CSReqRoomData();
                }
                return stGetRoomData;
            }

            case (long)REQTYPE_EVENT.REQ_PAUSERESUME_ROOMGAME:
            {
                if (stPauseOrResumeRoomGame == null)
                {
                    stPauseOrResumeRoomGame =  new CSReqPauseOrResumeRoomGame();
                }
                return stPauseOrResumeRoomGame;
            }

            case (long)REQTYPE_EVENT.REQ_CANCEL_STARTGAME:
            {
                if (stCancelAotuGameStart == null)
                {
                    stCancelAotuGameStart =  new CSReqCancelAotuGameStart();
                }
                return stCancelAotuGameStart;
            }

            case (long)REQTYPE_EVENT.REQ_LOTTERY:
            {
                if (stLottery == null)
                {
                    stLottery =  new CSReqLottery();
                }
                return stLottery;
            }

            case (long)REQTYPE_EVENT.REQ_GETDAILYLOTTERY:
            {
                if (stGetDailyLottery == null)
                {
                    stGetDailyLottery =  new CSReqGetDailyLottery();
                }
                return stGetDailyLottery;
            }

            // Unknown request types, and REQ_DELETE_POSITION, REQ_ENTER_HALLINFO and
            // REQ_LEAVE_HALLINFO, end up here.
            default:
                break;
        }
        return null;
    }
    /// <summary>
    /// Resets the payload chosen by the selector to its defaults. Object payloads are created if
    /// they are missing and then reset by their own construct(). The value members are set to 0.
    /// </summary>
    public TdrError.ErrorType construct(long selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectField =  select(selector);
        // Object payloads return straight away, so the switch below is reached only for the value
        // members or an unknown selector.
        if (null != selectField)
        {
            return selectField.construct();
        }
        switch(selector)
        {
            case (long)REQTYPE_EVENT.REQ_DELETE_POSITION:
            {
                chDeletePosition = 0;
            }
            break;

            case (long)REQTYPE_EVENT.REQ_ENTER_HALLINFO:
            {
                bEnterRoomHall = 0;
            }
            break;

            case (long)REQTYPE_EVENT.REQ_LEAVE_HALLINFO:
            {
                bLeaveRoomHall = 0;
            }
            break;

            default:
                break;
        }
        return ret;
    }
    /// <summary>
    /// Packs the selected payload into buffer, writing at most size bytes.
    /// </summary>
    public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            // The array is taken back from the write buffer and passed out through the ref
            // parameter. The caller should use the returned reference, not the one it passed in.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return ret;
    }
    /// <summary>
    /// Writes the selected payload at the current position of destBuf.
    /// </summary>
    public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
    {
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        // Rejects a cut version below BASEVERSION. This comparison happens after the clamp, so a
        // cutVer of 0 has already become CURRVERSION by this point.
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectField =  select(selector);
        if (null != selectField)
        {
            // The payload's own pack gets the normalised cutVer. It decides for itself which of
            // its fields exist at that version.
            return selectField.pack(ref destBuf, cutVer);
        }
        switch(selector)
        {
            case (long)REQTYPE_EVENT.REQ_DELETE_POSITION:
            {
                // One signed byte goes on the wire. pack and unpack must agree on this width for
                // the same selector.
                ret = destBuf.writeInt8(chDeletePosition);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)REQTYPE_EVENT.REQ_ENTER_HALLINFO:
            {
                // One unsigned byte each for the enter-hall and leave-hall flags. No other data
                // follows them in this body.
                ret = destBuf.writeUInt8(bEnterRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)REQTYPE_EVENT.REQ_LEAVE_HALLINFO:
            {
                ret = destBuf.writeUInt8(bLeaveRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            default:
                break;
        }
        return ret;
    }
    /// <summary>
    /// Reads the selected payload from the first size bytes of buffer. The same buffer checks as
    /// pack() apply.
    /// </summary>
    public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;
    }
    /// <summary>
    /// Fills the selected payload from srcBuf, with the same cut-version clamp as pack(). Both
    /// sides must use the same selector and cut version, or the fields will be read at the wrong
    /// offsets.
    /// </summary>
    public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
    {
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectField =  select(selector);
        if (null != selectField)
        {
            // This creates the payload object through select() if needed and then lets it read its
            // own fields. Values from an earlier use of the same object are overwritten only where
            // the payload reads them.
            return selectField.unpack(ref srcBuf, cutVer);
        }
        switch(selector)
        {
            case (long)REQTYPE_EVENT.REQ_DELETE_POSITION:
            {
                // Reads straight into the member field. On a read error the method returns at
                // once, and the field is left as the reader left it.
                ret = srcBuf.readInt8(ref chDeletePosition);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)REQTYPE_EVENT.REQ_ENTER_HALLINFO:
            {
                ret = srcBuf.readUInt8(ref bEnterRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)REQTYPE_EVENT.REQ_LEAVE_HALLINFO:
            {
                ret = srcBuf.readUInt8(ref bLeaveRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            default:
                break;
        }
        return ret;
    }
}
}
