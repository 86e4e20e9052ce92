/*
 * Keeps the chat log for the hall and the room waiting screen and draws it in a chat window.
 * Server notifications, confirmed own sends and local notices all become CMsgInfo entries, held in
 * two lists sorted by time: one for chat type 4 and one for every other type.
 * RefeshMutiChatMsgListUI passes the list counts to infinite-list widgets, whose row callbacks
 * turn each entry into color-tagged text. Sending on channel 4 needs at least one of a certain
 * prop; without it a buy dialog opens, the typed text waits in m_SavedMsgText, and a successful
 * purchase response sends it. SysEnter caches the prop price and the player's own id, which later
 * handlers read.
 */
using UnityEngine;
using System.Collections;
using csproto;
using System.Collections.Generic;
using System;


public class ChatSys : CGameSystem
{
	/// <summary>
	/// One chat row. subChatType stays 0 for network chat and is set only by AddErrorMsg and
	/// AddLocalMsg; the values 1001 and 1002 mark a local notice that is shown as plain text.
	/// </summary>
	public class CMsgInfo
	{
		public int subChatType;
		/// <summary>
		/// Channel number, also used directly as an index into m_ChannelInfo when a row is
		/// formatted.
		/// </summary>
		public int bChatType;
		public UInt64 sendGuid;
		public string sendName;
		/// <summary>
		/// Local clock time of creation or receipt, not a server time; both lists are sorted by it.
		/// </summary>
		public System.DateTime sendTime;
		public string szMsgContent;

		public CMsgInfo()
		{
			this.bChatType = 0;
			this.szMsgContent = string.Empty;
			this.sendName = string.Empty;
		}
	};

	//消息内容
	private List<CMsgInfo> m_MsgInfoList = new List<CMsgInfo>();
	/// <summary>
	/// Holds only chat type 4 entries. OnLeaveRoom keeps it, and SysLeave removes only its local
	/// notices.
	/// </summary>
	private List<CMsgInfo> m_MsgInfoListLaBa = new List<CMsgInfo>();

	//频道数据
	private const string strRoomChatSmallPerfabPath = "UI/ChatUI/RoomChatUISmall";
	private const string strRoomChatWaitingPerfabPath = "UI/ChatUI/RoomChatUILarge";
	private const int m_AllChannelID = 10;

	/// <summary>
	/// The row checks treat a subChatType strictly between ERRORMSGTYPE (1000) and
	/// SelfDefineMSGType_End (1003) as a local notice, so only 1001 and 1002 qualify.
	/// </summary>
	public enum SelfDefineMSGType
	{
		SelfDefineMSGType_Start = 1000,
		SelfDefineMSGType_ERRORMSGTYPE = 1001,
		SelfDefineMSGType_System = 1002,
		SelfDefineMSGType_End = 1003,
	};

	//出错信息ID
	private const int ERRORMSGTYPE = 1000;


	//频道风格
	private struct ChannelInfo
	{
		public string color;
		public string name;

		public ChannelInfo(string c, string n)
		{ color = c; name = n; }
	}

	/// <summary>
	/// Indexed by bChatType; InitChannelInfo fills slots 0 to 4.
	/// </summary>
	private ChannelInfo[] m_ChannelInfo = new ChannelInfo[6];

	//窗口部分
	private MutiChatUICtrl	m_MutiChatUICtrl;
	/// <summary>
	/// True when the window was built for the room waiting state. It decides which list feeds which
	/// widget and which list each row callback reads.
	/// </summary>
	private bool			m_bInRoomWaiting;
	/// <summary>
	/// Channel for outgoing messages and for labelling confirmed sends; ShowMutiChatUI resets it to
	/// 2 or 4.
	/// </summary>
	public int m_CurChatChannel = 3;

	//喇叭存储数据
	private string m_SavedMsgText = string.Empty;
	//喇叭钻石数量
	public int m_nDiamondNum = 100;
	/// <summary>
	/// Own id cached by SysEnter; OnNotifyRecvChatMsg compares each sender against it.
	/// </summary>
	UInt64 m_SelfID;

    bool m_bLog = false;

