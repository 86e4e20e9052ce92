/*
 * Runs the room hall screen. On entry it instantiates the hall UI, wires its buttons, builds a
 * preview avatar with its own camera, and asks the server for the room list and for hall entry;
 * SysLeave undoes all of that. Room list, search, create and join requests go through the
 * guaranteed-message sender, and each reply callback either rebuilds the room node grid or hands
 * room data to the waiting-room system. A line change sets a flag that the next account-login
 * response uses to re-enter the hall and reload rooms. Invites open a message box, and accepting
 * one sends the remembered room number; while the room hall guide is showing, creating a room
 * builds local data instead of asking the server.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// 这里是大厅界面的系统(大厅，房间列表，创建房间等界面的逻辑与网络请求)
public class CRoomHallSys : CGameSystem
{
	// 大厅界面的prefab路径
	const string strRoomHallPrefabPath = "UI/RoomHall/RoomHall";
	// 房间node的prefab路径
	const string strRoomNodePrefabPath = "UI/RoomHall/RoomNode";
	// 线路node的prefab路径
	const string strLineNodePrefabPath = "UI/RoomHall/LineNode";
    
	// 服务器允许的房间名称最大长度
	const int nMaxRoomNameLength = 24;
	// 大厅界面控制接口
	RoomHallCtrl m_RoomHallCtrl;
    
	// 房间列表UI的node队列
	List<RoomNodeCtrl>	m_listRoomNodeCtrl = new List<RoomNodeCtrl>();
    
	// 大厅界面的camera
	GameObject mObjCamera;

	/// <summary>
	/// Whether incoming invites are ignored. The stop-invite button toggles it. SysLeave does not
	/// reset it, so it carries over to later visits, and SysEnter pushes it to the UI again.
	/// </summary>
	bool		mStopInvite = false;
	
	/// <summary>
	/// Set just before switching servers, so that the next account-login response re-enters the
	/// hall and reloads the room list; that handler clears it again.
	/// </summary>
	bool		mSwitchLine = false;
	
	/// <summary>
	/// Room number from the latest invite notification, read by OnClickOk when the player accepts.
	/// </summary>
	int mRoomNum = 0;

    /// <summary>
    /// Lowest VIP level that shows the VIP badge. Levels from here up to, but not including,
    /// csvipshow show it with the raw level as text.
    /// </summary>
    const int cvipshow = 6;

    /// <summary>
    /// Level from which the SVip badge is shown instead, counted from 1: level 10 shows "1", and
    /// level 12 shows 12 - 10 + 1 = "3".
    /// </summary>
    const int csvipshow = 10;

	// 界面消息注册
	public override SEventData[] GetEventMap()
	{
		// Each entry binds a server message id to its handler. Login responses finish a line
		// switch, and the two invite messages drive the invite box and its accept reply.
		SEventData[] events = new SEventData [] {
			//注册网络事件
			new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnNetResponse_AccountLogin),
			new SEventData(csproto.csprotoMacros.CS_NOTIFY_PLAYER_BEINVITE, NetNotify_Player_Beinvite),
			new SEventData(csproto.csprotoMacros.CS_RES_ACCEPT_PLAYER_INVITE, NetRes_Accept_Player_Invite)
		};
		
		return events;
	}



	// 界面进入的时候预加载相应的功能和数据
	public override bool SysEnter()
	{
		// load出界面节点，挂在当前的场景上。
		GameObject RoomHallPrefab = (GameObject)Resources.Load(strRoomHallPrefabPath, typeof(GameObject));
		GameObject RoomHallObj = (GameObject)UnityEngine.Object.Instantiate (RoomHallPrefab);
		// The controller is searched among the prefab's children; every later UI step goes through
		// this reference.
		m_RoomHallCtrl = RoomHallObj.GetComponentInChildren<RoomHallCtrl>();

		// Restores the invite toggle that was kept from an earlier visit.
		m_RoomHallCtrl.SetStopInvite(mStopInvite);

		// 设置当前线路
		CTDirTreeSys sysTDirTree = CGameRoot.GetGameSystem<CTDirTreeSys>();
		if(sysTDirTree!=null)
		{
			// The line label is set only when the directory system and its current node both
			// exist; otherwise it keeps its prefab text.
			CTDirTreeSys.CDirNodeEntity curDir = sysTDirTree.GetCurDirNodeEntity();
			if(curDir!=null)
			{
				m_RoomHallCtrl.m_Lab_Line.text = curDir.mName;
			}
		}

		// 检查一下新手引导
		bool bNewBee = false;
		GuiderSys sysGuider = CGameRoot.GetGameSystem<GuiderSys>();
		if(sysGuider)
		{
			// When the room hall guide is enabled, the room list request and the hall entry below
			// are skipped, so the guide starts on an empty hall.
			bNewBee = sysGuider.m_bIsEnable[(int)EGuiderType.ERoomHallGuider];
		}

		// 通知界面监听事件
		ListenAllEvent();

		if (!bNewBee)
		{
			// 获取房间列表
			ReqRoomList();
		}

		// Creates the preview character and its own camera first, then the scene cameras found by
		// name are switched off.
		CreateAvatar();
		
		SetCamermInVisible();

		if (!bNewBee)
		{
			//进入大厅
			SendInhall();	
		}				
				
		return false;
	}
	
	//离开
	public override void SysLeave()
	{
		// Leavehall tells the server the player left before any UI is torn down; it needs only the
		// login and network systems, not the hall UI.
		Log( ELogLevel.Verbose, ELogTag.ShopSys, "leave" );

		//离开大厅
		Leavehall();
		 
		// 释放房间列表的结点
		for(int i=0; i<m_listRoomNodeCtrl.Count; i++)
		{
			// DestroyImmediate removes the nodes at once, so the list can be cleared right after
			// with no stale children left under the grid.
			GameObject.DestroyImmediate(m_listRoomNodeCtrl[i].gameObject);
		}
		m_listRoomNodeCtrl.Clear();

		if (mCharacter != null)
		{
			// The character root is parented to the avatar camera, so destroying the camera below
			// also removes whatever of the character is still under it.
			mCharacter.Clear();
			mCharacter = null;
		}
		
		if (mObjCamera != null)
		{
			GameObject.DestroyImmediate(mObjCamera);
			mObjCamera = null;
		}
		
		// 使用destroy会造成一次GC，因为界面切换较少，这里可以接受。并释放内存
		if(m_RoomHallCtrl != null)
		{
			// Textures are released before the hall object is destroyed. Destroy is deferred to
			// the end of the frame, unlike the DestroyImmediate calls above, and
			// UnloadUnusedAssets runs last, once every reference here has been dropped.
			m_RoomHallCtrl.ReleaseTexture();
			GameObject.Destroy(m_RoomHallCtrl.gameObject);	
			m_RoomHallCtrl = null;
		}																	

		// 释放界面的资源
		Resources.UnloadUnusedAssets();
	}


	//创建游戏对象--应该在这里获取界面消息
	public override void SysInitial()
	{
		// Only forwards to the base class; all hall setup happens in SysEnter.
		base.SysInitial();
	}
	
	// 游戏销毁对象
	public override void SysFinalize()
	{
		base.SysFinalize();
	}
	
	// 渲染每帧状况
	public override void SysUpdate()
	{
		base.SysUpdate();
	}
	
    // 界面消息回调函数绑定
	void ListenAllEvent()
	{
		// When the hall UI did not load, no button gets wired.
		if(m_RoomHallCtrl == null)
		return ;
		
		// 返回主界面
		EventDelegate.Set(m_RoomHallCtrl.m_Btn_Return.onClick, OnBtnClick_Return);

		// 更换线路界面弹出
		m_RoomHallCtrl.m_EL_Btn_Line.onClick = OnBtnClick_Line;
		
		// 刷新界面
		m_RoomHallCtrl.m_EL_Btn_Refresh.onClick  = OnBtnClick_Refresh;
		
		// 搜索房间
		m_RoomHallCtrl.m_EL_Btn_SearchRoom.onClick = OnBtnClick_SearchRoom;
		
		// 创建房间界面弹出
		m_RoomHallCtrl.m_EL_Btn_CreateRoom.onClick = OnBtnClick_CreateRoom;
		
		// 快速开始
		m_RoomHallCtrl.m_EL_Btn_QuickStart.onClick = OnBtnClick_QuickStart;

		// 拒绝邀请
		m_RoomHallCtrl.m_EL_Btn_StopInvite.onClick = OnBtnClick_StopInvite;
		// 换线界面的相关响应事件
		m_RoomHallCtrl.m_EL_LineClose.onClick = OnBtnClick_CloseLineFrame;
		// Clicking the mask behind the line frame closes it, just like the close button.
		m_RoomHallCtrl.m_EL_LineMask.onClick = OnBtnClick_CloseLineFrame;
		
		// 创建房间界面的相关响应事件
		m_RoomHallCtrl.m_EL_CreateRoomClose.onClick = OnBtnClick_CloseCreateRoomFrame;
		m_RoomHallCtrl.m_EL_CreateRoomCancel.onClick = OnBtnClick_CloseCreateRoomFrame;
		m_RoomHallCtrl.m_EL_CreateRoomConfirm.onClick = OnBtnClick_CreateRoomConfirm;
		
		// 进入房间界面的相关响应事件
		m_RoomHallCtrl.m_EL_EnterRoomClose.onClick = OnBtnClick_CloseEnterRoomFrame;
		m_RoomHallCtrl.m_EL_EnterRoomCancel.onClick = OnBtnClick_CloseEnterRoomFrame;
		m_RoomHallCtrl.m_EL_EnterRoomMask.onClick = OnBtnClick_CloseEnterRoomFrame;
		m_RoomHallCtrl.m_EL_EnterRoomConfirm.onClick = OnBtnClick_EnterRoomConfirm;

		// 查找房间界面的相关响应事件
		m_RoomHallCtrl.m_EL_FindRoomConfirm.onClick = OnBtnClick_FindRoomConfirm;
		// Replaces the handler assigned earlier to the same search button, so a click opens the
		// find-room frame.
		m_RoomHallCtrl.m_EL_Btn_SearchRoom.onClick = OnBtnClick_FindRoom;
		m_RoomHallCtrl.m_EL_FindRoomClose.onClick = OnBtnClick_CloseFindRoomFrame;
		m_RoomHallCtrl.m_EL_FindRoomCancel.onClick = OnBtnClick_CloseFindRoomFrame;
		m_RoomHallCtrl.m_EL_FindRoomMask.onClick = OnBtnClick_CloseFindRoomFrame;
	}

	void OnBtnClick_StopInvite(GameObject go)
	{
		// Flips the flag and mirrors it to the UI; NetNotify_Player_Beinvite checks it for each
		// invite.
		mStopInvite = !mStopInvite;
		m_RoomHallCtrl.SetStopInvite(mStopInvite);
	}

	// 返回按钮
	void OnBtnClick_Return()
	{
		CGameRoot.SwitchToState( EStateType.MainPage );
	}
	
	// 换线界面弹出按钮
	void OnBtnClick_Line(GameObject click)
	{		
		// Opens the frame, then clears the old line nodes, inactive ones included, before the
		// server list is fetched.
		m_RoomHallCtrl.m_Spt_LineFrame.gameObject.SetActive(true);
        
		// 先清空当前的节点
		Component[] lineNodes = m_RoomHallCtrl.m_Grid_LineList.GetComponentsInChildren(typeof(LineNodeCtrl), true);
		foreach (LineNodeCtrl t in lineNodes)
		{
			// Removed immediately, so the grid is empty when the callback adds the new nodes.
			GameObject.DestroyImmediate(t.gameObject);
		}
		
		// 通知主系统获取服务器列表后，回调生成房间点
		CTDirTreeSys sysTDirTree = CGameRoot.GetGameSystem<CTDirTreeSys>();
		CLoginSys sysLogin = CGameRoot.GetGameSystem<CLoginSys>();
		// The list arrives asynchronously through GetServerListHall, which fills the emptied grid.
		StartCoroutine( sysTDirTree.GetServerList(sysLogin.Platform, GetServerListHall) );
	}
    
	// 获取服务器列表后的回调
	public void GetServerListHall(List<CTDirTreeSys.CDirNodeEntity> serverList)
	{
		// A null list adds no nodes, but the grid is still repositioned and scrolled.
		for(int i = 0; serverList != null && i < serverList.Count; i++)
		{
			// 创建一个节点
			GameObject LineNodePrefab = (GameObject)Resources.Load(strLineNodePrefabPath, typeof(GameObject));
			GameObject LineNodeObj = (GameObject)UnityEngine.Object.Instantiate (LineNodePrefab);
			LineNodeCtrl LineNodeCtrl = LineNodeObj.GetComponent<LineNodeCtrl>();
			
			// 设置位置信息
			LineNodeCtrl.transform.parent = m_RoomHallCtrl.m_Grid_LineList.transform;
			// The local transform is reset after parenting, so each node sits at the grid origin
			// with unit scale until Reposition lays it out.
			LineNodeCtrl.transform.localPosition = Vector3.zero;    
			LineNodeCtrl.transform.localScale = Vector3.one;
			LineNodeCtrl.transform.localRotation = Quaternion.identity;

			// 设置线路名称及状态
			LineNodeCtrl.m_Lab_Name.text = serverList[i].mName;
			// The position in serverList is what OnClick_RoomLineNode later passes to
			// SwitchToServer.
			LineNodeCtrl.mLineIdx = i;
			switch (serverList[i].mFlag)
			{ 
				// Lines under maintenance, and any status not listed here, get no click handler
				// and cannot be chosen. The other three states all switch lines on click.
				case tdir_cs.GameSvr_Status.UNAVAILABLE: 
					LineNodeCtrl.m_Lan_Statue.text = "维护";
					LineNodeCtrl.m_Lan_Statue.color = Color.gray;
					break;
				case tdir_cs.GameSvr_Status.FINE:
					LineNodeCtrl.m_Lan_Statue.text = "流畅";
					LineNodeCtrl.m_Lan_Statue.color = Color.green;
					LineNodeCtrl.m_EL_Spt_Node.onClick = OnClick_RoomLineNode;
					break;
				case tdir_cs.GameSvr_Status.HEAVY:
					LineNodeCtrl.m_Lan_Statue.text = "拥挤";
					LineNodeCtrl.m_Lan_Statue.color = Color.yellow;
					LineNodeCtrl.m_EL_Spt_Node.onClick = OnClick_RoomLineNode;
					break;
				case tdir_cs.GameSvr_Status.CROWDED:
					LineNodeCtrl.m_Lan_Statue.text = "繁忙";
					LineNodeCtrl.m_Lan_Statue.color = Color.red;
					LineNodeCtrl.m_EL_Spt_Node.onClick = OnClick_RoomLineNode;
					break;
				default:
					break;
			}
		}
		// Lays the nodes out, scrolls the list to the top and resets the scroll view.
		m_RoomHallCtrl.m_Grid_LineList.Reposition();
		StartCoroutine(UIListAssist.ScrollTop(m_RoomHallCtrl.m_Grid_LineList, 0));
		m_RoomHallCtrl.m_SV_RoomLineList.ResetPosition();
	}

	// 刷新按钮
	void OnBtnClick_Refresh(GameObject click)
	{
		// 获取房间列表
		ReqRoomList();
	}
	
	// 搜索房间
	void OnBtnClick_SearchRoom(GameObject click)
	{
	}
	
	// 创建房间
	void OnBtnClick_CreateRoom(GameObject click)
	{
		GuiderSys sysGuider = CGameRoot.GetGameSystem<GuiderSys>();
        // While the guide is showing, the create button advances the guide UI before the dialog
        // opens.
        if(sysGuider != null && sysGuider.m_bIsShowing[(int)EGuiderType.ERoomHallGuider] && sysGuider.m_curGuiderUI != null)
        {
            RoomHall_GuiderUICtrl guiderUICtrl = sysGuider.m_curGuiderUI.GetComponent<RoomHall_GuiderUICtrl>();
            if(guiderUICtrl != null)
            {
                guiderUICtrl.OnDelayShowNext();
            }
        }
        
		// 创建建房间的房间名
		string strRoomName = "的房间";
		// The default name is the player's name plus a fixed suffix, then cut to length by
		// GetCutString.
		string strName = CGameRoot.GetGameSystem<PlayerSys>().self.name + strRoomName;
        
		// 控制在一定长度之内
		strName = CUtility.GetCutString(strName);
		m_RoomHallCtrl.m_Lab_CreateRoomName.text = strName;
        
		// 密码为空
		m_RoomHallCtrl.m_Lab_CreateRoomPassword.text = string.Empty;
		
		m_RoomHallCtrl.m_Spt_CreateRoomFrame.gameObject.SetActive(true);
	}
	
	// 查找房间
	void OnBtnClick_FindRoom(GameObject click)
	{
		m_RoomHallCtrl.m_Spt_FindRoomFrame.gameObject.SetActive(true);
	}
	
	// 快速开始
	void OnBtnClick_QuickStart(GameObject click)
	{
		// 发送快速加入游戏
		ReqJoinRoom(0);
	}
	
	// 关闭换线界面
	void OnBtnClick_CloseLineFrame(GameObject click)
	{	
		m_RoomHallCtrl.m_Spt_LineFrame.gameObject.SetActive(false);
	}
	
	// 关闭创建房间界面
	void OnBtnClick_CloseCreateRoomFrame(GameObject click)
	{
		m_RoomHallCtrl.m_Spt_CreateRoomFrame.gameObject.SetActive(false);
	}
	
	// 确定创建
	void OnBtnClick_CreateRoomConfirm(GameObject click)
	{
        // 当是引导阶段时，不需要真正请求创建房间
        bool bGuider = false;
        GuiderSys sysGuider = CGameRoot.GetGameSystem<GuiderSys>();
        // While the guide is showing, confirming advances the guide and creates the room locally
        // instead of sending a request.
        if(sysGuider != null && sysGuider.m_bIsShowing[(int)EGuiderType.ERoomHallGuider])
        {
            bGuider = true;
            if(sysGuider.m_curGuiderUI != null)
            {
                RoomHall_GuiderUICtrl guiderUICtrl = sysGuider.m_curGuiderUI.GetComponent<RoomHall_GuiderUICtrl>();
                if(guiderUICtrl != null)
                {
                    guiderUICtrl.OnDelayShowNext();
                }
            }
        }
        
        
		string strName = m_RoomHallCtrl.m_Lab_CreateRoomName.text;
		string strPassword = m_RoomHallCtrl.m_Lab_CreateRoomPassword.text;
		// An empty name sends nothing and leaves the dialog open.
		if(string.IsNullOrEmpty(strName))
		{
			return;
		}
        
        if(!bGuider)
        {
		    // 请求创建房间
		    ReqCreateRoom(strName, strPassword);
        }
        else
        {
            ReqCreateRoomNoNet(strName, strPassword);
        }
	}
	
	// 查找房间中的确认
	void OnBtnClick_FindRoomConfirm(GameObject click)
	{
		string strID =  m_RoomHallCtrl.m_Lab_FindRoomNum.text;
		
		int nID = 0;
		try{
			// Convert.ToInt32 throws on empty, non-numeric or out-of-range text, which shows the
			// error box and stops. A negative entry such as -1 still passes and becomes 4294967295
			// after the uint cast below.
			nID = Convert.ToInt32(strID);
		}
		catch(Exception)
		{
			CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示","输入房间号码错误！",null);
			return;
		}
		
		// 请求加入房间
		ReqFindJoinRoom((uint)nID);
		
		// 界面关闭在回传时
	}
	
	// 关闭进入房间界面
	void OnBtnClick_CloseEnterRoomFrame(GameObject click)
	{
		m_RoomHallCtrl.m_Spt_EnterRoomFrame.gameObject.SetActive(false);
	}
	
	// 关闭查找房间界面
	void OnBtnClick_CloseFindRoomFrame(GameObject click)
	{
		m_RoomHallCtrl.m_Spt_FindRoomFrame.gameObject.SetActive(false);
	}
	
	// 确认进入房间
	void OnBtnClick_EnterRoomConfirm(GameObject click)
	{
		// The ID label holds four-digit padded text set by a room click or a search reply, for
		// example "0007", which parses back to 7.
		uint nRoomID = UInt32.Parse(m_RoomHallCtrl.m_Lab_EnterRoomID.text);
		ReqJoinRoom(nRoomID, m_RoomHallCtrl.m_Lab_EnterRoomPassword.text);
	}

	
	// 创建房间的网络请求
	void ReqCreateRoom(string strName, string strPassword)
	{
		// The name is cut to length again before it is copied into the fixed byte field of the
		// request.
		string strCutName = CUtility.GetCutString(strName);
		csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
		reqBody.construct(csproto.csprotoMacros.CS_REQ_NEW_CREATE_ROOM);
		CUtility.StringToTdrBytes(reqBody.stCreateRoom.szRoomName, strCutName);
		CUtility.StringToTdrBytes(reqBody.stCreateRoom.szPasswd, strPassword);

		// The request id is paired with the expected response id, and the callback receives a
		// success flag and the response event.
		CGameSystem.ReConnectSys.SendGuaranteedMsg(
			csproto.csprotoMacros.CS_REQ_NEW_CREATE_ROOM, reqBody,
			csproto.csprotoMacros.CS_RES_NEW_CREATE_ROOM,
			(success, netEvt) => {
				// SysEnabled keeps a reply that arrives after the hall was left from using
				// m_RoomHallCtrl, which SysLeave sets to null.
				if (success && SysEnabled)
				{
					m_RoomHallCtrl.m_Spt_CreateRoomFrame.gameObject.SetActive(false);
					// 获取包数据
					csproto.CSResNewCreateRoom resBody = netEvt.mMsg.stBody.stCreateRoom;
					// When RemindNetResult returns true for the result code, the handler stops
					// here; the create frame has already been closed.
					if (CGameSystem.RemindNetResult(resBody.iResult))
					{
						return;
					}
					CGameRoot.GetGameSystem<CRoomWaitingSys>().EnterWaitingRoom(CRoomData.CreateRoomData(resBody.stRoomData));
				}
				return;
			}
		);
	}
    
	/// <summary>
	/// Builds room data locally for the guide: room number 1, game model 1, unlocked, with the
	/// player in slot 0. It then enters the waiting room without any network call.
	/// </summary>
	void ReqCreateRoomNoNet(string strName, string strPassword)
	{
        csproto.CSNewRoomData stRoomData = new csproto.CSNewRoomData();
		stRoomData.dwRoomNum = 1;							                        // 房间号为1
		stRoomData.chVipLevel = 0;							                        // Vip等级
		stRoomData.stRoomGameInfo.dwGameModel = 1;							        // 击鼓模式
		stRoomData.stRoomGameInfo.dwSongLevel = 1;							        // 歌曲等级
		stRoomData.stRoomGameInfo.dwSceneResID = 0;							        // 场景ID
		stRoomData.stRoomGameInfo.dwSongResID = 0;							        // 该局歌曲的ID
        
		CUtility.StringToTdrBytes(stRoomData.szRoomName, strName);		            // 房名
		stRoomData.bIsLock = 0;
        
        PlayerSys sysPlayer = CGameRoot.GetGameSystem<PlayerSys>();

		// Defaults used when the player system or its self entry is missing: id 0, gender 0, level
		// 1.
		UInt64 ID = 0;
		Byte Gender = 0;
		UInt16 Level = 1;

        if(null != sysPlayer && null != sysPlayer.self)
        {
            ID = sysPlayer.self.id;
            Gender = (Byte)sysPlayer.self.sex;
            Level = (UInt16)sysPlayer.self.level;
        }
        
		stRoomData.ullOwnerGid = ID;						                        // 房间的拥有者，开始时创建者是第一个拥有者。当拥有者离开后，继续给下一个人。
		// Slot 0 holds the same id as the owner, so the creator is seated in the first position.
		stRoomData.astPositionList[0].ullAccountGid = ID;
		stRoomData.astPositionList[0].bGender = Gender;
		stRoomData.astPositionList[0].bIsClose = 0;
		stRoomData.astPositionList[0].bPlayerStat = 0;
		stRoomData.astPositionList[0].wLevel = Level;

		CGameRoot.GetGameSystem<CRoomWaitingSys>().EnterWaitingRoom(CRoomData.CreateRoomData(stRoomData));
	}
	
	// 房间加入请求的网络请求
	void ReqJoinRoom(uint uRoomID, string strPassword = null)
	{
		// Joins by room number; quick start passes 0. The password is written only when one is
		// given, so joins from unlocked rooms leave the field as constructed.
		csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
		reqBody.construct(csproto.csprotoMacros.CS_REQ_NEW_JOIN_ROOM);
		reqBody.stJoinRoom.dwRoomNum = uRoomID;
        
		if(strPassword != null)
		{
			CUtility.StringToTdrBytes(reqBody.stJoinRoom.szPasswd, strPassword);
		}
        CGameSystem.ReConnectSys.SendGuaranteedMsg(
			csproto.csprotoMacros.CS_REQ_NEW_JOIN_ROOM, reqBody,
			csproto.csprotoMacros.CS_RES_NEW_JOIN_ROOM,
			(success, netEvt) => {
				if (success)
				{
					// 获取包数据
					csproto.CSResNewJoinRoom resBody = netEvt.mMsg.stBody.stJoinRoom;
					// On a failed join the room list is requested again, so the grid is rebuilt
					// from the server's current reply.
					if (CGameSystem.RemindNetResult(resBody.iResult))
					{
						// 刷新房间列表
						ReqRoomList();
						return;
					}
					// A successful join hands the room data from the reply to the waiting-room
					// system.
					CGameRoot.GetGameSystem<CRoomWaitingSys>().EnterWaitingRoom(CRoomData.CreateRoomData(resBody.stRoomData));
				}
				return;
			}
		);
    }
    
	// 查找加入房间
	void ReqFindJoinRoom(uint roomnum)
	{
		csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
		reqBody.construct(csproto.csprotoMacros.CS_REQ_NEW_SEARCH_ROOM);
		reqBody.stSearchRoom.dwRoomNum = roomnum;

		// 发送查找房间请求
		CGameSystem.ReConnectSys.SendGuaranteedMsg(
			csproto.csprotoMacros.CS_REQ_NEW_SEARCH_ROOM, reqBody,
			csproto.csprotoMacros.CS_RES_NEW_SEARCH_ROOM,
			(success, netEvt) => {
				if (success && SysEnabled)
				{
					// 获取包数据
					csproto.CSResNewSearchRoom resBody = netEvt.mMsg.stBody.stSearchRoom;
					if (CGameSystem.RemindNetResult(resBody.iResult))
					{
						return;
					}
					// A locked room opens the password dialog, filled from the reply; an unlocked
					// one is joined at once without a password.
					if (resBody.stRoomData.bIsLock == 1)
					{
						m_RoomHallCtrl.m_Spt_FindRoomFrame.gameObject.SetActive(false);
						
						// 设置房间的信息
						m_RoomHallCtrl.m_Lab_EnterRoomID.text = resBody.stRoomData.dwRoomNum.ToString("D4");
						m_RoomHallCtrl.m_Lab_EnterRoomPassword.text = string.Empty;
						m_RoomHallCtrl.m_label_RoomName.text = CUtility.TdrBytesToString(resBody.stRoomData.szRoomName);
						
						m_RoomHallCtrl.m_Spt_EnterRoomFrame.gameObject.SetActive(true);
					}
					else
					{
						// 发送加入房间请求
						ReqJoinRoom(resBody.stRoomData.dwRoomNum);
					}
				}
				return;
			}
		);
	}
	
	// 获取房间的网络请求
	void ReqRoomList()
	{
		csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
		reqBody.construct(csproto.csprotoMacros.CS_REQ_NEW_GET_ROOMLIST);
		// Only type 0 is ever requested.
		reqBody.stGetRoomList.bType = 0;	// 目前是不使用的

		// 发送请求
		CGameSystem.ReConnectSys.SendGuaranteedMsg(
			csproto.csprotoMacros.CS_REQ_NEW_GET_ROOMLIST, reqBody,
			csproto.csprotoMacros.CS_RES_NEW_GET_ROOMLIST,
			(success, netEvt) => {
				if (success && SysEnabled)
				{
					// 获取包数据
					List<csproto.CSNewRoomBrifData> listRoomData = new List<csproto.CSNewRoomBrifData>();
					// Only the first iNumber entries of the fixed array are copied. An iNumber of
					// 0 or less gives an empty list, which still clears the grid.
					for (int i = 0; i < netEvt.mMsg.stBody.stGetRoomList.iNumber; i++)
					{
						listRoomData.Add(netEvt.mMsg.stBody.stGetRoomList.astRoomList[i]);
					}
					// The list is sorted in place inside CreateRoomNodes.
					CreateRoomNodes(ref listRoomData);
				}
				return;
			}
		);
	}
	
	// 创建房间结点
	void CreateRoomNodes(ref List<csproto.CSNewRoomBrifData> listRoomData)
	{
		
		// 先清空当前的节点
		for(int i=0; i<m_listRoomNodeCtrl.Count; i++)
		{
			// Old nodes are destroyed before new ones are made, so the grid and m_listRoomNodeCtrl
			// always hold exactly the latest reply.
			GameObject.DestroyImmediate(m_listRoomNodeCtrl[i].gameObject);
		}
		m_listRoomNodeCtrl.Clear();
		
		// 先按房间号排序
		listRoomData.Sort((csproto.CSNewRoomBrifData data1, csproto.CSNewRoomBrifData data2) =>
		                  {if( data1.dwRoomNum > data2.dwRoomNum )
		                   {
		                        return 1;
		                   }
		                     else if(data1.dwRoomNum == data2.dwRoomNum )
		                   {
		                        return 0;
		                   }
		                   return -1;});

		// 再按VIP排序，VIP相同时保持房间号顺序
		listRoomData.Sort((csproto.CSNewRoomBrifData data1, csproto.CSNewRoomBrifData data2) =>
		                  {if( data1.chVipLevel > data2.chVipLevel )
		                   {
		                        return -1;
		                   }
		                     else if(data1.chVipLevel == data2.chVipLevel )
		                   {
		                        return data1.dwRoomNum.CompareTo(data2.dwRoomNum);
		                   }
		                   return 1;});
		
		for(int i = 0; i < listRoomData.Count; i++)
		{
			CreateOneRoomNode(listRoomData[i]);
		}
		
		// Nodes were added in sorted order; Reposition lays them out, then the list scrolls to the
		// top.
		m_RoomHallCtrl.m_Grid_RoomList.Reposition();
		StartCoroutine(UIListAssist.ScrollTop(m_RoomHallCtrl.m_Grid_RoomList, 0));
		m_RoomHallCtrl.m_SV_RoomList.ResetPosition();
	}
	
	// 创建一个房间结点
	void CreateOneRoomNode(csproto.CSNewRoomBrifData stRoomData)
	{
		// 创建一个房间节点
		GameObject RoomNodePrefab = (GameObject)Resources.Load(strRoomNodePrefabPath, typeof(GameObject));
		GameObject RoomNodeObj = (GameObject)UnityEngine.Object.Instantiate (RoomNodePrefab);
		RoomNodeCtrl RoomNodeCtrl = RoomNodeObj.GetComponent<RoomNodeCtrl>();
		
		// 设置位置信息
		RoomNodeObj.transform.parent = m_RoomHallCtrl.m_Grid_RoomList.transform;
		
		// 设置房间的信息
		RoomNodeCtrl.m_uRoomID = stRoomData.dwRoomNum;
		// The room ID kept on the node is what join requests use; the label shows the padded form.
		RoomNodeCtrl.m_Lab_RoomNum.text = stRoomData.dwRoomNum.ToString("D4");
		RoomNodeCtrl.m_Lab_RoomName.text = CUtility.TdrBytesToString(stRoomData.szRoomName);
		
		// 设置游戏模式
		if(stRoomData.dwGameModel == 1)
		{
			RoomNodeCtrl.m_label_Mode.text = "击鼓";
			RoomNodeCtrl.m_Spt_JiGu.gameObject.SetActive(true);
			RoomNodeCtrl.m_Spt_LingWu.gameObject.SetActive(false);
			
		}
		else
		{
			RoomNodeCtrl.m_label_Mode.text = "领舞";
			RoomNodeCtrl.m_Spt_JiGu.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_LingWu.gameObject.SetActive(true);
		}
		
		// 设置房间是否加锁
		RoomNodeCtrl.m_bLock = (stRoomData.bIsLock == 1);
		RoomNodeCtrl.m_Spt_Lock.gameObject.SetActive(RoomNodeCtrl.m_bLock);
		RoomNodeCtrl.m_Spt_Unlock.gameObject.SetActive(!RoomNodeCtrl.m_bLock);
		
		// Both badges are hidden first, and at most one is shown below. Example: level 5 shows
		// none, 7 shows VIP "7", and 12 shows SVip "3".
		RoomNodeCtrl.m_Spt_Vip.gameObject.SetActive(false);
		RoomNodeCtrl.m_Spt_SVip.gameObject.SetActive(false);

		if (stRoomData.chVipLevel >= cvipshow && stRoomData.chVipLevel < csvipshow)
		{
			RoomNodeCtrl.m_Spt_Vip.gameObject.SetActive(true);
			UILabel label = RoomNodeCtrl.m_Spt_Vip.GetComponentInChildren<UILabel>();
			label.text =stRoomData.chVipLevel.ToString();
		}
		
		if (stRoomData.chVipLevel >= csvipshow)
		{
			RoomNodeCtrl.m_Spt_SVip.gameObject.SetActive(true);
			UILabel label = RoomNodeCtrl.m_Spt_SVip.GetComponentInChildren<UILabel>();
			label.text = (stRoomData.chVipLevel-csvipshow+1).ToString();
		}
		
		// 设置位置
		RoomNodeObj.transform.localPosition = Vector3.zero;
		RoomNodeObj.transform.localScale = Vector3.one;
		RoomNodeObj.transform.localRotation = Quaternion.identity;
		
		// 房间是否在游戏状态
		if(stRoomData.bRoomState == csproto.csprotoMacros.E_ROOM_STATE_PLAYING)
		{
			RoomNodeCtrl.m_GamingMask.gameObject.SetActive(true);
			
			RoomNodeCtrl.m_Spt_Member1_Empty.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member1_Boy.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member1_Girl.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member1_Forbiden.gameObject.SetActive(false);
			
			RoomNodeCtrl.m_Spt_Member2_Empty.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member2_Boy.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member2_Girl.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member2_Forbiden.gameObject.SetActive(false);
			
			RoomNodeCtrl.m_Spt_Member3_Empty.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member3_Boy.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member3_Girl.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member3_Forbiden.gameObject.SetActive(false);
			
			RoomNodeCtrl.m_Spt_Member4_Empty.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member4_Boy.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member4_Girl.gameObject.SetActive(false);
			RoomNodeCtrl.m_Spt_Member4_Forbiden.gameObject.SetActive(false);
		}
		else
		{
			// 设置房间中的人数
			SetRoomMember(ref RoomNodeCtrl, stRoomData.szPositionList);
		}
		
		// 点击某个房间结点
		RoomNodeCtrl.m_EL_Spt_Node.onClick = OnClick_RoomNode;
		
		// Tracked so that the next refresh and SysLeave can destroy it.
		m_listRoomNodeCtrl.Add(RoomNodeCtrl);
	}
	
	// 设置房间中人的情况
	void SetRoomMember(ref RoomNodeCtrl NodeCtrl, byte[] GenderList)
	{
		// 先全部隐藏
		NodeCtrl.m_Spt_Member1_Empty.gameObject.SetActive(false);
		// Every slot starts with all four sprites hidden. GenderList must hold at least four
		// entries, one per slot.
		NodeCtrl.m_Spt_Member1_Boy.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member1_Girl.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member1_Forbiden.gameObject.SetActive(false);
		
		NodeCtrl.m_Spt_Member2_Empty.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member2_Boy.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member2_Girl.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member2_Forbiden.gameObject.SetActive(false);
		
		NodeCtrl.m_Spt_Member3_Empty.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member3_Boy.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member3_Girl.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member3_Forbiden.gameObject.SetActive(false);
		
		NodeCtrl.m_Spt_Member4_Empty.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member4_Boy.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member4_Girl.gameObject.SetActive(false);
		NodeCtrl.m_Spt_Member4_Forbiden.gameObject.SetActive(false);
		
		// 依次判断4个位置显示
		if(GenderList[0] == csproto.csprotoMacros.CS_POSITION_TYPE_EMPTY)
		{
			NodeCtrl.m_Spt_Member1_Empty.gameObject.SetActive(true);
		}
		else if(GenderList[0] == csproto.csprotoMacros.CS_POSITION_TYPE_MALE)      // 和服务器的结尾绑定
		{
			NodeCtrl.m_Spt_Member1_Boy.gameObject.SetActive(true);
		}
		else if(GenderList[0] == csproto.csprotoMacros.CS_POSITION_TYPE_FEMALE)
		{
			NodeCtrl.m_Spt_Member1_Girl.gameObject.SetActive(true);
		}
		else if(GenderList[0] == csproto.csprotoMacros.CS_POSITION_TYPE_LOCK)
		{
			NodeCtrl.m_Spt_Member1_Forbiden.gameObject.SetActive(true);
		}
		
		if(GenderList[1] == csproto.csprotoMacros.CS_POSITION_TYPE_EMPTY)
		{
			NodeCtrl.m_Spt_Member2_Empty.gameObject.SetActive(true);
		}
		else if(GenderList[1] == csproto.csprotoMacros.CS_POSITION_TYPE_MALE)      // 和服务器的结尾绑定
		{
			NodeCtrl.m_Spt_Member2_Boy.gameObject.SetActive(true);
		}
		else if(GenderList[1] == csproto.csprotoMacros.CS_POSITION_TYPE_FEMALE)
		{
			NodeCtrl.m_Spt_Member2_Girl.gameObject.SetActive(true);
		}
		else if(GenderList[1] == csproto.csprotoMacros.CS_POSITION_TYPE_LOCK)
		{
			NodeCtrl.m_Spt_Member2_Forbiden.gameObject.SetActive(true);
		}
		
		if(GenderList[2] == csproto.csprotoMacros.CS_POSITION_TYPE_EMPTY)
		{
			NodeCtrl.m_Spt_Member3_Empty.gameObject.SetActive(true);
		}
		else if(GenderList[2] == csproto.csprotoMacros.CS_POSITION_TYPE_MALE)      // 和服务器的结尾绑定
		{
			NodeCtrl.m_Spt_Member3_Boy.gameObject.SetActive(true);
		}
		else if(GenderList[2] == csproto.csprotoMacros.CS_POSITION_TYPE_FEMALE)
		{
			NodeCtrl.m_Spt_Member3_Girl.gameObject.SetActive(true);
		}
		else if(GenderList[2] == csproto.csprotoMacros.CS_POSITION_TYPE_LOCK)
		{
			NodeCtrl.m_Spt_Member3_Forbiden.gameObject.SetActive(true);
		}
		
		if(GenderList[3] == csproto.csprotoMacros.CS_POSITION_TYPE_EMPTY)
		{
			NodeCtrl.m_Spt_Member4_Empty.gameObject.SetActive(true);
		}
		else if(GenderList[3] == csproto.csprotoMacros.CS_POSITION_TYPE_MALE)      // 和服务器的结尾绑定
		{
			NodeCtrl.m_Spt_Member4_Boy.gameObject.SetActive(true);
		}
		else if(GenderList[3] == csproto.csprotoMacros.CS_POSITION_TYPE_FEMALE)
		{
			NodeCtrl.m_Spt_Member4_Girl.gameObject.SetActive(true);
		}
		else if(GenderList[3] == csproto.csprotoMacros.CS_POSITION_TYPE_LOCK)
		{
			NodeCtrl.m_Spt_Member4_Forbiden.gameObject.SetActive(true);
		}
	}
	
	// 点击某个房间节点
	void OnClick_RoomNode(GameObject click)
	{
		RoomNodeCtrl ctrl = click.GetComponent<RoomNodeCtrl>();
		
		// Locked rooms open the password dialog with the node's padded ID and name; unlocked rooms
		// send a join with no password.
		if(ctrl.m_bLock)
		{
			// 设置房间的信息
			m_RoomHallCtrl.m_Lab_EnterRoomID.text = ctrl.m_uRoomID.ToString("D4");
			m_RoomHallCtrl.m_Lab_EnterRoomPassword.text = string.Empty;
			m_RoomHallCtrl.m_label_RoomName.text = ctrl.m_Lab_RoomName.text;
			
			m_RoomHallCtrl.m_Spt_EnterRoomFrame.gameObject.SetActive(true);
		}
		else
		{
			// 切换到具体的房间，发起房间请求
			ReqJoinRoom(ctrl.m_uRoomID);
		}
		
	}
	
	void OnClick_RoomLineNode(GameObject click)
	{
		LineNodeCtrl ctrl = click.GetComponent<LineNodeCtrl>();
	    
		// 切换服务器
		CTDirTreeSys sysTDirTree = CGameRoot.GetGameSystem<CTDirTreeSys>();
		CLoginSys sysLogin = CGameRoot.GetGameSystem<CLoginSys>();

		// The flag is set before the switch, so the login response that follows is handled as a
		// line change.
		mSwitchLine = true;
		sysTDirTree.SwitchToServer(sysLogin.Platform, ctrl.mLineIdx);
        
		// 显示当前线路名称
		CTDirTreeSys.CDirNodeEntity curDir = sysTDirTree.GetCurDirNodeEntity();
		// The label is updated only when both the current node and the hall UI exist.
		if(curDir!=null && m_RoomHallCtrl!=null)
		{
			m_RoomHallCtrl.m_Lab_Line.text = curDir.mName;
		}
	}

	/// <summary>
	/// The player's preview character; SysLeave clears it and drops the reference.
	/// </summary>
	CCharacter mCharacter;
	public void CreateAvatar()
	{
		// 创建显示节点
		PlayerSys sysPlayer = CGameRoot.GetGameSystem<PlayerSys>();
		Self self = sysPlayer.self;
		// Built from the player's id and sex, with every equipped item added to its avatar list,
		// then loaded in select-player mode.
		mCharacter = CCharacter.Create(self.id, self.sex, false);
		for (int i = 0; i < self.mEquipList.Count; ++i)
		{
			mCharacter.AvatarList.Add(self.mEquipList[i]);
		}
		
		mCharacter.mAvatar.SetPlayerMode(CAvatar.AvatarMode.AvatarMode_SelectPlayer);
		mCharacter.LoadAvatarDefault();
		
		mObjCamera = new GameObject();

		Camera tempCtrl = mObjCamera.AddComponent<Camera>();
		// The camera clears nothing and renders only layer 11, so it draws on top of whatever
		// other cameras have already drawn.
		tempCtrl.clearFlags = CameraClearFlags.Nothing;
		tempCtrl.cullingMask = 1 << 11;
		tempCtrl.transform.position = Vector3.zero;
		tempCtrl.fieldOfView = 30f;
		tempCtrl.name = "avatar";

		// Parented to the camera, so the fixed local position and rotation below place the
		// character in that camera's view.
		mCharacter.RootObj.transform.parent = tempCtrl.transform;
		mCharacter.RootObj.transform.localScale = new Vector3(1f, 1f, 1f);
		mCharacter.RootObj.transform.eulerAngles = new Vector3(0.0f, 174.0f, 0f);
		mCharacter.RootObj.transform.localPosition= new Vector3(-0.919844f, -0.9661914f, 4.16362f);	
	}
	
	void SetCamermInVisible()
	{
		// Scene cameras are found by name and deactivated; any that are not found are skipped.
		// GameObject.Find only returns active objects.
		GameObject CameraPiano = GameObject.Find("Camera_piano");
		if (CameraPiano)
		{
			CameraPiano.SetActive(false);
		}
		
		GameObject CameraPlan = GameObject.Find("Main CameraAnimCtrl");
		if (CameraPlan)
		{
			CameraPlan.SetActive(false);
		}
	}
    
	// 登陆网络返回
	bool OnNetResponse_AccountLogin ( IEvent evt )
	{
		// Only a login response that follows a line switch re-enters the hall and reloads rooms;
		// other login responses change nothing here.
		if (mSwitchLine)
		{
			//进入大厅
			SendInhall();	
			ReqRoomList();
			mSwitchLine = false;
		}
		return false;
	}

	bool NetNotify_Player_Beinvite ( IEvent evt )
	{
		// Invites are ignored outside the room hall state or while invites are stopped.
		if (CGameRoot.CurState != EStateType.RoomHallSys)
		{
			return false;
		}
		
		if (mStopInvite)
		{
			return false;
		}
		
		CNetSysEvent e = evt as CNetSysEvent;
		if ( e != null )
		{
			csproto.CSNotifyPlayerBeInvite acc = e.mMsg.stBody.stNotifyPlayerBeInvite;
			mRoomNum = 0;
			MessageBoxForInviteSys invit = CGameRoot.GetGameSystem<MessageBoxForInviteSys>();
			string nickname = CUtility.TdrBytesToString(acc.szNickName);
			// The room number is overwritten even when the box is already showing, so accepting
			// uses the room from the latest invite.
			mRoomNum = acc.iRoomNum;
			
			if(!invit.IsShow())
			{
				invit.Show("邀请", (nickname + "邀请你游戏"), OnClickOk);
			}
		}
		return true;
	}
	
	bool NetRes_Accept_Player_Invite ( IEvent evt )
	{
		CNetSysEvent e = evt as CNetSysEvent;
		if ( e != null )
		{
			// Reply to the request sent by OnClickOk. When RemindNetResult returns false, the
			// waiting room is entered with the returned room data.
			csproto.CSResAcceptPlayerInvite acc = e.mMsg.stBody.stAcceptPlayerInvite;
			// 获取包数据
			if (CGameSystem.RemindNetResult(acc.iResult))
			{
				return true;
			}
			
			CGameRoot.GetGameSystem<CRoomWaitingSys>().EnterWaitingRoom(CRoomData.CreateRoomData(acc.stRoomData));
		}
		return true;
	}

	void OnClickOk ( EMsgBoxBtnType btnType, bool hideByCode)
	{
		// Only Yes sends the accept. It uses plain SendMsg, and the reply comes back through the
		// event map to NetRes_Accept_Player_Invite.
		if (btnType == EMsgBoxBtnType.Yes)
		{
			CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
			CLoginSys login = CGameRoot.GetGameSystem<CLoginSys>();
			if ( login == null )
			{
				return ;
			}
			
			CNetSys sys = CGameRoot.GetGameSystem<CNetSys>();
			if ( sys == null )
			{
				return ;
			}			
			
			csproto.CSMsgReqBody stReqMsgBody = new csproto.CSMsgReqBody();
			stReqMsgBody.construct(csproto.csprotoMacros.CS_REQ_ACCEPT_PLAYER_INVITE);
			
			stReqMsgBody.stAcceptPlayerInvite.iRoomNum = mRoomNum;
			sys.SendMsg(stReqMsgBody, csproto.csprotoMacros.CS_REQ_ACCEPT_PLAYER_INVITE);
		}
		
	}
	/// <summary>
	/// Sends the hall entry notice through CNetSys without waiting for a reply; it does nothing if
	/// the login or network system is missing.
	/// </summary>
	void SendInhall()
	{
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		CLoginSys login = CGameRoot.GetGameSystem<CLoginSys>();
		if ( login == null )
		{
			return ;
		}
		
		CNetSys sys = CGameRoot.GetGameSystem<CNetSys>();
		if ( sys == null )
		{
			return ;
		}			
		
		csproto.CSMsgReqBody stReqMsgBody = new csproto.CSMsgReqBody();
		stReqMsgBody.construct(csproto.csprotoMacros.CS_REQ_ENTER_ROOM_HALL);
		
		stReqMsgBody.bEnterRoomHall = 1;
		sys.SendMsg(stReqMsgBody, csproto.csprotoMacros.CS_REQ_ENTER_ROOM_HALL);
	}

	/// <summary>
	/// Mirror of SendInhall for leaving the hall; with the same guards it silently skips the send
	/// when either system is missing.
	/// </summary>
	void Leavehall()
	{
		CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
		CLoginSys login = CGameRoot.GetGameSystem<CLoginSys>();
		if ( login == null )
		{
			return ;
		}
		
		CNetSys sys = CGameRoot.GetGameSystem<CNetSys>();
		if ( sys == null )
		{
			return ;
		}			
		
		csproto.CSMsgReqBody stReqMsgBody = new csproto.CSMsgReqBody();
		stReqMsgBody.construct(csproto.csprotoMacros.CS_REQ_LEAVE_ROOM_HALL);
		
		stReqMsgBody.bLeaveRoomHall = 1;
		sys.SendMsg(stReqMsgBody, csproto.csprotoMacros.CS_REQ_LEAVE_ROOM_HALL);
	}
}
