/*
 * Holds one client request body as a union whose active member is chosen by a long selector from
 * csprotoMacros. select maps a selector to its message field, creating the object on first use and
 * reusing it afterwards. construct, pack and unpack all call select first and hand the job to that
 * object. Three selectors are backed by plain byte fields that select never returns, so each of
 * those methods falls back to a second switch that resets, writes or reads one byte. pack and
 * unpack clamp the cut version before dispatch, and the selector itself is never encoded here, so
 * callers must send it alongside the body.
 */
using tsf4g_tdr_csharp;
namespace csproto
{
/// <summary>
/// Every member is a public field, so callers may also assign or read them directly. A field stays
/// set across calls, so one CSMsgReqBody can be reused for many requests, but a member filled by an
/// earlier unpack keeps its values until it is unpacked or constructed again. Each method touches
/// only the member matching the selector it is given and leaves the others as they are.
/// </summary>
public class CSMsgReqBody
{
    /// <summary>
    /// Each message field starts null and is created by select the first time its selector is used.
    /// If a caller sets a field back to null, the next select for that selector creates a new
    /// object for it.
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
    /// stGetNeighbor and stGetCityRank share the type CReqLbs but are separate fields, each reached
    /// through its own selector, so filling one never changes the other.
    /// </summary>
    public CReqLbs stGetNeighbor;
    /// <summary>
    /// Plain value member for CS_REQ_DELETE_POSITION. select() never returns it, so construct, pack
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
    /// Plain value members for CS_REQ_ENTER_ROOM_HALL and CS_REQ_LEAVE_ROOM_HALL. Like chDeletePosition,
    /// they go through the fallback switches as one unsigned byte each, not through select().
    /// </summary>
    public byte bEnterRoomHall;
    public byte bLeaveRoomHall;
    /// <summary>
    /// stGetRoomHallPlayers is a message object reached through select. The enter and leave hall
    /// members just above it are different: only the fallback switches in construct, pack and
    /// unpack handle those.
    /// </summary>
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
    /// Lowest cut version that pack and unpack accept. It is checked after clamping, and a cutVer
    /// below it makes them return TDR_ERR_CUTVER_TOO_SMALL before anything is written or read.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Highest cut version this body knows. pack and unpack replace a cutVer of 0, or any value
    /// above this, with it. So cutVer 0 or 9 becomes 5, while cutVer 3 is passed on unchanged to
    /// the selected member.
    /// </summary>
    public static readonly uint CURRVERSION = 5;
    /// <summary>
    /// Version constants named for the stSendMsg and stPushMsgAck members. Both equal CURRVERSION,
    /// the highest cut version that pack and unpack will pass on.
    /// </summary>
    public static readonly uint VERSION_stSendMsg = 5;
    public static readonly uint VERSION_stPushMsgAck = 5;
    /// <summary>
    /// Returns the message object for a selector, creating it on first request. The switch compares
    /// against constants cast to long, and C# rejects duplicate case values, so each selector
    /// reaches at most one field. Calling select(CS_REQ_HELLO) twice returns the same CSReqHello
    /// both times, so data unpacked into it earlier is still there. For any selector with no case,
    /// including the three byte-valued ones, it returns null. construct, pack and unpack read that
    /// null as the signal to try their own byte switches.
    /// </summary>
    public tsf4g_csharp_interface select(long selector)
    {
        switch(selector)
        {
            case (long)csprotoMacros.CS_REQ_HELLO:
            {
                // The null test keeps one instance per field. Only the first call allocates; later
                // calls go straight to the return, so any state put there by unpack or by a caller
                // is kept.
                if (stHello == null)
                {
                    stHello =  new CSReqHello();
                }
                return stHello;
            }

            // Every case below follows the same pattern: test the field, create it if null, return
            // it. Adding an object-valued request type needs a field and a case here, and nothing
            // in construct, pack or unpack, because those reach object members only through
            // select.
            case (long)csprotoMacros.CS_REQ_ACCOUNT_LOGIN:
            {
                if (stAccLogin == null)
                {
                    stAccLogin =  new CSReqAccountLogin();
                }
                return stAccLogin;
            }

            case (long)csprotoMacros.CS_REQ_ACCOUNT_REGISTER:
            {
                if (stAccRegister == null)
                {
                    stAccRegister =  new CSReqAccountRegister();
                }
                return stAccRegister;
            }

            case (long)csprotoMacros.CS_REQ_ACCOUNT_LOGOUT:
            {
                if (stAccLogout == null)
                {
                    stAccLogout =  new CSReqAccountLogout();
                }
                return stAccLogout;
            }

            case (long)csprotoMacros.CS_REQ_GM_COMMAND:
            {
                if (stGMCommand == null)
                {
                    stGMCommand =  new CSReqGMCommand();
                }
                return stGMCommand;
            }

            case (long)csprotoMacros.CS_REQ_QUERY_DIAMOND:
            {
                if (stQueryDiamond == null)
                {
                    stQueryDiamond =  new CSReqQueryDiamond();
                }
                return stQueryDiamond;
            }

            case (long)csprotoMacros.CS_REQ_GET_ASYNVALUE:
            {
                if (stGetAsynValue == null)
                {
                    stGetAsynValue =  new CSReqGetAsynValue();
                }
                return stGetAsynValue;
            }

            case (long)csprotoMacros.CS_REQ_GET_PLATFORM_INFO:
            {
                if (stGetPlatformInfo == null)
                {
                    stGetPlatformInfo =  new CSReqGetPlatfromInfo();
                }
                return stGetPlatformInfo;
            }

            case (long)csprotoMacros.CS_REQ_TRANS_ANTI_HACKER_DATA:
            {
                if (stTransAntiHackerData == null)
                {
                    stTransAntiHackerData =  new CSReqTransAntiHackerData();
                }
                return stTransAntiHackerData;
            }

            case (long)csprotoMacros.CS_REQ_GET_WEAR_INFO:
            {
                if (stGetWearInfo == null)
                {
                    stGetWearInfo =  new CSReqGetWearInfo();
                }
                return stGetWearInfo;
            }

            case (long)csprotoMacros.CS_REQ_CONT_LOGIN_AWARD:
            {
                if (stContLoginAward == null)
                {
                    stContLoginAward =  new CSReqContLoginAward();
                }
                return stContLoginAward;
            }

            // CS_REQ_NEWBIE_TEACH_CHOOSE maps to stNewbieTeachChoose, whose type is
            // CSReqNewbieChoose. Only this case links the selector and the field, so the names on
            // either side can differ.
            case (long)csprotoMacros.CS_REQ_NEWBIE_TEACH_CHOOSE:
            {
                if (stNewbieTeachChoose == null)
                {
                    stNewbieTeachChoose =  new CSReqNewbieChoose();
                }
                return stNewbieTeachChoose;
            }

            case (long)csprotoMacros.CS_REQ_WRITE_DEBUG_LOG:
            {
                if (stWriteDebugLog == null)
                {
                    stWriteDebugLog =  new CSReqWriteDebugLog();
                }
                return stWriteDebugLog;
            }

            case (long)csprotoMacros.CS_REQ_GET_ACCOUNT_OPENID:
            {
                if (stGetAccountOpenID == null)
                {
                    stGetAccountOpenID =  new CSReqGetAccountOpenID();
                }
                return stGetAccountOpenID;
            }

            case (long)csprotoMacros.CS_REQ_REPORT_SNS_FLOW:
            {
                if (stReportSNSFlow == null)
                {
                    stReportSNSFlow =  new CSReqReportSNSFlow();
                }
                return stReportSNSFlow;
            }

            case (long)csprotoMacros.CS_REQ_SKILL_ATTR_DATA:
            {
                if (stReqSkillAttrData == null)
                {
                    stReqSkillAttrData =  new CSReqSkillAttrData();
                }
                return stReqSkillAttrData;
            }

            case (long)csprotoMacros.CS_REQ_COURSE_INFO:
            {
                if (stReqCourseData == null)
                {
                    stReqCourseData =  new CSReqCourseData();
                }
                return stReqCourseData;
            }

            case (long)csprotoMacros.CS_REQ_LEARN_COURSE:
            {
                if (stReqLearCourse == null)
                {
                    stReqLearCourse =  new CSReqLearCourse();
                }
                return stReqLearCourse;
            }

            case (long)csprotoMacros.CS_REQ_REFRESH_COURSE:
            {
                if (stReqRefreshCourse == null)
                {
                    stReqRefreshCourse =  new CSReqRefreshCourse();
                }
                return stReqRefreshCourse;
            }

            case (long)csprotoMacros.CS_REQ_ADVANCED_ATTR:
            {
                if (stReqAdvancedAttr == null)
                {
                    stReqAdvancedAttr =  new CSReqAdvancedAttr();
                }
                return stReqAdvancedAttr;
            }

            case (long)csprotoMacros.CS_REQ_ADD_LEARN_TIME:
            {
                if (stReqAddLearnTimes == null)
                {
                    stReqAddLearnTimes =  new CSReqAddLearnTimes();
                }
                return stReqAddLearnTimes;
            }

            case (long)csprotoMacros.CS_REQ_GET_RECHARGE_REWARDS:
            {
                if (stGetRechargeRewards == null)
                {
                    stGetRechargeRewards =  new CSReqGetRechargeRewards();
                }
                return stGetRechargeRewards;
            }

            case (long)csprotoMacros.CS_REQ_GET_MONTH_REBATE:
            {
                if (stGetMonthRebate == null)
                {
                    stGetMonthRebate =  new CSReqGetMonthRebate();
                }
                return stGetMonthRebate;
            }

            case (long)csprotoMacros.CS_REQ_UPDATE_WEAR_EQUIP:
            {
                if (stUpdateWear == null)
                {
                    stUpdateWear =  new CSReqUpdateWearEquip();
                }
                return stUpdateWear;
            }

            case (long)csprotoMacros.CS_REQ_CLEAR_EXPIRE_EQUIP:
            {
                if (stClrExpEquip == null)
                {
                    stClrExpEquip =  new CSReqClearExpireEquip();
                }
                return stClrExpEquip;
            }

            case (long)csprotoMacros.CS_REQ_DELETE_BAG_EQUIP:
            {
                if (stDeleteEquip == null)
                {
                    stDeleteEquip =  new CSReqDeleteBagEquip();
                }
                return stDeleteEquip;
            }

            case (long)csprotoMacros.CS_REQ_EQUIP_LEVEL_UP:
            {
                if (stEquipLevelUp == null)
                {
                    stEquipLevelUp =  new CSReqEquipLevelUp();
                }
                return stEquipLevelUp;
            }

            case (long)csprotoMacros.CS_REQ_EQUIP_STEP_UP:
            {
                if (stEquipStepUp == null)
                {
                    stEquipStepUp =  new CSReqEquipStepUp();
                }
                return stEquipStepUp;
            }

            case (long)csprotoMacros.CS_REQ_DELETE_BAG_PROP:
            {
                if (stDeleteProp == null)
                {
                    stDeleteProp =  new CSReqDeleteBagProp();
                }
                return stDeleteProp;
            }

            case (long)csprotoMacros.CS_REQ_START_VOICE_STAGE:
            {
                if (stStartVoiceStage == null)
                {
                    stStartVoiceStage =  new CSReqStartVoiceStage();
                }
                return stStartVoiceStage;
            }

            case (long)csprotoMacros.CS_REQ_FINISH_VOICE_STAGE:
            {
                if (stFinishVoiceStage == null)
                {
                    stFinishVoiceStage =  new CSReqFinishVoiceStage();
                }
                return stFinishVoiceStage;
            }

            // CS_REQ_GET_SONG_HIGH_SCORE and the later CS_REQ_BATCHGET_SONG_HIGH_SCORE use
            // different types, CSReqGetSongHighScore and CSReqBatchGetSongHighScore, and keep them
            // in separate fields.
            case (long)csprotoMacros.CS_REQ_GET_SONG_HIGH_SCORE:
            {
                if (stGetSongScore == null)
                {
                    stGetSongScore =  new CSReqGetSongHighScore();
                }
                return stGetSongScore;
            }

            case (long)csprotoMacros.CS_REQ_START_RHYTHM_FLOOR:
            {
                if (stStartRhythmFloor == null)
                {
                    stStartRhythmFloor =  new CSReqStartRhythmFloor();
                }
                return stStartRhythmFloor;
            }

            case (long)csprotoMacros.CS_REQ_FINISH_RHYTHM_FLOOR:
            {
                if (stFinishRhythmFloor == null)
                {
                    stFinishRhythmFloor =  new CSReqFinishRhythmFloor();
                }
                return stFinishRhythmFloor;
            }

            case (long)csprotoMacros.CS_REQ_GET_RHYTHM_FLOOR_INFO:
            {
                if (stGetRhythmFloorInfo == null)
                {
                    stGetRhythmFloorInfo =  new CSReqGetRhythmFloorInfo();
                }
                return stGetRhythmFloorInfo;
            }

            case (long)csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE_INFO:
            {
                if (stRhythmFloorReliveInfo == null)
                {
                    stRhythmFloorReliveInfo =  new CSReqRhythmFloorReliveInfo();
                }
                return stRhythmFloorReliveInfo;
            }

            case (long)csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE:
            {
                if (stRhythmFloorRelive == null)
                {
                    stRhythmFloorRelive =  new CSReqRhythmFloorRelive();
                }
                return stRhythmFloorRelive;
            }

            case (long)csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS_INFO:
            {
                if (stRhythmFloorPassInfo == null)
                {
                    stRhythmFloorPassInfo =  new CSReqRhythmFloorPassInfo();
                }
                return stRhythmFloorPassInfo;
            }

            case (long)csprotoMacros.CS_REQ_RHYTHM_FLOOR_PASS:
            {
                if (stRhythmFloorPass == null)
                {
                    stRhythmFloorPass =  new CSReqRhythmFloorPass();
                }
                return stRhythmFloorPass;
            }

            case (long)csprotoMacros.CS_REQ_BATCHGET_SONG_HIGH_SCORE:
            {
                if (stBatchGetSongScore == null)
                {
                    stBatchGetSongScore =  new CSReqBatchGetSongHighScore();
                }
                return stBatchGetSongScore;
            }

            case (long)csprotoMacros.CS_REQ_GET_SONG_SING_COUNT:
            {
                if (stGetSongSingCount == null)
                {
                    stGetSongSingCount =  new CSReqGetSongSingCount();
                }
                return stGetSongSingCount;
            }

            case (long)csprotoMacros.CS_REQ_GET_FRIEND_GAMEINFO:
            {
                if (stGetFriendGameInfo == null)
                {
                    stGetFriendGameInfo =  new CSReqGetFriendGameInfo();
                }
                return stGetFriendGameInfo;
            }

            case (long)csprotoMacros.CS_REQ_GIVE_FRIEND_ENERGY:
            {
                if (stGiveFriendEnergy == null)
                {
                    stGiveFriendEnergy =  new CSReqGiveFriendEnergy();
                }
                return stGiveFriendEnergy;
            }

            case (long)csprotoMacros.CS_REQ_CHANGE_ACCEPT_PRESENT:
            {
                if (stChangeAcceptPresent == null)
                {
                    stChangeAcceptPresent =  new CSReqChangeAcceptPresent();
                }
                return stChangeAcceptPresent;
            }

            case (long)csprotoMacros.CS_REQ_GET_FRIEND_WEAREQUIP:
            {
                if (stGetFriendWearEquip == null)
                {
                    stGetFriendWearEquip =  new CSReqGetFriendWearEquip();
                }
                return stGetFriendWearEquip;
            }

            // CS_REQ_GET_GLOB_RANK and CS_REQ_GET_GLOB_RANK_NEW each keep their own member,
            // stGetGlobalRank and stGetGlobalRankNew, which have different types, so a body can
            // hold both at once.
            case (long)csprotoMacros.CS_REQ_GET_GLOB_RANK:
            {
                if (stGetGlobalRank == null)
                {
                    stGetGlobalRank =  new CSReqGlobalRank();
                }
                return stGetGlobalRank;
            }

            case (long)csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW:
            {
                if (stGetGlobalRankNew == null)
                {
                    stGetGlobalRankNew =  new CSReqGlobalRankNew();
                }
                return stGetGlobalRankNew;
            }

            case (long)csprotoMacros.CS_REQ_GET_FRIEND_SONGSCORE:
            {
                if (stGetFriendSongScore == null)
                {
                    stGetFriendSongScore =  new CSReqGetFriendSongScore();
                }
                return stGetFriendSongScore;
            }

            case (long)csprotoMacros.CS_REQ_GIVE_FRIEND_LOVEPOINT:
            {
                if (stGiveFriendLovePoint == null)
                {
                    stGiveFriendLovePoint =  new CSReqGiveFriendLovePoint();
                }
                return stGiveFriendLovePoint;
            }

            case (long)csprotoMacros.CS_REQ_ASK_FRIEND_LOVEPOINT:
            {
                if (stAskFriendLovePoint == null)
                {
                    stAskFriendLovePoint =  new CSReqAskFriendLovePoint();
                }
                return stAskFriendLovePoint;
            }

            // CS_REQ_GET_NEIGHBOR and CS_REQ_GET_CITY_RANK below both create a CReqLbs, each in
            // its own field. The two requests can therefore be prepared on the same body without
            // sharing data.
            case (long)csprotoMacros.CS_REQ_GET_NEIGHBOR:
            {
                if (stGetNeighbor == null)
                {
                    stGetNeighbor =  new CReqLbs();
                }
                return stGetNeighbor;
            }

            // This second CReqLbs case fills only stGetCityRank and leaves stGetNeighbor
            // untouched.
            case (long)csprotoMacros.CS_REQ_GET_CITY_RANK:
            {
                if (stGetCityRank == null)
                {
                    stGetCityRank =  new CReqLbs();
                }
                return stGetCityRank;
            }

            // No case for CS_REQ_DELETE_POSITION appears between the location cases and the mail
            // cases. chDeletePosition is a byte, not an object, so that selector falls through to
            // default and select returns null for it.
            case (long)csprotoMacros.CS_REQ_DELETE_MAIL:
            {
                if (stDeleteMail == null)
                {
                    stDeleteMail =  new CSReqDeleteMail();
                }
                return stDeleteMail;
            }

            case (long)csprotoMacros.CS_REQ_GET_MAIL_LIST:
            {
                if (stGetMailList == null)
                {
                    stGetMailList =  new CSReqGetMailList();
                }
                return stGetMailList;
            }

            case (long)csprotoMacros.CS_REQ_GET_NEWMAIL_NUM:
            {
                if (stGetNewMailCount == null)
                {
                    stGetNewMailCount =  new CSReqGetNewMailNum();
                }
                return stGetNewMailCount;
            }

            case (long)csprotoMacros.CS_REQ_GET_MAILACCESSORY:
            {
                if (stGetMailAccessory == null)
                {
                    stGetMailAccessory =  new CSReqGetMailAccessory();
                }
                return stGetMailAccessory;
            }

            case (long)csprotoMacros.CS_REQ_BATGET_MAILACCESSORY:
            {
                if (stBatGetMailAccessory == null)
                {
                    stBatGetMailAccessory =  new CSReqBatGetMailAccessory();
                }
                return stBatGetMailAccessory;
            }

            case (long)csprotoMacros.CS_REQ_GET_TASK_DATA:
            {
                if (stGetTaskDetail == null)
                {
                    stGetTaskDetail =  new CSReqGetTaskData();
                }
                return stGetTaskDetail;
            }

            case (long)csprotoMacros.CS_REQ_REFRESH_AWARD_TASK:
            {
                if (stRefreshAwardTask == null)
                {
                    stRefreshAwardTask =  new CSReqRefreshAwardTask();
                }
                return stRefreshAwardTask;
            }

            case (long)csprotoMacros.CS_REQ_DRAW_TASK_AWARD:
            {
                if (stDrawTaskAward == null)
                {
                    stDrawTaskAward =  new CSReqDrawTaskAward();
                }
                return stDrawTaskAward;
            }

            case (long)csprotoMacros.CS_REQ_TRIGGER_TASK_EVENT:
            {
                if (stTriggerTaskEvent == null)
                {
                    stTriggerTaskEvent =  new CSReqTriggerTaskEvent();
                }
                return stTriggerTaskEvent;
            }

            case (long)csprotoMacros.CS_REQ_OPEN_NEW_TASK:
            {
                if (stOpenNewTask == null)
                {
                    stOpenNewTask =  new CSReqOpenNewTask();
                }
                return stOpenNewTask;
            }

            case (long)csprotoMacros.CS_REQ_INSTANT_FINISH_TASK:
            {
                if (stInstantFinishTask == null)
                {
                    stInstantFinishTask =  new CSReqInstantFinishTask();
                }
                return stInstantFinishTask;
            }

            case (long)csprotoMacros.CS_REQ_GET_SINGLE_TASK_DATA:
            {
                if (stGetSingleTaskDetail == null)
                {
                    stGetSingleTaskDetail =  new CSReqGetSingleTaskData();
                }
                return stGetSingleTaskDetail;
            }

            case (long)csprotoMacros.CS_REQ_CHAT:
            {
                if (stChatReq == null)
                {
                    stChatReq =  new CSReqChat();
                }
                return stChatReq;
            }

            // CS_CLIENT_SEND_MSG and CS_PUSH_MSG_TO_CLIENT_ACK lack the CS_REQ_ prefix of the
            // other selectors but are dispatched the same way. Their members are the ones the
            // VERSION_stSendMsg and VERSION_stPushMsgAck constants are named for.
            case (long)csprotoMacros.CS_CLIENT_SEND_MSG:
            {
                if (stSendMsg == null)
                {
                    stSendMsg =  new CSClientSendMsg();
                }
                return stSendMsg;
            }

            case (long)csprotoMacros.CS_PUSH_MSG_TO_CLIENT_ACK:
            {
                if (stPushMsgAck == null)
                {
                    stPushMsgAck =  new CSPushMsgAck();
                }
                return stPushMsgAck;
            }

            case (long)csprotoMacros.CS_REQ_MART_BUY_EQUIP:
            {
                if (stMartBuyEquip == null)
                {
                    stMartBuyEquip =  new CSReqMartBuyEquip();
                }
                return stMartBuyEquip;
            }

            case (long)csprotoMacros.CS_REQ_MART_BUY_MONEY:
            {
                if (stMartBuyMoney == null)
                {
                    stMartBuyMoney =  new CSReqMartBuyMoney();
                }
                return stMartBuyMoney;
            }

            case (long)csprotoMacros.CS_REQ_MART_RECHARGE_EQUIP:
            {
                if (stRechargeEquip == null)
                {
                    stRechargeEquip =  new CSReqMartRechargeEquip();
                }
                return stRechargeEquip;
            }

            case (long)csprotoMacros.CS_REQ_MART_BUY_PROPS:
            {
                if (stMartBuyProps == null)
                {
                    stMartBuyProps =  new CSReqMartBuyProps();
                }
                return stMartBuyProps;
            }

            case (long)csprotoMacros.CS_REQ_MEDIA_UPLOAD_INFO:
            {
                if (stMediaGetUploadInfo == null)
                {
                    stMediaGetUploadInfo =  new CSReqMediaUploadInfo();
                }
                return stMediaGetUploadInfo;
            }

            case (long)csprotoMacros.CS_REQ_MEDIA_DOWNLOAD_INFO:
            {
                if (stMediaGetDownloadInfo == null)
                {
                    stMediaGetDownloadInfo =  new CSReqMediaDownloadInfo();
                }
                return stMediaGetDownloadInfo;
            }

            case (long)csprotoMacros.CS_REQ_MEDIA_CHECK_COMPLETE:
            {
                if (stMediaCheckComplete == null)
                {
                    stMediaCheckComplete =  new CSReqMediaCheckComplete();
                }
                return stMediaCheckComplete;
            }

            case (long)csprotoMacros.CS_REQ_MEDIA_DEL_FILE:
            {
                if (stMediaDelFile == null)
                {
                    stMediaDelFile =  new CSReqDelFile();
                }
                return stMediaDelFile;
            }

            case (long)csprotoMacros.CS_REQ_HOME_PAGE:
            {
                if (stHomepage == null)
                {
                    stHomepage =  new CSReqHomepage();
                }
                return stHomepage;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_SONG_LIST:
            {
                if (stSongList == null)
                {
                    stSongList =  new CSReqSongList();
                }
                return stSongList;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL:
            {
                if (stSongDetail == null)
                {
                    stSongDetail =  new CSReqSongDetail();
                }
                return stSongDetail;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_COLLECT_SONG:
            {
                if (stCollectSong == null)
                {
                    stCollectSong =  new CSReqCollectSong();
                }
                return stCollectSong;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_DELETE_SONG:
            {
                if (stDeleteSong == null)
                {
                    stDeleteSong =  new CSReqDeleteSong();
                }
                return stDeleteSong;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT:
            {
                if (stGetSongComment == null)
                {
                    stGetSongComment =  new CSReqGetSongComment();
                }
                return stGetSongComment;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_WRITE_SONG_COMMENT:
            {
                if (stWriteSongComment == null)
                {
                    stWriteSongComment =  new CSReqWriteSongComment();
                }
                return stWriteSongComment;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER:
            {
                if (stFollowPlayer == null)
                {
                    stFollowPlayer =  new CSReqFollowPlayer();
                }
                return stFollowPlayer;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER:
            {
                if (stUnFollowPlayer == null)
                {
                    stUnFollowPlayer =  new CSReqUnFollowPlayer();
                }
                return stUnFollowPlayer;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWING_LIST:
            {
                if (stGetFollowingList == null)
                {
                    stGetFollowingList =  new CSReqGetFollowingList();
                }
                return stGetFollowingList;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWERS_LIST:
            {
                if (stGetFollowersList == null)
                {
                    stGetFollowersList =  new CSReqGetFollowersList();
                }
                return stGetFollowersList;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOW_PLAYER_DETAIL:
            {
                if (stGetFollowPlayerDetail == null)
                {
                    stGetFollowPlayerDetail =  new CSReqGetFollowPlayerDetail();
                }
                return stGetFollowPlayerDetail;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWING_DETAIL:
            {
                if (stGetFollowingDetail == null)
                {
                    stGetFollowingDetail =  new CSReqGetFollowingDetail();
                }
                return stGetFollowingDetail;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWERS_DETAIL:
            {
                if (stGetFollowersDetail == null)
                {
                    stGetFollowersDetail =  new CSReqGetFollowersDetail();
                }
                return stGetFollowersDetail;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_EXPAND_SONG_UPLOAD_LIMIT:
            {
                if (stExpandUploadSongLimit == null)
                {
                    stExpandUploadSongLimit =  new CSReqExpandUploadSongLimit();
                }
                return stExpandUploadSongLimit;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_SET_LEADING_SONG:
            {
                if (stSetLeadingSong == null)
                {
                    stSetLeadingSong =  new CSReqSetLeadingSong();
                }
                return stSetLeadingSong;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_EXPAND_LEADING_SONG_LIMIT:
            {
                if (stExpandLeadingSongLimit == null)
                {
                    stExpandLeadingSongLimit =  new CSReqExpandLeadingSongLimit();
                }
                return stExpandLeadingSongLimit;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_DEL_LEADING_SONG:
            {
                if (stDelLeadingSong == null)
                {
                    stDelLeadingSong =  new CSReqDelLeadingSong();
                }
                return stDelLeadingSong;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_LIKE_SONG:
            {
                if (stLikeSong == null)
                {
                    stLikeSong =  new CSReqLikeSong();
                }
                return stLikeSong;
            }

            case (long)csprotoMacros.CS_REQ_GET_LEADING_SONG:
            {
                if (stGetLeadingSong == null)
                {
                    stGetLeadingSong =  new CSReqGetLeadingSong();
                }
                return stGetLeadingSong;
            }

            case (long)csprotoMacros.CS_REQ_GET_STRANGER_INFO:
            {
                if (stGetStrangerInfo == null)
                {
                    stGetStrangerInfo =  new CSReqGetStrangerInfo();
                }
                return stGetStrangerInfo;
            }

            case (long)csprotoMacros.CS_REQ_DELETE_SONG_COMMENT:
            {
                if (stDeleteSongComment == null)
                {
                    stDeleteSongComment =  new CSReqDeleteSongComment();
                }
                return stDeleteSongComment;
            }

            case (long)csprotoMacros.CS_REQ_SONG_LIKE_RANK:
            {
                if (stSongLikeRank == null)
                {
                    stSongLikeRank =  new CSReqSongLikeRank();
                }
                return stSongLikeRank;
            }

            case (long)csprotoMacros.CS_REQ_SHARE_SONG:
            {
                if (stShareSong == null)
                {
                    stShareSong =  new CSReqShareSong();
                }
                return stShareSong;
            }

            case (long)csprotoMacros.CS_REQ_HOMEPAGE_DISLIKE_SONG:
            {
                if (stDisLikeSong == null)
                {
                    stDisLikeSong =  new CSReqDisLikeSong();
                }
                return stDisLikeSong;
            }

            case (long)csprotoMacros.CS_REQ_GIFT_VALUE_RANK:
            {
                if (stGiftValueRank == null)
                {
                    stGiftValueRank =  new CSReqGiftValueRank();
                }
                return stGiftValueRank;
            }

            case (long)csprotoMacros.CS_REQ_SONG_SIMPLE_INFO_LIST:
            {
                if (stSongSimpleInfo == null)
                {
                    stSongSimpleInfo =  new CSReqSongSimpleInfo();
                }
                return stSongSimpleInfo;
            }

            case (long)csprotoMacros.CS_REQ_UPDATE_SELF_INTRODUCTION:
            {
                if (stUpdateSelfIntroduction == null)
                {
                    stUpdateSelfIntroduction =  new CSReqUpdateSelfIntroduction();
                }
                return stUpdateSelfIntroduction;
            }

            case (long)csprotoMacros.CS_REQ_GET_FOLLOWER_NOTICE:
            {
                if (stGetFollowerNotice == null)
                {
                    stGetFollowerNotice =  new CSReqGetFollowerNotice();
                }
                return stGetFollowerNotice;
            }

            case (long)csprotoMacros.CS_REQ_GET_PLAYER_GIFTS:
            {
                if (stGetPlayerGifts == null)
                {
                    stGetPlayerGifts =  new CSReqGetPlayerGifts();
                }
                return stGetPlayerGifts;
            }

            // CS_REQ_GIVE_GIFTS maps to stGetGiveGifts, of type CSReqGetGiveGifts. Only this case
            // pairs the selector with the field; the names do not.
            case (long)csprotoMacros.CS_REQ_GIVE_GIFTS:
            {
                if (stGetGiveGifts == null)
                {
                    stGetGiveGifts =  new CSReqGetGiveGifts();
                }
                return stGetGiveGifts;
            }

            case (long)csprotoMacros.CS_REQ_GET_PLAYER_GIFTS_LIST:
            {
                if (stGetGiftList == null)
                {
                    stGetGiftList =  new CSReqGetPlayerGiftsList();
                }
                return stGetGiftList;
            }

            case (long)csprotoMacros.CS_REQ_GET_GIFTS_NOTICE:
            {
                if (stGetGiftsNotice == null)
                {
                    stGetGiftsNotice =  new CSReqGetGiftsNotice();
                }
                return stGetGiftsNotice;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_CREATE_PARTY:
            {
                if (stCreateParty == null)
                {
                    stCreateParty =  new CSReqRoomCreateParty();
                }
                return stCreateParty;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_GOTO_PARTY:
            {
                if (stGotoParty == null)
                {
                    stGotoParty =  new CSReqRoomGotoParty();
                }
                return stGotoParty;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_SEARCH_PARTY:
            {
                if (stSearchParty == null)
                {
                    stSearchParty =  new CSReqRoomSearchParty();
                }
                return stSearchParty;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_GET_PARTYLIST:
            {
                if (stGetPartyList == null)
                {
                    stGetPartyList =  new CSReqPartyList();
                }
                return stGetPartyList;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_OPERATE:
            {
                if (stRoomOperate == null)
                {
                    stRoomOperate =  new CSReqRoomOperateInfo();
                }
                return stRoomOperate;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_LOGIN_SVR:
            {
                if (stLoginRoomSvr == null)
                {
                    stLoginRoomSvr =  new CSReqRoomLoginSvr();
                }
                return stLoginRoomSvr;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_PUBLIC_CHAT:
            {
                if (stPublicChat == null)
                {
                    stPublicChat =  new CSReqRoomPublicChat();
                }
                return stPublicChat;
            }

            case (long)csprotoMacros.CS_REQ_ROOM_LOGOUT_SVR:
            {
                if (stLogoutRoomSvr == null)
                {
                    stLogoutRoomSvr =  new CSReqRoomLogoutSvr();
                }
                return stLogoutRoomSvr;
            }

            // Each CS_REQ_NEW_ room case owns one field. Several of them, such as create, join and
            // exit, can be filled on one body at the same time, since select never clears any
            // other member.
            case (long)csprotoMacros.CS_REQ_NEW_CREATE_ROOM:
            {
                if (stCreateRoom == null)
                {
                    stCreateRoom =  new CSReqNewCreateRoom();
                }
                return stCreateRoom;
            }

            case (long)csprotoMacros.CS_REQ_NEW_JOIN_ROOM:
            {
                if (stJoinRoom == null)
                {
                    stJoinRoom =  new CSReqNewJoinRoom();
                }
                return stJoinRoom;
            }

            case (long)csprotoMacros.CS_REQ_NEW_EXIT_ROOM:
            {
                if (stExitRoom == null)
                {
                    stExitRoom =  new CSReqNewExitRoom();
                }
                return stExitRoom;
            }

            case (long)csprotoMacros.CS_REQ_NEW_CHG_ROOMNAME:
            {
                if (stChgRoomName == null)
                {
                    stChgRoomName =  new CSReqNewChgRoomName();
                }
                return stChgRoomName;
            }

            case (long)csprotoMacros.CS_REQ_NEW_CHG_ROOMPW:
            {
                if (stChgRoomPW == null)
                {
                    stChgRoomPW =  new CSReqNewChgRoomPW();
                }
                return stChgRoomPW;
            }

            case (long)csprotoMacros.CS_REQ_SET_ROOM_GAMEINFO:
            {
                if (stSetRoomGameInfo == null)
                {
                    stSetRoomGameInfo =  new CSReqSetRoomGameInfo();
                }
                return stSetRoomGameInfo;
            }

            case (long)csprotoMacros.CS_REQ_NEW_SEARCH_ROOM:
            {
                if (stSearchRoom == null)
                {
                    stSearchRoom =  new CSReqNewSearchRoom();
                }
                return stSearchRoom;
            }

            case (long)csprotoMacros.CS_REQ_NEW_LOCK_POSITION:
            {
                if (stLockPosition == null)
                {
                    stLockPosition =  new CSReqNewLockPosition();
                }
                return stLockPosition;
            }

            case (long)csprotoMacros.CS_REQ_CHANGE_ROOM_READY_STATE:
            {
                if (stReqChangeRoomReadyState == null)
                {
                    stReqChangeRoomReadyState =  new CSReqChangeRoomReadyState();
                }
                return stReqChangeRoomReadyState;
            }

            case (long)csprotoMacros.CS_REQ_START_ROOMGAME:
            {
                if (stStartRoomGame == null)
                {
                    stStartRoomGame =  new CSReqStartRoomGame();
                }
                return stStartRoomGame;
            }

            case (long)csprotoMacros.CS_REQ_REPORT_GAMELOAD_FINISH:
            {
                if (stReqGameLoadFinish == null)
                {
                    stReqGameLoadFinish =  new CSReqReportGameLoadFinish();
                }
                return stReqGameLoadFinish;
            }

            case (long)csprotoMacros.CS_REQ_REPORT_ROOMGAME_SYNCINFO:
            {
                if (stReqRoomSyncInfo == null)
                {
                    stReqRoomSyncInfo =  new CSReqReportRoomSyncInfo();
                }
                return stReqRoomSyncInfo;
            }

            case (long)csprotoMacros.CS_REQ_REPORT_ROOMGAME_END_SCORE:
            {
                if (stRoomGameEndScore == null)
                {
                    stRoomGameEndScore =  new CSReqReportRoomGameEndScore();
                }
                return stRoomGameEndScore;
            }

            // CS_REQ_NEW_KICK_HOME selects stKickRoom. As elsewhere, only this case ties the two
            // together, so renaming either side must keep them paired.
            case (long)csprotoMacros.CS_REQ_NEW_KICK_HOME:
            {
                if (stKickRoom == null)
                {
                    stKickRoom =  new CSReqNewKickRoom();
                }
                return stKickRoom;
            }

            case (long)csprotoMacros.CS_REQ_NEW_CHG_ROOMOWNER:
            {
                if (stChgRoomOwner == null)
                {
                    stChgRoomOwner =  new CSReqNewChgRoomOwner();
                }
                return stChgRoomOwner;
            }

            // CS_REQ_ENTER_ROOM_HALL and CS_REQ_LEAVE_ROOM_HALL have no case between the room list
            // and hall players entries. select therefore returns null for them, and the byte
            // switches in construct, pack and unpack take over.
            case (long)csprotoMacros.CS_REQ_NEW_GET_ROOMLIST:
            {
                if (stGetRoomList == null)
                {
                    stGetRoomList =  new CSReqNewGetRoomList();
                }
                return stGetRoomList;
            }

            case (long)csprotoMacros.CS_REQ_GET_ROOM_HALL_PLAYERS:
            {
                if (stGetRoomHallPlayers == null)
                {
                    stGetRoomHallPlayers =  new CSReqGetRoomHallPlayers();
                }
                return stGetRoomHallPlayers;
            }

            case (long)csprotoMacros.CS_REQ_INVITE_PLAYER_JOINROOM:
            {
                if (stInvitePlayerJoinRoom == null)
                {
                    stInvitePlayerJoinRoom =  new CSReqInvitePlayerJoinRoom();
                }
                return stInvitePlayerJoinRoom;
            }

            case (long)csprotoMacros.CS_REQ_ACCEPT_PLAYER_INVITE:
            {
                if (stAcceptPlayerInvite == null)
                {
                    stAcceptPlayerInvite =  new CSReqAcceptPlayerInvite();
                }
                return stAcceptPlayerInvite;
            }

            case (long)csprotoMacros.CS_REQ_CHANGE_BEINVITE_STATE:
            {
                if (stChangeBeInviteState == null)
                {
                    stChangeBeInviteState =  new CSReqChangeBeInviteState();
                }
                return stChangeBeInviteState;
            }

            // CS_REQ_NEW_ROOM_DATA maps to stGetRoomData, of type CSReqRoomData, again tied only
            // by this case.
            case (long)csprotoMacros.CS_REQ_NEW_ROOM_DATA:
            {
                if (stGetRoomData == null)
                {
                    stGetRoomData =  new CSReqRoomData();
                }
                return stGetRoomData;
            }

            case (long)csprotoMacros.CS_REQ_PAUSE_OR_RESUME_ROOM_GAME:
            {
                if (stPauseOrResumeRoomGame == null)
                {
                    stPauseOrResumeRoomGame =  new CSReqPauseOrResumeRoomGame();
                }
                return stPauseOrResumeRoomGame;
            }

            case (long)csprotoMacros.CS_REQ_CANCEL_AOTU_GAME_START:
            {
                if (stCancelAotuGameStart == null)
                {
                    stCancelAotuGameStart =  new CSReqCancelAotuGameStart();
                }
                return stCancelAotuGameStart;
            }

            case (long)csprotoMacros.CS_REQ_LOTTERY:
            {
                if (stLottery == null)
                {
                    stLottery =  new CSReqLottery();
                }
                return stLottery;
            }

            // This is the last object case. A new request type needs both a field above and a case
            // like this one, or select has nothing to create for it.
            case (long)csprotoMacros.CS_REQ_GET_DAILYLOTTERY:
            {
                if (stGetDailyLottery == null)
                {
                    stGetDailyLottery =  new CSReqGetDailyLottery();
                }
                return stGetDailyLottery;
            }

            // Unknown request types, and CS_REQ_DELETE_POSITION, CS_REQ_ENTER_ROOM_HALL and
            // CS_REQ_LEAVE_ROOM_HALL, end up here.
            default:
                break;
        }
        // A null result is not an error by itself. Callers fall back to their byte switches, and a
        // selector that none of those switches knows is accepted without any work.
        return null;
    }
    /// <summary>
    /// Resets the member named by selector to its initial state. For an object member it returns
    /// that object's own construct result, and because select creates the object if needed,
    /// constructing a fresh body for CS_REQ_HELLO allocates stHello and then constructs it. For the
    /// three byte members it stores 0 and returns TDR_NO_ERROR. For a selector that neither select
    /// nor the switch knows, it changes nothing and still returns TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType construct(long selector)
    {
        // ret is never changed below, so every fallback path, an unknown selector included,
        // reports TDR_NO_ERROR.
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectField =  select(selector);
        // An object member returns here at once, so the byte switch below runs only when select
        // returned null.
        if (null != selectField)
        {
            return selectField.construct();
        }
        switch(selector)
        {
            // Only these three selectors have reset work here. Their fields are value types, not
            // objects, and select has no case for them.
            case (long)csprotoMacros.CS_REQ_DELETE_POSITION:
            {
                // Zero is the reset value for all three byte members.
                chDeletePosition = 0;
            }
            break;

            // bEnterRoomHall and, below, bLeaveRoomHall get the same zero reset as
            // chDeletePosition.
            case (long)csprotoMacros.CS_REQ_ENTER_ROOM_HALL:
            {
                bEnterRoomHall = 0;
            }
            break;

            case (long)csprotoMacros.CS_REQ_LEAVE_ROOM_HALL:
            {
                bLeaveRoomHall = 0;
            }
            break;

            // An unknown selector leaves every field as it was.
            default:
                break;
        }
        return ret;
    }
    /// <summary>
    /// Encodes the selected member into the first size bytes of buffer. It first rejects an empty
    /// array, or a size larger than the array, with TDR_ERR_INVALID_BUFFER_PARAMETER before
    /// touching anything. For a 64-byte array, size 128 fails, while size 64 or 10 goes on. It then
    /// wraps the array in a TdrWriteBuf limited to size and calls the TdrWriteBuf overload, which
    /// does the version clamping and dispatch.
    /// </summary>
    public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        // cutVer is passed on unchanged; the clamping happens in the overload, not here.
        TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
        // buffer and usedSize are updated only on success. After a failure, usedSize still holds
        // whatever the caller passed in and must not be read as a length.
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            // buffer is set to the array that destBuf reports as its start, so callers should read
            // the encoded bytes through buffer after the call.
            buffer = destBuf.getBeginPtr();
            // usedSize becomes the count that destBuf reports as used, which covers only the
            // member, since no selector is written.
            usedSize = destBuf.getUsedSize();
        }
        return ret;
    }
    /// <summary>
    /// Writes the member chosen by selector into destBuf without writing the selector. The cut
    /// version is clamped first: 0, or anything above CURRVERSION, becomes CURRVERSION, so cutVer 0
    /// or 7 becomes 5 and cutVer 2 stays 2. An object member is then packed by its own pack with
    /// that cutVer. The three byte selectors each write one value from their field. Any other
    /// selector writes nothing and returns TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
    {
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        // The check comes after the clamp, so a cutVer of 0 has already become CURRVERSION and is
        // compared as 5.
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // select may allocate the member here, so packing a selector whose field is still null
        // writes a newly created object rather than failing.
        tsf4g_csharp_interface selectField =  select(selector);
        if (null != selectField)
        {
            // The member's result is returned as it is; nothing here adds bytes before or after
            // what the member writes.
            return selectField.pack(ref destBuf, cutVer);
        }
        switch(selector)
        {
            case (long)csprotoMacros.CS_REQ_DELETE_POSITION:
            {
                // CS_REQ_DELETE_POSITION is written as a signed byte, while the other two fallback
                // cases write unsigned bytes. unpack reads each with the same signedness to get
                // the value back.
                ret = destBuf.writeInt8(chDeletePosition);
                // On a write error it returns at once instead of breaking out, so the caller gets
                // the writer's error code unchanged.
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)csprotoMacros.CS_REQ_ENTER_ROOM_HALL:
            {
                // The byte is written from the field exactly as stored, so any value from 0 to 255
                // goes out as set.
                ret = destBuf.writeUInt8(bEnterRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)csprotoMacros.CS_REQ_LEAVE_ROOM_HALL:
            {
                // Same as the enter case, using bLeaveRoomHall.
                ret = destBuf.writeUInt8(bLeaveRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            // A selector with no member writes nothing and returns TDR_NO_ERROR, leaving destBuf
            // as it was.
            default:
                break;
        }
        return ret;
    }
    /// <summary>
    /// Decodes the member for selector from the first size bytes of buffer, with the same
    /// empty-array and size checks as the byte-array pack. Unlike pack, it sets usedSize on every
    /// path after those checks, success or not, to the count that srcBuf reports as used. It does
    /// not reassign the buffer reference.
    /// </summary>
    public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        // srcBuf reads from buffer with size as its limit, and the TdrReadBuf overload does the
        // clamping and dispatch.
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
        // This is set before ret is checked, so after an error usedSize shows how far srcBuf got.
        usedSize = srcBuf.getUsedSize();
        return ret;
    }
    /// <summary>
    /// Reads the member chosen by selector from srcBuf. The selector must already be known, since
    /// it is not read here. Version clamping and the BASEVERSION check mirror pack. Object members
    /// decode themselves into the instance that select returns. The three byte selectors read one
    /// value straight into their field. Any other selector reads nothing and reports TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
    {
        // Same clamp as in pack: cutVer 0 or 6 becomes 5, and cutVer 4 stays 4.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        // As in pack, this check runs after the clamp, so a cutVer of 0 has already been replaced
        // by CURRVERSION.
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // select reuses an existing object, so unpacking decodes into the same instance that an
        // earlier unpack or a caller filled, rather than into a new one.
        tsf4g_csharp_interface selectField =  select(selector);
        if (null != selectField)
        {
            // The member's unpack result, including any error, goes back to the caller unchanged.
            return selectField.unpack(ref srcBuf, cutVer);
        }
        switch(selector)
        {
            case (long)csprotoMacros.CS_REQ_DELETE_POSITION:
            {
                // Read by ref straight into chDeletePosition as a signed byte, matching writeInt8
                // in pack.
                ret = srcBuf.readInt8(ref chDeletePosition);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)csprotoMacros.CS_REQ_ENTER_ROOM_HALL:
            {
                // bEnterRoomHall here and bLeaveRoomHall below are read as unsigned bytes,
                // matching writeUInt8 in pack.
                ret = srcBuf.readUInt8(ref bEnterRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            case (long)csprotoMacros.CS_REQ_LEAVE_ROOM_HALL:
            {
                ret = srcBuf.readUInt8(ref bLeaveRoomHall);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            break;

            // A selector with no member consumes no bytes, so the byte-array overload reports
            // whatever srcBuf counts as used with nothing read.
            default:
                break;
        }
        // This is reached only through the fallback switch. Every failing read has already
        // returned early, so ret is TDR_NO_ERROR here.
        return ret;
    }
}
}