	//保存几种状态的事件
	public override SEventData[] GetEventMap()
	{
		return new SEventData[] 
		{
			new SEventData(csprotoMacros.CS_NOTIFY_RECEIVE_CHAT_MSG
			, new DGameEventHandle(this.OnNotifyRecvChatMsg)),
			
			new SEventData(csprotoMacros.CS_RES_CHAT
			, new DGameEventHandle(this.OnSendMsgOK)),
			
			new SEventData(csprotoMacros.CS_RES_NEW_EXIT_ROOM, new DGameEventHandle(this.OnLeaveRoom)),
			
		};
	}

	/// <summary>
	/// Clears only the general list, so channel-4 messages carry over from room to room.
	/// </summary>
	public bool OnLeaveRoom(IEvent evt)
	{
		m_MsgInfoList.Clear();
		return true;
	}


    
	public override bool SysEnter()
	{
		ResTable.ResMartProps record;
		// The mart price of the channel-4 prop becomes m_nDiamondNum, which the buy dialog shows
		// and BuyLaba and CheckDiamond compare against.
		record = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResMartProps>(CRecordMgrSys.cIdxMartProps, (int)EMartPropID.EMART_PROPID_Laba);
		m_nDiamondNum = record.iMoneyCount;

		m_SelfID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
		ShowMutiChatUI();
		return true;
	}

	public override void SysLeave()
	{
		// Walks backwards so RemoveAt does not shift entries that are still to be checked; only
		// local notices (subChatType 1001 or 1002) are removed.
		for ( int i = m_MsgInfoListLaBa.Count - 1; i >= 0; --i )
		{
			CMsgInfo curInfo =  m_MsgInfoListLaBa[i];
			if ( curInfo.subChatType < (int)SelfDefineMSGType.SelfDefineMSGType_End 
				&& curInfo.subChatType > ERRORMSGTYPE )
			{
				m_MsgInfoListLaBa.RemoveAt(i);
			}
		}

		if (m_MutiChatUICtrl != null)
		{
			UnityEngine.Object.DestroyImmediate(m_MutiChatUICtrl.gameObject);
			m_MutiChatUICtrl = null;
		}
	}

	//------相关接口-------
	void InitChannelInfo()
	{
        // Slots 0 to 4 first get a placeholder style, then slots 2, 3 and 4 get their real colors
        // and names.
        for ( int i = 0; i < 5; ++i )
        {
            m_ChannelInfo[i] = new ChannelInfo("ffc600", "test");
        }
        
		m_ChannelInfo[2] = new ChannelInfo("ffffff", "房间");
		m_ChannelInfo[3] = new ChannelInfo("005fc9", "附近");
		m_ChannelInfo[4] = new ChannelInfo("67d6ff", "喇叭");

	}

	/// <summary>
	/// Chat type 4 goes to the channel-4 list and every other type to the general list. The target
	/// list is re-sorted after each insert, so index-based row callbacks see ascending sendTime
	/// order.
	/// </summary>
	void SetMsgInfoByType(CMsgInfo msgInfo)
	{
		if (msgInfo.bChatType == 4)//喇叭
		{
			m_MsgInfoListLaBa.Add(msgInfo);
			m_MsgInfoListLaBa.Sort(
				(CMsgInfo data1, CMsgInfo data2) =>
				{
					if (data1.sendTime < data2.sendTime)
					{ return -1; }
					if (data1.sendTime == data2.sendTime)
					{ return 0; }
					return 1;
				}
			);
		}
		else
		{
			m_MsgInfoList.Add(msgInfo);
			m_MsgInfoList.Sort(
				(CMsgInfo data1, CMsgInfo data2) =>
				{
					if (data1.sendTime < data2.sendTime)
					{ return -1; }
					if (data1.sendTime == data2.sendTime)
					{ return 0; }
					return 1;
				}
			);
		}
	}

	/// <summary>
	/// Used for confirmed own sends: the sender fields come from the local player and the window
	/// refreshes at once.
	/// </summary>
	void AddMutiMsgSelf(int msgType, string msgText)
	{
		CMsgInfo msgInfo = new CMsgInfo();

		msgInfo.bChatType = msgType;
		
		Self self = CGameRoot.GetGameSystem<PlayerSys>().self;
		msgInfo.sendGuid = self.id;
		msgInfo.sendName = self.name;

		msgInfo.szMsgContent = msgText;
		msgInfo.sendTime = System.DateTime.Now;

		SetMsgInfoByType(msgInfo);

		RefeshMutiChatMsgListUI();
	}



