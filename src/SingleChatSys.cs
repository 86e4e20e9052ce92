using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using csproto;
using tsf4g_tdr_csharp;

public class SingleChatSys : CGameSystem
{
    private const string strSingleChatPerfabPath = "UI/ChatUI/SingleChat";
    private const string strMsgBoxPerfabPath = "UI/ChatUI/ChatMsgBox";
    private const string strLookMsgBoxPerfabPath = "UI/ChatUI/LookChatMsgBox";
    //local save
    private const string m_ChatPrixPath = "ChatMsg/";
    public SingleChatUICtrl m_SingleChatUICtrl;
    private ChatBoxUICtrl m_ChatBoxUICtrl;
    private LookChatMsgBoxUICtrl m_LookChatBoxUICtrl;
    private bool m_bLog = false;
    AudioSource mAudioSource;
    private int m_CurLookType;
    private UInt64 m_CurC2CPlayerID = 0;
    private bool m_bFirstRefreshC2CUI = false;
    public bool m_bLoadFromCache = false;//avid load multi
    public enum ShowHeadIconType
    {
        C2C = 0,
        ChatMsgBox,
        Gift,
        Notify,
        Remark,
    }
    
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]{
							new SEventData(csprotoMacros.CS_PUSH_MSG_TO_CLIENT,new DGameEventHandle(OnNotifyRecvChatMsg)),
                            new SEventData(csprotoMacros.CS_CLIENT_SEND_MSG_ACK, new DGameEventHandle(OnSendMsgOK)), 
                            new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN,new DGameEventHandle(OnNetResponse_AccountLogin)),
                            new SEventData((int)ESysEvent.LoginOut,new DGameEventHandle(OnLogOut))
		};
    }

    //logou clear singleton data
    private bool OnLogOut(IEvent evt)
    {
        //be sure save finish
        SaveXml();
        //data
        m_C2CChatDic.Clear();
        m_C2CChatLastCountDic.Clear();
        m_MsgBoxList.Clear();
        m_AllNotiyOrgionChatBoxDic.Clear();
        m_AllNotiyOrgionChatBoxLastCountDic.Clear();
        m_allPlayerIDList.Clear();
        m_bLoadFromCache = false;
        return true;
    }

    class PlayerInfoRequest
    {
        public ShowHeadIconType headType;
        public UInt64 playerId;
        public int dataIdx;
    }

    void ThisLog(string str)
    {
        if (m_bLog == true)
        {
            UnityEngine.Debug.LogError(str);
        }
    }

    bool OnNetResponse_AccountLogin(IEvent evt)
    {
        SendGetOfflineMsg();
        return true;
    }

    public override bool SysEnter()
    {
        mAudioSource = gameObject.GetComponent<AudioSource>();
        if (mAudioSource == null)
        {
            mAudioSource = gameObject.AddComponent<AudioSource>();
        }

        m_C2CChatDic.Clear();
        m_C2CChatLastCountDic.Clear();
        m_MsgBoxList.Clear();
        m_AllNotiyOrgionChatBoxDic.Clear();
        m_AllNotiyOrgionChatBoxLastCountDic.Clear();
        m_allPlayerIDList.Clear();
        m_bLoadFromCache = false;

        return true;

    }
    public override void SysFinalize()
    {
        base.SysFinalize();
        SaveXml();

        m_C2CChatDic.Clear();
        m_C2CChatLastCountDic.Clear();
        m_MsgBoxList.Clear();
        m_AllNotiyOrgionChatBoxDic.Clear();
        m_AllNotiyOrgionChatBoxLastCountDic.Clear();
        m_allPlayerIDList.Clear();
        m_bLoadFromCache = false;

    }
    public override void SysLeave()
    {
        m_C2CChatDic.Clear();
        m_C2CChatLastCountDic.Clear();
        m_MsgBoxList.Clear();
        m_AllNotiyOrgionChatBoxDic.Clear();
        m_AllNotiyOrgionChatBoxLastCountDic.Clear();
        m_allPlayerIDList.Clear();
        m_bLoadFromCache = false;
    }

    bool OnNotifyRecvChatMsg(IEvent ievt)
    {
        CNetSysEvent evt = ievt as CNetSysEvent;
        CSPushMsg rsp = evt.mMsg.stBody.stPushMsg;
        for (byte i = 0; i < rsp.bMsgCnt; i++)
        {
            Msg msg = rsp.astMsgList[i];
            AddSingleMsgOther(msg);
        }

        //add sound effect
        if (rsp.bMsgCnt > 0 && mAudioSource!=false)
        {
            string strSondPath = "rose";
            AudioClip mAudioClip = (AudioClip)Resources.Load("Audio/SoundEffect/" + strSondPath, typeof(AudioClip));
            mAudioSource.loop = true;
            mAudioSource.time = 0;
            mAudioSource.volume = 0.3f;
            mAudioSource.PlayOneShot(mAudioClip);
        }

        //ack
        CSMsgReqBody netMsg = new CSMsgReqBody();
        netMsg.construct(csprotoMacros.CS_PUSH_MSG_TO_CLIENT_ACK);
        netMsg.stPushMsgAck.iResult = 0;
        netMsg.stPushMsgAck.stCookie = rsp.stCookie;
        netMsg.stPushMsgAck.bMsgIDCnt = rsp.bMsgCnt;
        netMsg.stPushMsgAck.MsgIDList = new UInt64[rsp.bMsgCnt];
        for (byte i = 0; i < rsp.bMsgCnt; i++)
        {
            netMsg.stPushMsgAck.MsgIDList[i] = rsp.astMsgList[i].stDesc.ullMsgID;
        }
        CGameSystem.NetSys.SendMsg(netMsg, csprotoMacros.CS_PUSH_MSG_TO_CLIENT_ACK);

        RefeshMutiChatMsgListUI();
        //red point
        int redCount = GetAllChatBoxRedPoints();
        CMainPageSys mainSys = CGameRoot.GetGameSystem<CMainPageSys>();
        if (mainSys)
        {
            mainSys.SetNoticeBadge(redCount);
        }

        CRoomWaitingSys roomWaitSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();
        if (roomWaitSys)
        {
            roomWaitSys.SetNoticeBadge(redCount);
        }

        return true;
    }
    //get can't get by RECV_CHAT_MSG
    //chat offline msg
    //notify offline msg
    void SendGetOfflineMsg()
    {
        CSMsgReqBody netMsg = new CSMsgReqBody();
        netMsg.construct(csprotoMacros.CS_REQ_GET_GIFTS_NOTICE);
        CGameSystem.NetSys.SendMsg(netMsg, csprotoMacros.CS_REQ_GET_GIFTS_NOTICE);

        CSMsgReqBody netOffNotifyMsg = new CSMsgReqBody();
        netOffNotifyMsg.construct(csprotoMacros.CS_REQ_GET_FOLLOWER_NOTICE);
        CGameSystem.NetSys.SendMsg(netOffNotifyMsg, csprotoMacros.CS_REQ_GET_FOLLOWER_NOTICE);
    }

    public void CloseAllUI()
    {
        CloseChatBoxUI();
        CloseSingChatUI();
        CloseLookChatBoxMsg();
    }

    private void AddNewPlayeToMsgBox(UInt64 playerId, string szContent, DateTime sendTime)
    {
        MsgBoxItemInfo findInfo = m_MsgBoxList.Find(findInfo2 =>
        {
            if (findInfo2.plyerID == playerId)
            {
                return true;
            }
            return false;
        });
        if (findInfo == null)//add new
        {
            findInfo = new MsgBoxItemInfo();
            findInfo.Type = 4;
            findInfo.plyerID = playerId;
            findInfo.Content = szContent;
            findInfo.sendTime = sendTime;
            m_MsgBoxList.Add(findInfo);
        }
        else
        {
            findInfo.Type = 4;
            findInfo.plyerID = playerId;
            findInfo.Content = szContent;
            findInfo.sendTime = sendTime;
        }

        m_MsgBoxList.Sort((MsgBoxItemInfo info1, MsgBoxItemInfo info2) =>
           {
               if (info1.Type < info2.Type)
               {
                   return -1;
               }
               else if (info1.Type == info2.Type)
               {
                   return 0;
               }
               return 1;

           });
    }

    private void GetNotifyMsgItemDisplayText(Msg msg, ref UInt64 sendPlayerID, ref string displayeText, ref DateTime refsendTime, ref bool bNameOK, ref UInt64 songID)
    {
        if (msg.stDesc.bMsgType == 1)
        {
            byte elementCnt = msg.stDetail.bElementCnt;
            if (elementCnt > 1)
            {
                ThisLog("gif element cnt > 1");
            }
            for (byte i = 0; i < elementCnt; i++)
            {
                MsgElement e = msg.stDetail.astElementList[i];
                if (e.bElementType == 3)//变长 自定义数据
                {
                    byte[] cbuf = Array.ConvertAll(e.stElement.stBuf.szBuffer, a => (byte)a);
                    CSGiftNoticeInfo giftInfo = new CSGiftNoticeInfo();
                    TdrReadBuf readBufTmp = new TdrReadBuf(ref cbuf, e.stElement.stBuf.wLength);
                    giftInfo.unpack(ref readBufTmp, 8u);
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(giftInfo.ullGiverGID);
                    sendPlayerID = giftInfo.ullGiverGID;
                    if (string.IsNullOrEmpty(player.url) == true)
                    {
                        bNameOK = false;
                        displayeText = "送给你" + giftInfo.dwGiftNum + "个[00ff00]" + GetPresentGiftName((int)giftInfo.dwGiftID) + "[-]礼物";
                    }
                    else
                    {
                        bNameOK = true;
                        displayeText = "送给你" + giftInfo.dwGiftNum + "个[00ff00]" + GetPresentGiftName((int)giftInfo.dwGiftID) + "[-]礼物";
                    }

                    refsendTime = CUtility.ServerTimeToLocalTime(giftInfo.dwTime);

                }
            }
        }
        else if (msg.stDesc.bMsgType == 2)
        {
            byte elementCnt = msg.stDetail.bElementCnt;
            if (elementCnt > 1)
            {
                ThisLog("CSFollowerNotice element cnt > 1");
            }
            for (byte i = 0; i < elementCnt; i++)
            {
                MsgElement e = msg.stDetail.astElementList[i];
                if (e.bElementType == 3)//变长 自定义数据
                {
                    byte[] cbuf = Array.ConvertAll(e.stElement.stBuf.szBuffer, a => (byte)a);
                    CSFollowerNoticeInfo attentionInfo = new CSFollowerNoticeInfo();
                    TdrReadBuf readBufTmp = new TdrReadBuf(ref cbuf, e.stElement.stBuf.wLength);
                    attentionInfo.unpack(ref readBufTmp, 8u);
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(attentionInfo.ullPlayerGID);
                    sendPlayerID = attentionInfo.ullPlayerGID;
                    if (string.IsNullOrEmpty(player.url) == true)
                    {
                        bNameOK = false;
                        displayeText = "刚刚关注了你";
                    }
                    else
                    {
                        bNameOK = true;
                        displayeText = GetNameColorString(player.name) + "刚刚关注了你";
                    }
                    refsendTime = CUtility.ServerTimeToLocalTime(attentionInfo.dwTime);
                }
                else
                {
                    ThisLog("gif element type error " + e.bElementType.ToString());
                }

            }
        }
        else if (msg.stDesc.bMsgType == 3)
        {
            byte elementCnt = msg.stDetail.bElementCnt;
            if (elementCnt > 1)
            {
                ThisLog("CSFollowerNotice element cnt > 1");
            }
            for (byte i = 0; i < elementCnt; i++)
            {
                MsgElement e = msg.stDetail.astElementList[i];
                if (e.bElementType == 3)//变长 自定义数据
                {
                    byte[] cbuf = Array.ConvertAll(e.stElement.stBuf.szBuffer, a => (byte)a);
                    CSCommentNotice CommentInfo = new CSCommentNotice();
                    TdrReadBuf readBufTmp = new TdrReadBuf(ref cbuf, e.stElement.stBuf.wLength);
                    CommentInfo.unpack(ref readBufTmp, 8u);
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(CommentInfo.ullGIDA);
                    sendPlayerID = CommentInfo.ullGIDA;
                    ResTable.Song_Client recordSongInfo = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(6, CommentInfo.iSongResID);
                    UnityEngine.Debug.LogError(CommentInfo.ullSongGID);
                    songID = CommentInfo.ullSongGID;
                    string songName = string.Empty;
                    if (recordSongInfo != null)
                    {
                        songName = CUtility.TdrBytesToString(recordSongInfo.szSongName);
                    }
                    if (string.IsNullOrEmpty(player.url) == true)
                    {
                        bNameOK = false;
                        displayeText = "对您的作品"+ "[00FF00]"+songName+"[-]" +"发表了评论";
                    }
                    else
                    {
                        bNameOK = true;
                        displayeText ="对您的作品" + "[00FF00]" + songName + "[-]" + "发表了评论";
                    }
   
                    refsendTime = CUtility.ServerTimeToLocalTime(CommentInfo.dwTime);
                }
                else
                {
                    ThisLog("gif element type error " + e.bElementType.ToString());
                }

            }
        }
    }

    void AddNotifyMsgToChatBox(byte NotifyType, DateTime sendTime)
    {
        MsgBoxItemInfo findInfo = m_MsgBoxList.Find(test =>
        {
            if (test.Type == NotifyType)
                return true;
            return false;
        });
        if (findInfo == null)
        {
            findInfo = new MsgBoxItemInfo();
            findInfo.Type = NotifyType;
            findInfo.sendTime = sendTime;
            m_MsgBoxList.Add(findInfo);

            m_MsgBoxList.Sort((MsgBoxItemInfo info1, MsgBoxItemInfo info2) =>
            {
                if (info1.Type < info2.Type)
                {
                    return -1;
                }
                else if (info1.Type == info2.Type)
                {
                    return 0;
                }
                return 1;
            });
        }
       
    }

    private void AddOtherNotifyMsgToMsgBox(Msg msg)
    {
        UInt64 sendPlayerId = 0;
        string displayeText = string.Empty;
        DateTime dt = CUtility.ServerTimeToLocalTime(msg.stDesc.dwTime);
        bool bNameComplete = false;
        UInt64 songId = 0;
        GetNotifyMsgItemDisplayText(msg, ref sendPlayerId, ref displayeText, ref dt, ref bNameComplete, ref songId);


        if (m_AllNotiyOrgionChatBoxLastCountDic.ContainsKey(msg.stDesc.bMsgType))
        {
            LastCountInfo findInfo = m_AllNotiyOrgionChatBoxLastCountDic[msg.stDesc.bMsgType];
            if (dt <= findInfo.lastTime)
            {
                return;
            }
        }

        if (m_AllNotiyOrgionChatBoxDic.ContainsKey(msg.stDesc.bMsgType) == false)
        {
            MsgBoxOrgionDataInfo newInfo = new MsgBoxOrgionDataInfo();
            newInfo.m_MsgSrv = msg;
            newInfo.sendTime = dt;
            newInfo.displayText = displayeText;
            newInfo.playerID = sendPlayerId;
            newInfo.NotifyType = msg.stDesc.bMsgType;
            newInfo.NameOK = bNameComplete;
            newInfo.bFromCache = false;
            newInfo.songID = songId;

            //all msg add to all list
            List<MsgBoxOrgionDataInfo> listInfo = new List<MsgBoxOrgionDataInfo>();
            listInfo.Add(newInfo);
            m_AllNotiyOrgionChatBoxDic.Add(msg.stDesc.bMsgType, listInfo);

            AddNotifyMsgToChatBox(msg.stDesc.bMsgType, dt);

        }
        else
        {
            List<MsgBoxOrgionDataInfo> listInfo = m_AllNotiyOrgionChatBoxDic[msg.stDesc.bMsgType];
            MsgBoxOrgionDataInfo newInfo = new MsgBoxOrgionDataInfo();
            newInfo.m_MsgSrv = msg;
            newInfo.sendTime = dt;
            newInfo.displayText = displayeText;
            newInfo.playerID = sendPlayerId;
            newInfo.NotifyType = msg.stDesc.bMsgType;
            newInfo.NameOK = bNameComplete;
            newInfo.bFromCache = false;
            newInfo.songID = songId;
            listInfo.Add(newInfo);
            listInfo.Sort((MsgBoxOrgionDataInfo info1, MsgBoxOrgionDataInfo info2) =>
            {
                if (info1.sendTime > info2.sendTime)
                {
                    return -1;
                }
                else if (info1.sendTime == info2.sendTime)
                {
                    return 0;
                }
                return 1;

            });
        }

    }

    private void OnClearChatBoxUI(GameObject go)
    {
        m_MsgBoxList.Clear();
        m_AllNotiyOrgionChatBoxDic.Clear();
        m_AllNotiyOrgionChatBoxLastCountDic.Clear();

        m_ChatBoxUICtrl.m_InfiniteList.BindDataSource(m_MsgBoxList.Count, SetChatBoxItemByIndex);
    }

    public void ShowChatBoxUI(LookChatSys.RetUIType retUiType)
    {
        if (m_ChatBoxUICtrl != null)
        {
            DestroyImmediate(m_ChatBoxUICtrl.gameObject);
        }
        var prefabAsset = Resources.Load(strMsgBoxPerfabPath) as GameObject;
        var gameObj = (GameObject)Instantiate(prefabAsset);
        m_ChatBoxUICtrl = gameObj.GetComponent<ChatBoxUICtrl>();

        m_ChatBoxUICtrl.m_ClearAllListClick.onClick = OnClearChatBoxUI;
        m_ChatBoxUICtrl.m_RetUIType = retUiType;
        
        //data related
        m_ChatBoxUICtrl.m_InfiniteList.BindDataSource(m_MsgBoxList.Count, SetChatBoxItemByIndex);
        m_ChatBoxUICtrl.m_InfiniteList.InfiniteItemIsClickedEvent += ChatBoxItemClick;
    }

    public void CloseChatBoxUI()
    {
        if (m_ChatBoxUICtrl != null)
        {
            DestroyImmediate(m_ChatBoxUICtrl.gameObject);
        }
        m_ChatBoxUICtrl = null;
    }

    public void UpdatePlayerInfoCallBack(UInt64 playerid)
    {
        int nCount = m_PlayerInfoRequest.Count;
        if (nCount <= 0)
        {
            return;
        }
        PlayerInfoRequest findReq = m_PlayerInfoRequest.Find(info =>
            {
                if (info.playerId == playerid)
                    return true;
                return false;
            });
        if (findReq != null && findReq.headType == ShowHeadIconType.ChatMsgBox)
        {
            if (m_ChatBoxUICtrl != null)
            {
                Transform tf = m_ChatBoxUICtrl.m_InfiniteList.FindItemByDataIdx(findReq.dataIdx);
                if (tf != null)
                {
                    SetChatBoxItemByIndexfromRequest(findReq.dataIdx);
                }
            }
            m_PlayerInfoRequest.Remove(findReq);
        }
    }

    void SetChatBoxItemByIndexfromRequest(int nIdx)
    {
       
        if(m_ChatBoxUICtrl ==null)
        {
            return ;
        }
        Transform tf = m_ChatBoxUICtrl.m_InfiniteList.FindItemByDataIdx(nIdx);
        if (tf)
        {
            SetChatBoxItemByIndex(tf, nIdx);
        }
    }

    void SetItemData(ChatBoxItemCtrl uiCtrl, MsgBoxOrgionDataInfo lastData,int nIdx)
    {
        if (uiCtrl == null)
        {
            return;
        }
        if (nIdx >= m_MsgBoxList.Count)
        {
            return;
        }
        MsgBoxItemInfo findInfo2 = m_MsgBoxList[nIdx];
        if (findInfo2 == null)
        {
            return;
        }

        bool bNotify = false;
        if (findInfo2.Type == 3)
        {
            bNotify = true;
        }
        findInfo2.sendTime = lastData.sendTime;
        uiCtrl.SetTime(lastData.sendTime.ToString(g_timeformat));
        //cache
        if (lastData.bFromCache == true)
        {
            string strWords = string.Empty;
            if (lastData.NameOK == true)
            {
                strWords = lastData.displayText;
                if (bNotify == true)
                {
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(lastData.playerID);
                    strWords = GetNameColorString(player.name) + strWords;
                }
            }
            findInfo2.Content = strWords;
            uiCtrl.SetWords(strWords);

        }
        else
        {
            Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(lastData.playerID);
            if (string.IsNullOrEmpty(player.url))
            {
                List<UInt64> playIDs = new List<UInt64>();
                playIDs.Add(lastData.playerID);
                CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(playIDs);
                //way3 generate temp playerinfo ,when query complete, update data info


                PlayerInfoRequest newInfo = new PlayerInfoRequest();
                newInfo.dataIdx = nIdx;
                newInfo.headType = ShowHeadIconType.ChatMsgBox;
                newInfo.playerId = lastData.playerID;
                m_PlayerInfoRequest.Add(newInfo);
                lastData.NameOK = false;
                string strWords = lastData.displayText;
                findInfo2.Content = strWords;
                uiCtrl.SetWords(strWords);
            }
            else if (player != null)
            {
                if (bNotify == false)
                {
                    string strWords = string.Empty;
                    if (lastData.NameOK == true)
                    {
                        strWords = lastData.displayText;
                    }
                    else
                    {
                        strWords = GetNameColorString(player.name) + lastData.displayText;
                        lastData.displayText = strWords;
                        lastData.NameOK = true;
                    }
                    findInfo2.Content = strWords;
                    uiCtrl.SetWords(strWords);
                }
                else
                {
                    string strWords = string.Empty;
                    strWords = GetNameColorString(player.name) + lastData.displayText;
                    findInfo2.Content = strWords;
                    uiCtrl.SetWords(strWords);
                }

            }
        }
    }

    void SetChatBoxItemByIndex(Transform tf, int nIdx)
    {
        ChatBoxItemCtrl uiCtrl = tf.GetComponent<ChatBoxItemCtrl>();
        if (uiCtrl)
        {
            MsgBoxItemInfo info = m_MsgBoxList[nIdx];
            if (info == null)
            {
                ThisLog("data error in chatsys");
                return;
            }
            SetRedPoint(uiCtrl, info.Type, info.plyerID, false);
            if (info.Type == 4)
            {
                uiCtrl.SetWords(info.Content);
                string strWords = string.Empty;
                strWords = info.sendTime.ToString(g_timeformat);
                uiCtrl.SetTime(strWords);
                UInt64 playerId = info.plyerID;

                Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(playerId);
                if (string.IsNullOrEmpty(player.url))
                {
                    List<UInt64> playIDs = new List<UInt64>();
                    playIDs.Add(playerId);
                    CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(playIDs);

                    //way3 generate temp playerinfo ,when query complete, update data info

                    PlayerInfoRequest newInfo = new PlayerInfoRequest();
                    newInfo.dataIdx = nIdx;
                    newInfo.headType = ShowHeadIconType.ChatMsgBox;
                    newInfo.playerId = playerId;
                    m_PlayerInfoRequest.Add(newInfo);
                }
                else
                {
                    uiCtrl.SetName(GetNameColorString(player.name));
                    uiCtrl.SetViplevel((int)player.VIP);
                    GetHeadIconForUICtrl(SingleChatSys.ShowHeadIconType.ChatMsgBox, nIdx, playerId, player.url);
                }

            }
            else if (info.Type == 1)
            {
                uiCtrl.SetName("礼物");
                uiCtrl.SetNoticeSprite("gift");

                if (m_AllNotiyOrgionChatBoxDic.ContainsKey(info.Type))
                {

                    List<MsgBoxOrgionDataInfo> AllNotifyList = m_AllNotiyOrgionChatBoxDic[info.Type];
                    int count = AllNotifyList.Count;
                    if (count >= 1)
                    {
                        MsgBoxOrgionDataInfo lastData = AllNotifyList[0];
                        if (bUseNewFuc)
                        {
                            SetItemData(uiCtrl, lastData, nIdx);
                        }
                    }
                }
                else
                {
                    uiCtrl.SetWords(info.Content);
                    string strWords = string.Empty;
                    strWords = info.sendTime.ToString(g_timeformat);
                    uiCtrl.SetTime(strWords);
                }

            }
            else if (info.Type == 2)
            {
                uiCtrl.SetName("通知");
                uiCtrl.SetNoticeSprite("Icon_Notice");
                if (m_AllNotiyOrgionChatBoxDic.ContainsKey(info.Type))
                {
                    List<MsgBoxOrgionDataInfo> AllNotifyList = m_AllNotiyOrgionChatBoxDic[info.Type];
                    int count = AllNotifyList.Count;
                    if (count >= 1)
                    {
                        MsgBoxOrgionDataInfo lastData = AllNotifyList[0];
                        
                        string strWords = string.Empty;
                        if (bUseNewFuc)
                        {
                            SetItemData(uiCtrl, lastData, nIdx);
                        }
                    }
                }
                else
                {
                    uiCtrl.SetWords(info.Content);
                    string strWords = string.Empty;
                    strWords = info.sendTime.ToString(g_timeformat);
                    uiCtrl.SetTime(strWords);
                }
            }
            //add notify
            else if (info.Type == 3)
            {
                uiCtrl.SetName("评论");
                uiCtrl.SetNoticeSprite("message");
                if (m_AllNotiyOrgionChatBoxDic.ContainsKey(info.Type))
                {
                    List<MsgBoxOrgionDataInfo> AllNotifyList = m_AllNotiyOrgionChatBoxDic[info.Type];
                    int count = AllNotifyList.Count;
                    if (count >= 1)
                    {
                        MsgBoxOrgionDataInfo lastData = AllNotifyList[0];
                        if (bUseNewFuc)
                        {
                            SetItemData(uiCtrl, lastData, nIdx);
                        }
                    }
                }
                else
                {
                    uiCtrl.SetWords(info.Content);
                    string strWords = string.Empty;
                    strWords = info.sendTime.ToString(g_timeformat);
                    uiCtrl.SetTime(strWords);
                }
            }

        }
    }

    void ChatBoxItemClick(int itemDataIndex)
    {

        int itemCount = m_MsgBoxList.Count;
        if (itemDataIndex < itemCount)
        {
            MsgBoxItemInfo findInfo = m_MsgBoxList[itemDataIndex];
            SetRedPoint(null, findInfo.Type, findInfo.plyerID, true);//close red point
            if (findInfo.Type == 4)
            {
                CloseAllUI();
                SetC2CChatPlayerID(findInfo.plyerID);
                ShowSingChatUI(LookChatSys.RetUIType.RetUIType_ChatBox);
            }
            else if (findInfo.Type == 1)
            {
                CloseAllUI();
                LookChatBoxMsgUI(findInfo.Type);
            }
            else if (findInfo.Type == 2)
            {
                CloseAllUI();
                LookChatBoxMsgUI(findInfo.Type);
            }
            else if (findInfo.Type == 3)
            {
                CloseAllUI();
                LookChatBoxMsgUI(findInfo.Type);
            }
        }
    }

    bool IsValideLookType(int lookType)
    {
        if (lookType == 1
            || lookType == 2
            || lookType == 3)
        {
            return true;
        }

        ThisLog("error look type in chat msg box");
        return false;
    }
    public void LookChatBoxMsgUI(int lookType)
    {
        bool bok = IsValideLookType(lookType);
        if (bok == false)
        {
            return ;
        }

        if (m_LookChatBoxUICtrl == null)
        {
            var prefabAsset = Resources.Load(strLookMsgBoxPerfabPath) as GameObject;
            var gameObj = (GameObject)Instantiate(prefabAsset);
            m_LookChatBoxUICtrl = gameObj.GetComponent<LookChatMsgBoxUICtrl>();

            string strTitle = "通知";
            if (lookType == 1)
            {
                strTitle = "礼物";
            }
            else if (lookType == 2)
            {
                strTitle = "通知";
            }
            else if (lookType == 3)
            {
                strTitle = "评论";
            }

            m_LookChatBoxUICtrl.m_TitleLabel.text = strTitle;
        }
        if (m_AllNotiyOrgionChatBoxDic.ContainsKey((byte)lookType))
        {
            m_CurLookType = lookType;
            List<MsgBoxOrgionDataInfo> AllNotifyList = m_AllNotiyOrgionChatBoxDic[(byte)lookType];
            //data related
            m_LookChatBoxUICtrl.m_InfiniteList.BindDataSource(AllNotifyList.Count, SetLookChatMsgBoxItemUIByIndex);
            if (CGameRoot.CurState != EStateType.RoomWaitingSys)
            {
                m_LookChatBoxUICtrl.m_InfiniteList.InfiniteItemIsClickedEvent += NotifyItemClick;
            }
        }
    }
    void NotifyItemClick(int itemDataIndex)
    {
        bool bok = IsValideLookType(m_CurLookType);
        if (bok == false)
        {
            return ;
        }

        if (m_AllNotiyOrgionChatBoxDic.ContainsKey((byte)m_CurLookType))
        {
            List<MsgBoxOrgionDataInfo> ComNotifyList = m_AllNotiyOrgionChatBoxDic[(byte)m_CurLookType];
            if (itemDataIndex < ComNotifyList.Count)
            {
                if (m_CurLookType == 1
                    || m_CurLookType == 2)
                {
                    UInt64 sendPlayerId = ComNotifyList[itemDataIndex].playerID;
                    if (ComNotifyList[itemDataIndex].bFromCache == false)
                    {
                        sendPlayerId = ComNotifyList[itemDataIndex].m_MsgSrv.stDesc.ullFromGID;
                    }
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(sendPlayerId);
                    if (player != null)
                    {
                        CloseAllUI();
                        CloseLookChatBoxMsg();

                        CGameSystem.Footprint.CacheSysData(null);
                        CGameRoot.GetGameSystem<NewPersonalInfoSys>().switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, sendPlayerId);
                    }
                }   //comment click
                else if (m_CurLookType == 3)
                {
                    CloseAllUI();
                    CloseLookChatBoxMsg();
                    MsgBoxOrgionDataInfo findInfo = ComNotifyList[itemDataIndex];
                    CGameRoot.GetGameSystem<CompositionInfoSys>().ShowComment(findInfo.songID);

                }
            }
        }
    }
    string GetNameColorString(string playerName)
    {
        string strColor = "ffc600";
        return "[" + strColor + "]" + playerName + "[-]";
    }
    void SetLookChatMsgBoxItemUIByIndex(Transform tf, int nIdx)
    {
        ChatBoxItemCtrl uiCtrl = tf.GetComponent<ChatBoxItemCtrl>();
        if (uiCtrl)
        {
            bool bok = IsValideLookType(m_CurLookType);
            if (bok == false)
            {
                return;
            }
            if (m_AllNotiyOrgionChatBoxDic.ContainsKey((byte)m_CurLookType))
            {
                List<MsgBoxOrgionDataInfo> ComNotifyList = m_AllNotiyOrgionChatBoxDic[(byte)m_CurLookType];
                MsgBoxOrgionDataInfo lastData = ComNotifyList[nIdx];

                if (bUseNewFuc)
                {
                    uiCtrl.SetTime(lastData.sendTime.ToString(g_timeformat));
                    UInt64 findPlayerId = lastData.playerID;
                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(findPlayerId);
                    if (string.IsNullOrEmpty(player.url))
                    {
                        List<UInt64> playIDs = new List<UInt64>();
                        playIDs.Add(findPlayerId);
                        CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(playIDs);
                    }
                    else
                    {
                        uiCtrl.SetViplevel((int)player.VIP);
                        uiCtrl.SetName(GetNameColorString(player.name));
                        if (m_CurLookType == 1)
                        {
                            GetHeadIconForUICtrl(SingleChatSys.ShowHeadIconType.Gift, nIdx, findPlayerId, player.url);
                        }
                        else if (m_CurLookType == 2)
                        {
                            GetHeadIconForUICtrl(SingleChatSys.ShowHeadIconType.Notify, nIdx, findPlayerId, player.url);
                        }
                        else if (m_CurLookType == 3)
                        {
                            GetHeadIconForUICtrl(SingleChatSys.ShowHeadIconType.Remark, nIdx, findPlayerId, player.url);
                        }

                    }
                    uiCtrl.SetWords(lastData.displayText);
                }
            }

        }
    }

    public void CloseLookChatBoxMsg()
    {
        if (m_LookChatBoxUICtrl != null)
        {
            DestroyImmediate(m_LookChatBoxUICtrl.gameObject);
        }
        m_LookChatBoxUICtrl = null;
    }
    private string GetPresentGiftName(int resid)
    {
        string strName = string.Empty;
        var recordManager = CGameRoot.GetGameSystem<CRecordMgrSys>();
        var GestureTable = recordManager.LoadTable<ResTable.ResGift>(11);
        ResTable.ResGift info = GestureTable.FindRecord(resid);
        if (info != null)
        {
            strName = CUtility.TdrBytesToString(info.szName);
        }

        return strName;
    }

    private void SetRedPoint(ChatBoxItemCtrl uiCtrl, byte msgType, UInt64 playerId, bool bUpdateCount)
    {
        int redCount = 0;
        if (msgType == 4)
        {
            int allCount = 0;
            int myRedCount = 0;
            if (m_C2CChatDic.ContainsKey(playerId))
            {
                allCount = m_C2CChatDic[playerId].Count;
                int otherChatSize = 0;
                for (int i = 0; i < allCount; i++)
                {
                    CMsgInfo info = m_C2CChatDic[playerId][i];
                    if (info.bSelf == false)
                    {
                        otherChatSize = otherChatSize + 1;
                    }
                }
                if (m_C2CChatLastCountDic.ContainsKey(playerId) == false)
                {
                    LastCountInfo newInfo2 = new LastCountInfo();
                    newInfo2.nLastCount = 0;
                    m_C2CChatLastCountDic.Add(playerId, newInfo2);
                }
                LastCountInfo findInfo2 = m_C2CChatLastCountDic[playerId];
                myRedCount = findInfo2.nLastCount;
                redCount = otherChatSize - myRedCount;
                if (redCount > 0 && bUpdateCount == true)
                {
                    findInfo2.nLastCount = otherChatSize;
                }
            }//for check
        }
        else
        {
            if (m_AllNotiyOrgionChatBoxDic.ContainsKey(msgType))
            {
                List<MsgBoxOrgionDataInfo> otherList = m_AllNotiyOrgionChatBoxDic[msgType];
                int allCount = otherList.Count;
                if (m_AllNotiyOrgionChatBoxLastCountDic.ContainsKey(msgType) == false)
                {
                    LastCountInfo newInfo2 = new LastCountInfo();
                    newInfo2.nLastCount = 0;
                    m_AllNotiyOrgionChatBoxLastCountDic.Add(msgType, newInfo2);
                }
                LastCountInfo findInfo2 = m_AllNotiyOrgionChatBoxLastCountDic[msgType];
                int myRedCount = findInfo2.nLastCount;
                redCount = allCount - myRedCount;
                if (redCount > 0 && bUpdateCount == true)
                {
                    findInfo2.nLastCount = allCount;
                }
            }
        }

        if (redCount > 0)//red point
        {
            if (uiCtrl)
            {
                uiCtrl.SetRedPoint(redCount);
            }
        }
        else
        {
            if (uiCtrl)
            {
                uiCtrl.SetShowRedPoint(false);
            }
        }
    }

    public int GetAllChatBoxRedPoints()
    {
        int redCount = 0;
        foreach (UInt64 playId in m_C2CChatDic.Keys)
        {
            List<CMsgInfo> DataInfo = m_C2CChatDic[playId];
            int allCount = DataInfo.Count;

            int otherChatSize = 0;
            for (int i = 0; i < allCount; i++)
            {
                CMsgInfo info = DataInfo[i];
                if (info.bSelf == false)
                {
                    otherChatSize = otherChatSize + 1;
                }
            }

            if (m_C2CChatLastCountDic.ContainsKey(playId) == false)
            {
                LastCountInfo newInfo = new LastCountInfo();
                newInfo.nLastCount = 0;
                m_C2CChatLastCountDic.Add(playId, newInfo);
            }
            LastCountInfo findInfo = m_C2CChatLastCountDic[playId];
            int myRedCount = findInfo.nLastCount;
            int nTmp = otherChatSize - myRedCount;
            redCount += nTmp;
        }

        foreach (byte notifyType in m_AllNotiyOrgionChatBoxDic.Keys)
        {
            List<MsgBoxOrgionDataInfo> otherList = m_AllNotiyOrgionChatBoxDic[notifyType];
            int allCount = otherList.Count;

            if (m_AllNotiyOrgionChatBoxLastCountDic.ContainsKey(notifyType) == false)
            {
                LastCountInfo newInfo = new LastCountInfo();
                newInfo.nLastCount = 0;
                m_AllNotiyOrgionChatBoxLastCountDic.Add(notifyType, newInfo);
            }
            LastCountInfo findInfo = m_AllNotiyOrgionChatBoxLastCountDic[notifyType];
            int myRedCount = findInfo.nLastCount;
            int nTmp = allCount - myRedCount;

            redCount += nTmp;
        }
        return redCount;
    }

    #region SingChatUI 
    
    [Serializable]
    public class CMsgInfo
    {
        public bool bSelf;
        public UInt64 sendPlayerID;
        public DateTime sendTime;
        public string m_Words;
        [NonSerialized]
        public Msg m_MsgSvr;
        [NonSerialized]
        public bool bFromCache = true;
        public CMsgInfo()
        {
            m_MsgSvr = new Msg();
            sendPlayerID = 0;
        }
    }
    //in early design our data is message but this version is only text information
    //so chat box info is equal to the message data
    //but to adapt new design the chat box info is generate from message info
    [Serializable]
    public class MsgBoxItemInfo
    {
        public byte Type;
        public UInt64 plyerID;
        public DateTime sendTime;
        public string Content;
    }
    //notify type is not equal to chat msg type
    [Serializable]
    public class MsgBoxOrgionDataInfo
    {
        [NonSerialized]
        public Msg m_MsgSrv;
        [NonSerialized]
        public bool bFromCache = true;//just for save
        public DateTime sendTime;
        public UInt64 playerID;//from GID
        public string displayText;//combin all elements to one text
        public byte NotifyType;
        public bool NameOK = false;//mark online get the name is complete or not
        public UInt64 songID;//for comment use
        public MsgBoxOrgionDataInfo()
        {
            NameOK = false;
            m_MsgSrv = new Msg();
        }

    }
    ////game data
    Dictionary<UInt64, List<CMsgInfo>> m_C2CChatDic = new Dictionary<UInt64, List<CMsgInfo>>();//key is gui id
    Dictionary<UInt64, LastCountInfo> m_C2CChatLastCountDic = new Dictionary<UInt64, LastCountInfo>();
    public class LastCountInfo
    {
        public int nLastCount;
        public DateTime lastTime;
    }

    //this is just chat box show
    List<MsgBoxItemInfo> m_MsgBoxList = new List<MsgBoxItemInfo>();
    Dictionary<byte, List<MsgBoxOrgionDataInfo>> m_AllNotiyOrgionChatBoxDic = new Dictionary<byte, List<MsgBoxOrgionDataInfo>>();
    Dictionary<byte, LastCountInfo> m_AllNotiyOrgionChatBoxLastCountDic = new Dictionary<byte, LastCountInfo>();
    List<PlayerInfoRequest> m_PlayerInfoRequest = new List<PlayerInfoRequest>();//if our data seen player name Empty ,request it and change itemui in reply ,and ban click event

    string g_timeformat = "MM-dd H:mm";
    bool bUseNewFuc = true;

    public SingleChatSys()
    {

    }

    public void CloseSingChatUI()
    {
        m_CurC2CPlayerID = 0;
        if (m_SingleChatUICtrl != null)
        {
            DestroyImmediate(m_SingleChatUICtrl.gameObject);
        }
        m_bFirstRefreshC2CUI = false;
        m_SingleChatUICtrl = null;
    }
    private void RefeshMutiChatMsgListUI()
    {
        if (m_SingleChatUICtrl == null)
        {
            return;
        }

        if (m_CurC2CPlayerID > 0)
        {
            RefreshUIC2C(m_CurC2CPlayerID);
        }
    }

    public void SetC2CChatPlayerID(UInt64 playerID)
    {
        m_CurC2CPlayerID = playerID;
    }
    public void ShowSingChatUI(LookChatSys.RetUIType retUiType)
    {
        if (m_CurC2CPlayerID <= 0)
        {
            ThisLog("chatsys : invalid player id");
            return;
        }

        if (m_SingleChatUICtrl != null)
        {
            DestroyImmediate(m_SingleChatUICtrl.gameObject);
        }
        var prefabAsset = Resources.Load(strSingleChatPerfabPath) as GameObject;
        var gameObj = (GameObject)Instantiate(prefabAsset);
        m_SingleChatUICtrl = gameObj.GetComponent<SingleChatUICtrl>();

        //EventHandle
        m_SingleChatUICtrl.m_SendMsg.onClick = OnSendMsgClick;
        m_SingleChatUICtrl.OnSendMsg = OnSendMsgdelegate;
        //name
        Player toPlayer = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_CurC2CPlayerID);
        if (toPlayer != null)
        {
            m_SingleChatUICtrl.m_PlayerNameText.text = toPlayer.name;
        }
        if (CGameRoot.CurState != EStateType.RoomWaitingSys)
        {
            m_SingleChatUICtrl.ShowInRoom(false);
        }
        else
        {
            m_SingleChatUICtrl.ShowInRoom(true);
        }

        m_SingleChatUICtrl.m_RetUIType = retUiType;

        m_SingleChatUICtrl.m_InfiniteList.m_bFirstItemBottom = true;
        m_SingleChatUICtrl.m_InfiniteList.BindDataSource(0, SetC2CChatMsgItemUIByIndex);


        //refresh list
        RefeshMutiChatMsgListUI();

        //update Atttention
        m_SingleChatUICtrl.updateAttentionInfo(m_CurC2CPlayerID);

    }
    private void OnSendMsgClick(GameObject go)
    {
        string strWords = m_SingleChatUICtrl.m_SendMsgText.value;
        if (string.IsNullOrEmpty(strWords))
        {
            return;
        }

        ThisLog(strWords);

        SendMsg(strWords);

        //clear text
        m_SingleChatUICtrl.m_SendMsgText.value = string.Empty;
    }

    private void OnSendMsgdelegate()
    {
        string strWords = m_SingleChatUICtrl.m_SendMsgText.value;
        if (string.IsNullOrEmpty(strWords))
        {
            return;
        }

        ThisLog(strWords);

        SendMsg(strWords);

        //clear text
        m_SingleChatUICtrl.m_SendMsgText.value = string.Empty;
    }

    bool OnSendMsgOK(IEvent ievt)
    {
        CNetSysEvent evt = ievt as CNetSysEvent;
        CSClientSendMsgAck rsp = evt.mMsg.stBody.stSendMsgAck;
        if (rsp.iResult == 0)
        {
            ThisLog("send msg ok");
        }
        else
        {
            ThisLog("send msg error " + rsp.iResult.ToString());
        }

        return true;
    }

    void SendMsg(string msgText)
    {
        ThisLog("send id " + m_CurC2CPlayerID);
        CSMsgReqBody netMsg = new CSMsgReqBody();
        netMsg.construct(csprotoMacros.CS_CLIENT_SEND_MSG);
        netMsg.stSendMsg.ullToGID = m_CurC2CPlayerID;
        netMsg.stSendMsg.stDetail.bElementCnt = 1;

        MsgElement e = new MsgElement();
        e.bElementType = 1;
        e.stElement.construct(1);
        CUtility.StringToTdrBytes(e.stElement.stText.szContext, msgText);
        netMsg.stSendMsg.stDetail.astElementList[0] = e;

        CGameSystem.NetSys.SendMsg(netMsg, csprotoMacros.CS_CLIENT_SEND_MSG);

        //Add data to self
        AddSingMsgSelf(msgText, m_CurC2CPlayerID);
        RefreshUIC2C(m_CurC2CPlayerID);

        ThisLog("Send msg before");
    }

    private void AddSingMsgSelf(string msgText, UInt64 revPlayerId)
    {

        Msg newmsg = new Msg();
        AddNewPlayeToMsgBox(revPlayerId, msgText, DateTime.Now);

        if (m_C2CChatDic.ContainsKey(revPlayerId) == false)
        {
            //new list
            CMsgInfo newInfo = new CMsgInfo();
            newInfo.m_MsgSvr = newmsg;
            newInfo.bSelf = true;
            newInfo.sendTime = DateTime.Now;
            newInfo.m_Words = msgText;
            newInfo.bFromCache = false;
            newInfo.sendPlayerID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            List<CMsgInfo> newlist = new List<CMsgInfo>();
            newlist.Add(newInfo);
            m_C2CChatDic.Add(revPlayerId, newlist);
        }
        else
        {
            //add at last
            List<CMsgInfo> listInfo = m_C2CChatDic[revPlayerId];
            CMsgInfo newInfo = new CMsgInfo();
            newInfo.m_MsgSvr = newmsg;
            newInfo.bSelf = true;
            newInfo.m_Words = msgText;
            newInfo.sendTime = DateTime.Now;
            newInfo.bFromCache = false;
            newInfo.sendPlayerID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            listInfo.Add(newInfo);

            listInfo.Sort((CMsgInfo data1, CMsgInfo data2) =>
            {
                if (data1.sendTime < data2.sendTime)
                {
                    return -1;
                }
                else if (data1.sendTime == data2.sendTime)
                {
                    return 0;
                }
                return 1;
            });
        }
    }

    void AddSingleMsgOther(Msg msg)
    {
        if (msg.stDesc.bMsgType == 4)
        {
            UInt64 sendPlayerId = msg.stDesc.ullFromGID;
            string words = string.Empty;

            byte elementCnt = msg.stDetail.bElementCnt;
            for (byte i = 0; i < elementCnt; i++)
            {
                MsgElement e = msg.stDetail.astElementList[i];
                if (e.bElementType == 1)
                {
                    words += CUtility.TdrBytesToString(e.stElement.stText.szContext);
                }
            }

            //boxlist
            AddNewPlayeToMsgBox(sendPlayerId, words, CUtility.ServerTimeToLocalTime(msg.stDesc.dwTime));
           

            //serverdata add to C2C
            if (m_C2CChatDic.ContainsKey(sendPlayerId) == false)
            {
                //new list
                CMsgInfo newInfo = new CMsgInfo();
                newInfo.m_MsgSvr = msg;
                newInfo.bSelf = false;
                newInfo.m_Words = words;
                newInfo.sendTime = CUtility.ServerTimeToLocalTime(msg.stDesc.dwTime);
                newInfo.bFromCache = false;
                newInfo.sendPlayerID = sendPlayerId;
                List<CMsgInfo> newlist = new List<CMsgInfo>();
                newlist.Add(newInfo);
                m_C2CChatDic.Add(sendPlayerId, newlist);
            }
            else
            {
                //add at last
                List<CMsgInfo> listInfo = m_C2CChatDic[sendPlayerId];
                CMsgInfo newInfo = new CMsgInfo();
                newInfo.m_MsgSvr = msg;
                newInfo.bSelf = false;
                newInfo.m_Words = words;
                newInfo.sendTime = CUtility.ServerTimeToLocalTime(msg.stDesc.dwTime);
                newInfo.bFromCache = false;
                newInfo.sendPlayerID = sendPlayerId;
                listInfo.Add(newInfo);

                listInfo.Sort((CMsgInfo data1, CMsgInfo data2) =>
                {
                    if (data1.sendTime < data2.sendTime)
                    {
                        return -1;
                    }
                    else if (data1.sendTime == data2.sendTime)
                    {
                        return 0;
                    }
                    return 1;
                });
            }
            //ui update
            if (m_SingleChatUICtrl != null && sendPlayerId == m_CurC2CPlayerID && m_C2CChatDic.ContainsKey(sendPlayerId) == true)
            {
                int allCount = m_C2CChatDic[sendPlayerId].Count;
                //set red count
                int otherChatSize = 0;
                for (int i = 0; i < allCount; i++)
                {
                    CMsgInfo info = m_C2CChatDic[sendPlayerId][i];
                    if (info.bSelf == false)
                    {
                        otherChatSize = otherChatSize + 1;
                    }
                }

                if (m_C2CChatLastCountDic.ContainsKey(sendPlayerId) == false)
                {
                    LastCountInfo newInfo3 = new LastCountInfo();
                    newInfo3.nLastCount = otherChatSize;
                    m_C2CChatLastCountDic.Add(sendPlayerId, newInfo3);
                }
                else
                {
                    LastCountInfo findInfo2 = m_C2CChatLastCountDic[sendPlayerId];
                    findInfo2.nLastCount = otherChatSize;
                }
            }//for check
        }
        else
        {
            AddOtherNotifyMsgToMsgBox(msg);
        }
    }

    private void RefreshUIC2C(UInt64 guiid)
    {
        if (m_C2CChatDic.ContainsKey(guiid))
        {
            List<CMsgInfo> dataList = m_C2CChatDic[guiid];
            if (m_SingleChatUICtrl)
            {
                int itemCount = dataList.Count;
                if (itemCount >= 0)
                {
                    if (m_bFirstRefreshC2CUI == false)
                    {
                        m_bFirstRefreshC2CUI = true;
                        //just for the first time it will cost a lot of time,so first time changed to one item
                        //fisrt refresh
                        m_SingleChatUICtrl.m_InfiniteList.m_bFirstItemBottom = true;

                        //just for first time ,in list design we can have the same test ,so we add one try this to set last one item come first
                        m_SingleChatUICtrl.m_InfiniteList.BindDataSource(1, SetC2CChatMsgItemUIByIndex);

                        DelayAddData();
                    }
                    else
                    {
                        m_SingleChatUICtrl.m_InfiniteList.AddItemDataLast(itemCount);
                    }
                }
            }
        }
    }

    void DelayAddData()
    {
        if (m_SingleChatUICtrl && m_C2CChatDic.ContainsKey(m_CurC2CPlayerID))
        {
            List<CMsgInfo> dataList = m_C2CChatDic[m_CurC2CPlayerID];
            if (m_SingleChatUICtrl)
            {
                int itemCount = dataList.Count;
                m_SingleChatUICtrl.m_InfiniteList.AddItemDataLast(itemCount);
            }
        }
    }

    void SetC2CChatMsgItemUIByIndex(Transform tf, int nIdx)
    {
        ChatItemCtrl uiCtrl = tf.GetComponent<ChatItemCtrl>();
        if (uiCtrl)
        {
            CMsgInfo info = null;
            if (m_C2CChatDic.ContainsKey(m_CurC2CPlayerID))
            {
                info = m_C2CChatDic[m_CurC2CPlayerID][nIdx];
            }

            if (info == null)
            {
                ThisLog("data error in chatsys");
                return;
            }

            ChatSubItem subUICtrl = uiCtrl.m_SelfItemUI;
            if (info.bSelf == true)
            {
                uiCtrl.m_SelfItemUI.gameObject.SetActive(true);
                uiCtrl.m_OtherItemUI.gameObject.SetActive(false);
            }
            else
            {
                uiCtrl.m_SelfItemUI.gameObject.SetActive(false);
                uiCtrl.m_OtherItemUI.gameObject.SetActive(true);
                subUICtrl = uiCtrl.m_OtherItemUI;
            }
            string strWords = info.m_Words;
            subUICtrl.SetMsgWords(strWords);
            subUICtrl.SetTime(info.sendTime.ToString("yyyy-MM-dd H:mm:ss"));

   
            UInt64 findPlayerId = info.sendPlayerID;
            if (info.bSelf)
            {
                findPlayerId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            }
            else if (info.bFromCache == false)
            {
                findPlayerId = info.m_MsgSvr.stDesc.ullFromGID;
            }
            Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(findPlayerId);
            if (string.IsNullOrEmpty(player.url))
            {
                List<UInt64> playIDs = new List<UInt64>();
                playIDs.Add(findPlayerId);
                CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(playIDs);
            }
            else
            {
                subUICtrl.SetName(player.name);
                subUICtrl.SetViplevel((int)player.VIP);
                GetHeadIconForUICtrl(ShowHeadIconType.C2C, nIdx, findPlayerId, player.url);
            }
        }
    }

    public void GetHeadIconForUICtrl(ShowHeadIconType Type, int nDataIdx, UInt64 dwPlayerID, string strUrl)
    {
        CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.CompositionInfo, dwPlayerID, strUrl, (Texture2D HeadIcon) =>
        {
            if (Type == ShowHeadIconType.C2C)
            {
                if (m_SingleChatUICtrl != null)
                {
                    Transform tf = m_SingleChatUICtrl.m_InfiniteList.FindItemByDataIdx(nDataIdx);
                    if (tf != null)
                    {
                        ChatItemCtrl uiCtrl = tf.GetComponent<ChatItemCtrl>();
                        if (uiCtrl)
                        {
                            CMsgInfo info = null;
                            if (m_C2CChatDic.ContainsKey(m_CurC2CPlayerID))
                            {
                                info = m_C2CChatDic[m_CurC2CPlayerID][nDataIdx];
                            }

                            if (info == null)
                            {
                                ThisLog("call back load icon error");
                                return;
                            }

                            ChatSubItem subUICtrl = uiCtrl.m_SelfItemUI;
                            if (info.bSelf == false)
                            {
                                subUICtrl = uiCtrl.m_OtherItemUI;

                            }
                            subUICtrl.SetHeadIcon(HeadIcon);
                        }
                    }
                }
            }
            else if (Type == ShowHeadIconType.ChatMsgBox)
            {
                if (m_ChatBoxUICtrl != null)
                {
                    Transform tf = m_ChatBoxUICtrl.m_InfiniteList.FindItemByDataIdx(nDataIdx);
                    if (tf != null)
                    {
                        ChatBoxItemCtrl uiCtrl = tf.GetComponent<ChatBoxItemCtrl>();
                        if (uiCtrl && HeadIcon)
                        {
                            uiCtrl.SetHeadIcon(HeadIcon);
                        }
                    }
                }
            }
            else if (Type == ShowHeadIconType.Gift || Type == ShowHeadIconType.Notify || Type == ShowHeadIconType.Remark)
            {
                if (m_LookChatBoxUICtrl != null)
                {
                    Transform tf = m_LookChatBoxUICtrl.m_InfiniteList.FindItemByDataIdx(nDataIdx);
                    if (tf != null)
                    {
                        ChatBoxItemCtrl uiCtrl = tf.GetComponent<ChatBoxItemCtrl>();
                        if (uiCtrl && HeadIcon)
                        {
                            uiCtrl.SetHeadIcon(HeadIcon);
                        }
                    }
                }

            }
        });
    }

    #endregion

    #region data_cache
    public List<UInt64> m_allPlayerIDList = new List<ulong>();

    //chat msg
    //notify msg,same

    //chat box gui id all Msg  aka single chat window
    [Serializable]
    public class SaveC2CChatMsgListInfo
    {
        public int version;

        //single player cache data " playerID :data"
        //1 important data is version if this version is not match, we just discard this one and generate default one
        //2 second we just restore list data,when reply online info ,and request timecheck we know lost data, be sure important data is server
        //and set default list data to new online player
        //3 control data show number and save number
        public List<SaveC2CMsgInfoList> m_AllMsgInfoList = new List<SaveC2CMsgInfoList>();

        public SaveC2CChatMsgListInfo()
        {
            m_AllMsgInfoList = new List<SaveC2CMsgInfoList>();
        }

        [Serializable]
        public class SaveC2CMsgItem
        {
            public bool bSelf;
            public DateTime sendTime;
            public string m_Words;//my brief data all in text here GBK string
            //in chat msg must have text
        }

        [Serializable]
        //this is not clear it think it is a group chat info
        public class SaveC2CMsgInfoList
        {
            public UInt64 playerID;//my brif data player id
            public List<SaveC2CMsgItem> m_PlayerC2CMsgList;//message list

            public SaveC2CMsgInfoList()
            {
                m_PlayerC2CMsgList = new List<SaveC2CMsgItem>();
            }
        }
    }

    //notiy msgbox orgin data
    [Serializable]
    public class SaveMsgBoxNotifyDataInfo
    {
        public int Version;
        //notify type is not message type
        public List<SaveNotifyDataItemList> m_AllNotifyData;
        public SaveMsgBoxNotifyDataInfo()
        {
            m_AllNotifyData = new List<SaveMsgBoxNotifyDataInfo.SaveNotifyDataItemList>();
        }
        [Serializable]
        public class SaveNotifyDataItem
        {
            public DateTime sendTime;//server
            public UInt64 playerID;//server
            public string displayText;//add new line
            public byte NotifyType;//notice info type
            public UInt64 SongID;//compostion comment info
        }

        [Serializable]
        public class SaveNotifyDataItemList
        {
            public byte NotifyTYpe;
            public List<SaveNotifyDataItem> m_AllItemList;

            public SaveNotifyDataItemList()
            {
                m_AllItemList = new List<SaveMsgBoxNotifyDataInfo.SaveNotifyDataItem>();
            }
        }
    }
    //save all data 
    [Serializable]
    public class SaveSinglePlayerChatInfo
    {
        public UInt64 playerID;
        //chatbox's brif data
        public List<MsgBoxItemInfo> m_AllChatBoxList = new List<SingleChatSys.MsgBoxItemInfo>();//cache data, each time send chat data we add cache
        public SaveC2CChatMsgListInfo m_SaveChatMsg = new SaveC2CChatMsgListInfo();//small msg chat box have this data
        public SaveMsgBoxNotifyDataInfo m_SaveNotifyData = new SaveMsgBoxNotifyDataInfo();//before  recv push msg add
    }

    //save chat list cache data
    public class SaveChatBoxListInfo
    {
        public int version;
        //box recive data every contact play have a brif data
        //1 important data read from MsgBox
        //2 second notify type data must read From MsgBox
        //the last data
        public List<MsgBoxItemInfo> m_AllList;
    }

    #endregion
    #region data_cache_save_function

    public void Load()
    {
        LoadXml();
    }

    void RequestNewPlayerID(UInt64 dwPlayerID)
    {
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(dwPlayerID);
        if (string.IsNullOrEmpty(player.url))
        {
            List<UInt64> playIDs = new List<UInt64>();
            playIDs.Add(dwPlayerID);
            CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(playIDs);
        }
    }

    void SaveXml()
    {
        //selfplayerid
        UInt64 selfplayerid = CGameRoot.GetGameSystem<PlayerSys>().self.id;

        UInt64 selfFind = m_allPlayerIDList.Find(id =>
        {
            if (id == selfplayerid)
                return true;
            return false;
        });
        if (selfFind <= 0)
        {
            m_allPlayerIDList.Add(selfplayerid);

            //player id list to list all user
            string strListfilepath = System.IO.Path.Combine(CResourceSys.CacheBasePath, m_ChatPrixPath + "ChatPlayerIDs.xml");
            string strListpath = System.IO.Path.GetDirectoryName(strListfilepath);
            if (!System.IO.Directory.Exists(strListpath))
            {
                System.IO.Directory.CreateDirectory(strListpath);
            }
            if (System.IO.File.Exists(strListfilepath))
            {
                System.IO.File.Delete(strListfilepath);
            }
            XMLHelper.SerializerObject(strListfilepath, m_allPlayerIDList);
            ThisLog("chatmsg add new playerID");
        }//if


        //cruuent save data
        SaveSinglePlayerChatInfo saveC2CInfo = new SaveSinglePlayerChatInfo();
        saveC2CInfo.playerID = selfplayerid;
        saveC2CInfo.m_AllChatBoxList = m_MsgBoxList;
        //chat msg
        SaveC2CChatMsgListInfo saveChatMsgListInfo = new SaveC2CChatMsgListInfo();
        saveChatMsgListInfo.version = 12;//save version ,if match, our data quote be restored
        foreach (UInt64 playerID in m_C2CChatDic.Keys)
        {
            SaveC2CChatMsgListInfo.SaveC2CMsgInfoList findInfo = saveChatMsgListInfo.m_AllMsgInfoList.Find(info =>
                {
                    if (info.playerID == playerID)
                        return true;
                    return false;
                });
            if (findInfo == null)
            {
                findInfo = new SaveC2CChatMsgListInfo.SaveC2CMsgInfoList();
                saveChatMsgListInfo.m_AllMsgInfoList.Add(findInfo);
            }

            findInfo.playerID = playerID;
            for (int i = 0; i < m_C2CChatDic[playerID].Count; i++)
            {
                CMsgInfo sourceInfo = m_C2CChatDic[playerID][i];
                SaveC2CChatMsgListInfo.SaveC2CMsgItem newinfo = new SaveC2CChatMsgListInfo.SaveC2CMsgItem();
                //brif data
                newinfo.bSelf = sourceInfo.bSelf;
                newinfo.m_Words = sourceInfo.m_Words;
                newinfo.sendTime = sourceInfo.sendTime;
                findInfo.m_PlayerC2CMsgList.Add(newinfo);
            }
        }//for
        saveC2CInfo.m_SaveChatMsg = saveChatMsgListInfo;
        //msgbox notify
        SaveMsgBoxNotifyDataInfo saveNotifyDataInfo = new SaveMsgBoxNotifyDataInfo();
        saveNotifyDataInfo.Version = 12;
        foreach (byte notifyType in m_AllNotiyOrgionChatBoxDic.Keys)
        {
            SaveMsgBoxNotifyDataInfo.SaveNotifyDataItemList findNotifyInfoList = saveNotifyDataInfo.m_AllNotifyData.Find(info =>
                {
                    if (info.NotifyTYpe == notifyType)
                        return true;
                    return false;
                });
            if (findNotifyInfoList == null)
            {
                findNotifyInfoList = new SaveMsgBoxNotifyDataInfo.SaveNotifyDataItemList();
                saveNotifyDataInfo.m_AllNotifyData.Add(findNotifyInfoList);
            }
            findNotifyInfoList.NotifyTYpe = notifyType;

            for (int i = 0; i < m_AllNotiyOrgionChatBoxDic[notifyType].Count; i++)
            {
                MsgBoxOrgionDataInfo findOrgionInfo = m_AllNotiyOrgionChatBoxDic[notifyType][i];
                SaveMsgBoxNotifyDataInfo.SaveNotifyDataItem newInfo = new SaveMsgBoxNotifyDataInfo.SaveNotifyDataItem();
                newInfo.displayText = findOrgionInfo.displayText;
                newInfo.NotifyType = findOrgionInfo.NotifyType;
                newInfo.playerID = findOrgionInfo.playerID;
                newInfo.sendTime = findOrgionInfo.sendTime;
                newInfo.SongID = findOrgionInfo.songID;
                findNotifyInfoList.m_AllItemList.Add(newInfo);
            }
        }
        saveC2CInfo.m_SaveNotifyData = saveNotifyDataInfo;
        //saveXml 
        //player id list
        //selfplayerid
        //player has list two file,one is list where to seen the other is target player current chat data person space is fit this one
        string strfilepath = System.IO.Path.Combine(CResourceSys.CacheBasePath, String.Format(m_ChatPrixPath + "ChatMsg-{0}.xml", selfplayerid));

        string strpath = System.IO.Path.GetDirectoryName(strfilepath);
        if (!System.IO.Directory.Exists(strpath))
        {
            System.IO.Directory.CreateDirectory(strpath);
        }
        if (System.IO.File.Exists(strfilepath))
        {
            System.IO.File.Delete(strfilepath);
        }
        XMLHelper.SerializerObject(strfilepath, saveC2CInfo);

        ThisLog("save chat msg");
    }
    public void LoadXml()
    {
        //because ui event and main page event all call this function ,to be safe  we need add ans check
        if (m_bLoadFromCache == true)
        {
            return;
        }
        m_bLoadFromCache = true;

        UInt64 selfplayerid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        ThisLog("chat msg selID = " + selfplayerid);
        string strListfilepath = System.IO.Path.Combine(CResourceSys.CacheBasePath, m_ChatPrixPath + "ChatPlayerIDs.xml");
        if (System.IO.File.Exists(strListfilepath))
        {
            m_allPlayerIDList = (List<UInt64>)XMLHelper.DeSerializerObject(strListfilepath, typeof(List<UInt64>));
            if (m_allPlayerIDList != null)
            {
                ThisLog("allplayer count = " + m_allPlayerIDList.Count);
                ThisLog("chat msg load all playerID");
            }
            else
            {
                ThisLog("load chat player list data error");
                m_allPlayerIDList = new List<ulong>();
            }
        }

        string strfilepath = System.IO.Path.Combine(CResourceSys.CacheBasePath, String.Format(m_ChatPrixPath + "ChatMsg-{0}.xml", selfplayerid));
        if (System.IO.File.Exists(strfilepath))
        {
            SaveSinglePlayerChatInfo newC2CInfo = new SaveSinglePlayerChatInfo();
            newC2CInfo = (SaveSinglePlayerChatInfo)XMLHelper.DeSerializerObject(strfilepath, typeof(SaveSinglePlayerChatInfo));
            if (newC2CInfo == null)
            {
                ThisLog("load chat msg data error");
                return;
            }
            //chatmsg
            UInt64 playerID = newC2CInfo.playerID;


            //chat data
            if (newC2CInfo.m_SaveChatMsg != null)
            {

                int nPlayerCount = newC2CInfo.m_SaveChatMsg.m_AllMsgInfoList.Count;
                for (int i = 0; i < nPlayerCount; i++)
                {
                    SaveC2CChatMsgListInfo.SaveC2CMsgInfoList perInfo = newC2CInfo.m_SaveChatMsg.m_AllMsgInfoList[i];
                    UInt64 gid = perInfo.playerID;

                    int nSelfChatCount = 0;
                    for (int j = 0; j < perInfo.m_PlayerC2CMsgList.Count; j++)
                    {
                        SaveC2CChatMsgListInfo.SaveC2CMsgItem item = perInfo.m_PlayerC2CMsgList[j];
                        AddNewPlayeToMsgBox(gid, item.m_Words, item.sendTime);
                        RequestNewPlayerID(gid);

                        if (item.bSelf == false)
                        {
                            nSelfChatCount++;
                        }
                        if (m_C2CChatDic.ContainsKey(gid) == false)
                        {
                            //new list
                            CMsgInfo newInfo = new CMsgInfo();
                            newInfo.m_MsgSvr = new Msg();
                            newInfo.bSelf = item.bSelf;
                            newInfo.sendTime = item.sendTime;
                            newInfo.m_Words = item.m_Words;
                            newInfo.bFromCache = true;
                            if (newInfo.bSelf == true)
                            {
                                newInfo.sendPlayerID = selfplayerid;
                            }
                            else
                            {
                                newInfo.sendPlayerID = gid;
                            }

                            List<CMsgInfo> newlist = new List<CMsgInfo>();
                            newlist.Add(newInfo);
                            m_C2CChatDic.Add(gid, newlist);
                        }
                        else
                        {
                            //add at last
                            List<CMsgInfo> listInfo = m_C2CChatDic[gid];
                            CMsgInfo newInfo = new CMsgInfo();
                            newInfo.m_MsgSvr = new Msg();
                            newInfo.bSelf = item.bSelf;
                            newInfo.sendTime = item.sendTime;
                            newInfo.m_Words = item.m_Words;
                            newInfo.bFromCache = true;
                            if (newInfo.bSelf == true)
                            {
                                newInfo.sendPlayerID = selfplayerid;
                            }
                            else
                            {
                                newInfo.sendPlayerID = gid;
                            }
                            listInfo.Add(newInfo);

                            listInfo.Sort((CMsgInfo data1, CMsgInfo data2) =>
                            {
                                if (data1.sendTime < data2.sendTime)
                                {
                                    return -1;
                                }
                                else if (data1.sendTime == data2.sendTime)
                                {
                                    return 0;
                                }
                                return 1;
                            });
                        }
                    }//for count

                    if (m_C2CChatLastCountDic.ContainsKey(gid) == false)
                    {
                        LastCountInfo newInfo = new LastCountInfo();
                        newInfo.nLastCount = nSelfChatCount;
                        m_C2CChatLastCountDic.Add(gid, newInfo);
                    }
                    else
                    {
                        LastCountInfo findInfo2 = m_C2CChatLastCountDic[gid];
                        findInfo2.nLastCount = nSelfChatCount;
                    }
                }//
            }

            if (newC2CInfo.m_SaveNotifyData != null)
            {
                int count = newC2CInfo.m_SaveNotifyData.m_AllNotifyData.Count;
                for (int i = 0; i < count; i++)
                {
                    SaveMsgBoxNotifyDataInfo.SaveNotifyDataItemList findNotifyInfoList = newC2CInfo.m_SaveNotifyData.m_AllNotifyData[i];
                    byte notifyType = findNotifyInfoList.NotifyTYpe;
                    DateTime lastTime = new DateTime();
                    for(int j=0; j<findNotifyInfoList.m_AllItemList.Count; j++)
                    {
                        SaveMsgBoxNotifyDataInfo.SaveNotifyDataItem findInfo = findNotifyInfoList.m_AllItemList[j];

                        AddNotifyMsgToChatBox(notifyType, findInfo.sendTime);
                        RequestNewPlayerID(findInfo.playerID);
                        if(findInfo.sendTime >lastTime)
                        {
                            lastTime = findInfo.sendTime;
                        }
                        if (m_AllNotiyOrgionChatBoxDic.ContainsKey(notifyType) == false)
                        {
                            //all msg add to all list
                            MsgBoxOrgionDataInfo newInfo = new MsgBoxOrgionDataInfo();
                            newInfo.m_MsgSrv = new Msg();
                            newInfo.sendTime = findInfo.sendTime;
                            newInfo.displayText = findInfo.displayText;
                            newInfo.playerID = findInfo.playerID;
                            newInfo.NotifyType = notifyType;
                            newInfo.songID = findInfo.SongID;
                            newInfo.NameOK = true;
                            //all msg add to all list
                            List<MsgBoxOrgionDataInfo> listInfo = new List<MsgBoxOrgionDataInfo>();
                            listInfo.Add(newInfo);
                            m_AllNotiyOrgionChatBoxDic.Add(notifyType, listInfo);
                        }
                        else
                        {
                            List<MsgBoxOrgionDataInfo> listInfo = m_AllNotiyOrgionChatBoxDic[notifyType];
                            MsgBoxOrgionDataInfo newInfo = new MsgBoxOrgionDataInfo();
                            newInfo.m_MsgSrv = new Msg();
                            newInfo.sendTime = findInfo.sendTime;
                            newInfo.displayText = findInfo.displayText;
                            newInfo.playerID = findInfo.playerID;
                            newInfo.NotifyType = notifyType;
                            newInfo.NameOK = true;
                            newInfo.songID = findInfo.SongID;
                            listInfo.Add(newInfo);
                            listInfo.Sort((MsgBoxOrgionDataInfo info1, MsgBoxOrgionDataInfo info2) =>
                            {
                                if (info1.sendTime > info2.sendTime)
                                {
                                    return -1;
                                }
                                else if (info1.sendTime == info2.sendTime)
                                {
                                    return 0;
                                }
                                return 1;

                            });
                        }

                    }//itemlist
                    ////cache last count
                    if (m_AllNotiyOrgionChatBoxLastCountDic.ContainsKey(notifyType) == false)
                    {
                        LastCountInfo newInfo = new LastCountInfo();
                        newInfo.nLastCount = findNotifyInfoList.m_AllItemList.Count;
                        newInfo.lastTime = lastTime;
                        m_AllNotiyOrgionChatBoxLastCountDic.Add(notifyType, newInfo);
                    }
                    else
                    {
                        LastCountInfo findInfo2 = m_AllNotiyOrgionChatBoxLastCountDic[notifyType];
                        findInfo2.nLastCount = findNotifyInfoList.m_AllItemList.Count;
                        findInfo2.lastTime = lastTime;
                    }

                }//for all notify type
            }
            ThisLog("load chat msg list");

        }
    }
    #endregion
}
