/*
 * Drives the personal home-page screens: it remembers which page and which player are shown, loads
 * that page's prefab, and fills it from server replies. switchTo, onReturn and SysEnter all lead
 * into showPage. showPage caches the footprint, asks for the home page when the player changes,
 * swaps the prefab instance and starts the page's own requests. Replies for the home page, fan
 * rank and gifts arrive in callbacks. These update the cached Player or the per-player gift map,
 * then refresh the controller on m_prefabIntance. m_currentState is the shared record every step
 * reads, and a stack of return callbacks can take over the back action before it falls back to the
 * main page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;

public class NewPersonalInfoSys : CGameSystem,IFootprintSys
{
	/// <summary>
	/// Records which page is open and for which player. GetBaseData hands copies of it to the
	/// footprint cache. A new one starts on the personal info page with player 0.
	/// </summary>
	public class switchState : ISysBaseData
	{
		public PERSONALINFO_PAGE page;
		public ulong playerID;
		
		public switchState()
		{
			page = PERSONALINFO_PAGE.PP_PERSONALINFO;
			playerID = 0;
		}
	}
	
	/// <summary>
	/// Holds one gift type. The count comes from the gift reply and the senders from the gift list
	/// reply, so each field is filled by a different handler.
	/// </summary>
	public class GiftInfo
	{
		public uint totalCount;
		public List<CSGiftListInfo> sendList = new List<CSGiftListInfo>();
	}
	
	public class PlayerGiftInfo
	{
		/// <summary>
		/// Maps a gift ID to its GiftInfo for one player.
		/// </summary>
		public Dictionary<uint,GiftInfo> m_giftMap = new Dictionary<uint, GiftInfo>();
	}

	/// <summary>
	/// Every method reads this. showPage and switchTo compare its playerID with the requested one
	/// before overwriting it, so the home page is requested only when the player changes.
	/// </summary>
	public switchState m_currentState = new switchState();
	/// <summary>
	/// Maps a player ID to that player's gifts. The first gift reply of either kind after each
	/// NetRequest_Gifts clears it, then both replies fill it.
	/// </summary>
	Dictionary<ulong, PlayerGiftInfo> m_giftMap = new Dictionary<ulong, PlayerGiftInfo>();
	/// <summary>
	/// Holds the top fans from the last rank reply, sorted by gift value; toFansPersonalPage
	/// indexes into it.
	/// </summary>
	List<CSGiftValueRankData> m_fansList = new List<CSGiftValueRankData>();	
	/// <summary>
	/// Works as a stack: externalReturn runs and removes the most recently added callback.
	/// </summary>
	private List<VoidDelegate> m_ReturnDelegateList = new List<VoidDelegate>();

	private const string cUIPerfabPath = "UI/NewPersonalInfo/NewPersonalInfo";
    private const string superFansRankPerfabPath = "UI/NewPersonalInfo/SuperFansRank";
    private const string superFansRankGridPerfabPath = "UI/NewPersonalInfo/SuperFansSVElement";
	private const string m_giftPerfabPath = "UI/Gift/GiftListUIPrefab";
    public NewPersonalInfoCtrl mUICtrl = null;
	public GameObject m_prefabIntance = null;
	GameObject m_newPersonalInfoPrefab = null;
	
	/// <summary>
	/// NetRequest_Gifts resets this, so whichever gift reply comes first wipes the old map and the
	/// second one adds to it instead of wiping it again.
	/// </summary>
	bool m_receiveFirstGiftResponse = false;


	public enum PERSONALINFO_PAGE
	{
		PP_PERSONALINFO,
		PP_SUPERFANS,
		PP_GIFT,
        PP_MY_SONG,
        PP_NEW_OTHER_SONG,
		PP_LUXURY,
		PP_SINGLE_LUXURY,
	}

	/// <summary>
	/// Every enum value has an entry, so showPage loads a prefab for any page. Both song pages
	/// share one prefab.
	/// </summary>
	static Dictionary<PERSONALINFO_PAGE, string> m_pagePrefabDict = new Dictionary<PERSONALINFO_PAGE, string>()
	{
		{PERSONALINFO_PAGE.PP_PERSONALINFO,cUIPerfabPath},
		{PERSONALINFO_PAGE.PP_GIFT,m_giftPerfabPath},
		{PERSONALINFO_PAGE.PP_MY_SONG,"UI/NewPersonalInfo/SongListPagePrefab"},
		{PERSONALINFO_PAGE.PP_NEW_OTHER_SONG,"UI/NewPersonalInfo/SongListPagePrefab"},
		{PERSONALINFO_PAGE.PP_LUXURY,"UI/NewPersonalInfo/LuxuryPage"},
		{PERSONALINFO_PAGE.PP_SUPERFANS,superFansRankPerfabPath},
		{PERSONALINFO_PAGE.PP_SINGLE_LUXURY,"UI/NewPersonalInfo/SingleLuxuryPage"},
	};

	public PERSONALINFO_PAGE m_personalInfoPage = PERSONALINFO_PAGE.PP_PERSONALINFO;
	
	/// <summary>
	/// Only the two gift replies arrive through events; the other requests pass callbacks to
	/// SendGuaranteedMsg.
	/// </summary>
	public override SEventData[] GetEventMap()
	{
		return new SEventData[]{
			new SEventData(csprotoMacros.CS_RES_GET_PLAYER_GIFTS, OnNetResponse_GIFT),
			new SEventData(csprotoMacros.CS_RES_GET_PLAYER_GIFTS_LIST, OnNetResponse_GIFTLIST),
		};
	}

	//获取玩家礼物列表
	void NetRequest_Gifts()
	{
		// Cleared before sending so that the next reply starts a fresh map.
		m_receiveFirstGiftResponse = false;
		//send request
		CSMsgReqBody stReq = new CSMsgReqBody();
		stReq.construct((uint)csprotoMacros.CS_REQ_GET_PLAYER_GIFTS);
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		// Asks for the gifts of the player currently shown.
		stReq.stGetPlayerGifts.ullPlayerGID = m_currentState.playerID;
		CGameRoot.GetGameSystem<CNetSys>().SendMsg(stReq, csprotoMacros.CS_REQ_GET_PLAYER_GIFTS);
		Debug.Log("NetRequest_Gifts");
	}
	
	bool OnNetResponse_GIFT(IEvent evt)
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if (netEvt != null)
		{
            Debug.Log("NetResponse_GiftList");
            
            //receive	
			CSMsgResponse stRspMsg = evt.GetParam1() as CSMsgResponse;
			CSResGetPlayerGifts giftList = stRspMsg.stBody.stGetPlayerGifts;
			// On the first reply after a request, drops the gifts cached for every player, not
			// only this one.
			if (!m_receiveFirstGiftResponse)
			{
				m_receiveFirstGiftResponse = true;
				m_giftMap.Clear();
			}
			
			PlayerGiftInfo playerGift;
			if (m_giftMap.ContainsKey(giftList.ullPlayerGID))
			{
				playerGift = m_giftMap[giftList.ullPlayerGID];
			}
			else
			{
				m_giftMap.Add(giftList.ullPlayerGID,new PlayerGiftInfo());
				playerGift = m_giftMap[giftList.ullPlayerGID];
			}
			if (playerGift == null){
				return false;
			}

			// Counts are pushed to the luxury page controller as they are stored. Without that
			// controller the player's entry is still created, but no counts are stored.
			LuxuryPageCtrl luxuryCtrl = m_prefabIntance.GetComponent<LuxuryPageCtrl>();
			if(luxuryCtrl == null){
				return false;
			}
			
			// Only the first bCount entries of astGifts are read. A gift seen again overwrites its
			// count rather than adding to it.
			for (int i=0; i<giftList.bCount; ++i)
			{
				CSGiftInfo gift = giftList.astGifts[i];
				if (playerGift.m_giftMap.ContainsKey(gift.dwGiftID))
				{
					GiftInfo giftInfo = playerGift.m_giftMap[gift.dwGiftID];
					giftInfo.totalCount = gift.dwGiftNum;
				}
				else
				{
					GiftInfo giftInfo = new GiftInfo();
					giftInfo.totalCount = gift.dwGiftNum;
					playerGift.m_giftMap.Add(gift.dwGiftID,giftInfo);
				}
				luxuryCtrl.setLuxuryCount(gift.dwGiftID,gift.dwGiftNum);
			}
        }
        
        return false;
	}
	
	bool OnNetResponse_GIFTLIST(IEvent evt)
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if (netEvt == null)
			return false;
		
		// Uses the same reset rule as the count reply, so the two replies can arrive in either
		// order.
		if (!m_receiveFirstGiftResponse)
		{
			m_receiveFirstGiftResponse = true;
			m_giftMap.Clear();
		}


		CSMsgResponse stRspMsg = evt.GetParam1() as CSMsgResponse;
		CSResGetPlayerGiftsList giftList = stRspMsg.stBody.stGetGiftList;
		PlayerGiftInfo playerGift;
		if (m_giftMap.ContainsKey(giftList.ullPlayerGID))
		{
			playerGift = m_giftMap[giftList.ullPlayerGID];
		}
		else
		{
			m_giftMap.Add(giftList.ullPlayerGID,new PlayerGiftInfo());
			playerGift = m_giftMap[giftList.ullPlayerGID];
		}
		if (playerGift == null){
			return false;
		}
		
		// Senders are appended, so a gift that appears in several entries collects them all in one
		// list.
		for (int i=0; i<giftList.bCount; ++i)
		{
			CSGiftListInfo gift = giftList.astGifts[i];
			if (playerGift.m_giftMap.ContainsKey(gift.dwGiftID))
			{
				GiftInfo giftInfo = playerGift.m_giftMap[gift.dwGiftID];
				giftInfo.sendList.Add(gift);
			}
			else
			{
				GiftInfo giftInfo = new GiftInfo();
                giftInfo.sendList.Add(gift);
				playerGift.m_giftMap.Add(gift.dwGiftID,giftInfo);
			}
		}
		
		// Re-sorts the send lists of every cached player, not just the one in this reply. The
		// comparator is right.dwTime minus left.dwTime, so later times come first while the
		// difference fits in an int. getLastLuxurySenderID relies on index 0 being the latest.
		foreach(KeyValuePair<ulong,PlayerGiftInfo> playerGift2 in m_giftMap)
		{
			foreach(KeyValuePair<uint,GiftInfo> giftInfo in playerGift2.Value.m_giftMap)
			{
				giftInfo.Value.sendList.Sort(delegate(CSGiftListInfo left, CSGiftListInfo right) {
					return (int)(right.dwTime-left.dwTime);
				}
				);
			}
		}

		// The luxury page is told to redraw sender heads only after the lists are sorted.
		updateLuxuryPageDetailInfo();
		
		return false;
	}

    /// <summary>
    /// Returns 0 when the shown player, the gift or any sender is missing. Example: senders at
    /// times 100 and 250 are sorted with 250 first, so that entry's giver is returned.
    /// </summary>
    public ulong getLastLuxurySenderID(uint luxuryID)
    {
        ulong playerId = 0;
        if (m_giftMap.ContainsKey(m_currentState.playerID))
        {
			PlayerGiftInfo playerGift = m_giftMap[m_currentState.playerID];
            if (playerGift.m_giftMap.ContainsKey(luxuryID))
            {
                GiftInfo giftInfo = playerGift.m_giftMap[luxuryID];
                if (giftInfo.sendList.Count > 0)
                    playerId = giftInfo.sendList[0].ullGiverGID;
            }
        }
        return playerId;
    }

	void updateLuxuryPageDetailInfo()
	{
		if (m_prefabIntance == null)
			return;
		LuxuryPageCtrl luxuryCtrl = m_prefabIntance.GetComponent<LuxuryPageCtrl>();
		if(luxuryCtrl == null){
			return ;
		}
        luxuryCtrl.updateSenderHeadIcon();
	}

	void updateSigleLuxuryPageDetailInfo()
	{
		Debug.Log("updateSigleLuxuryPageDetailInfo");
	}

	/// <summary>
	/// Returns the cached list itself, so callers see later appends and sorts. Returns null when
	/// nothing is cached for the shown player and gift.
	/// </summary>
	public List<CSGiftListInfo> getGiftSenderList(uint giftID)
	{
		List<CSGiftListInfo> list = null;
		if (m_giftMap.ContainsKey(m_currentState.playerID))
        {
			PlayerGiftInfo playerGift = m_giftMap[m_currentState.playerID];
            if (playerGift.m_giftMap.ContainsKey(giftID))
            {
                GiftInfo giftInfo = playerGift.m_giftMap[giftID];
                list = giftInfo.sendList;
            }
        }
        return list;

	}


	/// <summary>
	/// The level experience table must finish loading before getExperience can return anything but
	/// 0.
	/// </summary>
	void Start()
	{
		StartCoroutine(loadLevelExpRes());
	}
	
	public void pushState()
	{
		// Hands this system to the footprint, which reads its state through GetBaseData.
		CGameSystem.Footprint.CacheSysData(this);
	}
	
	/// <summary>
	/// 转换界面
	/// </summary>
	/// <param name="page"></param>
	/// <param name="playerID"></param>
	public void switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE page,ulong playerID)
	{
		// The comparison comes before m_currentState is overwritten; after the overwrite the
		// change could not be detected.
		if (playerID != m_currentState.playerID)
			NetRequest_HomePage(playerID);

		// State is written before switching so that SysEnter, which shows the page held in
		// m_currentState, picks up the new page and player. When this state is already active, the
		// page is rebuilt directly without caching a footprint.
		m_currentState.page = page;
		m_currentState.playerID = playerID;
		if(CGameRoot.CurState != EStateType.PlayerInfo)
		{
			//切换转态
			CGameRoot.SwitchToState(EStateType.PlayerInfo);
		}
		else{//如果已经是个人界面，则刷新
			showPage(page,playerID,false);
		}
	}
	
	/// <summary>
	/// Returns a copy so that later page switches do not change the cached footprint entry.
	/// </summary>
	public ISysBaseData GetBaseData()
	{
		switchState tmpstate = new switchState();
		tmpstate.page = m_currentState.page;
		tmpstate.playerID = m_currentState.playerID;
		return tmpstate;
	}
	
	public void SetBaseData(ISysBaseData stData)
	{
		// Takes the given object as the new state rather than copying its fields.
		m_currentState = stData as switchState;
	}
	
	/// <summary>
	/// Sets the fields without showing anything; a later SysEnter or showPage uses them.
	/// </summary>
	public void SetBaseData(PERSONALINFO_PAGE page,ulong playerID)
	{
		m_currentState.page = page;
		m_currentState.playerID = playerID;
	}
	
	/// <summary>
	/// 清除回退的函数
	/// </summary>
	public void clearReturnDelegate()
	{
		m_ReturnDelegateList.Clear();
	}
	
	private List<ResTable.ResLevelExp> m_levelExpList = new List<ResTable.ResLevelExp>();
	/// <summary>
	/// Polls the record manager once per frame until the table is returned, then copies each record
	/// into m_levelExpList in table order. The list index therefore matches the record index that
	/// getExperience reads. If the record manager is missing, the list stays empty.
	/// </summary>
	private IEnumerator loadLevelExpRes()
	{
		CRecordMgrSys recordMgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
		if (recordMgr == null)
			yield break;
		
		m_levelExpList.Clear();
		RecordTable<ResTable.ResLevelExp> table = null;
		//异步加载
		table = recordMgr.LoadTable<ResTable.ResLevelExp>(CRecordMgrSys.cIdxLevelUpExp);
		while(table == null)
		{
			table = recordMgr.LoadTable<ResTable.ResLevelExp>(CRecordMgrSys.cIdxLevelUpExp);
			yield return null;
		}
		
		for(int i=0;i<table.Count;++i)
		{
			ResTable.ResLevelExp item = table.GetRecord(i);
			m_levelExpList.Add(item);
		}
		
		yield return null;
	}

	//外部进行退回事件
	public void externalReturn()
	{
		// Runs the newest callback, then removes it; List.Remove drops the first entry equal to
		// it. With nothing stacked, the screen goes to the main page.
		if (m_ReturnDelegateList.Count > 0)
		{
			VoidDelegate tmpDelegate = m_ReturnDelegateList[m_ReturnDelegateList.Count - 1];
			tmpDelegate();
			m_ReturnDelegateList.Remove(tmpDelegate);
		}
		else
		{
			CGameRoot.SwitchToState(EStateType.MainPage);
		}
	}
	
	/// <summary>
	/// 进入个人主页的点击返回按钮
	/// </summary>
	public void onReturn()
	{
		// The footprint decides where back leads. If it points at this same state, the cached page
		// is redrawn in place instead of the state being entered again.
		CFootprint footPrint = CGameRoot.GetGameSystem<CFootprint>();
		if(footPrint)
		{
			EStateType state = footPrint.Return();
			//相同状态个人界面不切换
			if(state == EStateType.PlayerInfo)
			{
				showPage(m_currentState.page,m_currentState.playerID,false);
			}
			else{
				CGameRoot.SwitchToState(state);
			}
		}
		else{
			//可能直接跳到个人界面，还需要跳到主界面
			CGameRoot.SwitchToState(EStateType.MainPage);
		}
	}
	
	//让他去人的个人界面
	public void toFansPersonalPage(int fanIndex)
	{
		// Indexes at or past the fan count are logged and ignored. The jump caches the current
		// page first, so back returns to the page with the fan list.
		if (fanIndex >= m_fansList.Count)
		{
			Debug.Log("fanIndex >= m_fansList.Count");
			return;
		}
		ulong personalID = m_fansList[fanIndex].ullPlayerGID;
		showPage(PERSONALINFO_PAGE.PP_PERSONALINFO,personalID,true);		
	}
	
	public void addReturnCallBack(VoidDelegate ReturnCallBack)
	{
		// Null callbacks are never stacked, so externalReturn never invokes null.
		if (ReturnCallBack != null)
			m_ReturnDelegateList.Add(ReturnCallBack);
	}

	//为了处理送礼界面的返回
	public void interalShowPage(PERSONALINFO_PAGE page,bool isCache = false)
	{
		// Keeps the shown player and changes only the page; the gift page's close callback uses
		// it.
		showPage(page,m_currentState.playerID,isCache);
	}

	/// <summary>
	/// Only the personal info page sets a page type on CPlayerInfoSys; other pages leave whatever
	/// was set before.
	/// </summary>
	private void mapPageTypeToPlayrtInfo(PERSONALINFO_PAGE page)
	{
		CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		if (playerInfoSys == null)
			return ;

		switch (page)
		{
		case PERSONALINFO_PAGE.PP_PERSONALINFO:
			playerInfoSys.setPagetType(PlayerInfoPageType.PAGE_PERSONAL);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 显示相应界面, 这里不统一设置玩家界面的厂景和动作
	/// </summary>
	/// <param name="page"></param>
	public void showPage(PERSONALINFO_PAGE page, ulong playerID, bool cacheState = false, VoidDelegate ReturnCallBack = null)
	{
		// The footprint is cached before anything changes, so it records the page being left.
		if (cacheState) {
			pushState();
		}
		
		// Home page data is requested only for a new player, and the reply refreshes the page
		// through NetResponse_HomePage.
		if (playerID != m_currentState.playerID)
		{
			NetRequest_HomePage(playerID);
		}

		mapPageTypeToPlayrtInfo(page);


		m_currentState.page = page;
		m_currentState.playerID = playerID;

		
		//设置当前主页上的玩家
		CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
		// Returning here leaves the old prefab in place and skips the return callback, although
		// the state is already updated.
		if (playerInfoSys == null || playerSys == null)
		    return;
		playerInfoSys.CurPlayer = playerSys.GetPlayer(playerID);

        if (ReturnCallBack != null)
        {
            m_ReturnDelegateList.Add(ReturnCallBack);
        }
		
		//销毁掉之前的界面
		if(m_prefabIntance)
		{
			GameObject.DestroyObject(m_prefabIntance);
		}
		
		// Song pages hide the player's avatar and the personal page shows it; other pages leave it
		// as it was.
		if(page == PERSONALINFO_PAGE.PP_MY_SONG || page == PERSONALINFO_PAGE.PP_NEW_OTHER_SONG){
			CPlayerInfoSys cis = CGameRoot.GetGameSystem<CPlayerInfoSys>();
			if(cis){
				cis.ShowPlayer(false);
			}
		}
		else if(page == PERSONALINFO_PAGE.PP_PERSONALINFO){
			CPlayerInfoSys cis = CGameRoot.GetGameSystem<CPlayerInfoSys>();
			if(cis){
				cis.ShowPlayer(true);
			}
		}

		// Loads and instantiates the page's prefab. The gift page also gets the shown player's ID
		// and a close callback.
		if(m_pagePrefabDict.ContainsKey(page))
        {
			string prefabPath = m_pagePrefabDict[page];
	        UnityEngine.Object obj = Resources.Load(prefabPath);
	        if (obj)
	        {
	            m_prefabIntance = Instantiate(obj) as GameObject;
	        }

	        if (m_prefabIntance != null)
	        {
	            m_prefabIntance.SetActive(true);
				if(page == PERSONALINFO_PAGE.PP_GIFT){
					GiftPageUICtrl gpCtrl = m_prefabIntance.GetComponent<GiftPageUICtrl>();
					if(gpCtrl != null){
						gpCtrl.m_playerId = CGameRoot.GetGameSystem<CPlayerInfoSys>().CurPlayer.id;
						// The close callback tests this with Unity's null comparison, so it does
						// nothing once the system object is destroyed. Otherwise it returns to the
						// personal info page for the same player.
						gpCtrl.m_delegateCloseGiftPage = delegate(){
							if (this != null)
							{
								interalShowPage(PERSONALINFO_PAGE.PP_PERSONALINFO);
							}
						};
					}
				}
			}
        }

        // Page-specific setup runs last, after the new instance exists, because each init reads
        // controllers from m_prefabIntance.
        if (page == PERSONALINFO_PAGE.PP_PERSONALINFO)
        {
            initPersonalInfo();
        }
        else if (page == PERSONALINFO_PAGE.PP_SUPERFANS)
        {
            initSuperFansRank();
        }
		else if (page == PERSONALINFO_PAGE.PP_LUXURY)
		{
			initLuxury();
		}

	}

	/// <summary>
	/// The gift reply handlers fill the luxury page as counts and senders arrive.
	/// </summary>
	private void initLuxury()
	{
		NetRequest_Gifts();  
	} 
	
	/// <summary>
	/// 得到某等级的最大经验值
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	private int getExperience(int level)
	{
		// The list is indexed by the level itself, not level minus one, and any level outside 1 to
		// Count minus 1 gives 0. Example: with 10 records, level 9 reads record 9 and level 10
		// returns 0. Before the table loads, every level returns 0.
		if(level > m_levelExpList.Count){
			return 0;
		}
		
		if(level < 1){
			Debug.Log("level < 1,level = "+level);
			return 0;
		}

		if(level >= m_levelExpList.Count){
			return 0;
		}

		return m_levelExpList[level].iExp;
	}
	
	/// <summary>
	/// 更新经验值
	/// </summary>
	/// <param name="level"></param>
	/// <param name="exp"></param>
	private void updateExperience(int level,int exp)
	{
        // Example: with maxExp 1000 and exp 300, the slider is set to 0.3 and shown; exp 0 hides
        // it with alpha 0. Exp above the maximum, or a maximum of 0, leaves the slider untouched.
        int maxExp = getExperience(level);
        if (exp > maxExp)
        {
            Debug.Log("exp > maxExp");
            return;
        }

        if (maxExp == 0)
        {
            Debug.Log("maxExp == 0");
            return;
        }
		if (mUICtrl)
        {
            if (exp > 0)
            {
			    mUICtrl.m_exprienceSlider.value = (float)exp / (float)maxExp;
                mUICtrl.m_exprienceSlider.alpha = 1.0f;
            }
            else
            {
                mUICtrl.m_exprienceSlider.alpha = 0.0f;
            }
        }
	}

	public void initPersonalInfo()
	{
        // Needs the prefab that SysEnter loads. It is instantiated here only when showPage has not
        // already made an instance.
        if (m_newPersonalInfoPrefab == null)
            return;

		if (m_prefabIntance == null)
		{
			m_prefabIntance = (GameObject)Instantiate(m_newPersonalInfoPrefab);
		}

		if (m_prefabIntance == null)
			return;
		
		mUICtrl = m_prefabIntance.GetComponentInChildren<NewPersonalInfoCtrl>();
		if (mUICtrl == null)
			return;

        UIListAssist.playTweenTransform(mUICtrl.m_personalInfoUI, 0, null);
		
        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys == null || playerInfoSys.CurPlayer == null)
			return;
		
		// Level, experience and introduction come from CPlayerInfoSys.CurPlayer, which showPage
		// set to the shown player.
		mUICtrl.m_levelLabel.text = "LV"+playerInfoSys.CurPlayer.level.ToString();

		//update 
		updatePersonalInfoPage();

		
		//Gift
		NetRequest_GiftRank(playerInfoSys.CurPlayer.id);

		//头像
		if (playerInfoSys.CurPlayer.profile != null)
		    mUICtrl.m_headIcon.mainTexture = playerInfoSys.CurPlayer.profile;
        else
		    updateHeadIcon(playerInfoSys.CurPlayer);
        // The name is wrapped in a color tag chosen by VIP level and closed by [-].
        mUICtrl.m_nameLabel.text = "["+PlayerPlatformInfo.GetVIPTextColor((int)playerInfoSys.CurPlayer.VIP)+"]" + playerInfoSys.CurPlayer.name+"[-]";
	}
	
	void initSuperFansRank()
	{
        // Only starts the rank request. The reply fills the list because the current page is then
        // PP_SUPERFANS.
        if (m_prefabIntance == null)
            return;

        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys == null || playerInfoSys.CurPlayer == null)
			return;

        NetRequest_GiftRank(playerInfoSys.CurPlayer.id);	
	}

	void updateHeadIcon(Player player)
	{
        if (player == null)
            return;

		// The icon arrives later through a callback, so mUICtrl and its head texture are checked
		// again before writing.
		CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.PlayerInfo, player.id, player.url, (Texture2D icon) =>
		{
			if (mUICtrl != null && mUICtrl.m_headIcon != null)
			{
				mUICtrl.m_headIcon.mainTexture = icon;
				mUICtrl.m_headIcon.SetDirty();
			}
		});
	}
	
	public override bool SysEnter()
	{
        // Loaded before showPage, because initPersonalInfo returns early without it.
        m_newPersonalInfoPrefab = (GameObject)Resources.Load(cUIPerfabPath, typeof(GameObject));

		// Shows whichever page and player were last set by switchTo, SetBaseData or the footprint.
		showPage(m_currentState.page,m_currentState.playerID,false);


		//任务
		if(m_currentState.playerID == CGameSystem.GetSelfID())
		{
			// The view-homepage task event is raised only when the shown player is the local
			// player.
			CTaskSys taskSys = CGameRoot.GetGameSystem<CTaskSys>();
			if(taskSys!=null)
			{
				taskSys.FilterTaskEvent(csproto.csprotoMacros.CS_TASK_EVENT_VIEW_PLAYER_HOMEPAGE,0);
			}
		}

		return false;
	}
	
	public override void SysLeave()
	{		
		if(m_prefabIntance)
			GameObject.DestroyObject(m_prefabIntance);
		
		CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		if(playerInfoSys)
		{
			playerInfoSys.destoryAvatar();
		}
		
		// Zeroing the player means the next showPage or switchTo for any nonzero player requests
		// its home page again.
		m_currentState.playerID = 0;
	}
	
	public void NetRequest_SelfIntroduction(string selfIntroduction)
	{
		CSMsgReqBody stReq = new CSMsgReqBody();
		stReq.construct((uint)csprotoMacros.CS_REQ_UPDATE_SELF_INTRODUCTION);
		// The text is written into the request's byte field. The reply carries the stored text,
		// which updateSelfIntroduction then shows.
		CUtility.StringToTdrBytes(stReq.stUpdateSelfIntroduction.szIntroduction, selfIntroduction);
		
		CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_UPDATE_SELF_INTRODUCTION, stReq, csprotoMacros.CS_RES_UPDATE_SELF_INTRODUCTION, new DMsgReceiveCallback(NetResponse_SelfIntroduction));

	}
	
	public void NetResponse_SelfIntroduction(bool seccuss,CNetSysEvent netEvt)
	{
		// On failure, the input keeps what the user typed and the cached player is left unchanged.
		if (!seccuss)
			return;
		
		CSMsgResponse stRspMsg = netEvt.mMsg;
		updateSelfIntroduction(stRspMsg.stBody.stUpdateSelfIntroduction.szIntroduction);
	}
	
	void updateSelfIntroduction(byte[] selfIntroduction)
	{
		// Writes both the input box and the cached Player of the shown player, so a later redraw
		// shows the same text.
		string str = CUtility.TdrBytesToString(selfIntroduction);
		if (mUICtrl)
		{
			UIInput uinput = mUICtrl.m_uiInput.GetComponent<UIInput>();
			uinput.value = str;
		}
		
		//玩家更新
		Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_currentState.playerID);
		if (player != null)
		{
			player.selfIntroduction = str;	
		}
	}
	
	public void NetRequest_GiftRank(ulong uId)
	{
		CSMsgReqBody stReq = new CSMsgReqBody();
		stReq.construct((uint)csprotoMacros.CS_REQ_GIFT_VALUE_RANK);
		stReq.stGiftValueRank.ullPlayerGID = uId;
		CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_GIFT_VALUE_RANK, stReq, csprotoMacros.CS_RES_GIFT_VALUE_RANK, new DMsgReceiveCallback(NetResponse_GiftRank));
	}
	
	void NetResponse_GiftRank(bool seccuss,CNetSysEvent netEvt)
	{
		if (!seccuss)
			return;

		CSMsgResponse stRspMsg = netEvt.mMsg;
		CSResGiftValueRank rankGift = stRspMsg.stBody.stGiftValueRank;

		// Copies the first dwPlayerNum entries and sorts them by gift value, highest first, using
		// right minus left.
		List<CSGiftValueRankData> allFansList = new List<CSGiftValueRankData>();

		for (int i=0; i<rankGift.dwPlayerNum; ++i)
		{
			allFansList.Add(rankGift.astGiftValueRankData[i]);
		}
		allFansList.Sort(delegate(CSGiftValueRankData left, CSGiftValueRankData right) {
			return (int)(right.dwGiftValue-left.dwGiftValue);
		});
		// Keeps four slots on the personal page and up to 50 on the super fans page. Example: with
		// 10 fans, the personal page keeps the top 4; with 3 fans, all 3 are kept and slot 3 is
		// left as it was.
		const int yanCount = 4;
		int treasure = yanCount;
		if (m_currentState.page == PERSONALINFO_PAGE.PP_SUPERFANS)
		{
			treasure = 50;
		}
		int rankCount = allFansList.Count > treasure ? treasure : allFansList.Count;
		m_fansList.Clear();
		for (int i=0; i<rankCount; ++i)
		{
			CSGiftValueRankData fanData = allFansList[i];
			m_fansList.Add(fanData);
		}

		// The page is read when the reply arrives, so the result follows the page shown then, not
		// the page shown when the request was sent.
		if (m_currentState.page == PERSONALINFO_PAGE.PP_SUPERFANS)
		{
			createSuperFansScrollView();
		}
		else if(m_currentState.page == PERSONALINFO_PAGE.PP_PERSONALINFO){
			for (int i=0; i<rankCount; ++i)
			{
				CSGiftValueRankData fanData = allFansList[i];
				updatePersonalInfoFansHead(fanData.ullPlayerGID,i);
			}
		}
	}
	
	void updatePersonalInfoFansHead(ulong fansID,int index)
	{
		// Slots 0 to 2 get gold, silver and bronze sprites, and slot 3 gets a label instead; other
		// indexes do nothing. Reads mUICtrl, which initPersonalInfo sets.
		switch (index)
		{
		case 0:
			mUICtrl.m_fansHeadTex1.active = true;
			mUICtrl.m_fansRankSprite1.active = true;
			mUICtrl.m_fansRankSprite1.spriteName = "Gold";
			mUICtrl.m_head_small_1.active = true;
			PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex1,
                PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_1));
			break;
			
		case 1:		
			mUICtrl.m_fansHeadTex2.active = true;
			mUICtrl.m_fansRankSprite2.active = true;
			mUICtrl.m_fansRankSprite2.spriteName = "Silver";
			mUICtrl.m_head_small_2.active = true;
			PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex2,
				PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_2));
			break;
			
		case 2:
			mUICtrl.m_fansHeadTex3.active = true;
			mUICtrl.m_fansRankSprite3.active = true;
			mUICtrl.m_fansRankSprite3.spriteName = "Bronze";
			mUICtrl.m_head_small_3.active = true;
			PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex3,
				PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_3));
			break;

		case 3:
			mUICtrl.m_fansHeadTex4.active = true;
			mUICtrl.m_fansRankLabel4.active = true;
			mUICtrl.m_head_small_4.active = true;
			PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex4,
				PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_4));
			break;
		default:
			break;
		}
	}

	void createSuperFansScrollView()
	{
        if (m_prefabIntance == null)
            return;

        // Hands the stored list, already cut to at most 50 entries, to the scroll view.
        SuperFansRankCtrl sfrc = m_prefabIntance.GetComponent<SuperFansRankCtrl>();
        if (sfrc == null)
        {
            Debug.Log("sfrc == null");
            return;
        }
        sfrc.initScrollView(m_fansList);
    }


	public void NetRequest_HomePage(ulong uId)
	{
		CSMsgReqBody stReq = new CSMsgReqBody();
		stReq.construct((uint)csprotoMacros.CS_REQ_HOME_PAGE);
		stReq.stHomepage.ullPlayerGID = uId;
		CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOME_PAGE, stReq, csprotoMacros.CS_RES_HOME_PAGE, new DMsgReceiveCallback(NetResponse_HomePage));
		Debug.Log(uId.ToString());
	}

	void updatePersonalInfoPage()
	{
        // Follower counts come from the cached Player for m_currentState.playerID, while
        // experience and introduction come from CurPlayer. showPage sets both to the same player.
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_currentState.playerID);

        if (player == null)
            return;

        if (mUICtrl == null)
            return;

		//update player stats
		mUICtrl.m_fansLabel.text = player.dwFollowersNum.ToString();
		mUICtrl.m_attentionNumberLabel.text = player.dwFollowingNum.ToString();
		HeadCtrl headCtrl = mUICtrl.m_vipHead.GetComponent<HeadCtrl>();
		if(headCtrl){
			headCtrl.SetVipLevel((int)player.VIP);
		}
		
		CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		if (playerInfoSys == null || playerInfoSys.CurPlayer == null)
			return;
		
		updateExperience((int)playerInfoSys.CurPlayer.level,(int)playerInfoSys.CurPlayer.curExp);
		
		UIInput uinput = mUICtrl.m_uiInput.GetComponent<UIInput>();
		if (uinput)
		{
			uinput.value = playerInfoSys.CurPlayer.selfIntroduction;
		}
	}
	
	private void NetResponse_HomePage(bool seccuss, CNetSysEvent netEvt)
	{
		if (!seccuss)
			return;

		CSMsgResponse stRspMsg = netEvt.mMsg;

		// The player to update is taken from the reply, so a late reply for an earlier player
		// updates that player's cache. The redraw that follows reads the current player.
		Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(stRspMsg.stBody.stHomepage.ullPlayerGID);
        if (player != null)
        {
            player.charm = (TssSdtInt)(int)stRspMsg.stBody.stHomepage.dwCharmValue;
            player.dwFollowersNum = stRspMsg.stBody.stHomepage.dwFollowersNum;
            player.dwFollowingNum = stRspMsg.stBody.stHomepage.dwFollowingNum;
            player.dwWealthLevel = stRspMsg.stBody.stHomepage.dwWealthLevel;
            player.dwSingerLevel = stRspMsg.stBody.stHomepage.dwSingerLevel;
            player.VIP = stRspMsg.stBody.stHomepage.wVipLevel;
            player.wCurrWeekFloorID = stRspMsg.stBody.stHomepage.wCurrWeekFloorID;
            player.wLeadingSongNumLimit = stRspMsg.stBody.stHomepage.wLeadingSongNumLimit;
            player.wUploadSongNumLimit = stRspMsg.stBody.stHomepage.wUploadSongNumLimit;
            player.curExp = (TssSdtInt)(stRspMsg.stBody.stHomepage.iCurExp);
            player.selfIntroduction = CUtility.TdrBytesToString(stRspMsg.stBody.stHomepage.szSelfIntroduction);
            // Rebuilds the song list from scratch, skipping entries whose song ID is 0.
            player.SelfSongList.Clear();
            for (int i = 0; i < stRspMsg.stBody.stHomepage.wUploadSongNum; ++i)
            {
                if (stRspMsg.stBody.stHomepage.astUploadSongList[i].ullSongGID != 0)
                    player.SelfSongList.Add(stRspMsg.stBody.stHomepage.astUploadSongList[i]);
            }
        }

		updatePersonalInfoPage();
	}

	/// <summary>
	/// Returns the song page controller only while the player's own song page is shown; otherwise
	/// the two forwarding methods below do nothing.
	/// </summary>
	SongListPage getSongListPage(){
		if(m_currentState.page != PERSONALINFO_PAGE.PP_MY_SONG){
			return null;
		}
		if(m_prefabIntance == null){
			return null;
		}

		SongListPage songListPage = m_prefabIntance.GetComponent<SongListPage>();
		return songListPage;
	}

	public void downloadFormServerAndDelete(ulong songID,int indexInSelfSongList){
		SongListPage slp = getSongListPage();
		if(slp != null){
			slp.downloadAndDeleteSong(songID,indexInSelfSongList);
		}
	}

	public void notifyDownloadFinish(ulong songID){
		SongListPage slp = getSongListPage();
		if(slp != null){
			slp.notifyDownloadFinish(songID);
		}
	}
}