	/// <summary>
	/// Decodes the network byte fields into strings. It does not refresh, so the caller refreshes
	/// once after a whole batch.
	/// </summary>
	void AddMutiMsgOther(ChatMsgInfo chatMsgInfo)
	{
		CMsgInfo msgInfo = new CMsgInfo();

		msgInfo.bChatType = chatMsgInfo.bChatType;

		msgInfo.sendGuid = chatMsgInfo.stSenderInfo.ullGID;
		msgInfo.sendName = CUtility.TdrBytesToString(chatMsgInfo.stSenderInfo.szName);


		msgInfo.szMsgContent = CUtility.TdrBytesToString(chatMsgInfo.szMsgContent);
		msgInfo.sendTime = System.DateTime.Now;

		SetMsgInfoByType(msgInfo);
	}

	/// <summary>
	/// Passes counts, not data, to the widgets: on a list's first nonempty refresh the row callback
	/// is bound, and each call passes the list's full count to AddItemDataLast. In the waiting room
	/// the general list feeds the main widget and channel-4 messages feed the top widget. In the
	/// hall only channel-4 messages are shown, in the main widget; SetMsgItemUIByIndex reads that
	/// list because m_bInRoomWaiting is false.
	/// </summary>
	void RefeshMutiChatMsgListUI()
	{
		if ( m_MutiChatUICtrl == null )
        {  return; }

		if ( m_bInRoomWaiting )
		{
			//显示图片
			m_MutiChatUICtrl.ShowBackSprite(true);
		    
			//先刷新聊天列表
			int nCount = m_MsgInfoList.Count;
		    
			// While the list is empty nothing is bound, so the binding moves to the first refresh
			// that has rows.
			if ( nCount > 0 )
			{
				m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.m_bFirstItemBottom = true;

				if (m_MutiChatUICtrl.GetCurControlInfo().m_bFirst )
				{
					m_MutiChatUICtrl.GetCurControlInfo().m_bFirst = false;
					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.m_bSelfCaculateItemHeight = true;

					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.BindDataSource(1, this.SetMsgItemUIByIndex);
					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.AddItemDataLast(nCount);
				}
				else
				{
					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.AddItemDataLast(nCount);
				}
			}

           
            
			//刷新上面喇叭显示
			m_MutiChatUICtrl.GetCurControlInfo().m_TopInfiniteList.m_bFirstItemBottom = true;
			int nLabaCount = m_MsgInfoListLaBa.Count;
			m_MutiChatUICtrl.ShowTopBackSprite(true);

			if ( nLabaCount > 0 )
			{
				//第一次需要绑定数据
				if (m_MutiChatUICtrl.GetCurControlInfo().m_bFirstLaba )
				{
					m_MutiChatUICtrl.GetCurControlInfo().m_bFirstLaba = false;

					m_MutiChatUICtrl.GetCurControlInfo().m_TopInfiniteList.m_bSelfCaculateItemHeight = true;
					m_MutiChatUICtrl.GetCurControlInfo().m_TopInfiniteList.BindDataSource(1, this.SetMsgLabaItemUIByIndex);
					m_MutiChatUICtrl.GetCurControlInfo().m_TopInfiniteList.AddItemDataLast(m_MsgInfoListLaBa.Count);
				}
				else
				{
					m_MutiChatUICtrl.GetCurControlInfo().m_TopInfiniteList.AddItemDataLast(m_MsgInfoListLaBa.Count);
				}
			}
		}
		else
		{
			//刷新聊天列表
			m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.m_bFirstItemBottom = true;
			//刷新喇叭
			m_MutiChatUICtrl.ShowBackSprite(true);
			int nLabaCount = m_MsgInfoListLaBa.Count;

			if ( nLabaCount > 0 )
			{
				if (m_MutiChatUICtrl.GetCurControlInfo().m_bFirst )
				{
					m_MutiChatUICtrl.GetCurControlInfo().m_bFirst = false;
					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.m_bSelfCaculateItemHeight = true;

					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.BindDataSource(1, this.SetMsgItemUIByIndex);
					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.AddItemDataLast(nLabaCount);
				}
				else
				{
					m_MutiChatUICtrl.GetCurControlInfo().m_InfiniteList.AddItemDataLast(nLabaCount);
				}
			}
		}
	}

