/*
 * Keeps one member object per selector value, created on first use, and lets callers build, encode
 * or decode whichever member a long selector names. select is the hub. It maps a selector to its
 * field, allocating the member the first time and returning that same instance on later calls. It
 * yields null for unlisted selectors and for 54245 and 54247. construct, pack and unpack each call
 * select first and hand the work to the member's own method, falling back to the two int fields
 * only when select returns null. Before any encoding or decoding the cut version is clamped into
 * BASEVERSION..CURRVERSION, and the byte-array overloads wrap the array in a TdrWriteBuf or
 * TdrReadBuf and forward to the buffer overloads. pack writes no selector of its own, so a reader
 * must learn the selector by other means and pass the same value to unpack.
 */
namespace csproto
{
	using tsf4g_tdr_csharp;
	
	/// <summary>
	/// Each call works on only the one field its selector picks, but many fields can be filled at
	/// once. Members reached by earlier calls keep their objects, so one instance can hold state
	/// left from several different selectors.
	/// </summary>
	public class CSMsgResBody
	{
		/// <summary>
		/// All member fields start null and both int fields start at 0. Objects appear only as
		/// select is reached, directly or through construct, pack or unpack.
		/// </summary>
		public CSMsgResBody ()
		{
		}
		
		/// <summary>
		/// Lowest cut version that pack and unpack accept. It is checked after the clamp, so it
		/// applies to the version actually used rather than the one passed in.
		/// </summary>
		public static readonly uint BASEVERSION = 1u;
		
		/// <summary>
		/// Newest layout version. pack and unpack substitute it when cutVer is 0 or above it, so
		/// passing 0 means use the newest.
		/// </summary>
		public static readonly uint CURRVERSION = 7u;
		
		/// <summary>
		/// Version value named after the stSendMsgAck member (selector 16005). It lies between
		/// BASEVERSION and CURRVERSION.
		/// </summary>
		public static readonly uint VERSION_stSendMsgAck = 5u;
		
		/// <summary>
		/// Same value as above, named after the stPushMsg member (selector 16006).
		/// </summary>
		public static readonly uint VERSION_stPushMsg = 5u;
		
