/*
 * Runs the partner-selection screen that sits between song selection and the start of a round. On
 * entry it sorts the player list by charm and builds one scroll item per player in pages of ten.
 * For each page it sends a guaranteed wear-info request, and when the reply arrives the page index
 * advances and 3D avatars are built for items inside the visible window. Clicks on items toggle up
 * to two picks: real players go into the GID list and items with uid 0 go into the NPC list. The
 * start button checks the mode flag, the song cache and the summed partner cost before handing the
 * picked GIDs to the start system.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;
using System;



public class CSelectFriendsSys : CGameSystem, IActorDataContainer
{
    /// <summary>
    /// State that BackOnClick switches to; it is static, so it is shared across instances and can
    /// be set before the screen opens.
    /// </summary>
    public static  EStateType mPreState = EStateType.SelectSong;

    /// <summary>
    /// Page size of each wear-info request. It must stay equal to cFetchFirst so that each request
    /// covers exactly the items the last page added.
    /// </summary>
    public const int cFetchNumFriend = 10;		                      // 请求好友的数量
    public const int cFetchFriendsClient = 3;                         // 客户端每一帧取好友数量
    /// <summary>
    /// Number of items AddFriendsFirstItem creates per page; page n covers sorted players n*10 up
    /// to n*10+9.
    /// </summary>
    public const int cFetchFirst = 10;
    /// <summary>
    /// Upper bound on mPersonNum. SetItemClick refuses a new pick once two items, players and NPCs
    /// together, are selected.
    /// </summary>
    public const int cNumPerson = 2;                                  //选择好友的最多数量

    public const string cSelectFriendsPrefabPath = "UI/SelectFriends/SelectFriends";
    public const string cSelectFriendsItemPrefabPath = "UI/SelectFriends/SelectFriendsItem";
    private GameObject mSelectFriendsPrefab;
    private GameObject mCameraToTexturePrefab;
    private SelectFriendsUICtrl mUICtrl;
    /// <summary>
    /// Count of currently picked items, players and NPCs alike. It rises in SetItemClick and falls
    /// there or in the two slot-button handlers.
    /// </summary>
    private int mPersonNum;
    /// <summary>
    /// Counts pages of items added so far; AddFriendsFirstItem uses it when it sets each item's
    /// mIdx.
    /// </summary>
    private int mCurrentIdx;
    /// <summary>
    /// Index of the page that the next AddFriendsFirstItem and wear request will cover. It only
    /// advances when a wear reply with players is handled, and logout or re-entry resets it to 0.
    /// </summary>
    public int mFetchCurrentIdx;

    
    private int mFetchLastIdx;
    private Vector3 mUILastPos;
    
    public int mPersonID1 = -1;
    public int mPersonID2 = -1;
    /// <summary>
    /// Only real players with a nonzero uid go here; NPC picks are tracked in mNpcPlayListForGame
    /// instead.
    /// </summary>
    private List<ulong> mFriendGIDList = new List<ulong>();                  // 确定选择的人员GID
    /// <summary>
    /// Taken from PlayerSys.SortByCharm on entry; every paging range and the cost sum index into
    /// this order.
    /// </summary>
    private List<Player> mPlayerList;                                      // 排序过的列表
    /// <summary>
    /// Time of the last drag that ended with the scrollbar at or below 0.7. OnDragFinished ignores
    /// drags within one second of it.
    /// </summary>
    private float dragtime = 0;
    /// <summary>
    /// One entry per created item, in creation order. The indices used by FindPlayerUI and
    /// CreateAvatarCo point into this list.
    /// </summary>
    private List<SelectFriendsItemCtrl> mUIItemList = new List<SelectFriendsItemCtrl>();          // 每个Item的信息
    /// <summary>
    /// Local x of the grid's parent at entry. UpdateScrollCurrent subtracts it to get how far the
    /// list has been dragged.
    /// </summary>
    private float mScrollViewX = 0;
    private bool mStateSelect = true;                                       // 此界面选中False
    private int currentnum = 0;
    private float mtimea = 0;
    /// <summary>
    /// World x of the first grid item in the previous frame, so SysUpdate can tell whether the grid
    /// has moved.
    /// </summary>
    private float mLastX = 0f;
    private List<int> mIconList = new List<int>();
    public List<Player> mNpcPlayList = new List<Player>();                // 显示的全部NPc
    public List<Player> mNpcPlayListForGame = new List<Player>();         // 选中的NPC

    /// <summary>
    /// Set when a wear request is sent and cleared only in its success callback. While set, a drag
    /// to the end refreshes visibility instead of adding another page.
    /// </summary>
    private bool mSendMsg = false;                                         // 避免拉动时重发包
    /// <summary>
    /// Replaced wholesale by each wear reply; UpdateFriendsItem rebuilds avatars from it.
    /// </summary>
    private List<CSWearInfo> mFriendsEquipList = new List<CSWearInfo>();             // 好友的所有装备信息
    public List<ulong> FriendGIDList { get { return mFriendGIDList; } }
    /// <summary>
    /// Routes default-avatar load events, logout and platform-info replies to the handlers below.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
             new SEventData((int)ESysEvent.LoadDefaultAvatarFinish, OnEventNotify_LoadDefaultAvatarFinish),
             new SEventData((int)ESysEvent.LoginOut, OnLogOut),
			 new SEventData(csprotoMacros.CS_RES_GET_PLATFORM_INFO, OnNetResponse_GetPlatformInfo),
        };
    }

    /// <summary>
    /// If the sound-gaming guide is on screen, entering this state moves the guide to its next
    /// step; entry always succeeds.
    /// </summary>
    public override bool SysEnter()
    {
        GuiderSys mGuiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        if (mGuiderSys != null && mGuiderSys.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider] && mGuiderSys.m_curGuiderUI != null)
        {
            SoundGamingProcessGuiderUICtrl soundGamingProcessGuiderUICtrl = mGuiderSys.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
            if (soundGamingProcessGuiderUICtrl != null)
            {
                soundGamingProcessGuiderUICtrl.NextStep();
            }
        }
        return true;
    }



    /// <summary>
    /// The order matters here: the player list must be sorted before AddFriendsFirstItem and
    /// SendGetFriendWearQuipMsg, because both slice it by mFetchCurrentIdx. The UI root is kept
    /// with DontDestroyOnLoad, and SysLeave destroys it explicitly.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
        Log(ELogLevel.Verbose, ELogTag.SelectFriends, "SysEnterCo");
        mFetchCurrentIdx = 0;
        mStateSelect = true;
        mtimea = 0;

        // Clears the picks left from a previous visit so the counts start from zero.
        mFriendGIDList.Clear();
        mPersonNum = 0;

        mSelectFriendsPrefab = (GameObject)(Resources.Load(cSelectFriendsPrefabPath));
        GameObject uiObj = (GameObject)GameObject.Instantiate(mSelectFriendsPrefab);
        this.mUICtrl = uiObj.GetComponent<SelectFriendsUICtrl>();
                
        GameObject.DontDestroyOnLoad(uiObj);
        PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();

        mCurrentIdx = 0;

        mUIItemList.Clear();
        mNpcPlayList.Clear();
        mNpcPlayListForGame.Clear();

        // Page 0, which is players 0 to 9, is created now; later pages are added by
        // OnDragFinished.
        mPlayerList = playsys.SortByCharm();
        AddFriendsFirstItem();

        UIScrollView pv = this.mUICtrl.m_UIPanel.GetComponent<UIScrollView>();
        StartCoroutine(UIListAssist.ResetPosition(pv));

        SendGetFriendWearQuipMsg();

        // Baseline for UpdateScrollCurrent's drag offset, read once per entry.
        mScrollViewX = mUICtrl.m_UIGird.transform.parent.transform.localPosition.x;

        mUICtrl.eventListener_Button_Friend1.onClick = this.Friend1OnClick;
        mUICtrl.eventListener_Button_Friend2.onClick = this.Friend2OnClick;
        mUICtrl.eventListener_Button_BeginGame.onClick = this.BeginGameOnClick;

        UIScrollView scroll = mUICtrl.m_UIPanel.GetComponent<UIScrollView>();
        scroll.onDragFinished = OnDragFinished;

        EventDelegate.Add(mUICtrl.button_Back.onClick, this.BackOnClick);

        yield return null;
    }

    /// <summary>
    /// Handles the first slot button. It drops that partner from the GID list, clears the matching
    /// item's highlight and removes a matching NPC from the game list. A player item matches by
    /// uid; an NPC item matches when its mIdx equals the button's mId. When no picks remain, the
    /// tips sprite is shown again and its background hidden.
    /// </summary>
    public void Friend1OnClick(GameObject click)
    {
        mPersonNum--;
        SelectFriendsBtnFriendCtrl temp = click.GetComponent<SelectFriendsBtnFriendCtrl>();
        if (temp == null)
        {
            return;
        }

        if (FriendGIDList.Contains(temp.mId)) // 通过Uid对比是否是好友
        {
            mUICtrl.m_SpritebtnFriend1.active = false;
            mFriendGIDList.Remove(temp.mId);
        }


        // Only the first player item with the same uid is unselected, hence the break.
        for (int i = 0; i < mUIItemList.Count; i++)
        {
            if (mUIItemList[i].mUid != 0)
            {
                if (mUIItemList[i].mUid == temp.mId)
                {
                    mUICtrl.m_SpritebtnFriend1.active = false;
                    mUIItemList[i].SetSelect(false);
                    break;
                }
            }

        }

        // Items with uid 0 are NPCs. Their mIdx, minus one, indexes mNpcPlayList.
        for (int j = 0; j < mUIItemList.Count; j++)
        {
            if (mUIItemList[j].mUid == 0)
            {
                if (mUIItemList[j].mIdx == (long)temp.mId)
                {
                    mUICtrl.m_SpritebtnFriend1.active = false;
                    mUIItemList[j].SetSelect(false);
                    mNpcPlayListForGame.Remove(mNpcPlayList[mUIItemList[j].mIdx - 1]);
                }
            }
        }

        if (mPersonNum == 0)
        {
            mUICtrl.m_SpriteTips.active = true;
            mUICtrl.mTipsBg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors Friend1OnClick for the second slot button and its sprite.
    /// </summary>
    public void Friend2OnClick(GameObject click)
    {
        mPersonNum--;

        SelectFriendsBtnFriendCtrl temp = click.GetComponent<SelectFriendsBtnFriendCtrl>();
        if (temp == null)
        {
            return;
        }

        if (FriendGIDList.Contains(temp.mId))
        {
            mUICtrl.m_SpritebtnFriend2.active = false;
            mFriendGIDList.Remove(temp.mId);
        }


        for (int i = 0; i < mUIItemList.Count; i++)
        {
            if (mUIItemList[i].mUid != 0)
            {
                if (mUIItemList[i].mUid == temp.mId)
                {
                    mUICtrl.m_SpritebtnFriend2.active = false;
                    mUIItemList[i].SetSelect(false);
                    break;
                }
            }

        }

        for (int j = 0; j < mUIItemList.Count; j++)
        {
            if (mUIItemList[j].mUid == 0)
            {
                if (mUIItemList[j].mIdx == (long)temp.mId)
                {
                    mUICtrl.m_SpritebtnFriend2.active = false;
                    mUIItemList[j].SetSelect(false);
                    mNpcPlayListForGame.Remove(mNpcPlayList[mUIItemList[j].mIdx - 1]);
                }
            }
        }

        if (mPersonNum == 0)
        {
            mUICtrl.m_SpriteTips.active = true;
            mUICtrl.mTipsBg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any item click shows the tips background first. SetItemClick then toggles the pick, and
    /// visibility is refreshed so the avatars match the current scroll.
    /// </summary>
    public void ItemOnClick(GameObject click)
    {
        mUICtrl.mTipsBg.gameObject.SetActive(true);

        SelectFriendsItemCtrl temp = click.GetComponent<SelectFriendsItemCtrl>();

        SetItemClick(temp);   		// 设置点击状态
        UpdateScrollCurrent();
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="click"></param>
    public void BeginGameOnClick(GameObject click)
    {
        // The mode picks which IDIP flag must be on. If the flag is off, the click does nothing.
        CSelectSongSys songSelectSys = CGameRoot.GetGameSystem<CSelectSongSys>();
        bool isResOk = true;
        if (songSelectSys.GetSelectMode() == SelectMode.VoiceMode)
        {
            isResOk = CGameRoot.GetGameSystem<IDIPSys>().IsSoundGaming;
        }
        else
        {
            isResOk = CGameRoot.GetGameSystem<IDIPSys>().IsRhythemGaming;
        }
        if (isResOk)
        {
            // If the track is not cached, the start is deferred behind the Wi-Fi warning, with
            // BeginGameProcess as its callback. If CEnvTestSys is missing, nothing starts.
            bool bDownLoadRes = NeedDownLoadRes();
            if (bDownLoadRes)
            {
				CEnvTestSys envTestSys = CGameRoot.GetGameSystem<CEnvTestSys>();
				if(envTestSys != null){
                	envTestSys.WifiWarning(BeginGameProcess);
				}
            }
            else
            {
                BeginGameProcess();
            }
        }
    }

    /// <summary>
    /// Returns true when the current song's track data is not in the loader cache. If either
    /// resource system is absent, it logs an error and returns false, so the start goes ahead
    /// without a warning.
    /// </summary>
    private bool NeedDownLoadRes()
    {
        CResourceSys ressys = CGameRoot.GetGameSystem<CResourceSys>();
        SelectSongSys applysys = CGameRoot.GetGameSystem<SelectSongSys>();
        if (ressys != null && applysys != null)
        {
            ushort curSongID = GetCurSongID();
            CTrackDataLoader trackLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return !trackLoader.IsSongInCache(curSongID);
        }
        Debug.LogError("NeedDownLoadRes Miss CResourceSys or SelectSongSys!");
        return false;
    }

    /// <summary>
    /// Hides the guide dialog, then adds up the price of each picked player found in the sorted
    /// list. With charms 0 and 100 the total is 18 + 36 = 54. The game starts only if BuyTokenSys
    /// reports enough gold.
    /// </summary>
    private void BeginGameProcess()
    {
        GuiderSys mGuiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        if (mGuiderSys != null && mGuiderSys.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider] && mGuiderSys.m_curGuiderUI != null)
        {
            SoundGamingProcessGuiderUICtrl soundGamingProcessGuiderUICtrl = mGuiderSys.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
            if (soundGamingProcessGuiderUICtrl != null)
            {
                soundGamingProcessGuiderUICtrl.OnHideCurDialog();
            }
        }
        int cost = 0;

        foreach (Player player in mPlayerList)
        {
            foreach (ulong uid in mFriendGIDList)
            {
                if (player.id == uid)
                {
                    cost += getDancePartnerCost((int)player.charm);
                }
            }
        }

        if (BuyTokenSys.CheckEnoughGold(cost))
        {
            StartCoroutine(BeginGame());
        }
    }
    /// <summary>
    /// Message-box callback: a Yes answer opens the gold purchase panel; any other button does
    /// nothing.
    /// </summary>
    public void markBuyGoldNotEnoughCallBack(EMsgBoxBtnType btnType, bool hideByCode)
    {
        if (btnType == EMsgBoxBtnType.Yes)
        {
            // buy gold
            BuyTokenSys sys = CGameRoot.GetGameSystem<BuyTokenSys>();
            sys.Show(ETokenType.BuyGold);
        }
    }

    /// <summary>
    /// Voice mode reads the selected song's id; other modes read the rhythm floor id. Both are cast
    /// to ushort, and 0 is returned when the needed system is missing.
    /// </summary>
    private ushort GetCurSongID()
    {
        CSelectSongSys songSelectSys = CGameRoot.GetGameSystem<CSelectSongSys>();
        if (songSelectSys.GetSelectMode() == SelectMode.VoiceMode)
        {
            SelectSongSys sys = CGameRoot.GetGameSystem<SelectSongSys>();
            if (sys != null)
            {
                return (ushort)sys.CurrentSelectSong.id;
            }
        }
        else
        {
            CRhythmFloorSys sys = CGameRoot.GetGameSystem<CRhythmFloorSys>();
            if (sys != null)
            {
                return (ushort)sys.CurPlayingFloorId;
            }
        }
        return 0;
    }

    /// <summary>
    /// Voice mode starts at once. Rhythm mode first plays the energy-cost effect from the start
    /// button and spends energy. It then holds a form mask for two seconds, disposed when the using
    /// block ends, and only after that starts the round. Both paths pass only real-player GIDs.
    /// </summary>
    private IEnumerator BeginGame()
    {
        CSelectSongSys songSelectSys = CGameRoot.GetGameSystem<CSelectSongSys>();
        SelectSongSys selectSongSys = CGameRoot.GetGameSystem<SelectSongSys>();
        CPlayStartNet playStartSys = CGameRoot.GetGameSystem<CPlayStartNet>();

        ulong[] allFriendGIDs = GetCurSelectFriends();
        ushort songID = GetCurSongID();
        if (songSelectSys.GetSelectMode() == SelectMode.VoiceMode)
        {

            playStartSys.SongStart(songID, allFriendGIDs, null);
        }
        else///////////////////动感模式
        {
            CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.CostEnergy(mUICtrl.eventListener_Button_BeginGame.transform);
            CGameRoot.GetGameSystem<EnergySys>().CostEnergy();
            using (new MaskHolder((int)MaskHolder.EType.Form))
            {
                yield return new WaitForSeconds(2.0f);
            }
            playStartSys.RhythmStart(songID, allFriendGIDs, null);
        }
    }

    /// <summary>
    /// Ignores drag ends within one second of the last one that ended at or below 0.7. Past 0.7 on
    /// the scrollbar it loads the next page and requests its wear info, unless a request is still
    /// pending, in which case only visibility is refreshed.
    /// </summary>
    void OnDragFinished()
    {
        if (Time.time - dragtime < 1)
        {
            return;
        }
        if (mUICtrl.m_UIScrollBar.value > 0.7f)
        {
            if (!mSendMsg)
            {
                AddFriendsFirstItem();
                SendGetFriendWearQuipMsg();
            }
            else
            {
                UpdateScrollCurrent();
            }
        }
        else
        {
            UpdateScrollCurrent();
            // The timestamp is set only on this branch, so a drag that reaches the end never
            // blocks the next one.
            dragtime = Time.time;

        }

    }
    /// <summary>
    ///  添加需要显示的好友
    /// </summary>
    private void AddFriendsFirstItem()
    {
        UIGrid grid = mUICtrl.m_UIGird.GetComponent<UIGrid>();
        PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();

        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (i >= (mFetchCurrentIdx + 1) * cFetchFirst)
                break;

            if (i < mFetchCurrentIdx * cFetchFirst)
                continue;

            Player player = mPlayerList[i];

            GameObject itemPrefab = (GameObject)Resources.Load(cSelectFriendsItemPrefabPath, typeof(GameObject));
            GameObject uiObj = (GameObject)GameObject.Instantiate(itemPrefab);

            uiObj.transform.parent = this.mUICtrl.m_UIGird.transform;
            uiObj.transform.localScale = new Vector3(1, 1, 1);

            SelectFriendsItemCtrl selectitem = uiObj.GetComponent<SelectFriendsItemCtrl>();
            selectitem.mEventListener_Item.onClick = this.ItemOnClick;
            selectitem.SetSelect(false);
            // With mCurrentIdx 0 the first page gets mIdx 0 to 9. Later pages add five per page
            // already added to the player's index in the sorted list.
            selectitem.mIdx = mCurrentIdx * 5 + i;

            PlayerPlatformInfo.Instance.Set(EIconPoolType.SelectFriend, player, selectitem.mLabelName, selectitem.mTextureHead);
            selectitem.mLabelName.text = SetPlayerName(player.name);
            selectitem.mLabelExp.text = player.charm.ToString();

            ChangeMoneyItem(selectitem, player);

            selectitem.mUid = player.id;

            // The dancer marker is shown only when PlayerSys has no friend record for this id.
            Player temp = playsys.GetFriendPlayer(mPlayerList[i].id);
            if (temp == null)
            {
                if (selectitem.mDancer)
                {
                    selectitem.mDancer.gameObject.SetActive(true);
                }
            }
            else
            {
                if (selectitem.mDancer)
                {
                    selectitem.mDancer.gameObject.SetActive(false);
                }
            }
            mUIItemList.Add(selectitem);
            // Builds an avatar right away only when this player's equipment was already fetched;
            // otherwise one appears through UpdateScrollCurrent after the wear reply.
            UpdateFriendsCharacterItem(player);
        }
        grid.Reposition();
        mCurrentIdx++;
    }
    /// <summary>
    /// 返回好友魅力值的增加比例
    /// </summary>
    /// <returns></returns>
    public int GetLoveAddition()
    {
        int love = 0;
        PlayerSys p = CGameRoot.GetGameSystem<PlayerSys>();
        for (int i = 0; i < mFriendGIDList.Count; i++)
        {
            Player player = p.GetPlayer(mFriendGIDList[i]);
            love += (int)player.charm;
        }
        return love / 80 + 1;
    }
    // 更新镜头的位置, 检查哪些GameObject需要显示
    private void UpdateScrollCurrent()
    {
        float dragpositionx = mUICtrl.m_UIGird.transform.parent.transform.localPosition.x - mScrollViewX;
        Debug.Log(mUICtrl.m_UIGird.transform.parent.name + "grid position x: " + dragpositionx + "aaaaaaaaaa" + mScrollViewX + "      " + mUICtrl.m_UIPanel.GetViewSize().x + "      ");
        for (int i = 0; i < mUIItemList.Count; i++)
        {
            float tmpX = dragpositionx + mUIItemList[i].gameObject.transform.localPosition.x;
            if (tmpX < -500 || tmpX > mUICtrl.m_UIPanel.GetViewSize().x + 500)
            {
                if (mUIItemList[i].mCharacter != null)
                {
                    mUIItemList[i].mCharacter.SetActive(false);
                    mUIItemList[i].mMask.gameObject.SetActive(true);
                }
            }
            else
            {
                (mUIItemList[i].mUIItem).SetActive(true);
                if (mUIItemList[i].mCharacter == null)
                {
                    PlayerSys p = CGameRoot.GetGameSystem<PlayerSys>();
                    Player player = p.GetDancer(mUIItemList[i].mUid);

                    // No dancer data yet, for example before the wear reply or for an NPC, so
                    // there is nothing to build.
                    if (player == null)
                        continue;
                    StartCoroutine(CreateAvatarCo(player, i));
                }
                else
                {
                    mUIItemList[i].mCharacter.SetActive(true);
                    CCharacter avatarctrl = mUIItemList[i].mCharacter.GetComponent<CCharacter>();
                    avatarctrl.PlayAniStand();
                    mUIItemList[i].mMask.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Builds an avatar for each entry in the latest wear reply whose uid has an item and whose
    /// dancer data exists.
    /// </summary>
    public void UpdateFriendsItem()
    {
        PlayerSys p = CGameRoot.GetGameSystem<PlayerSys>();

        for (int i = 0; i < mFriendsEquipList.Count; i++)
        {
            CSWearInfo temp = mFriendsEquipList[i];                  // 一个玩家的所有装备
            int index = FindPlayerUI(temp.ullPlayerGID);
            if (index == -1) continue;
            Player player = p.GetDancer(temp.ullPlayerGID);
            if (player == null) continue;
            StartCoroutine(CreateAvatarCo(player, index));
        }
    }
    // 普通协程
    private IEnumerator CreateAvatarCo(Player player, int idx)
    {
        CCharacter character = mUICtrl.CreateAvatar(player);

        character.RootObj.transform.parent = mUIItemList[idx].transform;
        character.RootObj.transform.localPosition = new Vector3(0f, -220, 0f);
        character.RootObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        character.RootObj.transform.localScale = new Vector3(240f, 240f, 240f);
        mUIItemList[idx].mCharacter = character.gameObject;
        yield return null;
    }

    // 得到所有已经选择搭档列表
    public ulong[] GetCurSelectFriends()
    {
        if (mFriendGIDList.Count > 2)
        {
            Debug.LogError("only two person！！！" + mFriendGIDList.Count);
            ulong[] deaultBack = new ulong[0];
            return deaultBack;
        }

        ulong[] allFriends = new ulong[mFriendGIDList.Count];
        for (int i = 0; i < mFriendGIDList.Count; i++)
        {
            allFriends[i] = mFriendGIDList[i];
        }
        return allFriends;
    }

    /// <summary>
    /// 更新Item的Character
    /// </summary>
    /// <param name="player">Player.</param>
    private void UpdateFriendsCharacterItem(Player player)
    {
        PlayerSys p = CGameRoot.GetGameSystem<PlayerSys>();
        if (!player.mFetchEquip) return;

        int idx = FindPlayerUI(player.id);
        if (idx == -1) return;

        CCharacter character = mUICtrl.CreateAvatar(player);

        character.RootObj.transform.parent = mUIItemList[idx].transform;
        character.RootObj.transform.localPosition = new Vector3(0f, -220f, 0f);        // 确定3D场景的正确位置
        character.RootObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        character.RootObj.transform.localScale = new Vector3(240f, 240f, 240f);
        mUIItemList[idx].mCharacter = character.gameObject;
        Log(ELogLevel.Verbose, ELogTag.SelectFriends, "UpdateFriendsCharacterItem  " + idx);
    }

    public void BackOnClick()
    {
        CGameRoot.SwitchToState(mPreState);
    }

    // 设置选择Item属性 最多选择2个 
    private void SetItemClick(SelectFriendsItemCtrl selectfriendsitem)
    {
        if (selectfriendsitem.mSpriteSelect.active)                    // 取消选中
        {
            GuiderSys mGuiderSys = CGameRoot.GetGameSystem<GuiderSys>();
            if (mGuiderSys != null && mGuiderSys.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider])
            {
                return;
            }
            selectfriendsitem.SetSelect(false);

            // The slot button sprite follows the item's select sprite, which SetSelect has just
            // changed.
            mUICtrl.SetSpritebtnFriendVisible(selectfriendsitem, selectfriendsitem.mSpriteSelect.active);

            if (mFriendGIDList.Count > 0)
            {
                mFriendGIDList.Remove(selectfriendsitem.mUid);
            }
            if (selectfriendsitem.mUid == 0)
            {
                mNpcPlayListForGame.Remove(mNpcPlayList[selectfriendsitem.mIdx - 1]);
            }
            mPersonNum--;
            // Hides the tips background once no picks remain.
            if (mPersonNum <= 0)
            {
                mUICtrl.mTipsBg.gameObject.SetActive(false);
            }
        }
        else
        {
            if (mPersonNum < cNumPerson)
            {
                selectfriendsitem.SetSelect(true);
                mUICtrl.SetSpritebtnFriendVisible(selectfriendsitem, selectfriendsitem.mSpriteSelect.active);
                if (selectfriendsitem.mUid != 0)
                {
                    mFriendGIDList.Add(selectfriendsitem.mUid);
                }
                if (selectfriendsitem.mUid == 0)
                {
                    mNpcPlayListForGame.Add(mNpcPlayList[selectfriendsitem.mIdx - 1]);
                }
                mPersonNum++;
                GuiderSys mGuiderSys = CGameRoot.GetGameSystem<GuiderSys>();
                if (mGuiderSys != null && mGuiderSys.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider] && mGuiderSys.m_curGuiderUI != null)
                {
                    SoundGamingProcessGuiderUICtrl soundGamingProcessGuiderUICtrl = mGuiderSys.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
                    if (soundGamingProcessGuiderUICtrl != null)
                    {
                        soundGamingProcessGuiderUICtrl.NextStep();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tears down the screen. mStateSelect is set false first, so late avatar-load events are
    /// ignored. Then the back handler is unhooked, each avatar is deleted, the items are destroyed
    /// and the list cleared, the UI texture is released and its root destroyed, and unused assets
    /// are unloaded.
    /// </summary>
    public override void SysLeave()
    {
        mUICtrl.gameObject.SetActive(false);

        mStateSelect = false;
        EventDelegate.Remove(mUICtrl.button_Back.onClick, this.BackOnClick);
        for (int i = 0; i < mUIItemList.Count; i++)
        {
            if (mUIItemList[i].mCharacter != null)
            {
                CCharacter cc = mUIItemList[i].mCharacter.GetComponent<CCharacter>();
                if (cc != null)
                {
                    cc.DeleteAvatar();
                }
            }

            mUIItemList[i].mCharacter = null;
        }
        
        for (int i = 0; i < mUIItemList.Count; i++)
        {
            GameObject.Destroy(mUIItemList[i]);
        }
        mUIItemList.Clear();
        if (mUICtrl != null)
        {            
            mUICtrl.ReleaseTexture();
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Each frame, items are scaled by their screen distance from the centre: scale = (5 - d /
    /// (W/2)) * 0.2. That gives 1.0 at the centre, 0.8 at either edge and 0.4 two screen widths
    /// away. Items further out are skipped. Particle start sizes follow the same scale times 240
    /// and the UI root scale.
    /// </summary>
    public override void SysUpdate()
    {

        PlayerSys p = CGameRoot.GetGameSystem<PlayerSys>();

        UIGrid mUIGrid = mUICtrl.m_UIGird.GetComponent<UIGrid>();

        SelectFriendsItemCtrl[] mUIItemCtrl = mUIGrid.GetComponentsInChildren<SelectFriendsItemCtrl>();

        for (int i = 0; i < mUIItemCtrl.Length; i++)
        {
            Vector3 pos = UICamera.mainCamera.WorldToScreenPoint(mUIItemCtrl[i].transform.position);
            if ((pos.x < -Screen.width * 2 || pos.x > Screen.width * 2))
            {
                continue;
            }
            float dis = Math.Abs(pos.x - Screen.width / 2);
            float per = dis / (Screen.width / 2);
            float scale = (5 - per) * 0.2f;

            mUIItemCtrl[i].gameObject.transform.localScale = Vector3.one * scale;

            ParticleControl[] allps = mUIItemCtrl[i].gameObject.GetComponentsInChildren<ParticleControl>();

            for (int k = 0; k < allps.Length; k++)
            {
                // Only particles with a recorded start size are resized; ParticleControl
                // components are added in OnEventNotify_LoadDefaultAvatarFinish.
                if (allps[k].mStartSize > 0.00001f)
                {
                    ParticleSystem psy = allps[k].gameObject.GetComponent<ParticleSystem>();
                    if (psy != null)
                    {
                        psy.startSize = allps[k].mStartSize * scale * 240 * mUICtrl.gameObject.transform.localScale.x;
                    }
                }
            }
            // After scaling the first item, the loop stops if that item moved less than 0.001
            // since last frame, so the others are only rescaled while the grid is moving.
            if (i == 0)
            {
                if (Math.Abs(mLastX - mUIItemCtrl[i].gameObject.transform.position.x) < 0.001f)
                {
                    break;
                }
                else
                {
                    mLastX = mUIItemCtrl[i].gameObject.transform.position.x;
                }
            }
        }

        if (mtimea <= 0.5f)
        {
            mtimea += Time.deltaTime;
        }
    }

    /// <summary>
    /// 拉伸底部滚动条享受装备
    /// </summary>
    private void SendGetFriendWearQuipMsg()
    {
        // Set before the system checks. If either system is missing, the flag stays set, and later
        // drags only refresh visibility.
        mSendMsg = true;

        CLoginSys loginsys = CGameRoot.GetGameSystem<CLoginSys>();
        CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();

        if (loginsys == null || netsys == null)
            return;
        List<Player> friends = new List<Player>();
        CSMsgReqBody msg = new CSMsgReqBody();

        msg.construct(csprotoMacros.CS_REQ_GET_WEAR_INFO);

        int num = cFetchNumFriend;
        ulong[] friendids = new ulong[num];

        PlayerSys p = CGameRoot.GetGameSystem<PlayerSys>();

        int currentidx = 0;
        int j = 0;
        foreach (Player it in mPlayerList)
        {
            if (currentidx >= (mFetchCurrentIdx + 1) * cFetchNumFriend)
                break;

            if (currentidx < mFetchCurrentIdx * cFetchNumFriend)
            {
                currentidx++;
                continue;
            }
            friendids[j] = it.id;
            currentidx++;
            j++;
            friends.Add(it);
        }

        // The count is cast to sbyte and bounded by the ten-slot id array.
        msg.stGetWearInfo.iPlayerNum = (sbyte)j;
        for (int i = 0; i < msg.stGetWearInfo.iPlayerNum; i++)
        {
            msg.stGetWearInfo.PlayerGID[i] = friendids[i];
        }
        if (msg.stGetWearInfo.iPlayerNum > 0)
        {
            Log(ELogLevel.Verbose, ELogTag.SelectFriends, "SendGetFriendWearQuipMsgEveryTime  " + msg.stGetWearInfo.iPlayerNum + "\t\t\t\t" + mFetchCurrentIdx);
            //DGuaranteedMsgCallback    解决条子回调不至，导致界面被遮盖的问题。
            CGameSystem.ReConnectSys.SendGuaranteedMsg(
                csprotoMacros.CS_REQ_GET_WEAR_INFO,                                    // 预发送消息ID
                msg,                                                            // 预发送消息内容
                csprotoMacros.CS_RES_GET_WEAR_INFO,                                 // 目标回复消息ID
                (bool success, CNetSysEvent netEvt) =>                          // 网络消息回调方法
                {
                    if (success)
                    {
                        OnNetResponse_WearEquip(netEvt);
                        UpdateScrollCurrent();
                        mSendMsg = false;
                    }
                }
            );
            CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(friends); //别忘记下载好友平台信息
        }
    }

    /// <summary>
    /// Stores each reply entry whose GID is in the sorted list. For that player it rebuilds the
    /// equipment list, skipping zero resource ids, marks equipment fetched and sets the sex. It
    /// then advances the page index so the next drag fetches the following ten. An empty reply
    /// returns early and leaves the page index unchanged.
    /// </summary>
    private bool OnNetResponse_WearEquip(IEvent evt)
    {
        CNetSysEvent netE = evt as CNetSysEvent;

        CSResGetWearInfo getWearInfo = netE.mMsg.stBody.stGetWearInfo;
        if (getWearInfo.iPlayerNum <= 0)
            return false;


        mFriendsEquipList.Clear();
        PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();
        for (int i = 0; i < getWearInfo.iPlayerNum; i++)
        {
            foreach (Player player in mPlayerList)
            {
                if (player.id == getWearInfo.astWearInfo[i].ullPlayerGID)
                {
                    mFriendsEquipList.Add(getWearInfo.astWearInfo[i]);
                    player.mEquipList.Clear();

                    for (int j = 0; j < getWearInfo.astWearInfo[i].iCount; j++)
                    {
                        if (getWearInfo.astWearInfo[i].ResID[j] == 0)
                            continue;
                        player.mEquipList.Add(getWearInfo.astWearInfo[i].ResID[j]);
                    }
                    player.mFetchEquip = true;
                    player.sex = (CommonEnum.Sex)getWearInfo.astWearInfo[i].bGender;
                }
            }
        }
        mFetchCurrentIdx++;
        return false;
    }

    /// <summary>
    /// Integer price from charm: 25000 * (c/10 + 10) / ((c/10 + 800) * 17). For charm 100 that is
    /// 25000 * 20 / (810 * 17) = 500000 / 13770 = 36; for charm 0 it is 250000 / 13600 = 18.
    /// </summary>
    private int getDancePartnerCost(int charm)
    {
        return (25000 * (charm / 10 + 10)) / ((charm / 10 + 800) * 17);
    }

    /// <summary>
    /// Both labels start hidden. Then either the free sprite, when the mode's count is -1, or the
    /// price label is shown for the current mode. Other modes show neither.
    /// </summary>
    private void ChangeMoneyItem(SelectFriendsItemCtrl selectitem, Player player)
    {
        selectitem.mLabelMoney.active = false;
        selectitem.mSpriteFree.active = false;
        CSelectSongSys selectsongsys = CGameRoot.GetGameSystem<CSelectSongSys>();
        if (selectsongsys.GetSelectMode() == SelectMode.VoiceMode)
        {
            if (player.voiceCount == -1)        // 是免费列表
            {
                selectitem.mSpriteFree.active = true;
            }
            else
            {
                selectitem.mLabelMoney.active = true;
                int money = getDancePartnerCost((int)player.charm);
                selectitem.mLabelMoney.text = money.ToString();
            }
        }
        else if (selectsongsys.GetSelectMode() == SelectMode.RhythmMode)
        {
            if (player.rhythmCount == -1)       // 是免费列表
            {
                selectitem.mSpriteFree.active = true;
            }
            else
            {
                selectitem.mLabelMoney.active = true;
                selectitem.mLabelMoney.active = true;
                // Rhythm mode shows the same price that BeginGameProcess checks with
                // getDancePartnerCost in both modes.
                int money = getDancePartnerCost((int)player.charm);
                selectitem.mLabelMoney.text = money.ToString();

            }
        }
    }

    /// <summary>
    /// Ignored after SysLeave. It makes sure each particle system in the loaded avatar has a
    /// ParticleControl so SysUpdate can scale it, and turns off ObjectConstrain behaviours. It also
    /// hides the loading mask on the item whose uid matches the parent character's id.
    /// </summary>
    private bool OnEventNotify_LoadDefaultAvatarFinish(IEvent evt)
    {
        if (!mStateSelect)
            return false;

        GameObject mAvatarBase = (GameObject)evt.GetParam1();
        if (mAvatarBase != null)
        {
            ParticleSystem[] pssy = mAvatarBase.GetComponentsInChildren<ParticleSystem>();

            for (int num = 0; num < pssy.Length; num++)
            {
                ParticleControl component = pssy[num].GetComponent<ParticleControl>();
                if (component == null)
                {
                    pssy[num].gameObject.AddComponent<ParticleControl>();
                }
            }


            ObjectConstrain[] oc = mAvatarBase.GetComponentsInChildren<ObjectConstrain>();
            for (int k = 0; k < oc.Length; k++)
            {
                ((Behaviour)oc[k]).enabled = false;
            }

            CCharacter cc = mAvatarBase.transform.parent.GetComponent<CCharacter>();
            if (cc != null)
            {
                int idx = FindPlayerUI(cc.Id);
                if (idx != -1)
                {
                    mUIItemList[idx].mMask.gameObject.SetActive(false);
                }

            }
        }
        return false;
    }

    /// <summary>
    /// For each account in a platform-info reply, it refreshes the displayed names through
    /// PlayerSys_OnProfileDownloadFinish. An empty reply is ignored.
    /// </summary>
    private bool OnNetResponse_GetPlatformInfo(IEvent evt)
    {
        CNetSysEvent netE = evt as CNetSysEvent;

        CSResGetPlatfromInfo getPlatInfo = netE.mMsg.stBody.stGetPlatformInfo;
        if (getPlatInfo.iPlayerNum == 0)
            return false;

        PlayerSys playsys = CGameRoot.GetGameSystem<PlayerSys>();

        for (int i = 0; i < getPlatInfo.iPlayerNum; i++)
        {
            ulong GID = getPlatInfo.astPlayerInfo[i].ullAccountGID;              // 对应GId
            Player player = playsys.GetPlayer(GID);
            PlayerSys_OnProfileDownloadFinish(player);
        }
        return false;
    }

    /// <summary>
    /// Rewrites the trimmed name on every item whose uid matches the player's id.
    /// </summary>
    public void PlayerSys_OnProfileDownloadFinish(Player player)
    {
        for (int i = 0; i < mUIItemList.Count; i++)
        {
            if (mUIItemList[i].mUid == player.id)
            {
                mUIItemList[i].mLabelName.text = SetPlayerName(player.name);
            }
        }
    }

    /// <summary>
    /// Resets paging so the next entry fetches from the first page.
    /// </summary>
    private bool OnLogOut(IEvent evt)
    {
        mFetchCurrentIdx = 0;
        return false;
    }
    /// <summary>
    /// Linear search for the first item with this uid; returns -1 when none matches. Any NPC item
    /// has uid 0.
    /// </summary>
    private int FindPlayerUI(ulong id)
    {
        for (int i = 0; i < mUIItemList.Count; i++)
        {
            if (id == mUIItemList[i].mUid)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns an empty string for null. Names wider than 8 visual units are cut one character at a
    /// time from the original until they fit, and "..." is appended. If each character counts as
    /// one unit, a 10-character name becomes its first 8 characters plus "...".
    /// </summary>
    private string SetPlayerName(string playername)
    {
        if (playername == null)
        {
            return string.Empty;
        }
        string retstr = playername;
        if (CUtility.GetStringVisualLength(retstr) > 8)
        {
            while (true)
            {
                retstr = playername.Substring(0, retstr.Length - 1);
                int retstrlen = CUtility.GetStringVisualLength(retstr);
                if (retstrlen <= 8)
                {
                    retstr = retstr + "...";
                    break;
                }
            }
        }
        return retstr;
    }
    private void PersonEvent(int personnum)
    {

    }

    /// <summary>
    /// Builds the actor list for the round: the local player as self, then each picked real player
    /// that PlayerSys knows. Unknown ids are logged and skipped, and NPC picks are not included.
    /// </summary>
    public CActorSys.CActorDataList GetActorDataList()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        CSelectFriendsSys selectFriendsSys = CGameRoot.GetGameSystem<CSelectFriendsSys>();

        CActorSys.CActorDataList actorDataList = new CActorSys.CActorDataList();

        // 自己
        actorDataList.mSelf = new CActorSys.CActor(playerSys.self);

        // 其他人
        ulong[] friends = selectFriendsSys.GetCurSelectFriends();
        for (int i = 0; i < friends.Length; i++)
        {
            Player player = playerSys.GetPlayer(friends[i]);
            if (player == null)
            {
                Log(ELogLevel.Error, ELogTag.ActorSys, "Player From PlayerSys is Null, id: " + friends[i]);
            }
            else
            {
                actorDataList.mOthers.Add(new CActorSys.CActor(player));
            }
        }

        return actorDataList;
    }
}