	void DelayShowBackSprite()
	{
		m_MutiChatUICtrl.ShowBackSprite(true);
	}

	void DelayShowTopBackSprite()
	{
		m_MutiChatUICtrl.ShowTopBackSprite(true);
	}

	/// <summary>
	/// Row callback for the main widget. It must read the same list that RefeshMutiChatMsgListUI
	/// counted for that widget in the current mode.
	/// </summary>
	void SetMsgItemUIByIndex(Transform tf, int nIdx)
	{
		RoomChatItem MsgInfoItem = tf.GetComponent<RoomChatItem>();
		if (MsgInfoItem)
		{
			CMsgInfo msgInfo = null;
			if (m_bInRoomWaiting)
			{
				msgInfo = m_MsgInfoList[nIdx];
			}
			else
			{
				msgInfo = m_MsgInfoListLaBa[nIdx];
			}

			if (msgInfo == null)
			{
				ThisLog("data error in chatsys");
				return;
			}
			//显示自定义消息
			if (msgInfo.subChatType < (int)SelfDefineMSGType.SelfDefineMSGType_End
				&& msgInfo.subChatType > ERRORMSGTYPE)
			{
				// Local notices skip the channel and sender header.
				MsgInfoItem.SetWords(msgInfo.szMsgContent);
				return;
			}

			UInt64 sendGuid = msgInfo.sendGuid;
			string sendName = "test";
			
			Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(sendGuid);
			int curVIP = 0;
			// If the sender has no profile url yet, the platform info is requested and this row
			// shows the placeholder name with no VIP tag; this method does not redraw the row when
			// the data arrives.
			if (string.IsNullOrEmpty(player.url))
			{
				List<UInt64> list = new List<UInt64>();
				list.Add(sendGuid);
				CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(list);
			}
			else
			{
				sendName = player.name;
				curVIP = (int)player.VIP;
			}

			//[00ff00][频道][11FF11][vip10][玩家昵称]:[00ff00]消息[-]
			string strMsgChatColor = m_ChannelInfo[msgInfo.bChatType].color;
			string strMsgChatName = m_ChannelInfo[msgInfo.bChatType].name;
			// Example: a VIP 3 sender named Bob writing hi on channel 3 gives
			// [005fc9][附近][c][VIP3][Bob]:[005fc9]hi[-], where c is GetVIPTextColor(3).
			string strMsgChatHead = "[" + strMsgChatColor + "][" + strMsgChatName + "]";
			string strVIPTag = string.Empty;
			if (curVIP > 0)
			{
				strVIPTag = "[" + GetVIP(curVIP) + "]";
			}
			strMsgChatHead += "[" + PlayerPlatformInfo.GetVIPTextColor(curVIP) + "]" + strVIPTag + "[" + sendName + "]:";
			strMsgChatHead += "[" + strMsgChatColor + "]" + msgInfo.szMsgContent + "[-]";
			MsgInfoItem.SetWords(strMsgChatHead);
		}
	}

	/// <summary>
	/// Level 5 gives VIP5; 0 or below gives an empty string.
	/// </summary>
	string GetVIP(int nlevel)
	{
		if (nlevel > 0)
			return ("VIP" + nlevel);
		else
			return string.Empty;
	}