		/// <summary>
		/// Returns the member object for a selector, creating it on first use. Each case checks its
		/// field for null, stores a new instance if needed and returns the field. Repeated calls
		/// with one selector therefore give the same object, which keeps whatever it already holds.
		/// An unlisted selector, or 54245 or 54247, gives null, and callers treat null as no object
		/// member and try their own int handling.
		/// </summary>
		public tsf4g_csharp_interface select (long selector)
		{
			// C# forbids duplicate case labels, so each selector maps to at most one field. The
			// cases run in ascending selector order, grouped by thousands.
			switch (selector) {
			// For example, the first call with 10002 finds stHello null, stores a new CSResHello
			// and returns it. A second call with 10002 skips the allocation and returns that same
			// object, unchanged.
			case 10002L:
				if (stHello == null) {
					stHello = new CSResHello ();
				}
				return stHello;
			case 10004L:
				if (stAccLogin == null) {
					stAccLogin = new CSResAccountLogin ();
				}
				return stAccLogin;
			case 10006L:
				if (stAccRegister == null) {
					stAccRegister = new CSResAccountRegister ();
				}
				return stAccRegister;
			case 10008L:
				if (stAccLogout == null) {
					stAccLogout = new CSResAccountLogout ();
				}
				return stAccLogout;
			case 10009L:
				if (stNotifyLogout == null) {
					stNotifyLogout = new CSNotifyAccountLogout ();
				}
				return stNotifyLogout;
			case 10011L:
				if (stGMCommand == null) {
					stGMCommand = new CSResGMCommand ();
				}
				return stGMCommand;
			case 10012L:
				if (stAccPlatInfo == null) {
					stAccPlatInfo = new CSResAccountPlatformInfo ();
				}
				return stAccPlatInfo;
			case 10013L:
				if (stLoginFinish == null) {
					stLoginFinish = new CSNotifyLoginFinish ();
				}
				return stLoginFinish;
			case 10015L:
				if (stGoldInfo == null) {
					stGoldInfo = new CSNotifyGoldInfo ();
				}
				return stGoldInfo;
			case 10017L:
				if (stDiamondInfo == null) {
					stDiamondInfo = new CSNotifyDiamondInfo ();
				}
				return stDiamondInfo;
			case 10020L:
				if (stGetAsynValue == null) {
					stGetAsynValue = new CSResGetAsynValue ();
				}
				return stGetAsynValue;
			case 10022L:
				if (stNotifyPopularityInfo == null) {
					stNotifyPopularityInfo = new CSNotifyPopularityInfo ();
				}
				return stNotifyPopularityInfo;
			case 10023L:
				if (stAttrValue == null) {
					stAttrValue = new CSNotifyAttrValue ();
				}
				return stAttrValue;
			case 10024L:
				if (stLevelUp == null) {
					stLevelUp = new CSNotifyLevelUp ();
				}
				return stLevelUp;
			case 10026L:
				if (stGetPlatformInfo == null) {
					stGetPlatformInfo = new CSResGetPlatfromInfo ();
				}
				return stGetPlatformInfo;
			case 10028L:
				if (stTransAntiHackerData == null) {
					stTransAntiHackerData = new CSResTransAntiHackerData ();
				}
				return stTransAntiHackerData;
			case 10030L:
				if (stGetWearInfo == null) {
					stGetWearInfo = new CSResGetWearInfo ();
				}
				return stGetWearInfo;
			case 10031L:
				if (stNotifyTotalGameScore == null) {
					stNotifyTotalGameScore = new CSNotifyTotalGameScore ();
				}
				return stNotifyTotalGameScore;
			case 10032L:
				if (stNotifyContLoginDays == null) {
					stNotifyContLoginDays = new CSNotifyContLoginDays ();
				}
				return stNotifyContLoginDays;
			case 10034L:
				if (stContLoginAward == null) {
					stContLoginAward = new CSResContLoginAward ();
				}
				return stContLoginAward;
			case 10040L:
				if (stNotifyVipLevelChange == null) {
					stNotifyVipLevelChange = new CSNotifyVipLevelChange ();
				}
				return stNotifyVipLevelChange;
			case 10046L:
				if (stNewbieTeachChooseRes == null) {
					stNewbieTeachChooseRes = new CSResNewbieChoose ();
				}
				return stNewbieTeachChooseRes;
			case 10047L:
				if (stNotifySigninDays == null) {
					stNotifySigninDays = new CSNotifySigninDays ();
				}
				return stNotifySigninDays;
			case 10050L:
				if (stGetAccountOpenID == null) {
					stGetAccountOpenID = new CSResGetAccountOpenID ();
				}
				return stGetAccountOpenID;
			case 10051L:
				if (stNotifyRelationReward == null) {
					stNotifyRelationReward = new CSNotifyRelationReward ();
				}
				return stNotifyRelationReward;
			case 10052L:
				if (stNotifySecLimitInfo == null) {
					stNotifySecLimitInfo = new CSNotifySecLimitInfo ();
				}
				return stNotifySecLimitInfo;
			case 10053L:
				if (stNotifyAbilityAttr == null) {
					stNotifyAbilityAttr = new CSNotifyAbilityAttr ();
				}
				return stNotifyAbilityAttr;
			case 10056L:
				if (stResSkillAttrData == null) {
					stResSkillAttrData = new CSResSkillAttrData ();
				}
				return stResSkillAttrData;
			case 10058L:
				if (stResCourseData == null) {
					stResCourseData = new CSResCourseData ();
				}
				return stResCourseData;
			case 10060L:
				if (stResLearCourse == null) {
					stResLearCourse = new CSResLearnCourse ();
				}
				return stResLearCourse;
			case 10062L:
				if (stResRefreshCourse == null) {
					stResRefreshCourse = new CSResRefreshCourse ();
				}
				return stResRefreshCourse;
			case 10064L:
				if (stResAdvancedAttr == null) {
					stResAdvancedAttr = new CSResAdvancedAttr ();
				}
				return stResAdvancedAttr;
			case 10066L:
				if (stResAddLearnTimes == null) {
					stResAddLearnTimes = new CSResAddLearnTimes ();
				}
				return stResAddLearnTimes;
			case 10068L:
				if (stGetRechargeRewards == null) {
					stGetRechargeRewards = new CSResGetRechargeRewards ();
				}
				return stGetRechargeRewards;
			case 10069L:
				if (stNotifyFirstRechargeInfo == null) {
					stNotifyFirstRechargeInfo = new CSNotifyFirstRechargeInfo ();
				}
				return stNotifyFirstRechargeInfo;
			case 10070L:
				if (stNotifyAttrAdvanced == null) {
					stNotifyAttrAdvanced = new CSNotifyAttrAdvanced ();
				}
				return stNotifyAttrAdvanced;
			case 10071L:
				if (stNotifyMonthRebateInfo == null) {
					stNotifyMonthRebateInfo = new CSNotifyMonthRebateInfo ();
				}
				return stNotifyMonthRebateInfo;
			case 10073L:
				if (stGetMonthRebate == null) {
					stGetMonthRebate = new CSResGetMonthRebate ();
				}
				return stGetMonthRebate;
			case 10074L:
				if (stActivityRewards == null) {
					stActivityRewards = new CSNotifyActivityRewards ();
				}
				return stActivityRewards;
			// Selectors from 11001 to 11014 lead to the bag and equipment members, each kept in
			// its own field.
			case 11001L:
				if (stEquipUpdate == null) {
					stEquipUpdate = new CSNotifyBagEquipUpdate ();
				}
				return stEquipUpdate;
			case 11003L:
				if (stUpdateWear == null) {
					stUpdateWear = new CSResUpdateWearEquip ();
				}
				return stUpdateWear;
			case 11005L:
				if (stEquipInfo == null) {
					stEquipInfo = new CSNotifyBagEquipInfo ();
				}
				return stEquipInfo;
			case 11006L:
				if (stBagItemInfo == null) {
					stBagItemInfo = new CSNotifyBagItemInfo ();
				}
				return stBagItemInfo;
			case 11007L:
				if (stPropUpdate == null) {
					stPropUpdate = new CSNotifyBagPropUpdate ();
				}
				return stPropUpdate;
			case 11008L:
				if (stEquipExpireList == null) {
					stEquipExpireList = new CSNotifyEquipExpireList ();
				}
				return stEquipExpireList;
			case 11010L:
				if (stEquipDelete == null) {
					stEquipDelete = new CSNotifyBagEquipDelete ();
				}
				return stEquipDelete;
			case 11012L:
				if (stEquipLevelUp == null) {
					stEquipLevelUp = new CSResEquipLevelUp ();
				}
				return stEquipLevelUp;
			case 11014L:
				if (stEquipStepUp == null) {
					stEquipStepUp = new CSResEquipStepUp ();
				}
				return stEquipStepUp;
			// Selectors in the 12000s map to the stage, song score and rhythm floor members.
			case 12002L:
				if (stStartVoiceStage == null) {
					stStartVoiceStage = new CSResStartVoiceStage ();
				}
				return stStartVoiceStage;
			case 12004L:
				if (stFinishVoiceStage == null) {
					stFinishVoiceStage = new CSResFinishVoiceStage ();
				}
				return stFinishVoiceStage;
			case 12008L:
				if (stSongHighScore == null) {
					stSongHighScore = new CSResGetSongHighScore ();
				}
				return stSongHighScore;
			case 12010L:
				if (stStartRhythmFloor == null) {
					stStartRhythmFloor = new CSResStartRhythmFloor ();
				}
				return stStartRhythmFloor;
			case 12012L:
				if (stFinishRhythmFloor == null) {
					stFinishRhythmFloor = new CSResFinishRhythmFloor ();
				}
				return stFinishRhythmFloor;
			case 12014L:
				if (stGetRhythmFloorInfo == null) {
					stGetRhythmFloorInfo = new CSResGetRhythmFloorInfo ();
				}
				return stGetRhythmFloorInfo;
			case 12016L:
				if (stRhythmFloorReliveInfo == null) {
					stRhythmFloorReliveInfo = new CSResRhythmFloorReliveInfo ();
				}
				return stRhythmFloorReliveInfo;
			case 12018L:
				if (stRhythmFloorRelive == null) {
					stRhythmFloorRelive = new CSResRhythmFloorRelive ();
				}
				return stRhythmFloorRelive;
			case 12020L:
				if (stRhythmFloorPassInfo == null) {
					stRhythmFloorPassInfo = new CSResRhythmFloorPassInfo ();
				}
				return stRhythmFloorPassInfo;
			case 12022L:
				if (stRhythmFloorPass == null) {
					stRhythmFloorPass = new CSResRhythmFloorPass ();
				}
				return stRhythmFloorPass;
			case 12024L:
				if (stBatchSongScore == null) {
					stBatchSongScore = new CSResBatchGetSongHighScore ();
				}
				return stBatchSongScore;
			case 12026L:
				if (stGetSongSingCount == null) {
					stGetSongSingCount = new CSResGetSongSingCount ();
				}
				return stGetSongSingCount;
			case 12027L:
				if (stGamePushDancer == null) {
					stGamePushDancer = new CSNotifyGamePushDancer ();
				}
				return stGamePushDancer;
			// Selectors in the 13000s map to the friend, rank, neighbor and city-rank members.
			case 13002L:
				if (stGetFriendGameInfo == null) {
					stGetFriendGameInfo = new CSResGetFriendGameInfo ();
				}
				return stGetFriendGameInfo;
			case 13006L:
				if (stGiveFriendEnergy == null) {
					stGiveFriendEnergy = new CSResGiveFriendEnergy ();
				}
				return stGiveFriendEnergy;
			case 13008L:
				if (stChangeAcceptPresent == null) {
					stChangeAcceptPresent = new CSResChangeAcceptPresent ();
				}
				return stChangeAcceptPresent;
			case 13010L:
				if (stGetFriendWearEquip == null) {
					stGetFriendWearEquip = new CSResGetFriendWearEquip ();
				}
				return stGetFriendWearEquip;
			case 13011L:
				if (stNotifyLastWeekFriendRank == null) {
					stNotifyLastWeekFriendRank = new CSNotifyLastWeekFriendRank ();
				}
				return stNotifyLastWeekFriendRank;
			case 13013L:
				if (stGetGlobalRank == null) {
					stGetGlobalRank = new CSResGlobalRank ();
				}
				return stGetGlobalRank;
			case 13015L:
				if (stGetGlobalRankNew == null) {
					stGetGlobalRankNew = new CSResGlobalRankNew ();
				}
				return stGetGlobalRankNew;
			case 13017L:
				if (stGetFriendSongScore == null) {
					stGetFriendSongScore = new CSResGetFriendSongScore ();
				}
				return stGetFriendSongScore;
			case 13019L:
				if (stGiveFriendLovePoint == null) {
					stGiveFriendLovePoint = new CSResGiveFriendLovePoint ();
				}
				return stGiveFriendLovePoint;
			case 13021L:
				if (stAskFriendLovePoint == null) {
					stAskFriendLovePoint = new CSResAskFriendLovePoint ();
				}
				return stAskFriendLovePoint;
			case 13102L:
				if (stGetNeighbor == null) {
					stGetNeighbor = new CsResFetchNeighbor ();
				}
				return stGetNeighbor;
			case 13106L:
				if (stDeletePosition == null) {
					stDeletePosition = new CsResDeletePosition ();
				}
				return stDeletePosition;
			case 13108L:
				if (stGetCityRank == null) {
					stGetCityRank = new CsResFetchCityRank ();
				}
				return stGetCityRank;
			// Selectors in the 14000s map to the mail members, and those in the 15000s that follow
			// map to the task members.
			case 14002L:
				if (stDeleteMail == null) {
					stDeleteMail = new CSResDeleteMail ();
				}
				return stDeleteMail;
			case 14004L:
				if (stGetMailList == null) {
					stGetMailList = new CSResGetMailList ();
				}
				return stGetMailList;
			case 14006L:
				if (stGetNewMailCount == null) {
					stGetNewMailCount = new CSResGetNewMailNum ();
				}
				return stGetNewMailCount;
			case 14008L:
				if (stGetMailAccessory == null) {
					stGetMailAccessory = new CSResGetMailAccessory ();
				}
				return stGetMailAccessory;
			case 14010L:
				if (stGetMailTips == null) {
					stGetMailTips = new CSResGetMailTips ();
				}
				return stGetMailTips;
			case 15002L:
				if (stGetTaskDetail == null) {
					stGetTaskDetail = new CSResGetTaskData ();
				}
				return stGetTaskDetail;
			case 15004L:
				if (stRefreshAwardTask == null) {
					stRefreshAwardTask = new CSResRefreshAwardTask ();
				}
				return stRefreshAwardTask;
			case 15006L:
				if (stDrawTaskAward == null) {
					stDrawTaskAward = new CSResDrawTaskAward ();
				}
				return stDrawTaskAward;
			case 15008L:
				if (stTriggerTaskEvent == null) {
					stTriggerTaskEvent = new CSResTriggerTaskEvent ();
				}
				return stTriggerTaskEvent;
			case 15010L:
				if (stOpenNewTask == null) {
					stOpenNewTask = new CSResOpenNewTask ();
				}
				return stOpenNewTask;
			case 15012L:
				if (stInstantFinishTask == null) {
					stInstantFinishTask = new CSResInstantFinishTask ();
				}
				return stInstantFinishTask;
			case 15014L:
				if (stGetSingleTaskDetail == null) {
					stGetSingleTaskDetail = new CSResGetSingleTaskData ();
				}
				return stGetSingleTaskDetail;
			// The 16000s hold the chat members. 16005 and 16006 are the two members that
			// VERSION_stSendMsgAck and VERSION_stPushMsg are named after.
			case 16002L:
				if (stChatRes == null) {
					stChatRes = new CSResChat ();
				}
				return stChatRes;
			case 16003L:
				if (stNotifyReciveChatMsg == null) {
					stNotifyReciveChatMsg = new CSNotifyReceiveChatMsg ();
				}
				return stNotifyReciveChatMsg;
			case 16005L:
				if (stSendMsgAck == null) {
					stSendMsgAck = new CSClientSendMsgAck ();
				}
				return stSendMsgAck;
			case 16006L:
				if (stPushMsg == null) {
					stPushMsg = new CSPushMsg ();
				}
				return stPushMsg;
			// From 50002 upward the selectors map, in rising order, to the mart, media, song-page,
			// gift, room and lottery members.
			case 50002L:
				if (stMartBuyEquip == null) {
					stMartBuyEquip = new CSResMartBuyEquip ();
				}
				return stMartBuyEquip;
			case 50004L:
				if (stMartBuyMoney == null) {
					stMartBuyMoney = new CSResMartBuyMoney ();
				}
				return stMartBuyMoney;
			case 50006L:
				if (stRechargeEquip == null) {
					stRechargeEquip = new CSResMartRechargeEquip ();
				}
				return stRechargeEquip;
			case 50008L:
				if (stMartBuyProps == null) {
					stMartBuyProps = new CSResMartBuyProps ();
				}
				return stMartBuyProps;
			case 51002L:
				if (stMediaGetUploadInfo == null) {
					stMediaGetUploadInfo = new CSResMediaUploadInfo ();
				}
				return stMediaGetUploadInfo;
			case 51004L:
				if (stMediaGetDownloadInfo == null) {
					stMediaGetDownloadInfo = new CSResMediaDownloadInfo ();
				}
				return stMediaGetDownloadInfo;
			case 51006L:
				if (stMediaCheckComplete == null) {
					stMediaCheckComplete = new CSResMediaCheckComplete ();
				}
				return stMediaCheckComplete;
			case 51008L:
				if (stMediaDelFile == null) {
					stMediaDelFile = new CSResDelFile ();
				}
				return stMediaDelFile;
			case 52002L:
				if (stHomepage == null) {
					stHomepage = new CSResHomepage ();
				}
				return stHomepage;
			case 52004L:
				if (stSongList == null) {
					stSongList = new CSResSongList ();
				}
				return stSongList;
			case 52006L:
				if (stSongDetail == null) {
					stSongDetail = new CSResSongDetail ();
				}
				return stSongDetail;
			case 52009L:
				if (stCollectSong == null) {
					stCollectSong = new CSResCollectSong ();
				}
				return stCollectSong;
			case 52011L:
				if (stDeleteSong == null) {
					stDeleteSong = new CSResDeleteSong ();
				}
				return stDeleteSong;
			case 52013L:
				if (stGetSongComment == null) {
					stGetSongComment = new CSResGetSongComment ();
				}
				return stGetSongComment;
			case 52015L:
				if (stWriteSongComment == null) {
					stWriteSongComment = new CSResWriteSongComment ();
				}
				return stWriteSongComment;
			case 52017L:
				if (stFollowPlayer == null) {
					stFollowPlayer = new CSResFollowPlayer ();
				}
				return stFollowPlayer;
			case 52019L:
				if (stUnFollowPlayer == null) {
					stUnFollowPlayer = new CSResUnFollowPlayer ();
				}
				return stUnFollowPlayer;
			case 52021L:
				if (stGetFollowingList == null) {
					stGetFollowingList = new CSResFollowingList ();
				}
				return stGetFollowingList;
			case 52023L:
				if (stGetFollowersList == null) {
					stGetFollowersList = new CSResFollowersList ();
				}
				return stGetFollowersList;
			case 52025L:
				if (stGetFollowPlayerDetail == null) {
					stGetFollowPlayerDetail = new CSResGetFollowPlayerDetail ();
				}
				return stGetFollowPlayerDetail;
			case 52027L:
				if (stGetFollowingDetail == null) {
					stGetFollowingDetail = new CSResGetFollowingDetail ();
				}
				return stGetFollowingDetail;
			case 52029L:
				if (stGetFollowersDetail == null) {
					stGetFollowersDetail = new CSResGetFollowersDetail ();
				}
				return stGetFollowersDetail;
			case 52031L:
				if (stExpandUploadSongLimit == null) {
					stExpandUploadSongLimit = new CSResExpandUploadSongLimit ();
				}
				return stExpandUploadSongLimit;
			case 52033L:
				if (stSetLeadingSong == null) {
					stSetLeadingSong = new CSResSetLeadingSong ();
				}
				return stSetLeadingSong;
			case 52035L:
				if (stExpandLeadingSongLimit == null) {
					stExpandLeadingSongLimit = new CSResExpandLeadingSongLimit ();
				}
				return stExpandLeadingSongLimit;
			case 52037L:
				if (stDelLeadingSong == null) {
					stDelLeadingSong = new CSResDelLeadingSong ();
				}
				return stDelLeadingSong;
			case 52039L:
				if (stLikeSong == null) {
					stLikeSong = new CSResLikeSong ();
				}
				return stLikeSong;
			case 52041L:
				if (stGetLeadingSong == null) {
					stGetLeadingSong = new CSResGetLeadingSong ();
				}
				return stGetLeadingSong;
			case 52043L:
				if (stGetStrangerInfo == null) {
					stGetStrangerInfo = new CSResGetStrangerInfo ();
				}
				return stGetStrangerInfo;
			case 52045L:
				if (stDeleteSongComment == null) {
					stDeleteSongComment = new CSResDeleteSongComment ();
				}
				return stDeleteSongComment;
			case 52047L:
				if (stSongLikeRank == null) {
					stSongLikeRank = new CSResSongLikeRank ();
				}
				return stSongLikeRank;
			case 52051L:
				if (stDisLikeSong == null) {
					stDisLikeSong = new CSResDisLikeSong ();
				}
				return stDisLikeSong;
			case 52053L:
				if (stGiftValueRank == null) {
					stGiftValueRank = new CSResGiftValueRank ();
				}
				return stGiftValueRank;
			case 52055L:
				if (stSongSimpleInfo == null) {
					stSongSimpleInfo = new CSResSongSimpleInfo ();
				}
				return stSongSimpleInfo;
			case 52057L:
				if (stUpdateSelfIntroduction == null) {
					stUpdateSelfIntroduction = new CSResUpdateSelfIntroduction ();
				}
				return stUpdateSelfIntroduction;
			case 52058L:
				if (stNotifyStrangerInfo == null) {
					stNotifyStrangerInfo = new CSNotifyGetStrangerInfo ();
				}
				return stNotifyStrangerInfo;
			case 53002L:
				if (stGetPlayerGifts == null) {
					stGetPlayerGifts = new CSResGetPlayerGifts ();
				}
				return stGetPlayerGifts;
			case 53004L:
				if (stGetGiveGifts == null) {
					stGetGiveGifts = new CSResGetGiveGifts ();
				}
				return stGetGiveGifts;
			case 53006L:
				if (stGetGiftList == null) {
					stGetGiftList = new CSResGetPlayerGiftsList ();
				}
				return stGetGiftList;
			case 54002L:
				if (stCreateParty == null) {
					stCreateParty = new CSResRoomCreateParty ();
				}
				return stCreateParty;
			case 54004L:
				if (stGotoParty == null) {
					stGotoParty = new CSResRoomGotoParty ();
				}
				return stGotoParty;
			case 54006L:
				if (stSearchParty == null) {
					stSearchParty = new CSResRoomSearchParty ();
				}
				return stSearchParty;
			case 54008L:
				if (stGetPartyList == null) {
					stGetPartyList = new CSResPartyList ();
				}
				return stGetPartyList;
			case 54098L:
				if (stRoomOperate == null) {
					stRoomOperate = new CSResRoomOperateInfo ();
				}
				return stRoomOperate;
			// 54099 and 54100 both produce a CSReqRoomOperateInfo, but each is held in a separate
			// field. Decoding one therefore does not touch the object held for the other.
			case 54099L:
				if (stNotifyRoomOperateAsk == null) {
					stNotifyRoomOperateAsk = new CSReqRoomOperateInfo ();
				}
				return stNotifyRoomOperateAsk;
			case 54100L:
				if (stNotifyRoomOperateResul == null) {
					stNotifyRoomOperateResul = new CSReqRoomOperateInfo ();
				}
				return stNotifyRoomOperateResul;
			case 54102L:
				if (stLoginRoomSvr == null) {
					stLoginRoomSvr = new CSResRoomLoginSvr ();
				}
				return stLoginRoomSvr;
			case 54103L:
				if (stNotifyRoomInfo == null) {
					stNotifyRoomInfo = new CSNotifyRoomInfo ();
				}
				return stNotifyRoomInfo;
			case 54104L:
				if (stPublicChat == null) {
					stPublicChat = new CSResRoomPublicChat ();
				}
				return stPublicChat;
			case 54106L:
				if (stNotifyPublicChat == null) {
					stNotifyPublicChat = new CSNotifyRoomPublicChat ();
				}
				return stNotifyPublicChat;
			case 54107L:
				if (stNotifyRoomLogin == null) {
					stNotifyRoomLogin = new CSNotifyRoomLogin ();
				}
				return stNotifyRoomLogin;
			case 54108L:
				if (stNotifyRoomLogout == null) {
					stNotifyRoomLogout = new CSNotifyRoomLogout ();
				}
				return stNotifyRoomLogout;
			case 54109L:
				if (stNotifyRoomOperate == null) {
					stNotifyRoomOperate = new CSNotifyRoomOperate ();
				}
				return stNotifyRoomOperate;
			case 54110L:
				if (stNotifyRoomSendGift == null) {
					stNotifyRoomSendGift = new CSNotifyRoomSendGift ();
				}
				return stNotifyRoomSendGift;
			case 54112L:
				if (stLogoutRoomSvr == null) {
					stLogoutRoomSvr = new CSResRoomLogoutSvr ();
				}
				return stLogoutRoomSvr;
			case 54202L:
				if (stCreateRoom == null) {
					stCreateRoom = new CSResNewCreateRoom ();
				}
				return stCreateRoom;
			case 54204L:
				if (stJoinRoom == null) {
					stJoinRoom = new CSResNewJoinRoom ();
				}
				return stJoinRoom;
			case 54206L:
				if (stExitRoom == null) {
					stExitRoom = new CSResNewExitRoom ();
				}
				return stExitRoom;
			case 54208L:
				if (stChgRoomName == null) {
					stChgRoomName = new CSResNewChgRoomName ();
				}
				return stChgRoomName;
			case 54210L:
				if (stChgRoomPW == null) {
					stChgRoomPW = new CSResNewChgRoomPW ();
				}
				return stChgRoomPW;
			case 54212L:
				if (stSetRoomGameInfo == null) {
					stSetRoomGameInfo = new CSResSetRoomGameInfo ();
				}
				return stSetRoomGameInfo;
			case 54213L:
				if (stNotifyRoomGameInfo == null) {
					stNotifyRoomGameInfo = new CSNotifyRoomGameInfo ();
				}
				return stNotifyRoomGameInfo;
			case 54216L:
				if (stSearchRoom == null) {
					stSearchRoom = new CSResNewSearchRoom ();
				}
				return stSearchRoom;
			case 54218L:
				if (stLockPosition == null) {
					stLockPosition = new CSResNewLockPosition ();
				}
				return stLockPosition;
			case 54220L:
				if (stResChangeRoomReadyState == null) {
					stResChangeRoomReadyState = new CSResChangeRoomReadyState ();
				}
				return stResChangeRoomReadyState;
			case 54221L:
				if (stChangeRoomReadyState == null) {
					stChangeRoomReadyState = new CSNotifyRoomReadyState ();
				}
				return stChangeRoomReadyState;
			case 54223L:
				if (stStartRoomGame == null) {
					stStartRoomGame = new CSResStartRoomGame ();
				}
				return stStartRoomGame;
			case 54224L:
				if (stRoomGameBegin == null) {
					stRoomGameBegin = new CSNotifyRoomGameBegin ();
				}
				return stRoomGameBegin;
			case 54226L:
				if (stResGameLoadFinish == null) {
					stResGameLoadFinish = new CSResReportGameLoadFinish ();
				}
				return stResGameLoadFinish;
			case 54227L:
				if (stGameLoadFinish == null) {
					stGameLoadFinish = new CSNotifyGameLoadFinish ();
				}
				return stGameLoadFinish;
			case 54229L:
				if (stResRoomSyncInfo == null) {
					stResRoomSyncInfo = new CSResReportRoomSyncInfo ();
				}
				return stResRoomSyncInfo;
			case 54230L:
				if (stRoomSyncInfo == null) {
					stRoomSyncInfo = new CSNotifyRoomSyncInfo ();
				}
				return stRoomSyncInfo;
			case 54232L:
				if (stReportRoomGameEndScore == null) {
					stReportRoomGameEndScore = new CSResReportRoomGameEndScore ();
				}
				return stReportRoomGameEndScore;
			case 54233L:
				if (stRoomGameEndScore == null) {
					stRoomGameEndScore = new CSNotifyRoomGameEndScore ();
				}
				return stRoomGameEndScore;
			case 54235L:
				if (stKickRoom == null) {
					stKickRoom = new CSResNewKickRoom ();
				}
				return stKickRoom;
			case 54237L:
				if (stChgRoomOwner == null) {
					stChgRoomOwner = new CSResNewChgRoomOwner ();
				}
				return stChgRoomOwner;
			case 54239L:
				if (stGetRoomList == null) {
					stGetRoomList = new CSResNewGetRoomList ();
				}
				return stGetRoomList;
			case 54240L:
				if (stNotifyChgName == null) {
					stNotifyChgName = new CSNotifyChgRoomName ();
				}
				return stNotifyChgName;
			case 54241L:
				if (stNotifyPlayerChg == null) {
					stNotifyPlayerChg = new CSNotifyPlayerChg ();
				}
				return stNotifyPlayerChg;
			case 54242L:
				if (stNotifyOwnerChg == null) {
					stNotifyOwnerChg = new CSNotifyOwnerChg ();
				}
				return stNotifyOwnerChg;
			case 54243L:
				if (stNotifyPositionLock == null) {
					stNotifyPositionLock = new CSNotifyPositionLock ();
				}
				return stNotifyPositionLock;
			// These two selectors carry a plain int rather than an object, so select gives no
			// member for them. construct, pack and unpack handle them in their own switches
			// through iEnterRoomHall and iLeaveRoomHall.
			case 54245L:
			case 54247L:
				break;
			case 54249L:
				if (stGetRoomHallPlayers == null) {
					stGetRoomHallPlayers = new CSResGetRoomHallPlayers ();
				}
				return stGetRoomHallPlayers;
			case 54251L:
				if (stNotifyPlayerBeInvite == null) {
					stNotifyPlayerBeInvite = new CSNotifyPlayerBeInvite ();
				}
				return stNotifyPlayerBeInvite;
			case 54253L:
				if (stAcceptPlayerInvite == null) {
					stAcceptPlayerInvite = new CSResAcceptPlayerInvite ();
				}
				return stAcceptPlayerInvite;
			case 54255L:
				if (stChangeBeInviteState == null) {
					stChangeBeInviteState = new CSResChangeBeInviteState ();
				}
				return stChangeBeInviteState;
			case 54256L:
				if (stNotifyRoomGameRestart == null) {
					stNotifyRoomGameRestart = new CSNotifyRoomGameRestart ();
				}
				return stNotifyRoomGameRestart;
			case 54257L:
				if (stNotifyChgPW == null) {
					stNotifyChgPW = new CSNotifyChgRoomPW ();
				}
				return stNotifyChgPW;
			case 54259L:
				if (stGetRoomData == null) {
					stGetRoomData = new CSResRoomData ();
				}
				return stGetRoomData;
			case 54261L:
				if (stPauseOrResumeRoomGame == null) {
					stPauseOrResumeRoomGame = new CSResPauseOrResumeRoomGame ();
				}
				return stPauseOrResumeRoomGame;
			case 54262L:
				if (stNotifyPauseOrResumeRoomGame == null) {
					stNotifyPauseOrResumeRoomGame = new CSNotifyPauseOrResumeRoomGame ();
				}
				return stNotifyPauseOrResumeRoomGame;
			case 54267L:
				if (stCancelAotuGameStart == null) {
					stCancelAotuGameStart = new CSResCancelAotuGameStart ();
				}
				return stCancelAotuGameStart;
			case 54268L:
				if (stNotifyCancelAotuGameStart == null) {
					stNotifyCancelAotuGameStart = new CSNotifyCancelAotuGameStart ();
				}
				return stNotifyCancelAotuGameStart;
			case 55002L:
				if (stLottery == null) {
					stLottery = new CSResLottery ();
				}
				return stLottery;
			case 55003L:
				if (stSingleLuckValue == null) {
					stSingleLuckValue = new CSNotifySingleLuckValue ();
				}
				return stSingleLuckValue;
			case 55005L:
				if (stGetDailyLottery == null) {
					stGetDailyLottery = new CSResGetDailyLottery ();
				}
				return stGetDailyLottery;
			// Any other selector also leaves the switch without touching a field.
			default:
				break;
			}
			// Reached for 54245, 54247 and every unlisted selector, and no field is allocated on
			// this path.
			return null;
		}
		
