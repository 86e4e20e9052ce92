/*
 * Drives a song detail screen for one singer's song, with an info page and a comment page inside a
 * single prefab. ShowCompositionInfo or ShowComment stores the IDs in m_stBaseData and switches to
 * the CompositionInfo state. SysEnter then builds the UI, wires the buttons, and either requests
 * the song detail and like ranking or loads the comments, depending on m_eEnterPage. Network
 * replies fill m_stSongInfo and push data into CompositionInfoCtrl, and SysLeave destroys the UI.
 * The base data is exposed through IFootprintSys, so Footprint can cache this screen before
 * jumping elsewhere (singing, a liker's profile) and restore it afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ResTable;
using UnityEngine;
using csproto;

public class CompositionInfoSys : CGameSystem, IFootprintSys
{
    /// <summary>
    /// None is held only between SysLeave and the next SysEnter.
    /// </summary>
    private enum CompositionPage
    {
        None = 0,
        Info,
        Comment
    };
    /// <summary>
    /// m_eCurPage is the page shown now; m_eEnterPage is the page SysEnter opens. SysLeave resets
    /// m_eEnterPage to Info, so only the entry right after ShowComment opens on comments.
    /// </summary>
    private CompositionPage m_eCurPage = CompositionPage.None;
    private CompositionPage m_eEnterPage = CompositionPage.Info;

    private const string strPerfabPath = "UI/CompositionInfo/CompositionInfo";

    /// <summary>
    /// Minimum number of seconds between two comment sends, measured from m_dtLastSendComment. That
    /// field starts at the default DateTime, so the first send always passes the interval test.
    /// </summary>
    private const int SEND_COMMENT_LAST = 3;//发送间隔

    private CompositionInfoCtrl m_CompositionInfoCtrl;
    /// <summary>
    /// Filled by the song detail reply. Sing, share, play and download read it, and ShowComment
    /// clears it to null.
    /// </summary>
    private csproto.CSSongInfo m_stSongInfo;
    private DateTime m_dtLastSendComment;

    /// <summary>
    /// A struct, so GetBaseData boxes a copy. Changes made to the returned object do not reach
    /// m_stBaseData.
    /// </summary>
    public struct CompositionInfoSysBaseData : ISysBaseData
    {
        public ulong m_dwSingerID;
        public int m_nSingerLevel;
        public ulong m_dwSongID;

        public void CLear()
        {
            m_dwSingerID = 0;
            m_nSingerLevel = 0;
            m_dwSongID = 0;
        }
    }
    private CompositionInfoSysBaseData m_stBaseData = new CompositionInfoSysBaseData();

    private bool m_bSysActive = false;
    public override bool SysEnter()
    {
        m_bSysActive = true;
        // A new prefab instance is created on every entry, and SysLeave destroys it.
        GameObject kPrefab = (GameObject)Resources.Load(strPerfabPath, typeof(GameObject));
        GameObject goUIObject = (GameObject)GameObject.Instantiate(kPrefab);
        m_CompositionInfoCtrl = goUIObject.GetComponentInChildren<CompositionInfoCtrl>();
        // Both pages start hidden. ShowInfo or the comment reply turns one of them on once data
        // arrives.
        m_CompositionInfoCtrl.m_Spt_Info.gameObject.SetActive(false);
        m_CompositionInfoCtrl.m_Wgt_Comment.gameObject.SetActive(false);

        ListenAllEvent();

        if (m_eEnterPage == CompositionPage.Info)
        {
            // A zero singer or song ID skips both requests, which leaves the info page hidden.
            if (m_stBaseData.m_dwSingerID != 0 && m_stBaseData.m_dwSongID != 0)
            {
                ReqCompositionInfo();
                ReqLikeRank();
            }
        }
        else if (m_eEnterPage == CompositionPage.Comment)
        {
            // A null click is passed because the handler does not use its argument.
            OnBtnClick_Comment(null);
        }

        // m_eCurPage is set before any reply arrives. The comment reply sets it again when it
        // lands.
        m_eCurPage = m_eEnterPage;
        return false;
    }

    public override void SysLeave()
    {
        m_bSysActive = false;
        if (m_CompositionInfoCtrl != null)
        {
            m_CompositionInfoCtrl.ReleaseTexture();
            UnityEngine.Object.Destroy(m_CompositionInfoCtrl.gameObject);
            m_CompositionInfoCtrl = null;
        }
        m_eEnterPage = CompositionPage.Info;
        m_eCurPage = CompositionPage.None;
    }

    /// <summary>
    /// The like-rank reply is routed here because ReqLikeRank sends through NetSys.SendMsg with no
    /// callback.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[] {
            new SEventData(csprotoMacros.CS_RES_SONG_LIKE_RANK, new DGameEventHandle(OnNetResponse_LikeRank))
        };
    }

    public ISysBaseData GetBaseData()
    {
        return m_stBaseData;
    }

    public void SetBaseData(ISysBaseData stData)
    {
        // Throws InvalidCastException if any other ISysBaseData type is passed in.
        m_stBaseData = (CompositionInfoSysBaseData)stData;
    }

    public void ShowCompositionInfo(ulong dwSingerID, int nSingerLevel, ulong dwSongID )
    {
        // These fields must be set before the state switch, because SysEnter reads them to decide
        // what to request.
        m_stBaseData.m_dwSingerID = dwSingerID;
        m_stBaseData.m_nSingerLevel = nSingerLevel;
        m_stBaseData.m_dwSongID = dwSongID;
        CGameRoot.SwitchToState(EStateType.CompositionInfo);
    }
    
    public void ShowComment(ulong dwSongGID)
    {
        // Clears the singer ID and level and the cached detail, so the comment page runs on the
        // song ID alone.
        m_stBaseData.CLear();
        m_stSongInfo = null;
        m_stBaseData.m_dwSongID = dwSongGID;
        m_eEnterPage = CompositionPage.Comment;

        Footprint.CacheSysData(null);
        CGameRoot.SwitchToState(EStateType.CompositionInfo);
    }

    private void ReqCompositionInfo()
    {
        var netMsgReq = new CSMsgReqBody();
        netMsgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL);
        // Asks for exactly one song: a count of 1, with the ID in slot 0.
        netMsgReq.stSongDetail.bCount = 1;
        netMsgReq.stSongDetail.SongGIDList[0] = m_stBaseData.m_dwSongID;
        netMsgReq.stSongDetail.ullPlayerGID = m_stBaseData.m_dwSingerID;

        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_SONG_DETAIL, netMsgReq, csprotoMacros.CS_RES_HOMEPAGE_SONG_DETAIL, (bool success, CNetSysEvent netEvt) =>
          {
              // Transport failure, a missing detail block, and a zero count all show the same
              // dialog. Its button runs the Return handler, which on the Info page leaves through
              // Footprint.
              if (!success || netEvt.mMsg.stBody.stSongDetail == null || netEvt.mMsg.stBody.stSongDetail.bCount == 0)
              {
                  //弹窗提示
                  msgBox.ShowOK("提示", "无法拉取歌曲详情信息", (EMsgBoxBtnType btnType, bool hideByCode) =>
                  {
                      OnBtnClick_Info_Return(null);
                  });
              }
              else
              {
                  // Only the first returned entry is used, matching the single-song request.
                  m_stSongInfo = netEvt.mMsg.stBody.stSongDetail.astSongInfo[0];

                 ShowInfo();
              }
          }
        );
    }

    private void ReqLikeRank()
    {
        var netMsgReq = new CSMsgReqBody();
        netMsgReq.construct(csprotoMacros.CS_REQ_SONG_LIKE_RANK);
        netMsgReq.stSongLikeRank.ullPlayerGID = m_stBaseData.m_dwSingerID;
        netMsgReq.stSongLikeRank.ullSongGID = m_stBaseData.m_dwSongID;
        NetSys.SendMsg(netMsgReq, csprotoMacros.CS_REQ_SONG_LIKE_RANK);
    }

    private bool OnNetResponse_LikeRank(IEvent evt)
    {
        // Replies that arrive after SysLeave are dropped, because the controller has been
        // destroyed by then.
        if(!m_bSysActive)
        {
            return false;
        }

        CNetSysEvent kEvent = evt as CNetSysEvent;
        List<csproto.CSSongLikeRankData> likeRankList = new List<CSSongLikeRankData>();
        // Copies the first dwPlayerNum entries out of the fixed-size array.
        for (int index = 0; index < kEvent.mMsg.stBody.stSongLikeRank.dwPlayerNum; index ++)
        {
            likeRankList.Add(kEvent.mMsg.stBody.stSongLikeRank.astLikeRankData[index]);
        }
        // Sorts by dwValue in descending order. For example, values 5, 9, 2 become 9, 5, 2.
        // List.Sort is unstable, so equal values keep no set order.
        likeRankList.Sort((CSSongLikeRankData data1, CSSongLikeRankData data2) =>
            {
                if (data1.dwValue > data2.dwValue)
                {
                    return -1;
                }
                else if (data1.dwValue == data2.dwValue)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        );

        m_CompositionInfoCtrl.SetLikeRank(ref likeRankList, this);
        return false;
    }

    void ListenAllEvent()
    {
        // Wiring is repeated on every entry because each entry creates a new controller instance.
        if(m_CompositionInfoCtrl == null)
        {
            return;
        }
        m_CompositionInfoCtrl.m_Btn_Return.onClick = OnBtnClick_Info_Return;
        m_CompositionInfoCtrl.m_EL_Btn_Foller.onClick = OnBtnClick_Follor;
        m_CompositionInfoCtrl.m_EL_Btn_Sing.onClick = OnBtnClick_Sing;
        m_CompositionInfoCtrl.m_EL_Btn_Share.onClick = OnBtnClick_Share;
        m_CompositionInfoCtrl.m_EL_Btn_Comment.onClick = OnBtnClick_Comment;
        m_CompositionInfoCtrl.m_EL_Btn_Play.onClick = OnBtnClick_Play;
        m_CompositionInfoCtrl.m_EL_Com_Send.onClick = OnBtnClick_Com_Send;
    }

    public void GetCommentHeadIconForUICtrl(ulong dwPlayerID, string strUrl)
    {
        CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.CompositionInfo, dwPlayerID, strUrl,
            delegate(Texture2D HeadIcon)
            {       
                // The icon loads asynchronously and may finish after SysLeave has set the
                // controller to null, so the null check skips the update.
                if (m_CompositionInfoCtrl != null)  // 这个回调可能晚于界面关闭之后发生 如果界面已经被关闭那么应该设置 m_CompositionInfoCtrl = null;
                {
                    m_CompositionInfoCtrl.SetCommentHeadIcon(dwPlayerID, HeadIcon);
                }
            }
        );
    }

    private void OnBtnClick_Info_Return(GameObject click)
    {
        // On the Info page, Return leaves the screen through Footprint.
        if (m_eCurPage == CompositionPage.Info)
        {
            CGameRoot.SwitchToState(Footprint.Return());
        }
        else if (m_eCurPage == CompositionPage.Comment)
        {
            // If the screen was opened straight onto comments, it also leaves through Footprint.
            // In either case the info page is then shown and m_eCurPage becomes Info.
            if (m_eEnterPage == CompositionPage.Comment)
            {
                CGameRoot.SwitchToState(Footprint.Return());
            }
            if (m_CompositionInfoCtrl)
            {
                m_CompositionInfoCtrl.m_Spt_Info.gameObject.SetActive(true);
                m_CompositionInfoCtrl.m_Wgt_Comment.gameObject.SetActive(false);
            }
            m_eCurPage = CompositionPage.Info;
        }
    }

    private void OnBtnClick_Follor(GameObject click)
    {
        // The follow state is read from the label text. These strings must match the ones ShowInfo
        // and the callbacks write, and any other text makes the click do nothing.
        if (m_CompositionInfoCtrl.m_Lab_Follor.text == "加好友")
        {
            var netMsgReq = new CSMsgReqBody();
            netMsgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER);
            netMsgReq.stFollowPlayer.ullPlayerGID = m_stBaseData.m_dwSingerID;
            ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER, netMsgReq, csprotoMacros.CS_RES_HOMEPAGE_FOLLOW_PLAYER, (bool success, CNetSysEvent netEvt) =>
                {
                    // The UI changes only on success. A failed follow leaves the label unchanged.
                    if (success)
                    {
                        m_CompositionInfoCtrl.m_Spt_Follor.gameObject.SetActive(true);
                        m_CompositionInfoCtrl.m_Spt_Unfollor.gameObject.SetActive(false);
                        m_CompositionInfoCtrl.m_Lab_Follor.text = "已是好友";
                    }
                }
            );
        }
        else if (m_CompositionInfoCtrl.m_Lab_Follor.text == "已是好友")
        {
            var netMsgReq = new CSMsgReqBody();
            netMsgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER);
            netMsgReq.stUnFollowPlayer.ullPlayerGID = m_stBaseData.m_dwSingerID;
            ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER, netMsgReq, csprotoMacros.CS_RES_HOMEPAGE_UNFOLLOW_PLAYER, (bool success, CNetSysEvent netEvt) =>
                {
                    if (success)
                    {
                        m_CompositionInfoCtrl.m_Spt_Follor.gameObject.SetActive(false);
                        m_CompositionInfoCtrl.m_Spt_Unfollor.gameObject.SetActive(true);
                        m_CompositionInfoCtrl.m_Lab_Follor.text = "加好友";
                    }
                }
            );
        }
    }

    private void OnBtnClick_Sing(GameObject click)
    {
        // Needs m_stSongInfo to be loaded. The screen is cached in Footprint before the switch so
        // it can be restored on return.
        CGameRoot.GetGameSystem<SelectSongSys>().lastSelectSongID = (uint)m_stSongInfo.iSongResID;
        Footprint.CacheSysData(this);
        CGameRoot.SwitchToState(EStateType.SongDetail);
    }

    private void OnBtnClick_Share(GameObject click)
    {
        CGameRoot.GetGameSystem<CShareSys>().ShareMusic(m_stBaseData.m_dwSongID, m_stBaseData.m_dwSingerID, (ulong dwOwnerID, ulong dwSongGID) =>
            {
                // Counts the share only if this screen is still active and still showing the same
                // singer and song. The count is raised locally, not fetched again.
                if (m_bSysActive && m_stBaseData.m_dwSingerID == dwOwnerID && m_stBaseData.m_dwSongID == dwSongGID)
                {
                    m_stSongInfo.dwShareNum++;
                    m_CompositionInfoCtrl.m_Lab_Share.text = "分享(" + m_stSongInfo.dwShareNum.ToString() + ")";
                }
            }
        );
    }

    private void OnBtnClick_Comment(GameObject click)
    {
        var netMsgReq = new CSMsgReqBody();
        netMsgReq.construct(csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT);
        netMsgReq.stGetSongComment.ullSongGID = m_stBaseData.m_dwSongID;
        // A guaranteed send, so the callback also runs when the request fails. Only success
        // changes the page.
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT, netMsgReq, csprotoMacros.CS_RES_HOMEPAGE_GET_SONG_COMMENT, (bool success, CNetSysEvent netEvt) =>
            {
                if (success)
                {
                    // Drops a reply for a different song, such as one that arrives after the
                    // screen has switched songs.
                    if (netEvt.mMsg.stBody.stGetSongComment.ullSongGID != m_stBaseData.m_dwSongID)
                    {
                        return;
                    }
                    List<CSCommentDetail> commentList = new List<CSCommentDetail>();
                    // Copies the first bCount comments from the fixed array.
                    for (int index = 0; index < netEvt.mMsg.stBody.stGetSongComment.bCount; index++)
                    {
                        commentList.Add(netEvt.mMsg.stBody.stGetSongComment.astComment[index]);
                    }
                    // The page switches only once comment data has arrived.
                    m_CompositionInfoCtrl.m_Wgt_Comment.gameObject.SetActive(true);
                    m_CompositionInfoCtrl.m_Spt_Info.gameObject.SetActive(false);
                    m_CompositionInfoCtrl.SetComment(ref commentList);
                    m_eCurPage = CompositionPage.Comment;
                }
            }
        );
    }

    private void OnBtnClick_Play(GameObject click)
    {
        // Looks up or creates the singer's cached WebSongInfo keyed by song ID, then overwrites
        // its songInfo with the current detail. When playback ends, the callback switches back to
        // this state.
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_stBaseData.m_dwSingerID);
        WebSongInfo webSongInfo = null;
        if (player.SelfSongDetail.ContainsKey(m_stBaseData.m_dwSongID))
        {
            webSongInfo = player.SelfSongDetail[m_stBaseData.m_dwSongID];
        }
        else
        {
            webSongInfo = new WebSongInfo();
            player.SelfSongDetail[m_stBaseData.m_dwSongID] = webSongInfo;
        }
        webSongInfo.songInfo = m_stSongInfo;
        CGameRoot.GetGameSystem<CSoundPlayBack>().PlayBack(webSongInfo, m_stBaseData.m_dwSingerID, () =>
            {
                CGameRoot.SwitchToState(EStateType.CompositionInfo);
            }
        );
    }

    private void OnBtnClick_Com_Send(GameObject click)
    {
        // The checks run in order: empty input, then the interval, then length over 40 characters.
        // Example: a send at 0 s followed by an attempt at 2 s is rejected, since 2 < 3.
        if (string.IsNullOrEmpty(m_CompositionInfoCtrl.m_Inp_Com_Input.value))
        {
            msgBox.ShowOK("提示", "发言内容不可为空", null);
            return;
        }
        TimeSpan span = DateTime.Now - m_dtLastSendComment;
        if (span.TotalSeconds < SEND_COMMENT_LAST)
        {
            msgBox.ShowOK("提示", "您发送得太频繁了，请休息一会再来", null);
            return;
        }
        if (m_CompositionInfoCtrl.m_Inp_Com_Input.value.Length > 40)
        {
            msgBox.ShowOK("提示", "发言字数太多，请删除一些再发", null);
            return;
        }
        // The timestamp is set only after every check passes, so rejected attempts do not restart
        // the interval. A send that later fails still counts.
        m_dtLastSendComment = DateTime.Now;

        var msgBody = new CSMsgReqBody();
        msgBody.construct(csprotoMacros.CS_REQ_HOMEPAGE_WRITE_SONG_COMMENT);
        msgBody.stWriteSongComment.ullSongGID = m_stBaseData.m_dwSongID;
        msgBody.stWriteSongComment.ullGIDA = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        msgBody.stWriteSongComment.ullGIDB = m_stBaseData.m_dwSingerID;
        // Sends resource ID 0 when no song detail was loaded, as on a comment-only entry.
        msgBody.stWriteSongComment.dwSongResID = m_stSongInfo != null ? (uint)m_stSongInfo.iSongResID : 0;
        CUtility.StringToTdrBytes(msgBody.stWriteSongComment.szContent, m_CompositionInfoCtrl.m_Inp_Com_Input.value);
        ReConnectSys.SendGuaranteedMsg((int)csprotoMacros.CS_REQ_HOMEPAGE_WRITE_SONG_COMMENT, msgBody, (int)csprotoMacros.CS_RES_HOMEPAGE_WRITE_SONG_COMMENT, (bool success, CNetSysEvent netEvt) =>
            {
                if (!success)
                {
                    msgBox.ShowOK("提示", "评论失败", null);
                    return;
                }
                // A nonzero dwResult is treated as failure, with the same message as a transport
                // failure.
                CSResWriteSongComment result = netEvt.mMsg.stBody.stWriteSongComment;
                if (result.dwResult != 0)
                {
                    msgBox.ShowOK("提示", "评论失败", null);
                    return;
                }
                // The new comment is built locally from the request's fields and the current time,
                // converted to server time. Only the index comes from the server, so the list is
                // not fetched again.
                CSCommentDetail comment = new CSCommentDetail();
                comment.ullGIDA = msgBody.stWriteSongComment.ullGIDA;
                comment.ullGIDB = msgBody.stWriteSongComment.ullGIDB;
                comment.dwTime = CUtility.LocalTimeToServerTime(DateTime.Now);
                CUtility.StringToTdrBytes(comment.szContent, m_CompositionInfoCtrl.m_Inp_Com_Input.value);
                comment.dwIndex = result.dwIndex;
                m_CompositionInfoCtrl.AddComment(ref comment);
                // The input is cleared only after its text has been copied into the local comment.
                m_CompositionInfoCtrl.m_Inp_Com_Input.value = string.Empty;
                // The comment counter is updated only when song detail is loaded.
                if (m_stSongInfo != null)
                {
                    m_stSongInfo.dwCommentNum++;
                    m_CompositionInfoCtrl.m_Lab_Comment.text = "评论(" + m_stSongInfo.dwCommentNum.ToString() + ")";
                }
            }
        );
    }

    /// <summary>
    /// Uses the same cache lookup as OnBtnClick_Play. The progress coroutine starts only when
    /// Download returns true.
    /// </summary>
    private void DownloadSong()
    {
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_stBaseData.m_dwSingerID);
        WebSongInfo webSongInfo = null;
        if (player.SelfSongDetail.ContainsKey(m_stBaseData.m_dwSongID))
        {
            webSongInfo = player.SelfSongDetail[m_stBaseData.m_dwSongID];
        }
        else
        {
            webSongInfo = new WebSongInfo();
            player.SelfSongDetail[m_stBaseData.m_dwSongID] = webSongInfo;
        }
        webSongInfo.songInfo = m_stSongInfo;
        if (webSongInfo.Download())
        {
            StartCoroutine(UpdateDowning(webSongInfo));
        }
    }

    /// <summary>
    /// Shows a mask and updates its percent once per frame. Progress is truncated: 0.456 becomes
    /// 45. After the download, a failure shows a dialog, and a success starts playback only if
    /// LocalSongSys reports the song as cached.
    /// </summary>
    private IEnumerator UpdateDowning(WebSongInfo webSongInfo)
    {
        CMaskSys maskSys = CGameRoot.GetGameSystem<CMaskSys>();
        maskSys.ShowMask(1);
        while (webSongInfo.IsDownloading)
        {
            int nPer = (int)(webSongInfo.progress * 100f);
            maskSys.SetPercent(nPer);
            yield return null;
        }
        maskSys.HideMask();

        if (!webSongInfo.IsDownloadSucess)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "下载失败！", null);
            yield break;
        }

        if (CGameRoot.GetGameSystem<LocalSongSys>().IsLocalCached(m_stBaseData.m_dwSongID))
        {
            OnBtnClick_Play(null);
        }
    }

    private void ShowInfo()
    {
        // The detail reply can arrive after SysLeave, when the controller is already gone.
        if (m_CompositionInfoCtrl == null)
        {
            return;
        }

        HeadCtrl headCtrl = PrefabHelper.Find<HeadCtrl>(m_CompositionInfoCtrl.m_Wgt_Head.gameObject);
        headCtrl.SetCurFootPrintSys(this);
        PlayerPlatformInfo.Instance.Set(EIconPoolType.CompositionInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_stBaseData.m_dwSingerID), m_CompositionInfoCtrl.m_Lab_SingerName, headCtrl.m_Txt_Icon, headCtrl);

        // The follow button is hidden on the viewer's own song. Otherwise its state comes from
        // whether the singer is in the PlayerSys fans list.
        if (m_stBaseData.m_dwSingerID == CGameRoot.GetGameSystem<PlayerSys>().self.id)
        {
            m_CompositionInfoCtrl.m_Btn_Foller.gameObject.SetActive(false);
        }
        else
        {
            m_CompositionInfoCtrl.m_Btn_Foller.gameObject.SetActive(true);
            if (CGameRoot.GetGameSystem<PlayerSys>().fans.Contains(CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_stBaseData.m_dwSingerID)))
            {
                m_CompositionInfoCtrl.m_Spt_Follor.gameObject.SetActive(true);
                m_CompositionInfoCtrl.m_Spt_Unfollor.gameObject.SetActive(false);
                m_CompositionInfoCtrl.m_Lab_Follor.text = "已是好友";
            }
            else
            {
                m_CompositionInfoCtrl.m_Spt_Follor.gameObject.SetActive(false);
                m_CompositionInfoCtrl.m_Spt_Unfollor.gameObject.SetActive(true);
                m_CompositionInfoCtrl.m_Lab_Follor.text = "加好友";
            }
        }

        m_CompositionInfoCtrl.m_Lab_SingerLevel.text = "Lv." + m_stBaseData.m_nSingerLevel.ToString();
        Song_Client songRecord = RecordSys.GetRecord<Song_Client>(6, m_stSongInfo.iSongResID);
        // If no record is found, the song name label keeps its previous text.
        if (songRecord != null)
        {
            m_CompositionInfoCtrl.m_Lab_SongName.text = CUtility.TdrBytesToString(songRecord.szSongName);
        }
        DateTime uploadTime = CUtility.ServerTimeToLocalTime(m_stSongInfo.dwUploadTime);
        // Year, month and day are joined with hyphens and no zero padding, so single-digit months
        // and days show one digit.
        m_CompositionInfoCtrl.m_Lab_SongUploadTime.text = uploadTime.Year.ToString() + "-" + uploadTime.Month.ToString() + "-" + uploadTime.Day.ToString();
        m_CompositionInfoCtrl.m_Lab_Listen.text = m_stSongInfo.dwDownloadNum.ToString();
        m_CompositionInfoCtrl.m_Lab_Hot.text = m_stSongInfo.ullLikeNum.ToString();
        m_CompositionInfoCtrl.m_Lab_Egg.text = m_stSongInfo.ullDisLikeNum.ToString();
        m_CompositionInfoCtrl.SetSongGrade(m_stSongInfo.iGrade);
        m_CompositionInfoCtrl.m_Lab_Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.SumScore, m_stSongInfo.iScore);
        m_CompositionInfoCtrl.m_Lab_Share.text = "分享(" + m_stSongInfo.dwShareNum.ToString() + ")";
        m_CompositionInfoCtrl.m_Lab_Comment.text = "评论(" + m_stSongInfo.dwCommentNum.ToString() + ")";
        m_CompositionInfoCtrl.m_Spt_Info.gameObject.SetActive(true);
    }

    public void OnClick_LikeRankNode(int nIndex)
    {
        // Caches this screen before opening the profile, so returning restores it.
        Footprint.CacheSysData(this);
        CGameRoot.GetGameSystem<NewPersonalInfoSys>().switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, m_CompositionInfoCtrl.GetLikeRankPlayerID(nIndex));
    }

    public void OnClick_DelComment(int nIndex, InfiniteItemBehavior item)
    {
        // Nothing is sent unless the user presses Yes.
        msgBox.Show("删除确认", "删除不可撤销，是否删除", "确定", "取消", (EMsgBoxBtnType btnType, bool hideByCode) =>
            {
                if (btnType != EMsgBoxBtnType.Yes)
                {
                    return;
                }
                var netMsgReq = new CSMsgReqBody();
                netMsgReq.construct(csprotoMacros.CS_REQ_DELETE_SONG_COMMENT);
                netMsgReq.stDeleteSongComment.ullSongGID = m_stBaseData.m_dwSongID;
                // Deletes one comment, using the server index that the controller keeps for the
                // clicked row.
                netMsgReq.stDeleteSongComment.iNum = 1;
                netMsgReq.stDeleteSongComment.Index[0] = (uint)m_CompositionInfoCtrl.GetCommentIndex(nIndex);
                // Type 1 when the viewer is the song's singer, and 2 otherwise.
                netMsgReq.stDeleteSongComment.bType = (byte)(m_stBaseData.m_dwSingerID == CGameRoot.GetGameSystem<PlayerSys>().self.id ? 1 : 2);
                NetSys.SendMsg(netMsgReq, csprotoMacros.CS_REQ_DELETE_SONG_COMMENT);
                // The row is removed locally right after sending, without waiting for a reply.
                item.DeleteItem();
            }
        );
    }

    public ulong GetCurSingerID()
    {
        return m_stBaseData.m_dwSingerID;
    }
}