    /// <summary>
    /// Row callback for the top widget, which is used only in the waiting room; outside it msgInfo
    /// stays null, so the row is logged and left unchanged. Unlike SetMsgItemUIByIndex, it formats
    /// local notices with the full header.
    /// </summary>
    void SetMsgLabaItemUIByIndex(Transform tf, int nIdx)
	{
		RoomChatItem MsgInfoItem = tf.GetComponent<RoomChatItem>();
		if (MsgInfoItem)
		{
			CMsgInfo msgInfo = null;
			if (m_bInRoomWaiting)
			{
				msgInfo = m_MsgInfoListLaBa[nIdx];
			}

			if (msgInfo == null)
			{
				ThisLog("data error in chatsys");
				return;
			}
			UInt64 sendGuid = msgInfo.sendGuid;
			string sendName = "test";
			
			Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(sendGuid);
			int curVIP = 0;
			if (string.IsNullOrEmpty(player.url))
			{
				List<UInt64> list = new List<UInt64>();
				list.Add(sendGuid);
				CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(list);
			}
			else
			{
				sendName = player.name;
				curVIP = (int)player.VIP;
			}

			//[00ff00][频道][11FF11][vip10][玩家昵称]:[00ff00]消息[-]
			string strMsgChatColor = m_ChannelInfo[msgInfo.bChatType].color;
			string strMsgChatName = m_ChannelInfo[msgInfo.bChatType].name;
			string strMsgChatHead = "[" + strMsgChatColor + "][" + strMsgChatName + "]";
			string strVIPTag = string.Empty;
			if (curVIP > 0)
			{
				strVIPTag = "[" + GetVIP(curVIP) + "]";
			}
			strMsgChatHead += "[" + PlayerPlatformInfo.GetVIPTextColor(curVIP) + "]" + strVIPTag + "[" + sendName + "]:";
			strMsgChatHead += "[" + strMsgChatColor + "]" + msgInfo.szMsgContent + "[-]";
			MsgInfoItem.SetWords(strMsgChatHead);
		}
	}

	/// <summary>
	/// Adds every received message except the player's own and then refreshes once for the whole
	/// batch.
	/// </summary>
	bool OnNotifyRecvChatMsg(IEvent evt)
	{
		CNetSysEvent evtDesiralbe = (CNetSysEvent)evt;
		CSNotifyReceiveChatMsg recvMsg = evtDesiralbe.mMsg.stBody.stNotifyReciveChatMsg;
		ThisLog("OKkkk");

		//处理聊天记录，实时添加记录
		for (int i = 0; i < recvMsg.bChatMsgCnt; i++)
		{
			ChatMsgInfo chatMsgInfo = recvMsg.astChatMsg[i];
			// Own messages are added by OnSendMsgOK from the chat response, so skipping them here
			// keeps a notification that includes them from listing them twice.
			if (chatMsgInfo.stSenderInfo.ullGID != m_SelfID)
                AddMutiMsgOther(chatMsgInfo);
		}


		RefeshMutiChatMsgListUI();
		return true;
	}

	/// <summary>
	/// Reads the input field, truncates it to the length budget and sends it on the current
	/// channel; channel 4 is sent only if the player holds the prop.
	/// </summary>
	void OnSendMsgClick()
	{
		m_SavedMsgText = string.Empty;
		SendMsgCkeck();
		//检查截段消息内容

		string strMsgText = m_MutiChatUICtrl.GetCurControlInfo().m_SendRealInput.value;
		int nMaxChar = -1;
		int unicodeWord = -1;
		int nCharCountTemp = 0;
		// Characters with codes strictly between 19968 and 40869 count 3, all others 1, and the
		// character that brings the total to 128 or more is dropped with everything after it.
		// Example: 50 such characters reach 129 at index 42, so 42 remain (126); 200 ASCII
		// characters reach 128 at index 127, so 127 remain.
		for (int i = 0; i < strMsgText.Length; ++i)
		{
			unicodeWord = strMsgText[i];
			if (unicodeWord > 19968 && unicodeWord < 40869)
			{
				nCharCountTemp += (3);
			}
			else
			{
				nCharCountTemp += (1);
			}

			if (nCharCountTemp >= 128)
			{
				nMaxChar = i;
				break;
			}
		}

		if (nMaxChar >= 0 && nMaxChar < strMsgText.Length)
		{
			strMsgText = strMsgText.Substring(0, nMaxChar);
		}

		// The text is saved before the stock check so that NetResponse_BuyLotteryProps can send it
		// after a purchase.
		if (m_CurChatChannel == 4)
		{
            m_SavedMsgText = strMsgText;

			ulong nMaxValue = CGameRoot.GetGameSystem<CBagSys>().PropCount(203010001);
			if (nMaxValue <= 0)
			{
                popBuyPropsMessageBox();
			}
			else
			{
                SendMsg(m_CurChatChannel, strMsgText, 0);
			}
		}
		else
		{
			
			SendMsg(m_CurChatChannel, strMsgText, 0);
		}
	}