		/// <summary>
		/// Each member field below stays null until select is called with its selector, then holds
		/// one object for the life of this instance. The fields are public, so callers may also
		/// read or replace them directly, and select then returns whatever was stored.
		/// </summary>
		public CSResHello stHello;
		
		public CSResAccountLogin stAccLogin;
		
		public CSResAccountRegister stAccRegister;
		
		public CSResAccountLogout stAccLogout;
		
		public CSNotifyAccountLogout stNotifyLogout;
		
		public CSResGMCommand stGMCommand;
		
		public CSResAccountPlatformInfo stAccPlatInfo;
		
		public CSNotifyLoginFinish stLoginFinish;
		
		public CSNotifyGoldInfo stGoldInfo;
		
		public CSNotifyDiamondInfo stDiamondInfo;
		
		public CSResGetAsynValue stGetAsynValue;
		
		public CSNotifyPopularityInfo stNotifyPopularityInfo;
		
		public CSNotifyAttrValue stAttrValue;
		
		public CSNotifyLevelUp stLevelUp;
		
		public CSResGetPlatfromInfo stGetPlatformInfo;
		
		public CSResTransAntiHackerData stTransAntiHackerData;
		
		public CSResGetWearInfo stGetWearInfo;
		
		public CSNotifyTotalGameScore stNotifyTotalGameScore;
		
