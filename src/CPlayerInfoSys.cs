/*
 * Drives the player profile screens: it loads one page prefab at a time, builds a 3D avatar of the
 * viewed player under its own camera, and exchanges homepage, song, follow, popularity and
 * wear-info messages with the server. CurPlayer is the state most members read; setting it to a
 * player starts an avatar update, which either builds the avatar from the cached equip list or
 * first requests wear info and builds it when the reply names that player. ShowPage and
 * ShowPageDirect record the previous page and enter the screen, ActivePage swaps the page UI and
 * wires OnPageUpdate, and OnReturn runs registered return callbacks before falling back to page
 * navigation. Network replies update Player fields and notify page listeners through TriggerEvent.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;

public class CPlayerInfoSys : CGameSystem
{
    public const string m_strPlayerInfoUIPrefeb = "UI/PlayerInfo/PlayerInfoUI2";
    public const string m_strAttributeUIPrefab = "UI/Attribute/AttributeUI";
    private GameObject m_AvatarCameraObj;    
    /// <summary>
    /// Page currently shown; OnReturn, LoadAvatar and ShowPage read it to decide navigation and
    /// avatar visibility.
    /// </summary>
    private PlayerInfoPageType m_eActivePage = PlayerInfoPageType.PAGE_NONE;
    public static int MAX_REQ_DETAIL_COUNT = 10;

    /// <summary>
    /// Page shown before the current one, written by ShowPage, ShowPageDirect and the ActivatePage
    /// setter; OnReturn uses it to go back to the social page after viewing another player.
    /// </summary>
    private PlayerInfoPageType m_eLastActivePage=PlayerInfoPageType.PAGE_NONE;

    /// <summary>
    /// Avatar of CurPlayer; replaced by RefreshPlayerImpl and set to null by destoryAvatar and
    /// Reclaim, so every use checks it for null first.
    /// </summary>
    private CAvatar m_CurAvatar = null;
    private GameObject m_AvatarRoot = null;
    private Player m_CurPlayer = null;

    public Player CurPlayer 
    {
        get { return m_CurPlayer; }
        // Assigning a player starts UpdatePlayerAvatar at once, so the avatar follows the viewed
        // player; assigning null only clears the field and leaves the old avatar in place.
        set 
        {
            m_CurPlayer = value;
            if(value != null)
            {
                UpdatePlayerAvatar();
            }
        }
    }

    /// <summary>
    /// True when the screen was opened through ShowPageDirect or ShowSelectPlayer; OnReturn then
    /// calls SysLeave on the personal page instead of switching to the main page state.
    /// </summary>
    private bool m_bDirectShow = false;
    /// <summary>
    /// Prefab path for each page that has its own UI; both of the player's own song pages share one
    /// prefab, and a page missing from this table gets no new UI in SetActivateUI.
    /// </summary>
    private static readonly Dictionary<PlayerInfoPageType, string> m_pagePrefabDict = new Dictionary<PlayerInfoPageType,string>()
    {
        { PlayerInfoPageType.PAGE_PERSONAL, "UI/PlayerInfo/PersonalUI/PersonalUIPrefab" },
        { PlayerInfoPageType.PAGE_SONGINFO_MY_LOCAL, "UI/PlayerInfo/PlayerSongUI/My/MySongUIPrefab"},
        { PlayerInfoPageType.PAGE_SONGINFO_MY_UPLOAD,"UI/PlayerInfo/PlayerSongUI/My/MySongUIPrefab"},
        { PlayerInfoPageType.PAGE_SONGINFO_OTHER, "UI/PlayerInfo/PlayerSongUI/Other/OtherSongUIPrefab"},
        { PlayerInfoPageType.PAGE_SOCIAL, "UI/Fans/SocialUIPrefab"},
		{ PlayerInfoPageType.PAGE_GIFT, "UI/Gift/GiftListUIPrefab"}
    };

    public enum EEventType
    {
        E_SongDetailEvent,
        E_LeadingExpandEvent,
        E_SongLimitChange
    }

    public delegate void EventTriggerDelegate(object param1, object param2);
    public delegate void PageRefreshDelegate(Player player);
    /// <summary>
    /// Holds one listener per event type, so a second RegisterEvent for the same type replaces the
    /// first listener instead of adding to it.
    /// </summary>
    private Dictionary<EEventType, EventTriggerDelegate> m_EventDict = new Dictionary<EEventType, EventTriggerDelegate>();
    private GameObject m_PlayerMainPageUI;
    private GameObject m_ActivePageUI;
    
    public PlayerInfoUICtrl m_PlayerInfoUICtrl;
    public MySongPageUIctrl m_mySongPageUICtrl;
    public PersonalPageUICtrl m_personalPageUICtrl;
    
    /// <summary>
    /// Return callbacks handed to ShowPage, used as a stack: OnReturn runs and removes the most
    /// recently added one first.
    /// </summary>
    private List<VoidDelegate> m_ReturnDelegateList = new List<VoidDelegate>();
    /// <summary>
    /// Set by successful follow and unfollow replies; ActivePage checks it the next time the social
    /// page opens and rebuilds the following list only then.
    /// </summary>
    private bool m_needRefreshAttentionList;
    private Vector3 m_OldPlayerPos;
    private Vector3 m_OldPlayerAngles;
    /// <summary>
    /// Refresh handler of the page now shown; ActivePage clears it before each switch so a
    /// destroyed page is never refreshed, and Reclaim clears it on leave.
    /// </summary>
    public PageRefreshDelegate OnPageUpdate;

    public void RegisterEvent(EEventType eType, EventTriggerDelegate evtDelegate)
    {
        m_EventDict[eType] = evtDelegate;
    }

    public void UnRegisterEvent(EEventType eType)
    {
        m_EventDict.Remove(eType);
    }

    /// <summary>
    /// Does nothing when no listener is registered for the type, so replies can fire events whether
    /// or not a page is open.
    /// </summary>
    public void TriggerEvent(EEventType eType, object param1, object param2)
    {
        if (m_EventDict.ContainsKey(eType) && null != m_EventDict[eType])
        {
            m_EventDict[eType](param1, param2);
        }
    }
    #region public method
    public bool IsSelf()
    {
        // False when no player is being viewed; otherwise compares ids with the local player held
        // by PlayerSys.
        return CurPlayer!=null && CGameRoot.GetGameSystem<PlayerSys>().self.id == CurPlayer.id;       
    }
    /// <summary>
    /// Unlike the ActivatePage setter, this leaves m_eLastActivePage unchanged.
    /// </summary>
    public void setPagetType(PlayerInfoPageType page)
    {
        m_eActivePage = page;
    }

    public PlayerInfoPageType GetActivatePage()
    {
        return m_eActivePage;
    }

    public PlayerInfoPageType ActivatePage
    {
        get { return m_eActivePage; }
        set
        {
            m_eLastActivePage = m_eActivePage;
            m_eActivePage = value;
        }
    }

    /// <summary>
    /// Maps each server reply code to its handler; follower detail and list replies go to handlers
    /// that do nothing, and the wear-info reply is handled through the callback in
    /// NetRequest_GetWearInfo rather than here.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
            {
				new SEventData(csprotoMacros.CS_RES_HOME_PAGE, new DGameEventHandle(NetResponse_HomePage) ),
                new SEventData(csprotoMacros.CS_RES_HOMEPAGE_SONG_DETAIL, new DGameEventHandle(NetResponse_SongDetail)),
				new SEventData(csprotoMacros.CS_RES_HOMEPAGE_SET_LEADING_SONG, new DGameEventHandle(NetResponse_SetLeadingSong)),
                new SEventData(csprotoMacros.CS_RES_HOMEPAGE_DEL_LEADING_SONG, new DGameEventHandle(NetResponse_DeleteLeadingSong)),
                new SEventData(csprotoMacros.CS_RES_HOMEPAGE_GET_FOLLOWERS_DETAIL, new DGameEventHandle(NetResponse_FollowerDetail)),
                new SEventData(csprotoMacros.CS_RES_HOMEPAGE_GET_FOLLOWERS_LIST, new DGameEventHandle(NetResponse_FollowerList)),
				new SEventData(csprotoMacros.CS_RES_HOMEPAGE_FOLLOW_PLAYER, new DGameEventHandle(NetResponse_FollowBtn)),
				new SEventData(csprotoMacros.CS_RES_HOMEPAGE_UNFOLLOW_PLAYER, new DGameEventHandle(NetResponse_UnFollowBtn)),
                new SEventData(csprotoMacros.CS_RES_GET_ASYNVALUE, new DGameEventHandle(NetResponse_GetPopValue)),
                new SEventData(csprotoMacros.CS_NOTIFY_POPULARITY_INFO, new DGameEventHandle(NetResponse_NotfyPopularity)),                
           };
    }

    public void NetRequest_HomePage(ulong uId)
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOME_PAGE);
        msg.stHomepage.ullPlayerGID = uId;
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_HOME_PAGE);
    }
	
	/// <summary>
	/// Copies profile counters and limits from the reply into the cached Player for the GID in the
	/// reply, then rebuilds both song lists from scratch.
	/// </summary>
	private bool NetResponse_HomePage( IEvent evt )
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if(null!=netEvt){
			CSMsgResponse msgRes = netEvt.mMsg;
            Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(msgRes.stBody.stHomepage.ullPlayerGID);
            player.charm = (TssSdtInt)(int)msgRes.stBody.stHomepage.dwCharmValue;
            player.dwFollowersNum = msgRes.stBody.stHomepage.dwFollowersNum;
            player.dwFollowingNum = msgRes.stBody.stHomepage.dwFollowingNum;
            player.dwWealthLevel = msgRes.stBody.stHomepage.dwWealthLevel;
            player.dwSingerLevel = msgRes.stBody.stHomepage.dwSingerLevel;
            player.VIP = msgRes.stBody.stHomepage.wVipLevel;
            player.wCurrWeekFloorID = msgRes.stBody.stHomepage.wCurrWeekFloorID;
            player.wLeadingSongNumLimit = msgRes.stBody.stHomepage.wLeadingSongNumLimit;
            player.wUploadSongNumLimit = msgRes.stBody.stHomepage.wUploadSongNumLimit;
            // Upload entries are read up to wUploadSongNum and entries whose song id is 0 are
            // dropped; for example three entries with ids 5, 0 and 9 leave a list of 5 and 9.
            player.SelfSongList.Clear();            
            for (int i = 0; i < msgRes.stBody.stHomepage.wUploadSongNum; i++)
            {
                if(msgRes.stBody.stHomepage.astUploadSongList[i].ullSongGID!= 0)
                {
                    player.SelfSongList.Add(msgRes.stBody.stHomepage.astUploadSongList[i]);
                }
            }
            Debug.Log("msgRes.stBody.stHomepage.wUploadSongNum" + msgRes.stBody.stHomepage.wUploadSongNum);
                  
            player.LeadingSongList.Clear();
            Debug.Log(msgRes.stBody.stHomepage.wLeadingSongNum);
            // The leading list walks the whole array instead of wLeadingSongNum, so only the zero
            // check decides which ids are kept.
            for (int i = 0; i < msgRes.stBody.stHomepage.LeadingSongList.Length; i++)
            {
                if(msgRes.stBody.stHomepage.LeadingSongList[i]!= 0)
                {
                    player.LeadingSongList.Add(msgRes.stBody.stHomepage.LeadingSongList[i]);
                }
            }
            Debug.Log("msgRes.stBody.stHomepage.wLeadingSongNum" + msgRes.stBody.stHomepage.wLeadingSongNum);
		}
		return false;
	}

    /// <summary>
    /// Stores each returned song as a WebSongInfo keyed by song id in the detail cache of the
    /// player named in the reply, overwriting earlier entries for the same id.
    /// </summary>
    public bool NetResponse_SongDetail(IEvent evt)
    {
        CNetSysEvent netEvt = evt as CNetSysEvent;
        if (null != netEvt)
        {
            CSMsgResponse msgRes = netEvt.GetParam1() as CSMsgResponse;
            if (msgRes.stBody.stSongDetail.bCount > 0)
            {
                Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(msgRes.stBody.stSongDetail.ullPlayerGID);
                for (int i = 0; i < msgRes.stBody.stSongDetail.bCount; i++)
                {                    
                    ulong songID = msgRes.stBody.stSongDetail.astSongInfo[i].ullSongGID;
                    WebSongInfo webSongInfo = new WebSongInfo();                    
                    webSongInfo.songInfo = msgRes.stBody.stSongDetail.astSongInfo[i];
                    player.SelfSongDetail[songID] = webSongInfo;                    
                }
                // Listeners receive CurPlayer, not the player named in the reply.
                TriggerEvent(EEventType.E_SongDetailEvent, CurPlayer, null);
            }
            else
            {
                Debug.Log("songdetail count == 0");
            }
        }
        return false;
    }

    public void NetRequest_DeleteSong(ulong ulSongID)
    {
        CSMsgReqBody msgReq = new CSMsgReqBody();
        if (null != msgReq)
        {
            msgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_DELETE_SONG);
            msgReq.stDeleteSong.ullSongGID = ulSongID;
            CGameRoot.GetGameSystem<CNetSys>().SendMsg(msgReq, csprotoMacros.CS_REQ_HOMEPAGE_DELETE_SONG);
        }
    }
    #region Section

    /// <summary>
    /// Applies a confirmed leading-song set: nothing changes when no player is viewed or when
    /// RemindNetResult returns true for the result code.
    /// </summary>
    bool NetResponse_SetLeadingSong(IEvent evt)
    {
        if (CurPlayer == null)
        {
            return false;
        }

        CNetSysEvent s = evt as CNetSysEvent;
        CSMsgResponse msg = s.GetParam1() as CSMsgResponse;

        if (RemindNetResult((int)msg.stBody.stSetLeadingSong.dwResult))
        {
            return false;
        }

        CurPlayer.LeadingSongList.Add(msg.stBody.stSetLeadingSong.ullSongGID);

        // The song id is passed so listeners can update that one entry; E_SongLimitChange follows
        // because the number of used leading slots changed.
        TriggerEvent(EEventType.E_LeadingExpandEvent, msg.stBody.stSetLeadingSong.ullSongGID, null);
        TriggerEvent(EEventType.E_SongLimitChange, null, null);

        return true;
    }

    /// <summary>
    /// Sent through ReConnectSys with no callback; the reply code is mapped to
    /// NetResponse_SetLeadingSong in GetEventMap.
    /// </summary>
    public void NetRequest_SetLeadingSong(ulong ulSongId)
    {
        CSMsgReqBody msgReq = new CSMsgReqBody();
        msgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_SET_LEADING_SONG);
        msgReq.stSetLeadingSong.ullSongGID = ulSongId;

        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_SET_LEADING_SONG, msgReq,
            csprotoMacros.CS_RES_HOMEPAGE_SET_LEADING_SONG, null);
    }

    /// <summary>
    /// Mirror of NetResponse_SetLeadingSong: removes the song id from CurPlayer's leading list and
    /// fires the same two events.
    /// </summary>
    bool NetResponse_DeleteLeadingSong(IEvent evt)
    {
        if (CurPlayer == null)
        {
            return false;
        }

        CNetSysEvent s = evt as CNetSysEvent;
        if (null != s)
        {
            CSMsgResponse msg = s.GetParam1() as CSMsgResponse;
            if (RemindNetResult((int)msg.stBody.stDelLeadingSong.dwResult))
            {
                return false;
            }

            CurPlayer.LeadingSongList.Remove(msg.stBody.stDelLeadingSong.ullSongGID);

            TriggerEvent(EEventType.E_LeadingExpandEvent,msg.stBody.stDelLeadingSong.ullSongGID,null);
            TriggerEvent(EEventType.E_SongLimitChange, null, null);
        }

        return true;
    }

    public void NetRequest_DeleteLeadingSong(ulong ulSongId)
    {
        CSMsgReqBody msgReq = new CSMsgReqBody();
        msgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_DEL_LEADING_SONG);
        msgReq.stDelLeadingSong.ullSongGID = ulSongId;
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_DEL_LEADING_SONG, msgReq,
            csprotoMacros.CS_RES_HOMEPAGE_DEL_LEADING_SONG, null);
    }

    /// <summary>
    /// Asks the server for one more leading-song slot; on a good reply the new limit comes from the
    /// server rather than being counted up locally.
    /// </summary>
    public void NetRequest_ExpendLeadingSong()
    {
        if (CurPlayer == null)
        {
            return;
        }

        CSMsgReqBody msgReq = new CSMsgReqBody();
        msgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_EXPAND_LEADING_SONG_LIMIT);
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_EXPAND_LEADING_SONG_LIMIT, msgReq,
            csprotoMacros.CS_RES_HOMEPAGE_EXPAND_LEADING_SONG_LIMIT, delegate(bool success, CNetSysEvent netEvt)
            {
                // This callback reads the reply only on success, like the upload version below.
                if (!success)
                {
                    return;
                }
                if (RemindNetResult((int)netEvt.mMsg.stBody.stExpandLeadingSongLimit.dwResult))
                {
                    return;
                }
	            
                // Replaces the cached limit with the server value and tells song pages that the
                // limit changed.
                CurPlayer.wLeadingSongNumLimit = netEvt.mMsg.stBody.stExpandLeadingSongLimit.wLeadingLimit;
                Debug.Log(CurPlayer.wLeadingSongNumLimit);

                TriggerEvent(EEventType.E_SongLimitChange, null, null);
            });
    }

    /// <summary>
    /// Same flow as NetRequest_ExpendLeadingSong, for the upload-slot limit.
    /// </summary>
    public void NetRequest_ExpendUploadSong()
    {
        if (CurPlayer == null)
        {
            return;
        }

        CSMsgReqBody msgReq = new CSMsgReqBody();
        msgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_EXPAND_SONG_UPLOAD_LIMIT);
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_EXPAND_SONG_UPLOAD_LIMIT, msgReq,
            csprotoMacros.CS_RES_HOMEPAGE_EXPAND_SONG_UPLOAD_LIMIT, delegate(bool success, CNetSysEvent netEvt)
            {
                if (success)
                {
                     if (RemindNetResult((int)netEvt.mMsg.stBody.stExpandUploadSongLimit.dwResult))
                    {
                        return;
                    }

                   CurPlayer.wUploadSongNumLimit = netEvt.mMsg.stBody.stExpandUploadSongLimit.wUploadLimit;
                    Debug.Log(CurPlayer.wUploadSongNumLimit);
                    
                    TriggerEvent(EEventType.E_SongLimitChange, null, null);
                }
            });
    }

    /// <summary>
    /// Requests details for the given song ids of CurPlayer; the reply arrives in
    /// NetResponse_SongDetail, which fills the detail cache and fires E_SongDetailEvent.
    /// </summary>
    public void NetRequest_ReqSongDetail(List<ulong> songList,int type)
    {
        if (CurPlayer == null)
        {
            return;
        }

        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL);
        // The id count is sent as a byte alongside the full id array.
        msg.stSongDetail.bCount = (byte)songList.Count;
        msg.stSongDetail.SongGIDList = songList.ToArray();
        msg.stSongDetail.ullPlayerGID = CurPlayer.id;
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL);
        Debug.Log("Req Song Detail Count:" + songList.Count);
    }

    /// <summary>
    /// Same request for any player id, but sent through ReConnectSys and handed to the caller's
    /// callback with its success flag; a null callback just drops the reply.
    /// </summary>
    public void NetRequest_ReqSongDetailAndWaiting(List<ulong> songList, ulong uPlayerId,DMsgReceiveCallback callback)
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL);
        msg.stSongDetail.bCount = (byte)songList.Count;
        msg.stSongDetail.SongGIDList = songList.ToArray();
        msg.stSongDetail.ullPlayerGID = uPlayerId;

        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL, msg,
                    csprotoMacros.CS_RES_HOMEPAGE_SONG_DETAIL,delegate(bool bSucess,CNetSysEvent netEvt)
                    {
                        if (callback != null)
                        {
                            callback(bSucess, netEvt);
                        }
                    });
    }
    #endregion

#region Notarized
    public void NetRequest_FollowingDetail()
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWING_DETAIL);        
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWING_DETAIL);
        Debug.Log("NetRequest_FollowingDetail");
    }

    public void NetRequest_FollowerDetail()
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWERS_DETAIL);
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_HOMEPAGE_GET_FOLLOWERS_DETAIL);
        Debug.Log("NetRequest_FollowerDetail");
    }

    bool NetResponse_FollowerDetail(IEvent evt)
    {	
		return false;
    }

    bool NetResponse_FollowerList(IEvent evt)
    {
        return false;
    }

    /// <summary>
    /// Follows the player being viewed; the reply code is mapped to NetResponse_FollowBtn in
    /// GetEventMap.
    /// </summary>
    public void NetRequest_FollowBtn()
    {
        if (CurPlayer == null)
        {
            return;
        }

        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER);
		msg.stFollowPlayer.ullPlayerGID = m_CurPlayer.id;
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER, msg, csprotoMacros.CS_RES_HOMEPAGE_FOLLOW_PLAYER, null);
        Debug.Log("NetRequest_FollowBtn:"+m_CurPlayer.id);
    }
	
	/// <summary>
	/// On result 0 adds the followed player to PlayerSys.fans once, asks for that player's platform
	/// info, refreshes the personal and chat attention views, and marks the social page list for
	/// rebuild.
	/// </summary>
	bool NetResponse_FollowBtn( IEvent evt )
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if(null!=netEvt)
		{
            Debug.Log("NetResponse_FollowBtn");
			CSMsgResponse msg = evt.GetParam1() as CSMsgResponse;
			if(0 == msg.stBody.stFollowPlayer.dwResult)
            {
				PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
				if(playerSys == null)
				{
					return false;
				}	
				Player fansPlayer =playerSys.GetPlayer(msg.stBody.stFollowPlayer.ullPlayerGID);
                if (!playerSys.fans.Contains(fansPlayer))
                {
                    playerSys.fans.Add(fansPlayer);
                }
                // Wraps the single GID in an array because NetRequest_PlatformInfo takes a batch.
                ulong[] fanslist = { msg.stBody.stFollowPlayer.ullPlayerGID };
                NetRequest_PlatformInfo(fanslist);

                NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
                if (personalSys && personalSys.mUICtrl)
                {
                    personalSys.mUICtrl.updateAttentionInfo();
                }
                SingleChatSys singleChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
                if (singleChatSys && singleChatSys.m_SingleChatUICtrl)
                {
                    singleChatSys.m_SingleChatUICtrl.updateAttentionInfoByMsg();
                }

                m_needRefreshAttentionList = true;
            }
			else if(msg.stBody.stFollowPlayer.dwResult == 520003)
			{
			    // This one result code gets its own tip; every other nonzero code falls to the
			    // next branch, which shows and logs the raw code.
			    CUtility.ShowTips("无法关注，关注列表已满", null);
			}
			else
			{
			    CUtility.ShowTips("无法关注，error:"+msg.stBody.stFollowPlayer.dwResult, null);
                UnityEngine.Debug.LogError("NetResponse_FollowBtn error:" + msg.stBody.stFollowPlayer.dwResult );
			}
		}
		return false;
	}

    /// <summary>
    /// Unfollows the given id, which need not be CurPlayer, yet still returns early when no player
    /// is being viewed.
    /// </summary>
    public void NetRequest_UnFollowBtn(ulong id)
    {
        if (CurPlayer == null)
        {
            return;
        }
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER);
        msg.stUnFollowPlayer.ullPlayerGID = id;
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER);
        Debug.Log("NetRequest_UnFollowBtn:" + m_CurPlayer.id);
    }
	
	/// <summary>
	/// On result 0 removes the player from PlayerSys.fans, refreshes the same views as a follow,
	/// drops the entry from an open fans page, and marks the social list for rebuild.
	/// </summary>
	public bool NetResponse_UnFollowBtn( IEvent evt )
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if(null!=netEvt)
		{
            Debug.Log("NetResponse_UnFollowBtn");
			CSMsgResponse msg = evt.GetParam1() as CSMsgResponse;
            if (msg.stBody.stUnFollowPlayer.dwResult == 0)
			{
			    PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
				if(playerSys != null)
				{
				    playerSys.fans.Remove(playerSys.GetPlayer(msg.stBody.stUnFollowPlayer.ullPlayerGID));
				}
                
                NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
                if (personalSys && personalSys.mUICtrl)
                {
                    personalSys.mUICtrl.updateAttentionInfo();
                }
                SingleChatSys singleChatSys = CGameRoot.GetGameSystem<SingleChatSys>();
                if (singleChatSys && singleChatSys.m_SingleChatUICtrl)
                {
                    singleChatSys.m_SingleChatUICtrl.updateAttentionInfoByMsg();
                }
                if (m_ActivePageUI != null)
                {
                   // The fans page controller is looked up under the active page UI, so this step
                   // only acts while a page holding it is open.
                   FansPageUICtrl fansPage = m_ActivePageUI.transform.GetComponentInChildren<FansPageUICtrl>();                  
                    if(fansPage != null)
                    {
                        fansPage.ResetFollowingList(msg.stBody.stUnFollowPlayer.ullPlayerGID);
                    }                    
                }
                m_needRefreshAttentionList = true;
			}
			else
			{
				UnityEngine.Debug.LogError("NetResponse_UnFollowBtn error:" + msg.stBody.stUnFollowPlayer.dwResult );
			}
		}
		return false;
	}
#endregion

    /// <summary>
    /// Copies every GID into the request array and sends the count as iPlayerNum.
    /// </summary>
    public void NetRequest_PlatformInfo(ulong[] fans)
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_GET_PLATFORM_INFO);
        msg.stGetPlatformInfo.iPlayerNum = fans.Length;
        for (int i = 0; i < fans.Length; ++i)
        {
            msg.stGetPlatformInfo.PlayerGID[i] = fans[i];
        }
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_GET_PLATFORM_INFO);
    }

    public void NetRequest_GetPopValue(ulong gid, byte type)
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_GET_ASYNVALUE);
        msg.stGetAsynValue.ullPlayerGID = gid;
        msg.stGetAsynValue.bType = type;
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(msg, csprotoMacros.CS_REQ_GET_ASYNVALUE);
        Debug.Log( "NetRequest_GetPopValue");
    }

    /// <summary>
    /// Handles two value types: bType 0 is the local player's popularity delta, bType 1 is the
    /// viewed player's popularity; zero values and replies for other players are ignored.
    /// </summary>
    private bool NetResponse_GetPopValue(IEvent evt)
    {
        CNetSysEvent netEvt = evt as CNetSysEvent;
        if (null != netEvt)
        {
            CSMsgResponse msg = evt.GetParam1() as CSMsgResponse;
            int result = msg.stBody.stGetAsynValue.wResult;
            if (0 == result)
            {
                PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
                if (playerSys != null)
                {
                    if (0 == msg.stBody.stGetAsynValue.bType && 0 != msg.stBody.stGetAsynValue.ullValue0 
                        && playerSys.self.id == msg.stBody.stGetAsynValue.ullPlayerGID)
                    {
                        // Stores the delta and raises the main page flag for its popularity tip.
                        playerSys.self.dwDeltaPopularity = (UInt32)msg.stBody.stGetAsynValue.ullValue0;
                        CMainPageSys mainPage = CGameRoot.GetGameSystem<CMainPageSys>();
                        if (null != mainPage)
                            mainPage.m_bShowPopvalueTips = true;
                    }
                    else if (1 == msg.stBody.stGetAsynValue.bType && 0 != msg.stBody.stGetAsynValue.ullValue1
                        && null != m_CurPlayer && m_CurPlayer.id == msg.stBody.stGetAsynValue.ullPlayerGID)
                    {
                        // Only applies while the reply is for CurPlayer, then redraws the personal
                        // page attributes and title if that page is open.
                        m_CurPlayer.pop.value = (TssSdtInt)(int)msg.stBody.stGetAsynValue.ullValue1;
                        if (null != m_personalPageUICtrl)
                        {
                            m_personalPageUICtrl.RefreshOtherAttr();
                            m_personalPageUICtrl.RefreshTitle();
                        }
                    }
                    
                }
            }
            else
            {
                Debug.LogError("NetResponse_GetPopValue error:" + result);
            }
        }
        return false;
    }

    /// <summary>
    /// Server push of the local player's popularity; it always updates PlayerSys.self, even while
    /// another player is being viewed.
    /// </summary>
    private bool NetResponse_NotfyPopularity(IEvent evt)
    {
        CNetSysEvent netEvt = evt as CNetSysEvent;
        if (null != netEvt)
        {
            CGameRoot.GetGameSystem<PlayerSys>().self.pop.value = (TssSdtInt)(int)netEvt.mMsg.stBody.stNotifyPopularityInfo.ullPopularity;
            if (null != m_personalPageUICtrl)
            {
                m_personalPageUICtrl.RefreshTitle();
            }
        }

        return false;
    }

    /// <summary>
    /// Requests equip and gender data for several players; the callback runs NetResponse_WareInfo
    /// only when the guaranteed send reports success.
    /// </summary>
    public void NetRequest_GetWearInfo(List<ulong> playerIDList)
    {
        CSMsgReqBody msg = new CSMsgReqBody();
        msg.construct(csprotoMacros.CS_REQ_GET_WEAR_INFO);
        // Caps the count at the request array size; for example, with four slots and six ids only
        // the first four are sent and iPlayerNum is 4.
        int playerCount = Math.Min(msg.stGetWearInfo.PlayerGID.Length, playerIDList.Count);

        for(int i = 0; i < playerCount; ++i)
        {
            msg.stGetWearInfo.PlayerGID[i] = playerIDList[i];
        }

        msg.stGetWearInfo.iPlayerNum = playerCount;

        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_GET_WEAR_INFO, msg, csprotoMacros.CS_RES_GET_WEAR_INFO, delegate(bool success, CNetSysEvent netEvt)
        {
            if (success)
            {
                NetResponse_WareInfo(netEvt);
            }
        });
    }

    /// <summary>
    /// For each player in the reply, replaces the cached equip list with the returned resource ids
    /// and sets the sex from the gender byte.
    /// </summary>
    bool NetResponse_WareInfo(IEvent evt)
    {
        CNetSysEvent netEvt = evt as CNetSysEvent;
        if (null != netEvt)
        {
            CSResGetWearInfo wearInfo = netEvt.mMsg.stBody.stGetWearInfo;

            for(int i = 0; i < wearInfo.iPlayerNum; ++i)
            {
                ulong player_id = wearInfo.astWearInfo[i].ullPlayerGID;
                Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(player_id);
                
                if(null != player)
                {
                    player.mEquipList.Clear();

                    for (int j = 0; j < wearInfo.astWearInfo[i].iCount; ++j)
                    {
                        player.mEquipList.Add(wearInfo.astWearInfo[i].ResID[j]);
                    }

                    player.sex = (CommonEnum.Sex)wearInfo.astWearInfo[i].bGender;
                }       
    
                // Rebuilds the avatar only for the player now being viewed, which completes the
                // wait started by UpdatePlayerAvatar.
                if(CurPlayer != null && player_id == CurPlayer.id)
                {
                    RefreshPlayer();
                }
            }            
        }

        return false;
    }

    public override void SysInitial()
    {
        base.SysInitial();
    }
    #endregion
    #region private method

    /// <summary>
    /// Destroys the previous page UI and the personal page controller's object, then instantiates
    /// the prefab for the new page; the gift page skips the destroy so it opens over the page
    /// already shown.
    /// </summary>
    private void SetActivateUI(PlayerInfoPageType page)
    {
        m_mySongPageUICtrl = null;

        if (m_ActivePageUI != null && page != PlayerInfoPageType.PAGE_GIFT)
        {
            if (m_personalPageUICtrl != null)
            {
                GameObject.Destroy(m_personalPageUICtrl.gameObject);
                m_personalPageUICtrl = null;
            }

            GameObject.Destroy(m_ActivePageUI);
        }

        if (m_pagePrefabDict.ContainsKey(page))
        {
            string prefab = m_pagePrefabDict[page];
            GameObject goPrefab = Resources.Load(prefab) as GameObject;
            if (goPrefab)
                m_ActivePageUI = Instantiate(goPrefab) as GameObject;
            // This line runs whenever the page has a table entry, including when the prefab failed
            // to load and m_ActivePageUI still holds the previous value.
            m_ActivePageUI.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the newest upload time among CurPlayer's songs in local DateTime ticks, or 0 when
    /// the list is empty.
    /// </summary>
    private long GetLastUploadTime()
    {
        long last_upload_time = 0;
        for (int i = 0; i < CurPlayer.SelfSongList.Count; ++i)
        {
            DateTime songTime = CUtility.ServerTimeToLocalTime(CurPlayer.SelfSongList[i].dwTime);
            if (songTime.Ticks > last_upload_time)
            {
                last_upload_time = songTime.Ticks;
            }
        }
        return last_upload_time;
    }

    /// <summary>
    /// Orders song entries by dwTime ascending, suitable for List.Sort.
    /// </summary>
    public class TimeCompare : IComparer<csproto.CSSongList>
    {
        public int Compare(csproto.CSSongList SongList1, csproto.CSSongList SongList2)
        {
            return SongList1.dwTime.CompareTo(SongList2.dwTime);
        }
    }

    /// <summary>
    /// Builds the page UI, then sets avatar visibility and OnPageUpdate for that page; it stops
    /// early when no page UI exists.
    /// </summary>
    private void ActivePage(PlayerInfoPageType page)
    {
        SetActivateUI(page);

        if (m_ActivePageUI == null)
            return;
        
        OnPageUpdate = null;
        switch (page)
        {
            case PlayerInfoPageType.PAGE_GIFT:
                break;
            case PlayerInfoPageType.PAGE_SOCIAL:
                ShowPlayer(false);
                // The follow list is rebuilt only once after a follow or unfollow, and only when
                // the page already has an attention list.
                if (m_needRefreshAttentionList)
                {
                    m_needRefreshAttentionList = false;
                    FansPageUICtrl fansCtrl = m_ActivePageUI.GetComponent<FansPageUICtrl>();
                    if (fansCtrl != null && fansCtrl.isHaveAttenionList())
                    {
                        m_ActivePageUI.SetActive(true);
                        fansCtrl.ResetFollowingList();
                        fansCtrl.UpdateAttentionItem();
                        fansCtrl.m_gridAttention.GetComponent<UIGrid>().Reposition();
                    }
                }
                break;
            case PlayerInfoPageType.PAGE_PERSONAL:
                ShowPlayer(true);
                // Keeps the personal controller so popularity replies can refresh it, and points
                // OnPageUpdate at its Refresh.
                m_personalPageUICtrl = m_ActivePageUI.GetComponent<PersonalPageUICtrl>();
                OnPageUpdate = m_ActivePageUI.GetComponent<PersonalPageUICtrl>().Refresh;
                break;
            case PlayerInfoPageType.PAGE_SONGINFO_MY_LOCAL:
            case PlayerInfoPageType.PAGE_SONGINFO_MY_UPLOAD:
                ShowPlayer(false);
                m_mySongPageUICtrl = m_ActivePageUI.GetComponent<MySongPageUIctrl>();
                OnPageUpdate = m_mySongPageUICtrl.Refresh;
                break;
            case PlayerInfoPageType.PAGE_SONGINFO_OTHER:
                {
                    // Stores the viewed player's newest upload time in CLastLookCache before the
                    // page opens.
                    CLastLookCache.Instance.RefreshLastLookTime(CurPlayer.id, GetLastUploadTime());
                    ShowPlayer(false);
                    OtherSongUICtrl otherSongCtrl = m_ActivePageUI.GetComponent<OtherSongUICtrl>();
                    OnPageUpdate = otherSongCtrl.Refresh;
                }
                break;
        }
    }

    /// <summary>
    /// Shows the page.
    /// </summary>
    /// <param name="uiType">UI type.</param>
    /// <param name="ReturnCallBack">Return call back. 在返回时会调用的回调</param>
    public void ShowPage(PlayerInfoPageType uiType,VoidDelegate ReturnCallBack = null)
    {
        // Leaves direct mode, so returning from the personal page later switches to the main page
        // state.
        m_bDirectShow = false;
        m_eLastActivePage = m_eActivePage;
        m_eActivePage = uiType;
        if (ReturnCallBack != null)
        {
            m_ReturnDelegateList.Add(ReturnCallBack);
        }

        NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        // The same callback is also registered with NewPersonalInfoSys, and Reclaim clears both
        // lists together.
        if (personalSys && ReturnCallBack != null)
        {
            personalSys.addReturnCallBack(ReturnCallBack);
        }

		// Outside the PlayerInfo state the page is reached by switching state; inside it the page
		// is swapped at once.
		if (CGameRoot.CurState != EStateType.PlayerInfo)
        {
            CGameRoot.SwitchToState(EStateType.PlayerInfo);
        }
        else
        {
            ActivePage(m_eActivePage);
        }
    }

    /// <summary>
    /// Sets direct mode and initialises the avatar and personal info without switching game state
    /// or building a page UI.
    /// </summary>
    public void ShowPageDirect(PlayerInfoPageType uiType)
    {
        m_bDirectShow = true;
        m_eLastActivePage = m_eActivePage;
        m_eActivePage = uiType;

        InitPlayerInfoSys();
    }

    public void HidePage()
    {
        this.SysLeave();
    }

    /// <summary>
    /// Returns the main character's model, or null when there is no main character.
    /// </summary>
    private GameObject GetMainPlayer()
    {
        CCharacter ch = CGameRoot.GetGameSystem<MainCharacter>().GetMaincharacter();

        if (ch == null)
        {
            return null;
        }
        return ch.AvatarModel;
    }

    private CCharacter GetMainChar()
    {
        return CGameRoot.GetGameSystem<MainCharacter>().GetMaincharacter();
    }

    /// <summary>
    /// 播放默认动作
    /// </summary>
    private void PlayDefaultAnimation()
    {
        // Needs CurPlayer set whenever an avatar exists, since the clip name depends on its sex.
        if (null != m_CurAvatar)
        {
            string standName = "f_stand";
            if (CurPlayer.sex == CommonEnum.Sex.Male)
            {
                standName = "m_stand";
            }
            m_CurAvatar.mAvatarModel.animation.Play(standName);
        }
    }

    public void ShowSelectPlayer()
    {
        this.m_bDirectShow = true;
        this.ShowPlayer(true);
    }

    public void ShowPlayer(bool bShow)
    {
        if (m_CurAvatar != null)
        {
            m_CurAvatar.SetAvatarVisible(bShow);
        }
    }

    GameObject LoadUIPrefab(string strPrefab)
    {
        GameObject goPrefab = Resources.Load(strPrefab) as GameObject;
        return Instantiate(goPrefab) as GameObject;
    }

    /// <summary>
    /// Runs and removes the newest return callback if any exist; otherwise non-personal pages go to
    /// the personal page, except that a gift page first plays its back control, and the personal
    /// page goes back to the social page, leaves the system or switches to the main page state.
    /// </summary>
    public void OnReturn(GameObject go)
    {				
		if (m_ReturnDelegateList.Count > 0)// 如果有返回回调
		{
		    VoidDelegate callback = m_ReturnDelegateList[m_ReturnDelegateList.Count - 1];
            callback();
			m_ReturnDelegateList.Remove(callback);
			return;
		}
		
        if (GetActivatePage() != PlayerInfoPageType.PAGE_PERSONAL)
        {
            if (GetActivatePage() == PlayerInfoPageType.PAGE_GIFT)
            {
                GiftPageUICtrl page = m_ActivePageUI.GetComponent<GiftPageUICtrl>();
                if (page != null)
                    page.m_btnBack.Play(true);
                else
                    ShowPage(PlayerInfoPageType.PAGE_PERSONAL, null);
            }
            else
                ShowPage(PlayerInfoPageType.PAGE_PERSONAL, null);
        }
        else if (IsSelf() == false && m_eLastActivePage == PlayerInfoPageType.PAGE_SOCIAL)
        {
            // After viewing another player from the social page, the local player becomes
            // CurPlayer again before that page is reopened.
            CurPlayer = CGameRoot.GetGameSystem<PlayerSys>().self;
            ShowPage(m_eLastActivePage, null);
        }
        else if (m_bDirectShow)
        {
            SysLeave();
        }
        else
        {
			CGameRoot.SwitchToState(EStateType.MainPage);
        }
    }    

    /// <summary>
    /// Resets personal info, starts the avatar update for CurPlayer, and asks for the gift list
    /// when viewing oneself; needs CurPlayer to be non-null.
    /// </summary>
    private void InitPlayerInfoSys()
    {
		NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if(personalSys)
		{
		    personalSys.initPersonalInfo();
		}

        UpdatePlayerAvatar();
        if (IsSelf())
        {            
            GiftSys giftSys = CGameRoot.GetGameSystem<GiftSys>();
            if (giftSys != null)
            {
                giftSys.NetRequest_GiftList();
            }            
        }
	}

    public override bool SysEnter()
    {
        InitPlayerInfoSys();

        return false;
    }

    /// <summary>
    /// Builds the avatar at once when the equip list is known; otherwise requests wear info, and
    /// NetResponse_WareInfo calls RefreshPlayer when that reply names CurPlayer.
    /// </summary>
    void UpdatePlayerAvatar()
    {
        if (CurPlayer.mEquipList.Count > 0)
        {
            RefreshPlayer();
        }
        else
        {
            List<ulong> request = new List<ulong>();
            request.Add(CurPlayer.id);
            NetRequest_GetWearInfo(request);
        }
    }

    public override void SysUpdate()
    {
        base.SysUpdate();
    }

    /// <summary>
    /// Destroys the NewPersonalInfoSys prefab instance; Reclaim calls HideUI first, then this.
    /// </summary>
    private void ClearUI()
    {
		NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if(personalSys && personalSys.m_prefabIntance)
		{
			DestroyObject(personalSys.m_prefabIntance);
		}		
    }

    private void HideUI()
    {
		NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
		if(personalSys && personalSys.m_prefabIntance)
		{
			personalSys.m_prefabIntance.SetActive(false);
		}
    }
    /// <summary>
    /// Destroys the avatar model, avatar root and camera and leaves direct mode, but, unlike
    /// Reclaim, keeps return callbacks, OnPageUpdate and the personal UI.
    /// </summary>
    public void destoryAvatar()
    {
        if(m_CurAvatar!=null && m_CurAvatar.mAvatarModel != null)
        {
            Destroy(m_CurAvatar.mAvatarModel);
        }
        m_CurAvatar = null;
        #region ResetView
        m_bDirectShow = false;
        if (m_AvatarRoot != null)
            Destroy(m_AvatarRoot);
        if (m_AvatarCameraObj!=null)
        {
            Destroy(m_AvatarCameraObj);
            m_AvatarCameraObj = null;
        }
        #endregion
    }
    /// <summary>
    /// Reclaim resources, like the avatar, its camera and the return callbacks
    /// </summary>
	private void Reclaim()
	{
        // Same teardown as destoryAvatar, followed by clearing both return callback lists and
        // OnPageUpdate and removing the personal info UI.
        if (m_CurAvatar != null && m_CurAvatar.mAvatarModel != null)
            Destroy(m_CurAvatar.mAvatarModel);
		m_CurAvatar = null;
		
		if(m_AvatarCameraObj!=null)
		{
			Destroy(m_AvatarCameraObj);
			m_AvatarCameraObj = null;
        }
        m_bDirectShow = false;
        #region ResetView
        if (m_AvatarRoot != null)
            Destroy(m_AvatarRoot);

        NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalSys)
        {
            personalSys.clearReturnDelegate();
        }
        m_ReturnDelegateList.Clear();

        OnPageUpdate = null;

        HideUI();
        ClearUI();
        #endregion
    }

	public override void SysLeave()
	{
        Reclaim();
    }

    public override void SysLastLeave()
	{   
    }

    /// <summary>
    /// Runs after StreamMediaSys reports the delete; it removes the song from the upload list, the
    /// leading list and the detail cache, notifies LocalSongSys, and fires E_SongDetailEvent so
    /// song pages redraw.
    /// </summary>
    private void DeleteFileCallBack(bool bSucess, ulong ullGID)
    {
        if (CurPlayer == null)
        {
            return;
        }
        for (int i = 0; i < CurPlayer.SelfSongList.Count; ++i)
        {
            if (ullGID == CurPlayer.SelfSongList[i].ullSongGID)
            {
                CurPlayer.SelfSongList.RemoveAt(i);
            }
        }

        CurPlayer.LeadingSongList.Remove(ullGID);

        if (CurPlayer.SelfSongDetail.ContainsKey(ullGID))
        {
            CurPlayer.SelfSongDetail.Remove(ullGID);
        }

        CGameRoot.GetGameSystem<LocalSongSys>().NotifyUploadSongDelete(ullGID);

        TriggerEvent(EEventType.E_SongDetailEvent, CurPlayer, null);
    }

    /// <summary>
    /// Deletes the song at the given index of CurPlayer's upload list; out-of-range indexes do
    /// nothing, and local lists change only in DeleteFileCallBack.
    /// </summary>
    public void RemoveSelfSong(int nIndex)
    {
        if (CurPlayer == null)
        {
            return;
        }
        if (nIndex >= 0 && nIndex < CurPlayer.SelfSongList.Count)
        {
            ulong ulSongID = CurPlayer.SelfSongList[nIndex].ullSongGID;
            CGameRoot.GetGameSystem<StreamMediaSys>().DeleteFile(ulSongID, DeleteFileCallBack);
        }
    }

    /// <summary>
    /// Looks up each equipped resource in the avatar config table; the first record that says male
    /// or female decides, and an empty or unmatched list gives Unknown.
    /// </summary>
    public CommonEnum.Sex GetSexFromAvatarID(Player player)
    {
        CRecordMgrSys RecordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();

        for (int i = 0; i < player.mEquipList.Count; ++i)
        {
            ResTable.AvatarConfig_Client info = RecordSys.GetRecord<ResTable.AvatarConfig_Client>(CRecordMgrSys.cIdxAvatar, player.mEquipList[i]);
            if (null != info)
            {
                if ((byte)CommonEnum.Sex.Male == info.bSex)
                {
                    return CommonEnum.Sex.Male;
                }
                else if ((byte)CommonEnum.Sex.Female == info.bSex)
                {
                    return CommonEnum.Sex.Female;
                }
            }
        }

        return CommonEnum.Sex.Unknown;
    }

     /// <summary>
     /// Captures the player id when an avatar load starts, so the load callback can tell whether
     /// the viewed player changed meanwhile.
     /// </summary>
     class CPlayerInfoAvatar
    {
        private CPlayerInfoSys mSys;
        public ulong PlayerId;

        public CPlayerInfoAvatar(CPlayerInfoSys playerInfSys)
        {
            PlayerId = playerInfSys.CurPlayer.id;
            mSys = playerInfSys;
        }

        public void DLoadAvatarCallBack(CLoadReqList loadReqList)
        {
            // Finishes the load only if the viewed player is still the one captured, so a slow
            // load for an earlier player never replaces the current avatar.
            if (PlayerId == CGameRoot.GetGameSystem<CPlayerInfoSys>().CurPlayer.id)
            {
                mSys.LoadAvatar();
            }
        }

    }

    /// <summary>
    /// When 1, the avatar camera gets depth 13; any other value gives depth 0.
    /// </summary>
    public static int mCameraContext = 0;

    /// <summary>
    /// Builds the avatar model, moves it onto layer 11, creates a camera that renders only that
    /// layer, places the model in front of it, plays a standing clip by sex, and shows or hides it
    /// for the current page.
    /// </summary>
    private void LoadAvatar()
    {
        if (null == m_CurAvatar)
        {
            return;
        }

        m_CurAvatar.DestoryAvatar();
        m_CurAvatar.CreateAvatar();
        m_CurAvatar.SetLayout(11);        
        

        // The camera is created once and reused across loads until destoryAvatar or Reclaim
        // destroys it.
        if (m_AvatarCameraObj == null)
        {
            m_AvatarCameraObj = new GameObject();
            m_AvatarCameraObj.name = "PlayerInfo Avatar Camera";

            Camera cam = m_AvatarCameraObj.AddComponent<Camera>();
            m_AvatarCameraObj.transform.position = Vector3.zero;

            // With no clear and a culling mask of layer 11 only, this camera draws the avatar over
            // whatever earlier cameras have already rendered.
            cam.clearFlags = CameraClearFlags.Nothing;
            cam.cullingMask = (1 << 11);
            cam.transform.position = Vector3.zero;
            cam.transform.localEulerAngles = new Vector3(8.816843f, 0f, 0f);
            cam.fieldOfView = 30;
            cam.depth = 0;

        }

        Camera avatarCam = m_AvatarCameraObj.GetComponent<Camera>();
        if (mCameraContext == 1)
        {
            avatarCam.depth = 13;
        }
        else
        {
            avatarCam.depth = 0;
        }

        // Parenting to the camera with a fixed local offset keeps the model framed at the same
        // spot in its view.
        m_CurAvatar.mAvatarModel.transform.parent = m_AvatarCameraObj.transform;
        m_CurAvatar.mAvatarModel.transform.localPosition = new Vector3(0.7334922f, -0.9652632f, 4.078209f);
        m_CurAvatar.mAvatarModel.transform.localEulerAngles = new Vector3(0, -172, 0);
        m_CurAvatar.mAvatarModel.AddComponent<ActorRorate>();
        
        if (CurPlayer.sex == CommonEnum.Sex.Female)
        {

            CAnimLoadSys animSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
            // The clip is loaded and added under its own name before Play is called with that
            // name.
            AnimationClip clipFsit = animSys.LoadAnim("animation/interactive/f_stand");
            m_CurAvatar.mAvatarModel.animation.AddClip(clipFsit, clipFsit.name);
            m_CurAvatar.mAvatarModel.animation.Play("f_stand");
        }
        else
        {
            CAnimLoadSys animSys = CGameRoot.GetGameSystem<CAnimLoadSys>();            
            AnimationClip clipFsit = animSys.LoadAnim("animation/interactive/m_stand");
            m_CurAvatar.mAvatarModel.animation.AddClip(clipFsit, clipFsit.name);
            m_CurAvatar.mAvatarModel.animation.Play("m_stand");
        }

        // 显示玩家
        if (m_eActivePage == PlayerInfoPageType.PAGE_SONGINFO_MY_LOCAL ||
            m_eActivePage == PlayerInfoPageType.PAGE_SONGINFO_MY_UPLOAD ||
            m_eActivePage == PlayerInfoPageType.PAGE_SONGINFO_OTHER)
        {
            ShowPlayer(false);
        }
        else
        {
            ShowPlayer(true);
        }		
    }

    public void RefreshPlayer()
    {
        RefreshPlayerImpl();
    }

    /// <summary>
    /// Does nothing without an equip list; otherwise destroys the old model, creates a new avatar
    /// from sex and equip list, and starts an asynchronous load that finishes in LoadAvatar.
    /// </summary>
    private void RefreshPlayerImpl()
    {
        if (0 == CurPlayer.mEquipList.Count)
        {
            return;
        }

        if (m_CurAvatar != null && m_CurAvatar.mAvatarModel != null)
            Destroy(m_CurAvatar.mAvatarModel);
        m_CurAvatar = new CAvatar((int)CurPlayer.sex, CurPlayer.mEquipList);
        try
        {
            CPlayerInfoAvatar playerInfAvatar = new CPlayerInfoAvatar(this);
            m_CurAvatar.LoadAvatar(playerInfAvatar.DLoadAvatarCallBack);
        }
        catch (Exception e)
        {
            if (m_CurAvatar.mAvatarModel != null)
                Destroy(m_CurAvatar.mAvatarModel);
            m_CurAvatar = null;
            Debug.LogError(e.ToString());
        }
    }

    private void ExpendUploadSpaceCallBack(EBuyPropDlgBtnType btnType)
    {
        if (btnType == EBuyPropDlgBtnType.Yes)
        {
            NetRequest_ExpendUploadSong();
        }
    }

    /// <summary>
    /// Price grows with the current upload limit: 0 gives 10, and a limit of 25 gives 25/10 = 2,
    /// squared 4, times 10 = 40.
    /// </summary>
    public void ExpendUploadSpace()
    {
        if (CurPlayer == null)
        {
            return;
        }
        Player player = CGameRoot.GetGameSystem<CPlayerInfoSys>().CurPlayer;
        int uploadSongNumLimit = player.wUploadSongNumLimit;
        int price = 10;
        if(0 < uploadSongNumLimit)
        {
            price = uploadSongNumLimit / 10;
            price *= price;
            price *= 10;
        }

        CGameRoot.GetGameSystem<BuyPropDlgSys>().ShowDlg("确定购买一个上传位？", price, ExpendUploadSpaceCallBack);
    }

    private void ExpendLeadingSongCallback(EBuyPropDlgBtnType btnType)
    {
        if (btnType == EBuyPropDlgBtnType.Yes)
        {
            NetRequest_ExpendLeadingSong();
        }
    }

    /// <summary>
    /// Cost steps up every five leading slots: 0 gives 10, 3 gives (3/5 + 1) × 100 = 100, and 7
    /// gives (7/5 + 1) × 100 = 200.
    /// </summary>
    public void ExpendLeadingSong()
    {
        if (CurPlayer == null)
        {
            return;
        }

        int leadingSongNumLimit = CurPlayer.wLeadingSongNumLimit;
        int cost = 10;
        if(0 < leadingSongNumLimit)
        {
            cost= leadingSongNumLimit / 5 + 1;
            cost *= 100;
        }

        // The purchase dialog opens only when BuyTokenSys reports enough diamonds for the cost.
        if (BuyTokenSys.CheckEnoughDiamond(cost))
        {
            CGameRoot.GetGameSystem<BuyPropDlgSys>().ShowDlg("确定购买一个主打位？", cost, ExpendLeadingSongCallback);
        }
    }
#endregion
}