	void SendMsgCkeck()
	{
	}


	/// <summary>
	/// GuiID is used only for type 1 (private chat), where it is cast to ulong as the target id;
	/// for the other types only the extra-param variant matching the type is constructed.
	/// </summary>
	public void SendMsg(int msgType,string strMsg,int GuiID)
	{
		/*发送聊天信息*/
		CSMsgReqBody body = new CSMsgReqBody();
		body.construct(csprotoMacros.CS_REQ_CHAT);
		body.stChatReq.bChatType = (byte)msgType;
		body.stChatReq.stExtraParam.construct(msgType);

		if (msgType == 3)
		{
			//附近
		}
		else if (msgType == 4)
		{
			//喇叭
		}
		else if (msgType == 2)
		{
			//房间
		}
		else if (msgType == 1)
		{
			//私聊
			body.stChatReq.stExtraParam.stWhisperExtra.ullTargetGID = (ulong)GuiID;
		}
        
		CUtility.StringToTdrBytes(body.stChatReq.szMsgContent, strMsg);
		CGameSystem.NetSys.SendMsg(body, csprotoMacros.CS_REQ_CHAT);
	}

	bool OnSendMsgOK(IEvent evt)
	{
		CNetSysEvent evtDesiralbe = (CNetSysEvent)evt;
		CSResChat chatRes = evtDesiralbe.mMsg.stBody.stChatRes;
		// On success the server's copy of the text is added under m_CurChatChannel as it is at
		// response time, which can differ from the channel used for sending.
		if (chatRes.iResult == 0)
		{
			ThisLog("OnSendMsgOK succ");
			string strShowMsg = CUtility.TdrBytesToString(chatRes.szMsgContent);
			AddMutiMsgSelf(m_CurChatChannel,strShowMsg);
		}
		else
		{
			ThisLog("OnSendMsgOK error "+chatRes.iResult.ToString());
			if (chatRes.iResult == csprotoMacros.CS_ERR_CHAT_TSS_CHECK_EVIL)
			{
			}
			else if (chatRes.iResult == csprotoMacros.CS_ERR_CHAT_PLAYER_CHAT_TOO_FREQ)
			{
			}
		}
		return true;
	}

	/// <summary>
	/// Adds a local notice of type 1001. Its chat type is 4 in the hall and 3 in the waiting room,
	/// so it goes to the list that the main widget shows in each mode.
	/// </summary>
	void AddErrorMsg(string msgText)
	{
		CMsgInfo msgInfo = new CMsgInfo();

		msgInfo.subChatType = ((int)SelfDefineMSGType.SelfDefineMSGType_ERRORMSGTYPE);
        
		//the system tip
		if ( !m_bInRoomWaiting )
		{
		   msgInfo.bChatType = 4;
		}
		else
		{
			msgInfo.bChatType = 3;
		}

		Self self = CGameRoot.GetGameSystem<PlayerSys>().self;
		msgInfo.sendGuid = self.id;
		msgInfo.sendName = self.name;

		msgInfo.szMsgContent = msgText;
		msgInfo.sendTime = System.DateTime.Now;

		SetMsgInfoByType(msgInfo);

		RefeshMutiChatMsgListUI();
	}

    /// <summary>
    /// Like AddErrorMsg, but the caller picks subChatType; only 1001 and 1002 are drawn without the
    /// header.
    /// </summary>
    public void AddLocalMsg(string msgText, SelfDefineMSGType msgType)
    {
        CMsgInfo msgInfo = new CMsgInfo();

        msgInfo.subChatType = ((int)msgType);


        //the system tip
        if (!m_bInRoomWaiting)
        {
            msgInfo.bChatType = 4;
        }
        else
        {
            msgInfo.bChatType = 3;
        }

        Self self = CGameRoot.GetGameSystem<PlayerSys>().self;
        msgInfo.sendGuid = self.id;
        msgInfo.sendName = self.name;

        msgInfo.szMsgContent = msgText;
        msgInfo.sendTime = System.DateTime.Now;

        SetMsgInfoByType(msgInfo);

        RefeshMutiChatMsgListUI();
    }