		public CSNotifyContLoginDays stNotifyContLoginDays;
		
		public CSResContLoginAward stContLoginAward;
		
		public CSNotifyVipLevelChange stNotifyVipLevelChange;
		
		public CSResNewbieChoose stNewbieTeachChooseRes;
		
		public CSNotifySigninDays stNotifySigninDays;
		
		public CSResGetAccountOpenID stGetAccountOpenID;
		
		public CSNotifyRelationReward stNotifyRelationReward;
		
		public CSNotifySecLimitInfo stNotifySecLimitInfo;
		
		public CSNotifyAbilityAttr stNotifyAbilityAttr;
		
		public CSResSkillAttrData stResSkillAttrData;
		
		public CSResCourseData stResCourseData;
		
		public CSResLearnCourse stResLearCourse;
		
		public CSResRefreshCourse stResRefreshCourse;
		
		public CSResAdvancedAttr stResAdvancedAttr;
		
		public CSResAddLearnTimes stResAddLearnTimes;
		
		public CSResGetRechargeRewards stGetRechargeRewards;
		
		public CSNotifyFirstRechargeInfo stNotifyFirstRechargeInfo;
		
		public CSNotifyAttrAdvanced stNotifyAttrAdvanced;
		
		public CSNotifyMonthRebateInfo stNotifyMonthRebateInfo;
		
