/*
 * Drives a leaderboard screen that ranks players by song score, dance power, this week's or last
 * week's popularity, and wealth, in a global or a friend range. Opening the screen loads the UI
 * prefab, hooks the toggle callbacks and reopens the last chosen category. Each category or range
 * change replaces the avatar camera and calls one of the RequestData methods. Global lists come
 * from the server and are cached per server rank type until logout, a role change or an
 * 1860-second timer resets their count. Friend lists are built and sorted locally from PlayerSys
 * and cached per category. Shown data passes through ScrollViewUpdate, which binds the row count
 * to the infinite list and refreshes the own-rank and own-score labels; touch drags off the UI
 * rotate the shown avatar.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using csproto;


public class RankSys : CGameSystem {
	/// <summary>
	/// Resources path of the rank UI prefab that SysEnterCo loads and instantiates.
	/// </summary>
	private const string cUIPerfabPath = "UI/Rank/Rank";

    /// <summary>
    /// Own ranks above this value are shown as mRankString, and UpdateScrollViewItemState scans
    /// this many data indices when it clears the selection.
    /// </summary>
    private const int mMaxItemNum = 100;

    private GameObject root = null;
	private RankController mUICtrl = null;

	/// <summary>
	/// Last selected category. It survives SysLeave, so ReturnLastPage can reopen the same page on
	/// the next visit. Before any selection it holds the enum's default value.
	/// </summary>
	private RankController.RankType mCacheRank;
	/// <summary>
	/// Range last used for each category. SysInitial seeds categories 0 to 4 with Globla, and
	/// RankController_Toggle_Impl reads the entry for the current category, so every category it
	/// switches to needs an entry here.
	/// </summary>
	private Dictionary<RankController.RankType, RankController.RangeType> mCacheRange = new Dictionary<RankController.RankType, RankController.RangeType>();

	/// <summary>
	/// Song resource ids from the song info reply, in reply order; row i of the song list uses
	/// entry i.
	/// </summary>
	private List<uint> mSongResIdList = new List<uint>();
	/// <summary>
	/// Song ids taken from each rank entry's ullReserved1, in rank order, so that row i pairs with
	/// mSongResIdList[i].
	/// </summary>
	private List<ulong> mSongGIDList = new List<ulong>();

	/// <summary>
	/// Server rank replies, indexed by their dwRankType value, which is the index
	/// GetRequestRankType returns. A null slot or a bDataNum of zero means the list must be
	/// requested again.
	/// </summary>
	private CSResGlobalRankNew[] mGlobalRankInfo = new CSResGlobalRankNew[9];
	/// <summary>
	/// Own 1-based position in each cached global list, using the same index as mGlobalRankInfo.
	/// sortGobalRank writes 999 when the player is absent, and GetSelfRankString shows that as
	/// mRankString.
	/// </summary>
	private int[] mGlobalRank = new int[9];


	/// <summary>
	/// Friend lists per category, each holding the filtered friends plus the player in FriendSort
	/// order. A non-empty entry is reused instead of being rebuilt.
	/// </summary>
	private Dictionary<RankController.RankType, List<Player>> mFriendsList = new Dictionary<RankController.RankType, List<Player>>();
	/// <summary>
	/// Own 1-based position in the friend list of each category, taken from FindIndex plus one.
	/// </summary>
	private Dictionary<RankController.RankType, int> mFriendRank = new Dictionary<RankController.RankType, int>();

    /// <summary>
    /// Filled only from the player's own entry in a global reply while Song is current;
    /// getScoreFromSelfPlayer and GetSelfRankScoreString use it as the player's song value.
    /// </summary>
    private ulong mMaxSongScore = 0;//最高歌曲值
    /// <summary>
    /// Filled only from the player's own entry in a global reply while Power is current, and used
    /// the same way as mMaxSongScore.
    /// </summary>
    private ulong mMaxPowerScore = 0;//最高舞力值

    private string mRankString = "100名以外";//缺省的文字

	/// <summary>
	/// Character shown on the rank page. SysUpdate rotates its AvatarModel, and ClearAvatar and
	/// SysLeave clear it and drop the reference.
	/// </summary>
	public CCharacter mRankShowPlayer = null;

	public GameObject mObjCamera = null;
	/// <summary>
	/// Set when a touch begins outside the UI and cleared when it ends, so only drags that start on
	/// empty screen rotate the avatar.
	/// </summary>
	private bool mRotaBegin = false;

	public RankSys()
	{
	}

    /// <summary>
    /// Reads and writes the controller's category, so mUICtrl must exist. Setting it also records
    /// the value in mCacheRank.
    /// </summary>
    public RankController.RankType CurrentRankType
    {
        get { return mUICtrl.mRankType; }
        set
        {
            mUICtrl.mRankType = value;
            mCacheRank = value;
        }
    }

    /// <summary>
    /// Setting it also stores the range in mCacheRange under the current category, so each category
    /// remembers its own range.
    /// </summary>
    public RankController.RangeType CurrentRangeType
    {
        get { return mUICtrl.mRangeType; }
        set
        {
            mUICtrl.mRangeType = value;
            mCacheRange[this.CurrentRankType] = value;
        }
    }

	/// <summary>
	/// Routes the login reply, the friend song score reply and the logout event to their handlers.
	/// </summary>
	public override SEventData[] GetEventMap()
	{
		//账号登陆回应
        return new SEventData[] {
            new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnNetResponse_AccountLogin),
            //好友歌曲评分回应
            new SEventData(csprotoMacros.CS_RES_GET_FRIEND_SONGSCORE, OnNetResponse_FriendSongScore),
            new SEventData((int)ESysEvent.LoginOut, OnLoginOut)
        };
	}


    /// <summary>
    /// Drops every cached friend list and zeroes bDataNum in each cached global reply, so the next
    /// view requests fresh data.
    /// </summary>
    private bool OnLoginOut(IEvent evt)
    {
		if (null != mFriendsList)
		{
			mFriendsList.Clear();
		}

		for (int i = 0; i < mGlobalRankInfo.Length; ++i)
		{
			if (null != mGlobalRankInfo[i])
			{
				mGlobalRankInfo[i].bDataNum = 0;
			}
		}
        return false;
    }

	/// <summary>
	/// Seeds the first five categories with the global range, so RankController_Toggle_Impl finds a
	/// range entry on first use.
	/// </summary>
	public override void SysInitial()
	{
		base.SysInitial();
		for (int i = 0; i < 5; ++i)
		{
			mCacheRange[(RankController.RankType)i] = RankController.RangeType.Globla;
		}
	}

    public override bool SysEnter()
    {

        return true;
    }

    /// <summary>
    /// Loads and instantiates the prefab, then finds RankController and writes the settlement
    /// countdown. It attaches the toggle and button callbacks across one yielded frame and sets
    /// isopenUI on a cam_eff blackscreen if that object exists. It finally reopens the last
    /// category through ReturnLastPage.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
		GameObject prefab = (GameObject)Resources.Load(cUIPerfabPath, typeof(GameObject));
		root = (GameObject)UnityEngine.Object.Instantiate(prefab);

		mUICtrl = root.GetComponentInChildren<RankController>();

        // The countdown comes from GameTime.TimeLeft for Friday with a six-hour offset, wrapped in
        // an NGUI colour tag.
        mUICtrl.label_SettlementTips.text = "[FF9100]" + GameTime.TimeLeft(DayOfWeek.Friday, new TimeSpan(6, 0, 0)) + "[-]后结算本周排行榜";

		EventDelegate.Add(mUICtrl.toggle_Song.onChange, 		RankController_Toggle_OnChange_Song);
		EventDelegate.Add(mUICtrl.toggle_Power.onChange, 		RankController_Toggle_OnChange_Power);
		EventDelegate.Add(mUICtrl.toggle_Pop.onChange, 			RankController_Toggle_OnChange_Pop);
		EventDelegate.Add(mUICtrl.toggle_Wealth.onChange, 		RankController_Toggle_OnChange_Wealth);
		EventDelegate.Add(mUICtrl.toggle_Global.onChange, 		RankController_Toggle_OnChange_Global);
        EventDelegate.Add(mUICtrl.toggle_City.onChange, RankController_Toggle_OnChange_City);
        EventDelegate.Add(mUICtrl.toggle_Nearby.onChange, RankController_Toggle_OnChange_Nearby);
		EventDelegate.Add(mUICtrl.toggle_Friend.onChange, 		RankController_Toggle_OnChange_Friend);
        yield return null;
		EventDelegate.Add(mUICtrl.button_Back.onClick, 			RankController_Button_Back_OnClick);
		EventDelegate.Add(mUICtrl.toggle_PopWeek.onChange, 		RankController_Button_PopWeek_OnClick);
		EventDelegate.Add(mUICtrl.toggle_PopMonth.onChange, 	RankController_Button_PopMonth_OnClick);

		GameObject temp = GameObject.Find("cam_eff");
		if(temp)
		{
			blackscreen cam_ctrl = temp.GetComponent<blackscreen>();
			cam_ctrl.isopenUI = true;
		}

		// Runs after all callbacks are attached, so the toggle changes it makes reach the handlers
		// above.
		ReturnLastPage();
    }

	/// <summary>
	/// Detaches the category and range toggle callbacks before resetting the four category toggles,
	/// so those resets do not call the handlers. It then clears the avatar, releases the
	/// controller's texture and destroys the UI root. Cached rank data and mCacheRank are kept.
	/// </summary>
	public override void SysLeave()
	{
		EventDelegate.Remove(mUICtrl.toggle_Song.onChange, 	RankController_Toggle_OnChange_Song);
		EventDelegate.Remove(mUICtrl.toggle_Power.onChange, RankController_Toggle_OnChange_Power);
		EventDelegate.Remove(mUICtrl.toggle_Pop.onChange, 	RankController_Toggle_OnChange_Pop);
		EventDelegate.Remove(mUICtrl.toggle_Wealth.onChange, RankController_Toggle_OnChange_Wealth);
		EventDelegate.Remove(mUICtrl.toggle_Global.onChange, RankController_Toggle_OnChange_Global);
        EventDelegate.Remove(mUICtrl.toggle_City.onChange, RankController_Toggle_OnChange_City);
        EventDelegate.Remove(mUICtrl.toggle_Nearby.onChange, RankController_Toggle_OnChange_Nearby);
		EventDelegate.Remove(mUICtrl.toggle_Friend.onChange, RankController_Toggle_OnChange_Friend);

		mUICtrl.toggle_Song.value = 	false;
		mUICtrl.toggle_Power.value = 	false;
		mUICtrl.toggle_Pop.value = 		false;
		mUICtrl.toggle_Wealth.value = 	false;

		if (mRankShowPlayer)
		{
            mRankShowPlayer.Clear();
            mRankShowPlayer = null;
		}

		if (mUICtrl != null)
		{
			mUICtrl.ReleaseTexture();
			mUICtrl = null;
            UnityEngine.Object.Destroy(root);
		}
	}

	/// <summary>
	/// Handles only the first touch. A drag that begins off the UI and moves more than 2 pixels
	/// sideways, with less vertical than horizontal movement, turns the avatar by the negative x
	/// delta in degrees. For example, delta (10, 3) gives a -10 degree turn, while (10, 12) or (1,
	/// 0) gives none.
	/// </summary>
	public override void SysUpdate()
	{
		if (TouchSimulator.TouchesLen < 1)
        {
			return;
        }

		STouch touch = TouchSimulator.Touches[0];

		if (touch.phase == UnityEngine.TouchPhase.Began)
		{
			if (UICamera.IsClickUI())
			{
				return;
			}

			mRotaBegin = true;
		}

		if (mRotaBegin && touch.phase == TouchPhase.Moved)
		{
			Vector2 delt = touch.deltaPosition;

			if (null != mRankShowPlayer && Mathf.Abs(delt.x) > 2 && Mathf.Abs(delt.y) < Mathf.Abs(delt.x))
			{
				// The turn is multiplied on the left, so it applies about the parent's Y axis on
				// top of the current rotation.
				mRankShowPlayer.AvatarModel.transform.localRotation = Quaternion.Euler(0, -1f * delt.x, 0) *  mRankShowPlayer.AvatarModel.transform.localRotation;
			}
		}

		if (mRotaBegin && touch.phase == TouchPhase.Ended)
		{
			mRotaBegin = false;
		}
	}

	/// <summary>
	/// Reapplies mCacheRank and opens that category through its Impl method, which skips the
	/// "already selected" checks in the toggle handlers. The popularity cases first refresh the
	/// controller and show the week/month selector; any other category falls back to songs.
	/// </summary>
	private void ReturnLastPage()
	{
		CurrentRankType = mCacheRank;
		switch (CurrentRankType)
		{
		case RankController.RankType.Song:
			RankController_Toggle_OnChange_SongImpl();
			break;
		case RankController.RankType.Power:
			RankController_Toggle_OnChange_PowerImpl();
			break;
		case RankController.RankType.Pop_Week:
			mUICtrl.UpdateCtrl();
			mUICtrl.widget_PopSelect.SetActive(true);
			RankController_Button_PopWeek_OnClickImpl();
			break;
		case RankController.RankType.Pop_Month:
			mUICtrl.UpdateCtrl();
			mUICtrl.widget_PopSelect.SetActive(true);
			RankController_Button_PopMonth_OnClickImpl();
			break;
		case RankController.RankType.Wealth:
			RankController_Toggle_OnChange_WealthImpl();
			break;
		default:
			RankController_Toggle_OnChange_SongImpl();
			break;
		}
	}

	/// <summary>
	/// Replaces the avatar camera with a new one that does not clear the screen, renders only layer
	/// 11, sits at the origin and has a 30 degree field of view. It then clears and drops the shown
	/// character. It is called on every category or range change.
	/// </summary>
	public void ClearAvatar()
	{
		if (null != mObjCamera)
		{
			GameObject.DestroyImmediate(mObjCamera);
		}
		mObjCamera = null;
		mObjCamera = new GameObject();

		Camera cameraInit = mObjCamera.AddComponent<Camera>();
		cameraInit.clearFlags = CameraClearFlags.Nothing;
		cameraInit.cullingMask = 1 << 11;
		cameraInit.transform.position = Vector3.zero;
		cameraInit.fieldOfView = 30f;
		cameraInit.name = "RankAvatar";
		if (null != mRankShowPlayer)
		{
			mRankShowPlayer.Clear();
			mRankShowPlayer = null;
		}
	}


#region 数据处理
	//请求状态下清除数据
	private void ScrollViewClear()
	{
		// Binding zero rows with an empty callback empties the list. This is used when a request
		// fails or returns no data.
		mUICtrl.m_InfinitList.BindDataSource(0, CallBackClearData);
		mUICtrl.mRankListController.label_Rank.text = "暂未上榜";
		mUICtrl.mRankListController.label_Score.text = "0";
	}

	private void CallBackClearData(Transform item, int dataIndex)
	{
	}

	/// <summary>
	/// Sorts the cached global list for the current category and range by ullValue from high to
	/// low, writes it back in place and records the player's 1-based position; the rankType
	/// argument is not read. Nothing changes when the slot is null or there is no own player.
	/// Otherwise the stored rank is 999 unless the player is found.
	/// </summary>
	private void sortGobalRank(RankController.RankType rankType)
	{
		uint uiType = GetRequestRankType();

		CSResGlobalRankNew sortinfo = mGlobalRankInfo[uiType];
		if (null == sortinfo)
		{
			return;
		}

		List<CSCommonRankData> list = new List<CSCommonRankData>();
		for (int k = 0; k < sortinfo.astRankList.Length; ++k)
		{
			list.Add(sortinfo.astRankList[k]);
		}

		list.Sort(delegate(CSCommonRankData left, CSCommonRankData right){ 
			if (left.ullValue < right.ullValue)
			{
				return 1;
			}
			else if (left.ullValue == right.ullValue)
			{
				return 0;
			}
			else
			{
				return -1;
			}});

		Player curPlayer = CGameRoot.GetGameSystem<PlayerSys>().self;
		if (null == curPlayer)
		{
			return;
		}
		// 999 is above mMaxItemNum, so an absent player shows as mRankString.
		mGlobalRank[uiType] = 999;
		for (int idx = 0; idx < sortinfo.astRankList.Length; ++idx)
		{
			sortinfo.astRankList[idx] = list[idx];
			if (curPlayer.id == list[idx].ullAccGid)
			{
				mGlobalRank[uiType] = idx + 1;
			}
		}
	}

	/// <summary>
	/// Merges the player's locally known score into the cached global list before display.
	/// GetRequestRankType reads the current category, so the category is switched to rankType for
	/// the lookup and restored straight after.
	/// </summary>
	private void getScoreFromSelfPlayer(RankController.RankType rankType)
	{
		Player self = CGameRoot.GetGameSystem<PlayerSys>().self;
		if (null == self)
		{
			return;
		}

		RankController.RankType cacheType = CurrentRankType;
		CurrentRankType = rankType;
		uint uiType = GetRequestRankType();
		CurrentRankType = cacheType;
		if ((uint)uiType >= mGlobalRankInfo.Length)
		{
			return;
		}
		CSResGlobalRankNew info = mGlobalRankInfo[uiType];
		if (null == info)
		{
			return;
		}
		bool find = false;
		for (int idx = 0; idx < info.astRankList.Length; ++idx)
		{
			CSCommonRankData oneRank = info.astRankList[idx];
			if (self.id == oneRank.ullAccGid)
			{
				find = true;
			}
		}


		ulong value = 0;
		// When the player is not listed and their value beats the final array slot, the player
		// takes over that slot. For example, with values 500, 300, 100 and a song score of 200,
		// the last entry becomes the player with 200; the sort below then gives 500, 300, 200 and
		// rank 3.
		if (!find)
		{
			switch (rankType)
			{
			case RankController.RankType.Song:
				value = mMaxSongScore;
				break;
			case RankController.RankType.Power:
				value = mMaxPowerScore;
				break;
			case RankController.RankType.Pop_Week:
			case RankController.RankType.Pop_Month:
				// Popularity uses this week's value, or last week's when this week's is zero. The
				// second pass and GetSelfRankScoreString use the same rule.
				ulong tempvalue = self.ullThisWeekPopularity > 0 ? self.ullThisWeekPopularity : self.ullLastWeekPopularity;
				value = tempvalue;
				break;
			case RankController.RankType.Wealth:
				value = self.ullWealth;
				break;
			default:
				break;
			}

			int len = info.astRankList.Length;
			CSCommonRankData data = info.astRankList[len - 1];
			if (value > data.ullValue)
			{
				data.ullAccGid = self.id;
				data.ullValue = value;
				data.wLevel = (ushort)(int)self.level;
				data.wVipLevel = (ushort)self.VIP;
			}
		}

		// Overwrites the first entry that belongs to the player with the local value, so a listed
		// player shows the same score as the own-score label.
		for (int idx = 0; idx < info.astRankList.Length; ++idx)
		{
			CSCommonRankData oneRank = info.astRankList[idx];
			if (self.id == oneRank.ullAccGid)
			{
				switch (rankType)
				{
				case RankController.RankType.Song:
					oneRank.ullValue = mMaxSongScore;
					break;
				case RankController.RankType.Power:
					oneRank.ullValue = mMaxPowerScore;
					break;
				case RankController.RankType.Pop_Week:
				case RankController.RankType.Pop_Month:
					ulong tempvalue = self.ullThisWeekPopularity > 0 ? self.ullThisWeekPopularity : self.ullLastWeekPopularity;
					oneRank.ullValue = tempvalue;
					break;
				case RankController.RankType.Wealth:
					oneRank.ullValue = self.ullWealth;
					break;
				default:
					break;
				}
				break;
			}
		}
		// Re-sorts so that an inserted or updated entry moves into place and mGlobalRank is
		// recomputed.
		sortGobalRank(rankType);

	}

    /// <summary>
    /// Shared display step for both ranges. In the global range it first merges the player's own
    /// score, then it binds ItemNum rows and refreshes the own-rank and own-score labels.
    /// </summary>
    private void ScrollViewUpdate(int ItemNum)
    {
		//获得本地方数据
		if (CurrentRangeType == RankController.RangeType.Globla)
		{
			getScoreFromSelfPlayer(CurrentRankType);
		}

		//初始化滚动条
        mUICtrl.m_InfinitList.BindDataSource(ItemNum, CallBackRefreshData);

        UpdateSelfScore();
    }

    //刷新每一个ScrollView单元
    private void CallBackRefreshData(Transform item, int dataIndex)
    {
		// Friend rows read mFriendsList by index. Global rows look up the player by account id in
		// PlayerSys and copy level and VIP from the rank entry. Song rows with a known resource id
		// use the song variant, and the value is cast to int for display.
		if (!NeedUpdate(item, dataIndex))
		{
			return;
		}
        UIWidget wdtTemp = item.gameObject.GetComponent<UIWidget>();
		mUICtrl.mRankListController.AdjustWidget(wdtTemp, 1);

		//好友排行
		if (CurrentRangeType == RankController.RangeType.Friend)
		{
			Player player = mFriendsList[CurrentRankType][dataIndex];
			RankListItemCtrl ctrl = PrefabHelper.Find<RankListItemCtrl>(item.gameObject);

			int value = GetPlayerShowValue(player);

			if (ctrl)
			{
				ctrl.UpdatePlayerData(player, CurrentRankType, dataIndex, value);
			}
			return;
		}

		//全局排行
		uint uiType = GetRequestRankType();
		CSCommonRankData data = mGlobalRankInfo[uiType].astRankList[dataIndex];
		Player temp_player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(data.ullAccGid);
		if (temp_player == null)
		{
			return;
		}
		// A gender of 1 maps to male, and any other value maps to female.
		temp_player.sex = data.chGender == 1 ? CommonEnum.Sex.Male : CommonEnum.Sex.Female;
		temp_player.level = data.wLevel;
		temp_player.VIP = data.wVipLevel;
		RankListItemCtrl itemCtrl = PrefabHelper.Find<RankListItemCtrl>(item.gameObject);
		int nValue = (int)mGlobalRankInfo[uiType].astRankList[dataIndex].ullValue;
		if (itemCtrl)
		{
			if (CurrentRankType == RankController.RankType.Song 
			 && mSongResIdList.Count > dataIndex)
			{
				itemCtrl.UpdateSongData(temp_player, mSongGIDList[dataIndex], mSongResIdList[dataIndex], CurrentRankType, dataIndex, nValue);
			}
			else
			{
				itemCtrl.UpdatePlayerData(temp_player, CurrentRankType, dataIndex, nValue);
			}
			return;
		}
    }

	/// <summary>
	/// Returns false when the item has no UIWidget. In the friend range it also returns false when
	/// the category's list is null, empty or not longer than the index. In the other ranges it
	/// returns false when the slot is outside 0 to 8, null or empty, when its count does not exceed
	/// the index, when the entry is null, or when PlayerSys is missing.
	/// </summary>
	private bool NeedUpdate(Transform item, int dataIndex)
	{
		UIWidget wdtTemp = item.gameObject.GetComponent<UIWidget>();
		if (wdtTemp == null)
		{
			return false;
		}

		if (CurrentRangeType == RankController.RangeType.Friend)
		{
			if (null == mFriendsList[CurrentRankType] || mFriendsList[CurrentRankType].Count == 0 || mFriendsList[CurrentRankType].Count <= dataIndex)
			{
				return false;
			}
		}
		else
		{
			uint uiType = GetRequestRankType();
			if (uiType < 0 || uiType > 8)
			{
				return false;
			}
			if (null == mGlobalRankInfo[uiType] || mGlobalRankInfo[uiType].bDataNum == 0)
			{
				return false;
			}
			// bDataNum, not the array length, bounds the rows, so slots past the reported count
			// are never shown.
			if (mGlobalRankInfo[uiType].bDataNum <= dataIndex)
			{
				return false;
			}

			CSCommonRankData data = mGlobalRankInfo[uiType].astRankList[dataIndex];
			if (null == data)
			{
				return false;
			}
			PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
			if (null == playerSys)
			{
				return false;
			}
		}

		return true;
	}
    #endregion

	private void RankController_Button_Back_OnClick()
	{
        CGameRoot.SwitchToState(EStateType.MainPage);
	}

    /// <summary>
    /// Toggle callbacks also fire when a toggle turns off, so each handler ignores the off state
    /// and a reselect of the current category. The Impl variant performs the switch, and
    /// ReturnLastPage also calls it directly.
    /// </summary>
    private void RankController_Toggle_OnChange_Song() 
	{
		if (!mUICtrl.toggle_Song.value)
		{
			return;
		}

		if (CurrentRankType == RankController.RankType.Song)
		{
			return;
		}
        RankController_Toggle_OnChange_SongImpl();
	}
    /// <summary>
    /// Turns the song toggle on, sets the category, hides the popularity week/month selector and
    /// reloads the list.
    /// </summary>
    private void RankController_Toggle_OnChange_SongImpl()
    {
        mUICtrl.toggle_Song.value = true;
        CurrentRankType = RankController.RankType.Song;
        mUICtrl.widget_PopSelect.SetActive(false);
        RankController_Toggle_Impl();
    }

	private void RankController_Toggle_OnChange_Power() 
	{
		if (!mUICtrl.toggle_Power.value)
		{
			return;
		}

		if (CurrentRankType == RankController.RankType.Power)
		{
			return;
		}
        RankController_Toggle_OnChange_PowerImpl();
	}
    private void RankController_Toggle_OnChange_PowerImpl()
    {
        mUICtrl.toggle_Power.value = true;
        CurrentRankType = RankController.RankType.Power;
        mUICtrl.widget_PopSelect.SetActive(false);
        RankController_Toggle_Impl();
    }

	/// <summary>
	/// Has no "already selected" check. It shows the week/month selector and goes through the
	/// weekly handler, which returns when the weekly toggle is off or Pop_Week is already current.
	/// </summary>
	private void RankController_Toggle_OnChange_Pop() 
	{
		if (!mUICtrl.toggle_Pop.value)
		{
			return;
		}

        mUICtrl.UpdateCtrl();
        mUICtrl.widget_PopSelect.SetActive(true);
        RankController_Button_PopWeek_OnClick();
	}

	private void RankController_Toggle_OnChange_Wealth() 
	{
		if (!mUICtrl.toggle_Wealth.value)
		{
			return;
		}

		if (CurrentRankType == RankController.RankType.Wealth)
		{
			return;
		}
        RankController_Toggle_OnChange_WealthImpl();
	}
    private void RankController_Toggle_OnChange_WealthImpl()
    {
        mUICtrl.toggle_Wealth.value = true;
        CurrentRankType = RankController.RankType.Wealth;
        mUICtrl.widget_PopSelect.SetActive(false);
        RankController_Toggle_Impl();
    }

    private void RankController_Button_PopWeek_OnClick()
	{
		if (!mUICtrl.toggle_PopWeek.value)
		{
			return;
		}

		if (CurrentRankType == RankController.RankType.Pop_Week)
		{
			return;
		}
        RankController_Button_PopWeek_OnClickImpl();
	}

    /// <summary>
    /// Both popularity tabs turn the main popularity toggle on and leave the selector visible; they
    /// differ only in the category they set.
    /// </summary>
    private void RankController_Button_PopWeek_OnClickImpl()
    {
        mUICtrl.toggle_Pop.value = true;
        CurrentRankType = RankController.RankType.Pop_Week;
        RankController_Toggle_Impl();
    }

    private void RankController_Button_PopMonth_OnClick()
	{
		if (!mUICtrl.toggle_PopMonth.value)
		{
			return;
		}

		if (CurrentRankType == RankController.RankType.Pop_Month)
		{
			return;
		}
        RankController_Button_PopMonth_OnClickImpl();
	}
    private void RankController_Button_PopMonth_OnClickImpl()
    {
        mUICtrl.toggle_Pop.value = true;
        CurrentRankType = RankController.RankType.Pop_Month;
        RankController_Toggle_Impl();
    }

	/// <summary>
	/// Range handlers set the range, which also stores it for the current category, and then
	/// reload. RankController_Toggle_Impl reads that stored range back.
	/// </summary>
	private void RankController_Toggle_OnChange_Global() 
	{
		if (!mUICtrl.toggle_Global.value)
		{
			return;
		}

		if (CurrentRangeType == RankController.RangeType.Globla)
		{
			return;
		}
		CurrentRangeType = RankController.RangeType.Globla;
		RankController_Toggle_Impl();
	}

	private void RankController_Toggle_OnChange_Friend() 
	{
		if (!mUICtrl.toggle_Friend.value)
		{
			return;
		}

		if (CurrentRangeType == RankController.RangeType.Friend)
		{
			return;
		}
		CurrentRangeType = RankController.RangeType.Friend;
		RankController_Toggle_Impl();
	}

    private void RankController_Toggle_OnChange_City()
    {
        if (!mUICtrl.toggle_City.value)
        {
            return;
        }

        if (CurrentRangeType == RankController.RangeType.City)
        {
            return;
        }
        CurrentRangeType = RankController.RangeType.City;
        RankController_Toggle_Impl();
    }

    private void RankController_Toggle_OnChange_Nearby()
    {
        if (!mUICtrl.toggle_Nearby.value)
        {
            return;
        }

        if (CurrentRangeType == RankController.RangeType.Nearby)
        {
            return;
        }
        CurrentRangeType = RankController.RangeType.Nearby;
        RankController_Toggle_Impl();
    }

	/// <summary>
	/// Restores the range remembered for the current category, refreshes the controller, replaces
	/// the avatar camera and requests data for that range. City and Nearby go to methods with empty
	/// bodies.
	/// </summary>
	private void RankController_Toggle_Impl()
	{
		// The dictionary indexer needs an entry for the category; SysInitial provides entries for
		// categories 0 to 4.
		CurrentRangeType = mCacheRange[CurrentRankType];

		mUICtrl.UpdateCtrl();
		
        ClearAvatar();
        switch (CurrentRangeType)
        {
            case RankController.RangeType.Globla:
                RequestDataGlobal();
                break;
            case RankController.RangeType.Friend:
                RequestDataFriend();
                break;
            case RankController.RangeType.City:
                RequestDataCity();
                break;
            case RankController.RangeType.Nearby:
                RequestDataNearby();
                break;

        }
	}

	//获得请求排行榜类型(全局排行榜/好友排行榜)
	private uint GetRequestRankType()
	{
		// Maps the current category to the server rank type, which is used both in requests and as
		// the index into mGlobalRankInfo and mGlobalRank. A non-global range or an unmapped
		// category gives 0, so those views share slot 0 when the result is used as an index.
		if (CurrentRangeType == RankController.RangeType.Globla)
		{
            //根据枚举对应分类返回
			switch (CurrentRankType)
			{
			case RankController.RankType.Song:
				return (uint)csproto.GLOBAL_RANK_TYPE.GLOBAL_RANK_SING;
			case RankController.RankType.Power:
				return (uint)csproto.GLOBAL_RANK_TYPE.GLOBAL_RANK_DANCE;
			case RankController.RankType.Pop_Week:
				return (uint)csproto.GLOBAL_RANK_TYPE.GLOBAL_RANK_POPULAR;
			case RankController.RankType.Pop_Month:
				return (uint)csproto.GLOBAL_RANK_TYPE.GLOBAL_RANK_LAST_WEEK_POPULAR;
			case RankController.RankType.Wealth:
				return (uint)csproto.GLOBAL_RANK_TYPE.GLOBAL_RANK_WEALTH;
			default:
				break;
			}
		}

		//默认第一个
        return 0;
	}

    //全局排行榜数据请求
    private void RequestDataGlobal()
    {
        // Requests data only when the slot is null or its count was reset, and otherwise displays
        // from the cache. The request asks for rank id 0 of this type and waits for the matching
        // reply; on failure it clears the list.
        uint uiType = GetRequestRankType();
        if (uiType < 0 || uiType > 8)
        {
            return;
        }

        if (null == mGlobalRankInfo[uiType] || mGlobalRankInfo[uiType].bDataNum == 0)
        {
            CSMsgReqBody body = new CSMsgReqBody();
            body.construct(csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW);
            body.stGetGlobalRankNew.dwRankID = 0;
            body.stGetGlobalRankNew.dwRankType = uiType;

            CGameSystem.ReConnectSys.SendWaitReceiveMsg(csprotoMacros.CS_REQ_GET_GLOB_RANK_NEW, body,
                csprotoMacros.CS_RES_GET_GLOB_RANK_NEW, (success, netEvt) =>
                {
                    if (success)
                        OnNetResponse_GlobalRank(netEvt);
                    else
                        ScrollViewClear();
                });
        }
        else
        {
			updatenoRankTips();
			ScrollViewUpdate(mGlobalRankInfo[uiType].bDataNum);
        }

    }

	// 设置没有数据时画面
	private void updatenoRankTips()
	{
		//如果一个玩家都没取得话，就给出提示
		uint uiType = GetRequestRankType();
		// On the cache path the count is non-zero, so this hides the tip.
		CSResGlobalRankNew PlayerInfo = mGlobalRankInfo[uiType];
		mUICtrl.m_noRankTips.active = (PlayerInfo.bDataNum <= 0);
	}

    //全局排行榜数据回应
    private void OnNetResponse_GlobalRank(IEvent evt)
    {
		// Stores the reply under its own dwRankType, which may differ from the category the user
		// is now viewing.
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if (null == netEvt)
		{
			return;
		}

        CSResGlobalRankNew GlobalRankInfo = netEvt.mMsg.stBody.stGetGlobalRankNew;
        mGlobalRankInfo[GlobalRankInfo.dwRankType] = GlobalRankInfo;

        // An empty list clears the view, shows the tip and starts no expiry timer.
        if (GlobalRankInfo.bDataNum <= 0)
        {
            ScrollViewClear();
			mUICtrl.m_noRankTips.active = true;
            return;
        }

		mUICtrl.m_noRankTips.active = false;

		//取得各类型排行榜中自己的排名
		if ((ulong)GlobalRankInfo.dwRankType < (ulong)mGlobalRankInfo.Length)
		{
			// Scans the first bDataNum entries for the player's account id and records the 1-based
			// position of the first match. When the current category is Song or Power, that
			// entry's value becomes mMaxSongScore or mMaxPowerScore.
			Player player = CGameRoot.GetGameSystem<PlayerSys>().self;
			for (int memberCount = 0; memberCount < mGlobalRankInfo[GlobalRankInfo.dwRankType].bDataNum; ++memberCount)
			{
				if (mGlobalRankInfo[GlobalRankInfo.dwRankType].astRankList[memberCount].ullAccGid == player.id)
				{
					mGlobalRank[GlobalRankInfo.dwRankType] = memberCount + 1; //排名从第一位开始
													   //如果是歌曲榜或舞力榜
													   //则更新自己的分数
					switch (CurrentRankType)
					{
						case RankController.RankType.Song:
							mMaxSongScore = mGlobalRankInfo[GlobalRankInfo.dwRankType].astRankList[memberCount].ullValue;
							break;
						case RankController.RankType.Power:
							mMaxPowerScore = mGlobalRankInfo[GlobalRankInfo.dwRankType].astRankList[memberCount].ullValue;
							break;
						default:
							break;
					}
					break;
				}
			}
		}

		
        // Each non-empty reply starts a timer that resets this slot's count after 1860 seconds, so
        // the next visit requests the list again.
        StartCoroutine(LazyGlobalRankListUpdate((int)GlobalRankInfo.dwRankType));

		//如果是歌曲榜则发送请求歌曲信息
        if ((uint)csproto.GLOBAL_RANK_TYPE.GLOBAL_RANK_SING == GlobalRankInfo.dwRankType)
        {
            // The song list is shown only after the song info reply arrives, and that reply's
            // count becomes the row count.
            RequestSongInfo(GlobalRankInfo);
            return;
        }

        ScrollViewUpdate(GlobalRankInfo.bDataNum);
    }

    /// <summary>
    /// Asks the server for short info on each rank entry's song, taking the song id from
    /// ullReserved1, and records the same ids in mSongGIDList in rank order.
    /// </summary>
    private void RequestSongInfo(CSResGlobalRankNew GlobalRankInfo)
    {
        if (GlobalRankInfo.bDataNum <= 0)
        {
            ScrollViewClear();
            return;
        }

        mSongGIDList.Clear();
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_SONG_SIMPLE_INFO_LIST);
        body.stSongSimpleInfo.iCount = GlobalRankInfo.bDataNum;
        for (int i = 0; i < GlobalRankInfo.bDataNum; ++i)
        {
            body.stSongSimpleInfo.SongGIDList[i] = GlobalRankInfo.astRankList[i].ullReserved1;
			mSongGIDList.Add(GlobalRankInfo.astRankList[i].ullReserved1);
        }

        CGameSystem.ReConnectSys.SendWaitReceiveMsg(csprotoMacros.CS_REQ_SONG_SIMPLE_INFO_LIST, body,
                csprotoMacros.CS_RES_SONG_SIMPLE_INFO_LIST, (success, netEvt) =>
                {
                    if (success)
                        OnNetResponse_GlobalSongRank(netEvt);
                    else
                        ScrollViewClear();
                });
    }

    /// <summary>
    /// Rebuilds mSongResIdList from the reply in reply order and shows as many rows as the reply
    /// has songs.
    /// </summary>
    private bool OnNetResponse_GlobalSongRank(IEvent evt)
    {
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if (null == netEvt)
		{
			return false;
		}

        CSResSongSimpleInfo SongInfo = netEvt.mMsg.stBody.stSongSimpleInfo;
        mSongResIdList.Clear();
        for (int i = 0; i < SongInfo.iCount; ++i)
        {
            int resId = SongInfo.astSongList[i].iSongResID;
            mSongResIdList.Add((uint)resId);
        }
        ScrollViewUpdate(SongInfo.iCount);
        return true;
    }

	/// <summary>
	/// Returns this week's popularity for Pop_Week and wealth for Wealth, chosen by CurrentRankType
	/// rather than the type argument. Other categories give 1, so no friend is filtered out for
	/// them.
	/// </summary>
	private ulong getRankValue(Player player, RankController.RankType type)
	{
		ulong ret = 1;
		switch (CurrentRankType)
		{
		case RankController.RankType.Pop_Week:
			ret = player.ullThisWeekPopularity;
			break;
		case RankController.RankType.Wealth:
			ret = player.ullWealth;
			break;
			default:
			break;

		}
		return ret;
	}

	//获取含有该属性值的玩家
	private void getPropertyPlayer(List<Player> desList, List<Player> srcList, RankController.RankType type)
	{
		// Clears desList, then keeps, in source order, only the players whose value from
		// getRankValue is non-zero.
		desList.Clear();
		foreach (Player player in srcList)
		{
			ulong value = getRankValue(player, type);
			if (value != 0)
			{
				desList.Add(player);
			}
		}
	}

    /// <summary>
    /// Reuses a non-empty cached friend list. Otherwise it filters the friends by the current
    /// category, appends the player, caches the list, sorts it, stores the player's 1-based
    /// position and displays it. The list is cached before sorting, but it is the same list object,
    /// so the cache holds the sorted order.
    /// </summary>
    private void RequestDataFriend()
    {
		mUICtrl.m_noRankTips.active = false;
		if (mFriendsList.ContainsKey(CurrentRankType) && mFriendsList[CurrentRankType].Count > 0)
		{
			ScrollViewUpdate(mFriendsList[CurrentRankType].Count);
			return;
		}

		Player self = CGameRoot.GetGameSystem<PlayerSys>().self;
		List<Player> players = new List<Player>();

		//根据排行类型获取含有该属性的玩家
		getPropertyPlayer(players, CGameRoot.GetGameSystem<PlayerSys>().friends, CurrentRankType);
		// 将自己加入到players中
		players.Add(self);

		mFriendsList[CurrentRankType] = players;

		//依据value对players进行排序
		FriendSort(players);

		//查找自己的排名
		mFriendRank[CurrentRankType] = players.FindIndex(player => self.id == player.id) + 1;

		ScrollViewUpdate(players.Count);
    }

	//依据value对players进行排序(从高到低)
	private void FriendSort(List<Player> players)
	{
		// Only Pop_Week and Wealth are sorted. For other categories the friends keep PlayerSys
		// order, with the player last.
		switch (CurrentRankType)
		{
		case RankController.RankType.Song:
			break;
		case RankController.RankType.Power:
			break;
		case RankController.RankType.Pop_Week:
			players.Sort(ComparePopWeek);
			break;
		case RankController.RankType.Pop_Month:
			break;
		case RankController.RankType.Wealth:
			players.Sort(CompareWealth);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The arguments are swapped in CompareTo to sort from high to low; for example, 80 comes
	/// before 50.
	/// </summary>
	private static int ComparePopWeek(Player p1, Player p2)
	{
		return p2.ullThisWeekPopularity.CompareTo(p1.ullThisWeekPopularity);
	}

	private static int CompareWealth(Player p1, Player p2)
	{
		return p2.ullWealth.CompareTo(p1.ullWealth);
	}

    /// <summary>
    /// 临时的城市排行数据
    /// </summary>
    private void RequestDataCity()
    {
    }

    /// <summary>
    /// 临时的附近排行数据
    /// </summary>
    private void RequestDataNearby()
    {
    }


	//请求好友分数
	private void RequestFriendSongScore()
	{
		// Sends a friend song score request with game type 1 and song resource id 1 directly
		// through CNetSys, with no reply callback. Replies reach OnNetResponse_FriendSongScore
		// through the event map.
		CSMsgReqBody body = new CSMsgReqBody();
		body.construct(csprotoMacros.CS_REQ_GET_FRIEND_SONGSCORE);
		PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();

		body.stGetFriendSongScore.iGameType = 1;
		body.stGetFriendSongScore.iSongResID = 1;

		CGameRoot.GetGameSystem<CNetSys>().SendMsg(body, csprotoMacros.CS_REQ_GET_FRIEND_SONGSCORE);
	}

	//好友分数回应
	private bool OnNetResponse_FriendSongScore(IEvent evt)
	{
		// Returns true only when the reply has at least one entry; the data itself is not stored.
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if (null == netEvt)
		{
			return false;
		}

		CSResGetFriendSongScore info = netEvt.mMsg.stBody.stGetFriendSongScore;
		if (info.wCount <= 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// On a successful login that is a role change, drops the cached global lists. It returns false
	/// in every case.
	/// </summary>
	private bool OnNetResponse_AccountLogin(IEvent evt)
	{
		CNetSysEvent netEvt = (evt as CNetSysEvent);
		CSResAccountLogin resAccLogin = netEvt.mMsg.stBody.stAccLogin;
		if (resAccLogin.dwResult != 0)
            return false;

		if (CGameRoot.GetGameSystem<CLoginSys>().CurLoginMsgType == ELoginMsgType.RoleChange)
		{
			//清空缓存数据
			ClearAllData();
		}
		
        return false;
    }

	//清除所有缓存数据
	private void ClearAllData()
	{
		// Resets the counts only and keeps the reply objects, so RequestDataGlobal and NeedUpdate
		// treat these slots as empty.
		for (int i = 0; i < mGlobalRankInfo.Length; ++i)
		{
			if (null != mGlobalRankInfo[i])
			{
				mGlobalRankInfo[i].bDataNum = 0;
			}
		}
	}

    /// <summary>
    /// Writes the own rank and value to the bottom labels, and does nothing when there is no player
    /// or no worldRank. When the value reads 0, the rank label is replaced with the "not ranked"
    /// text.
    /// </summary>
    private void UpdateSelfScore()
    {
        Player player = CGameRoot.GetGameSystem<PlayerSys>().self;
        RankListController ctrl = mUICtrl.mRankListController;
        if (null == player || null == player.worldRank)
        {
            return;
        }

        ctrl.label_Rank.text = GetSelfRankString();
        ctrl.label_Score.text = GetSelfRankScoreString();

		if (ctrl.label_Score.text == "0")
		{
			ctrl.label_Rank.text = "暂未上榜";
		}
    }

	//获取自己的排名
    private string GetSelfRankString()
    {
		// 9999 remains when the global slot index is out of range, and any rank outside 1 to
		// mMaxItemNum becomes mRankString. In the friend range mFriendRank must already hold the
		// category; RequestDataFriend sets it before display.
		int rank = 9999;

		if (CurrentRangeType == RankController.RangeType.Friend)
		{
			rank = mFriendRank[CurrentRankType];
		}
		else
		{
			uint uiType = GetRequestRankType();
			if ((ulong)uiType < (ulong)mGlobalRank.Length)
			{
				rank = mGlobalRank[uiType];
			}
		}

		if ((rank > mMaxItemNum || rank <= 0))
        {
			return mRankString;
        }

        return rank.ToString();
    }

	//获取自己的排行值
    private string GetSelfRankScoreString()
    {
        // Song and Power use the stored scores, popularity falls back from this week to last week,
        // and wealth comes from the player.
        Player player = CGameRoot.GetGameSystem<PlayerSys>().self;
		ulong value = 0;
		switch (CurrentRankType)
		{
		case RankController.RankType.Song:
			value = mMaxSongScore;
			break;
		case RankController.RankType.Power:
			value = mMaxPowerScore;
			break;
		case RankController.RankType.Pop_Week:
		case RankController.RankType.Pop_Month:
			//localplayer里的数据一周玩会变0,所以有时候是获取不到今日人气综合值了
			ulong tempvalue = player.ullThisWeekPopularity > 0 ? player.ullThisWeekPopularity : player.ullLastWeekPopularity;
			value = tempvalue;
			break;
		case RankController.RankType.Wealth:
			value = player.ullWealth;
			break;
		default:
			break;
		}

		// Values of at least 100,000,000 are written in 亿 and 万 units, and digits below 10,000 are
		// dropped. For example, 1,234,567,890 gives 12亿3456万, and 300,005,000 gives 3亿 because its
		// 万 part is 0. Smaller values keep all their digits.
		if ((int)(value / 100000000) > 0)
		{
			StringBuilder str = new StringBuilder();
			str.AppendFormat("{0}亿", (int)(value / 100000000));
			int temp = (int)(value / 10000) % 10000;
			if (temp > 0)
			{
				str.AppendFormat("{0}万", temp);
			}
			return str.ToString();
		}
        return value.ToString();
    }

	//消息枚举类型转换
	public static RankController.RankType GetType(GLOBAL_RANK_TYPE type)
	{
		// Maps a server rank type to a category. Every type other than sing, dance and weekly
		// popularity maps to Wealth, including last week's popularity.
		switch (type)
		{
		case GLOBAL_RANK_TYPE.GLOBAL_RANK_SING:
			return RankController.RankType.Song;
		case GLOBAL_RANK_TYPE.GLOBAL_RANK_DANCE:
			return RankController.RankType.Power;
		case GLOBAL_RANK_TYPE.GLOBAL_RANK_POPULAR:
			return RankController.RankType.Pop_Week;
		default:
			return RankController.RankType.Wealth;
		}
	}

	/// <summary>
	/// Waits 1860 seconds and then resets the slot's count, so the list is requested again. It does
	/// nothing if the count is already zero when it starts.
	/// </summary>
	IEnumerator LazyGlobalRankListUpdate(int type)
	{
		if (mGlobalRankInfo[type].bDataNum > 0)
		{
			yield return new WaitForSeconds(1800 + 60);
			ClearGlobalRank(type);
		}
	}
	void ClearGlobalRank(int type)
	{
		mGlobalRankInfo[type].bDataNum = 0;
	}

	/// <summary>
	/// Value passed to friend rows: 0 for Song and Power, this week's popularity for both
	/// popularity categories, and wealth for Wealth, each cast to int.
	/// </summary>
	int GetPlayerShowValue(Player player)
	{
		int value = 0;
		switch (CurrentRankType)
		{
			case RankController.RankType.Song:
				value = 0;
				break;
			case RankController.RankType.Power:
				value = 0;
				break;
			case RankController.RankType.Pop_Week:
			case RankController.RankType.Pop_Month:
				value = (int)player.ullThisWeekPopularity;
				break;
			case RankController.RankType.Wealth:
				value = (int)player.ullWealth;
				break;
			default:
				break;
		}
		return value;
	}

	/// <summary>
	/// Keeps a single selected row. It clears the selection on every live row for data indices 0 to
	/// 99 and then selects the given item.
	/// </summary>
	public void UpdateScrollViewItemState(RankListItemCtrl item)
	{
		for (int i = 0; i < mMaxItemNum; ++i)
		{
			Transform ietemTemp = mUICtrl.m_InfinitList.FindItemByDataIdx(i);
			if (ietemTemp != null)
			{
				RankListItemCtrl oneItemCtrl = PrefabHelper.Find<RankListItemCtrl>(ietemTemp.gameObject);
				if(oneItemCtrl != null)
				{
					oneItemCtrl.Select = false;
					oneItemCtrl.UpdateBGImage();
				}
				
			}
		
		}

		item.Select = true;
		item.UpdateBGImage();
	}
}