	/// <summary>
	/// Rebuilds the window from scratch: destroys any existing one, picks the mode and prefab from
	/// EnableInState, wires all callbacks, resets the channel and refreshes.
	/// </summary>
	public void ShowMutiChatUI()
	{
		if (m_MutiChatUICtrl != null)
		{
			UnityEngine.Object.DestroyImmediate(m_MutiChatUICtrl.gameObject);
			m_MutiChatUICtrl = null;
		}

		// In any other state, m_bInRoomWaiting keeps its previous value.
		if ( EnableInState == EStateType.RoomHallSys )
		{
			m_bInRoomWaiting = false;
		}
		else if ( EnableInState == EStateType.RoomWaitingSys )
		{
			m_bInRoomWaiting = true;
		}
		
		string strPerfab = strRoomChatSmallPerfabPath;

		if (m_bInRoomWaiting)
		{
			strPerfab = strRoomChatWaitingPerfabPath;
		}
        
		//resources load
		GameObject uiPrefab = Resources.Load(strPerfab) as GameObject;
		GameObject uiObject = (GameObject)UnityEngine.Object.Instantiate(uiPrefab);

		//UI 显示ctrl
		m_MutiChatUICtrl = uiObject.GetComponent<MutiChatUICtrl>();
		m_MutiChatUICtrl.SetDisplayRect(false);

		//set event
		m_MutiChatUICtrl.OnRefeshUI = new VoidDelegate(RefeshMutiChatMsgListUI);
		//选择频道回调
		m_MutiChatUICtrl.ChangeChannelClick = new VoidDelegate(ChangeChannelClick);

		//设置菜单回调
		ChannelSelect channelSelectL = m_MutiChatUICtrl.m_LargeControlInfo.m_Menu.GetComponent<ChannelSelect>();
		// Both the large and the small layout get the same handlers, so the menu works whichever
		// control info is current.
		ChannelSelect channelSelectS = m_MutiChatUICtrl.m_SmallControlInfo.m_Menu.GetComponent<ChannelSelect>();
		//喇叭
		channelSelectL.m_LaBaClick.onClick = OnChannelLaBaClick;
		channelSelectL.m_RoomClick.onClick = OnChannelRoomClick;
		channelSelectL.m_SystemClick.onClick = OnChannelSystemClick;
		channelSelectS.m_LaBaClick.onClick = OnChannelLaBaClick;
		channelSelectS.m_RoomClick.onClick = OnChannelRoomClick;
		channelSelectS.m_SystemClick.onClick = OnChannelSystemClick;
		m_MutiChatUICtrl.OnSendMsg = new VoidDelegate(OnSendMsgClick);
		//准备数据
		InitChannelInfo();

		// Defaults to the room channel (2) in the waiting room and to channel 4 in the hall.
		if (m_bInRoomWaiting)
		{
			m_CurChatChannel = 2;
		}
		else
		{
			m_CurChatChannel = 4;
		}

		//购买喇叭弹窗
		m_MutiChatUICtrl.m_MsgBoxOk.onClick = BuyLaba;
		m_MutiChatUICtrl.m_MsgBoxCancel.onClick = CancaleBuyLaba;
		m_MutiChatUICtrl.m_labaCnt.text = m_nDiamondNum.ToString();
		RefeshMutiChatMsgListUI();
	}
	

	/// <summary>
	/// The channel menu opens only in the waiting room; in the hall the channel stays fixed.
	/// </summary>
	void ChangeChannelClick()
	{
		if (m_MutiChatUICtrl && m_bInRoomWaiting)
		{
			ShowChannelMenu();
		}
	}

	void OnChannelRoomClick(GameObject go)
	{
		m_CurChatChannel = 2;
		HideChannelMenu();
		m_MutiChatUICtrl.GetCurControlInfo().m_ChatChannelLabal.text = "房间";
	}
	void OnChannelSystemClick(GameObject go)
	{
		m_CurChatChannel = 3;
		HideChannelMenu();
		m_MutiChatUICtrl.GetCurControlInfo().m_ChatChannelLabal.text = "附近";
	}
	void OnChannelLaBaClick(GameObject go)
	{
		m_CurChatChannel = 4;
		HideChannelMenu();
		m_MutiChatUICtrl.GetCurControlInfo().m_ChatChannelLabal.text = "喇叭";
	}