		public CSResGetMonthRebate stGetMonthRebate;
		
		public CSNotifyActivityRewards stActivityRewards;
		
		/// <summary>
		/// Fields set by selectors 11001 to 11014.
		/// </summary>
		public CSNotifyBagEquipUpdate stEquipUpdate;
		
		public CSResUpdateWearEquip stUpdateWear;
		
		public CSNotifyBagEquipInfo stEquipInfo;
		
		public CSNotifyBagItemInfo stBagItemInfo;
		
		public CSNotifyBagPropUpdate stPropUpdate;
		
		public CSNotifyEquipExpireList stEquipExpireList;
		
		public CSNotifyBagEquipDelete stEquipDelete;
		
		public CSResEquipLevelUp stEquipLevelUp;
		
		public CSResEquipStepUp stEquipStepUp;
		
		/// <summary>
		/// Fields set by selectors 12002 to 12027.
		/// </summary>
		public CSResStartVoiceStage stStartVoiceStage;
		
		public CSResFinishVoiceStage stFinishVoiceStage;
		
		public CSResGetSongHighScore stSongHighScore;
		
		public CSResStartRhythmFloor stStartRhythmFloor;
		
		public CSResFinishRhythmFloor stFinishRhythmFloor;
		
		public CSResGetRhythmFloorInfo stGetRhythmFloorInfo;
		
		public CSResRhythmFloorReliveInfo stRhythmFloorReliveInfo;
		
		public CSResRhythmFloorRelive stRhythmFloorRelive;
		
		public CSResRhythmFloorPassInfo stRhythmFloorPassInfo;
		
		public CSResRhythmFloorPass stRhythmFloorPass;
		
		public CSResBatchGetSongHighScore stBatchSongScore;
		
		public CSResGetSongSingCount stGetSongSingCount;
		
		public CSNotifyGamePushDancer stGamePushDancer;
		
		/// <summary>
		/// Fields set by selectors 13002 to 13108.
		/// </summary>
		public CSResGetFriendGameInfo stGetFriendGameInfo;
		
		public CSResGiveFriendEnergy stGiveFriendEnergy;
		
		public CSResChangeAcceptPresent stChangeAcceptPresent;
		
		public CSResGetFriendWearEquip stGetFriendWearEquip;
		
		public CSNotifyLastWeekFriendRank stNotifyLastWeekFriendRank;
		
		public CSResGlobalRank stGetGlobalRank;
		
		public CSResGlobalRankNew stGetGlobalRankNew;
		
		public CSResGetFriendSongScore stGetFriendSongScore;
		
		public CSResGiveFriendLovePoint stGiveFriendLovePoint;
		
		public CSResAskFriendLovePoint stAskFriendLovePoint;
		
		public CsResFetchNeighbor stGetNeighbor;
		
		public CsResDeletePosition stDeletePosition;
		
		public CsResFetchCityRank stGetCityRank;
		
		/// <summary>
		/// Fields set by selectors 14002 to 14010.
		/// </summary>
		public CSResDeleteMail stDeleteMail;
		
		public CSResGetMailList stGetMailList;
		
		public CSResGetNewMailNum stGetNewMailCount;
		
		public CSResGetMailAccessory stGetMailAccessory;
		
		public CSResGetMailTips stGetMailTips;
		