	public void HideChannelMenu()
	{
		if (m_MutiChatUICtrl)
		{
			m_MutiChatUICtrl.GetCurControlInfo().m_Menu.SetActive(false);
		}
	}

	void ShowChannelMenu()
	{
		if (m_MutiChatUICtrl)
		{
			m_MutiChatUICtrl.GetCurControlInfo().m_Menu.SetActive(true);
		}
	}
	/// <summary>
	/// Logs as errors only when m_bLog is set, and it is false here, so these calls print nothing
	/// by default.
	/// </summary>
	void ThisLog(string str)
	{
		if(m_bLog)
			Debug.LogError(str);
	}


	/// <summary>
	/// Checks the player's diamonds once per frame with no time limit and buys one prop as soon as
	/// they cover m_nDiamondNum.
	/// </summary>
	IEnumerator CheckDiamond()
	{
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		bool enough = false;
		while(!enough)
		{
			if(playerSys!=null)
				enough = playerSys.self.diamond >= m_nDiamondNum;
			yield return null;
		}
        
		//购买喇叭
        NetRequest_BuyLotteryProps((int)EMartPropID.EMART_PROPID_Laba, 1);
        if(m_MutiChatUICtrl.m_MessgeBoxUI)
            m_MutiChatUICtrl.m_MessgeBoxUI.SetActive(false);
	}
    
    /// <summary>
    /// Hides the dialog first. If diamonds are short, it waits in CheckDiamond instead of buying
    /// now.
    /// </summary>
    void BuyLaba(GameObject go)
    {
        if(m_MutiChatUICtrl.m_MessgeBoxUI)
            m_MutiChatUICtrl.m_MessgeBoxUI.SetActive(false);
		
        if (!BuyTokenSys.CheckEnoughDiamond(m_nDiamondNum))
		{
			StartCoroutine(CheckDiamond());
			return;
		}
        
        //购买喇叭
        NetRequest_BuyLotteryProps((int)EMartPropID.EMART_PROPID_Laba, 1);
        if(m_MutiChatUICtrl.m_MessgeBoxUI)
            m_MutiChatUICtrl.m_MessgeBoxUI.SetActive(false);
    }

    void CancaleBuyLaba(GameObject go)
    {
        if(m_MutiChatUICtrl.m_MessgeBoxUI)
            m_MutiChatUICtrl.m_MessgeBoxUI.SetActive(false);
    }
    
    void popBuyPropsMessageBox()
    {
        if(m_MutiChatUICtrl.m_MessgeBoxUI)
            m_MutiChatUICtrl.m_MessgeBoxUI.SetActive(true);
    }
    
    /// <summary>
    /// Acts only on the Yes button.
    /// </summary>
    void sendBuyPropsMessage(EMsgBoxBtnType btnType, bool hideByCode)
    {
        if(EMsgBoxBtnType.Yes!=btnType)return;
        
        NetRequest_BuyLotteryProps((int)EMartPropID.EMART_PROPID_Laba, 1);
    }

	//购买物品
    public void NetRequest_BuyLotteryProps(int propsID, int count)
    {
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_MART_BUY_PROPS);
        
        reqBody.stMartBuyProps.iMartSaleID = propsID;
        reqBody.stMartBuyProps.iPropsCount = count;

        // Sent through ReConnectSys with the expected response id, so NetResponse_BuyLotteryProps
        // receives the reply.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_MART_BUY_PROPS, reqBody, csprotoMacros.CS_RES_MART_BUY_PROPS, new DMsgReceiveCallback(NetResponse_BuyLotteryProps));
    }

    /// <summary>
    /// When RemindNetResult returns false, the saved text is sent on the current channel. The saved
    /// text is cleared in both cases.
    /// </summary>
    public void NetResponse_BuyLotteryProps(bool seccuss, CNetSysEvent netEvt)
    {
        int result = (int)netEvt.mMsg.stBody.stMartBuyProps.iResult;
		if (!CGameSystem.RemindNetResult(result))
		{
			SendMsg(m_CurChatChannel,m_SavedMsgText,0);
		}
		m_SavedMsgText = string.Empty;
    }
}