		/// <summary>
		/// Fields set by selectors 15002 to 15014.
		/// </summary>
		public CSResGetTaskData stGetTaskDetail;
		
		public CSResRefreshAwardTask stRefreshAwardTask;
		
		public CSResDrawTaskAward stDrawTaskAward;
		
		public CSResTriggerTaskEvent stTriggerTaskEvent;
		
		public CSResOpenNewTask stOpenNewTask;
		
		public CSResInstantFinishTask stInstantFinishTask;
		
		public CSResGetSingleTaskData stGetSingleTaskDetail;
		
		/// <summary>
		/// Fields set by selectors 16002 to 16006.
		/// </summary>
		public CSResChat stChatRes;
		
		public CSNotifyReceiveChatMsg stNotifyReciveChatMsg;
		
		public CSClientSendMsgAck stSendMsgAck;
		
		public CSPushMsg stPushMsg;
		
		/// <summary>
		/// Fields set by selectors 50002 to 50008.
		/// </summary>
		public CSResMartBuyEquip stMartBuyEquip;
		
		public CSResMartBuyMoney stMartBuyMoney;
		
		public CSResMartRechargeEquip stRechargeEquip;
		
		public CSResMartBuyProps stMartBuyProps;
		
		/// <summary>
		/// Fields set by selectors 51002 to 51008.
		/// </summary>
		public CSResMediaUploadInfo stMediaGetUploadInfo;
		
		public CSResMediaDownloadInfo stMediaGetDownloadInfo;
		
		public CSResMediaCheckComplete stMediaCheckComplete;
		
		public CSResDelFile stMediaDelFile;
		
		/// <summary>
		/// Fields set by selectors 52002 to 52058.
		/// </summary>
		public CSResHomepage stHomepage;
		
		public CSResSongList stSongList;
		
		public CSResSongDetail stSongDetail;
		
		public CSResCollectSong stCollectSong;
		
		public CSResDeleteSong stDeleteSong;
		
		public CSResGetSongComment stGetSongComment;
		
		public CSResWriteSongComment stWriteSongComment;
		
		public CSResFollowPlayer stFollowPlayer;
		
		public CSResUnFollowPlayer stUnFollowPlayer;
		
		public CSResFollowingList stGetFollowingList;
		
		public CSResFollowersList stGetFollowersList;
		
		public CSResGetFollowPlayerDetail stGetFollowPlayerDetail;
		
		public CSResGetFollowingDetail stGetFollowingDetail;
		
		public CSResGetFollowersDetail stGetFollowersDetail;
		
		public CSResExpandUploadSongLimit stExpandUploadSongLimit;
		
		public CSResSetLeadingSong stSetLeadingSong;
		
		public CSResExpandLeadingSongLimit stExpandLeadingSongLimit;
		
		public CSResDelLeadingSong stDelLeadingSong;
		
		public CSResLikeSong stLikeSong;
		
		public CSResGetLeadingSong stGetLeadingSong;
		
		public CSResGetStrangerInfo stGetStrangerInfo;
		
		public CSResDeleteSongComment stDeleteSongComment;
		
		public CSResSongLikeRank stSongLikeRank;
		
		public CSResDisLikeSong stDisLikeSong;
		
		public CSResGiftValueRank stGiftValueRank;
		
		public CSResSongSimpleInfo stSongSimpleInfo;
		
		public CSResUpdateSelfIntroduction stUpdateSelfIntroduction;
		
		public CSNotifyGetStrangerInfo stNotifyStrangerInfo;
		
		/// <summary>
		/// Fields set by selectors 53002 to 53006.
		/// </summary>
		public CSResGetPlayerGifts stGetPlayerGifts;
		
		public CSResGetGiveGifts stGetGiveGifts;
		
		public CSResGetPlayerGiftsList stGetGiftList;
		
		/// <summary>
		/// Fields set by selectors 54002 to 54112.
		/// </summary>
		public CSResRoomCreateParty stCreateParty;
		
		public CSResRoomGotoParty stGotoParty;
		
		public CSResRoomSearchParty stSearchParty;
		
		public CSResPartyList stGetPartyList;
		
		public CSResRoomOperateInfo stRoomOperate;
		
		/// <summary>
		/// This field and the next share one type but are filled by different selectors, 54099 and
		/// 54100.
		/// </summary>
		public CSReqRoomOperateInfo stNotifyRoomOperateAsk;
		
		public CSReqRoomOperateInfo stNotifyRoomOperateResul;
		
		public CSResRoomLoginSvr stLoginRoomSvr;
		
		public CSNotifyRoomInfo stNotifyRoomInfo;
		
		public CSResRoomPublicChat stPublicChat;
		
		public CSNotifyRoomPublicChat stNotifyPublicChat;
		
		public CSNotifyRoomLogin stNotifyRoomLogin;
		
		public CSNotifyRoomLogout stNotifyRoomLogout;
		
		public CSNotifyRoomOperate stNotifyRoomOperate;
		
		public CSNotifyRoomSendGift stNotifyRoomSendGift;
		
		public CSResRoomLogoutSvr stLogoutRoomSvr;
		
		/// <summary>
		/// Fields set by selectors 54202 to 54243.
		/// </summary>
		public CSResNewCreateRoom stCreateRoom;
		
		public CSResNewJoinRoom stJoinRoom;
		
		public CSResNewExitRoom stExitRoom;
		
		public CSResNewChgRoomName stChgRoomName;
		
		public CSResNewChgRoomPW stChgRoomPW;
		
		public CSResSetRoomGameInfo stSetRoomGameInfo;
		
		public CSNotifyRoomGameInfo stNotifyRoomGameInfo;
		
		public CSResNewSearchRoom stSearchRoom;
		
		public CSResNewLockPosition stLockPosition;
		
		public CSResChangeRoomReadyState stResChangeRoomReadyState;
		
		public CSNotifyRoomReadyState stChangeRoomReadyState;
		
		public CSResStartRoomGame stStartRoomGame;
		
		public CSNotifyRoomGameBegin stRoomGameBegin;
		
		public CSResReportGameLoadFinish stResGameLoadFinish;
		
		public CSNotifyGameLoadFinish stGameLoadFinish;
		
		public CSResReportRoomSyncInfo stResRoomSyncInfo;
		
		public CSNotifyRoomSyncInfo stRoomSyncInfo;
		
		public CSResReportRoomGameEndScore stReportRoomGameEndScore;
		
		public CSNotifyRoomGameEndScore stRoomGameEndScore;
		
		public CSResNewKickRoom stKickRoom;
		
		public CSResNewChgRoomOwner stChgRoomOwner;
		
		public CSResNewGetRoomList stGetRoomList;
		
		public CSNotifyChgRoomName stNotifyChgName;
		
		public CSNotifyPlayerChg stNotifyPlayerChg;
		
		public CSNotifyOwnerChg stNotifyOwnerChg;
		
		public CSNotifyPositionLock stNotifyPositionLock;
		
		/// <summary>
		/// Value for selector 54245, which select does not map to an object. construct zeroes it,
		/// pack writes it and unpack reads it as a 32-bit integer.
		/// </summary>
		public int iEnterRoomHall;
		
		/// <summary>
		/// Value for selector 54247, handled the same way as iEnterRoomHall.
		/// </summary>
		public int iLeaveRoomHall;
		
		/// <summary>
		/// Fields set by selectors 54249 to 54268.
		/// </summary>
		public CSResGetRoomHallPlayers stGetRoomHallPlayers;
		
		public CSNotifyPlayerBeInvite stNotifyPlayerBeInvite;
		
		public CSResAcceptPlayerInvite stAcceptPlayerInvite;
		
		public CSResChangeBeInviteState stChangeBeInviteState;
		
		public CSNotifyRoomGameRestart stNotifyRoomGameRestart;
		
		public CSNotifyChgRoomPW stNotifyChgPW;
		
		public CSResRoomData stGetRoomData;
		
		public CSResPauseOrResumeRoomGame stPauseOrResumeRoomGame;
		
		public CSNotifyPauseOrResumeRoomGame stNotifyPauseOrResumeRoomGame;
		
		public CSResCancelAotuGameStart stCancelAotuGameStart;
		
		public CSNotifyCancelAotuGameStart stNotifyCancelAotuGameStart;
		
		/// <summary>
		/// Fields set by selectors 55002 to 55005.
		/// </summary>
		public CSResLottery stLottery;
		
		public CSNotifySingleLuckValue stSingleLuckValue;
		
		public CSResGetDailyLottery stGetDailyLottery;
		
		/// <summary>
		/// Prepares the member for a selector. select finds and, if needed, allocates the member,
		/// and the member's own construct result is returned unchanged. For 54245 or 54247 the
		/// matching int is reset to 0. For any other unmapped selector nothing changes and
		/// TDR_NO_ERROR is returned, so an unmapped selector is not reported as an error.
		/// </summary>
		public TdrError.ErrorType construct (long selector)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// This call has a side effect: a selector seen for the first time leaves a new object
			// in its field, even here.
			tsf4g_csharp_interface selectObj = select (selector);
			if (selectObj != null) {
				return selectObj.construct ();
			}
			// Only reached when select gave null, which is why the two int selectors are listed
			// here and not in select.
			switch (selector) {
			case 54245L:
				iEnterRoomHall = 0;
				break;
			case 54247L:
				iLeaveRoomHall = 0;
				break;
			default:
				break;
			}
			// ret is never changed in this method, so every fall-back path ends with TDR_NO_ERROR.
			return ret;
		}
		
		/// <summary>
		/// Encodes the selected member into a byte array. size must be no larger than the array. An
		/// empty array, or a size beyond the array's length, returns
		/// TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written. On success buffer is set
		/// from the writer's begin pointer and usedSize to the writer's used size. On failure both
		/// keep the values the caller passed in.
		/// </summary>
		public TdrError.ErrorType pack (long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Example: a 64-byte array with size 100 fails here, while size 64 or 32 passes on to
			// encoding.
			if (buffer.GetLength (0) == 0 || size > buffer.GetLength (0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// The writer receives the caller's array and size; the buffer overload below does the
			// actual encoding.
			TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
			TdrError.ErrorType ret = this.pack (selector, ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
				// Callers read the result from buffer as it stands after the call, whichever array
				// the writer reports as its start.
				buffer = destBuf.getBeginPtr ();
				usedSize = destBuf.getUsedSize ();
			}
			return ret;
		}
		
		/// <summary>
		/// Encodes the member chosen by selector at the writer's current position. The cut version
		/// is normalised first, then select picks the member, and the member's own pack does the
		/// work with that version. For 54245 or 54247 the matching int is written. Any other
		/// selector with no member writes nothing and still returns TDR_NO_ERROR.
		/// </summary>
		public TdrError.ErrorType pack (long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// With CURRVERSION at 7: cutVer 0 becomes 7, cutVer 9 becomes 7, and cutVer 3 stays 3.
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			// If the cut version is still below BASEVERSION after that step,
			// TDR_ERR_CUTVER_TOO_SMALL is returned before anything is written.
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// As in construct, select may allocate the member here. Packing a selector that was
			// never set up therefore encodes a freshly created object.
			tsf4g_csharp_interface selectObj = select (selector);
			if (selectObj != null) {
				return selectObj.pack (ref destBuf, cutVer);
			}
			// Only selectors without a member object reach this switch.
			switch (selector) {
			case 54245L:
				// The int is written after whatever the writer already holds. An error from the
				// writer is returned as is, with nothing further attempted.
				ret = destBuf.writeInt32 (this.iEnterRoomHall);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
					return ret;
				}
				break;
			case 54247L:
				ret = destBuf.writeInt32 (this.iLeaveRoomHall);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
					return ret;
				}
				break;
			default:
				break;
			}
			// ret is either TDR_NO_ERROR or the untouched default, so a non-error result from this
			// point never carries writer output for unmapped selectors.
			return ret;
		}
		
		/// <summary>
		/// Decodes the selected member from a byte array holding size bytes of data, with the same
		/// length check as pack. Unlike pack, usedSize is set after decoding whether it succeeded
		/// or not, so after an error it reports the reader's used size at the point decoding
		/// stopped.
		/// </summary>
		public TdrError.ErrorType unpack (long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer.GetLength (0) == 0 || size > buffer.GetLength (0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// The reader wraps the caller's array. buffer itself is not reassigned by this method.
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = this.unpack (selector, ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize ();
			return ret;
		}
		
		/// <summary>
		/// Decodes into the member chosen by selector, starting at the reader's current position.
		/// The same clamp and BASEVERSION check as pack apply first. select then allocates the
		/// member if needed and its unpack fills it. For 54245 or 54247 a 32-bit integer is read
		/// into the matching field. Any other selector reads nothing and returns TDR_NO_ERROR.
		/// </summary>
		public TdrError.ErrorType unpack (long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			// Same normalisation as pack: 0, or anything above 7, is treated as version 7.
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// The member decodes into the existing instance that select returns, so unpack starts
			// from whatever that object held before.
			tsf4g_csharp_interface selectObj = select (selector);
			if (selectObj != null) {
				return selectObj.unpack (ref srcBuf, cutVer);
			}
			switch (selector) {
			case 54245L:
				// readInt32 fills iEnterRoomHall through ref. On an error the code returns at
				// once.
				ret = srcBuf.readInt32 (ref this.iEnterRoomHall);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
					return ret;
				}
				break;
			case 54247L:
				// Same pattern for iLeaveRoomHall under selector 54247.
				ret = srcBuf.readInt32 (ref this.iLeaveRoomHall);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
					return ret;
				}
				break;
			default:
				break;
			}
			// For unmapped selectors this is TDR_NO_ERROR with the reader left where it was.
			return ret;
		}
	}
}
