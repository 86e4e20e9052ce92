/*
 * Shows a player's song list on the personal-info screen. On the own-songs page it lists uploaded
 * and locally saved songs with a filter and an edit mode; on the other-player page it lists that
 * player's uploaded songs. updateSongList does the rebuild: it destroys the old rows, recreates
 * them from SelfSongList and LocalSongSys under m_songTable, records each in
 * m_scrollViewChildList, and then lays out and centres the table. Filter clicks, song-detail
 * events and finished downloads all lead back to it. Uploaded songs without cached details are
 * requested from CPlayerInfoSys, and its E_SongDetailEvent later triggers another rebuild.
 */
using System;
using System.Collections.Generic;
using csproto;
using UnityEngine;

public class SongListPage : CBaseUICtrl
{
    #region 公共成员变量

    /// <summary>
    /// Parent of every song row. It needs a UITable for layout, and its parent needs a UIPanel for
    /// centring.
    /// </summary>
    public GameObject m_songTable;
    public UIScrollView m_songListScrollView;
    public GameObject m_otherSongItemPrefab;
    public GameObject m_myUploadSongItemPrefab;
    public GameObject m_myLocalSongItemPrefab;
    public GameObject m_mySongTitleSprite;
    public GameObject m_otherSongTitleSprite;

    // filter ui
    public UIEventListener m_filterAllEL;
    public UIEventListener m_filterUploadEL;
    public UIEventListener m_filterLocalEL;
    public UIEventListener m_filterEL;
    public UIEventListener m_editorEL;
    public GameObject m_filterUI;
    public GameObject m_managerUI;

    public UIButton m_return;

    public UILabel m_label_filter;
    public UILabel m_uploadAllLabel;

    public UILabel m_editorText;

    public GameObject m_uploadLimit;

    public UILabel m_label_noSong;

    #endregion

    #region  成员变量

    // scroll view element
    public List<SongInfo> m_scrollViewChildList = new List<SongInfo>();

    /// <summary>
    /// Tracks whether the filter drop-down is open; it is flipped each time the height tween plays.
    /// </summary>
    bool filterExpansion = false;
    /// <summary>
    /// Edit mode survives rebuilds because updateSongList reapplies it to new rows on the own-songs
    /// page.
    /// </summary>
    bool m_isEditing = false;
    /// <summary>
    /// Set in Start and set again by getCurrentPlayer. updateSongList reads its page to decide
    /// which rows to build.
    /// </summary>
    NewPersonalInfoSys m_personalSys = null;


    public enum FilterType
    {
        FT_ALL,
        FT_UPLOAD,
        FT_LOCAL,
    }
    FilterType m_filterType = FilterType.FT_ALL;

    /// <summary>
    /// Maps song IDs queued by downloadAndDeleteSong to the index they were given. An existing key
    /// blocks a second queue for the same song until notifyDownloadFinish removes it.
    /// </summary>
    private Dictionary<ulong, int> m_deleteAfterDownloadSongMap = new Dictionary<ulong, int>();
    /// <summary>
    /// Record for one row: its filter category, its row object, and the song ID used to find the
    /// row again.
    /// </summary>
    public struct SongInfo
    {
        public FilterType type;
        public GameObject go;
        public ulong songID;
    }

    #endregion

    #region 成员函数
    void Start()
    {
        // The return button is wired before any check, so it still works when NewPersonalInfoSys
        // is missing.
        EventDelegate.Add(m_return.onClick, returnClick);
        m_personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (m_personalSys == null)
        {
            return;
        }

        m_filterAllEL.onClick = filterAllClick;
        m_filterUploadEL.onClick = filterUploadClick;
        m_filterLocalEL.onClick = filterLocalClick;
        m_filterEL.onClick = filterClick;

        m_editorEL.onClick = editorClick;

        // The filter, manager and upload-limit UI appear only on the own-songs page.
        bool isMySongList = m_personalSys.m_currentState.page == NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG;
        m_mySongTitleSprite.active = isMySongList;
        m_otherSongTitleSprite.active = !isMySongList;

        m_filterUI.active = isMySongList;
        m_managerUI.active = isMySongList;

        m_uploadLimit.active = isMySongList;


        NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalSys == null)
        {
            return;
        }

        // If no player matches the page's ID, Start returns before subscribing to song-detail
        // events and before the first build.
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(personalSys.m_currentState.playerID);
        if (player == null)
        {
            return;
        }

        CPlayerInfoSys playerInfo = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        // Rebuilds using the event's first argument. If that is not a Player, updateSongList gets
        // null and falls back to getCurrentPlayer; events after destruction are ignored.
        playerInfo.RegisterEvent(CPlayerInfoSys.EEventType.E_SongDetailEvent, (System.Object parm1, System.Object parm2) =>
        {
            if (this.Destroyed)
                return;
            Player P = parm1 as Player;
            updateSongList(P);
        });

        updateSongList();
        
    }

    /// <summary>
    /// Turns the object's UIAnchor on or off; a null object, or one without a UIAnchor, is left as
    /// it is.
    /// </summary>
    void enableAnchor(GameObject go, bool isEnable)
    {
        if (go == null)
        {
            return;
        }
        UIAnchor UIA = go.GetComponent<UIAnchor>();
        if (UIA == null)
        {
            return;
        }
        UIA.enabled = isEnable;
        UIA.enabled = isEnable;
    }



    /// <summary>
    /// Centres rows narrower than the panel. With a 720-wide view, 200-wide rows and 3 children,
    /// pos = 720 − 600 = 120 and the anchor x offset becomes 60. With 4 children pos is −80, so the
    /// anchor is disabled and the table keeps its laid-out position.
    /// </summary>
    void makeListPosInMiddle()
    {
        int childCount = m_songTable.transform.childCount;
        if (childCount <= 0)
        {
            return;
        }

        //计算phone宽度
        float phoneWdith = m_songTable.transform.parent.GetComponent<UIPanel>().GetViewSize().x;
        //计算component宽度 
        int componentWidth = m_myUploadSongItemPrefab.GetComponent<UIWidget>().width;

        int pos = (int)phoneWdith - componentWidth * childCount;
        if (pos <= 0)
        {
            enableAnchor(m_songTable, false);
            return;
        }

        enableAnchor(m_songTable, true);

        UIAnchor UIA = m_songTable.GetComponent<UIAnchor>();
        if (UIA == null)
        {
            return;
        }
        UIA.pixelOffset.x = pos * 0.5f;
    }

    /// <summary>
    /// Sets the filter label to the caption for the current filter.
    /// </summary>
    void updateFilterLabelColor()
    {
        switch (m_filterType)
        {
            case FilterType.FT_ALL:
                {
                    m_label_filter.text = "全部";
                    break;
                }
            case FilterType.FT_UPLOAD:
                {
                    m_label_filter.text = "已上传";
                    break;
                }
            case FilterType.FT_LOCAL:
                {
                    m_label_filter.text = "未上传";
                    break; ;
                }
        }
    }

    /// <summary>
    /// Removes the E_SongDetailEvent registration while CPlayerInfoSys still exists, then calls
    /// ReleaseTexture and the base OnDestroy.
    /// </summary>
    protected override void OnDestroy()
    {
        CPlayerInfoSys playerInfo = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfo != null)
        {
            playerInfo.UnRegisterEvent(CPlayerInfoSys.EEventType.E_SongDetailEvent);
        }

        ReleaseTexture();

        base.OnDestroy();
    }

    #region 筛选列表
    /// <summary>
    /// Plays the height tween forward to open and in reverse to close, flipping filterExpansion to
    /// match. Without a TweenHeight the click does nothing.
    /// </summary>
    void filterClick(GameObject go)
    {
        Debug.Log("filterClick");
        TweenHeight tweenHeight = m_filterUI.GetComponent<TweenHeight>();
        if (tweenHeight == null)
        {
            return;
        }
        Debug.Log("Play filterExpansion");
        tweenHeight.Play(!filterExpansion);
        filterExpansion = !filterExpansion;
    }
    /// <summary>
    /// Always plays toward closed, whatever the current state.
    /// </summary>
    void closeFilterList()
    {
        TweenHeight tweenHeight = m_filterUI.GetComponent<TweenHeight>();
        if (tweenHeight == null)
        {
            return;
        }
        filterExpansion = false;
        tweenHeight.Play(filterExpansion);
    }
    /// <summary>
    /// Each filter handler runs the same steps in order: set the type, update the caption, close
    /// the drop-down, rebuild the list.
    /// </summary>
    void filterAllClick(GameObject go)
    {
        m_filterType = FilterType.FT_ALL;
        updateFilterLabelColor();
        closeFilterList();
        updateSongList();
    }
    void filterUploadClick(GameObject go)
    {
        m_filterType = FilterType.FT_UPLOAD;
        updateFilterLabelColor();
        closeFilterList();
        updateSongList();
    }
    void filterLocalClick(GameObject go)
    {
        m_filterType = FilterType.FT_LOCAL;
        updateFilterLabelColor();
        closeFilterList();
        updateSongList();
    }
    #endregion

    /// <summary>
    /// Shows the personal-info page directly, whereas returnClick hands off to
    /// NewPersonalInfoSys.onReturn.
    /// </summary>
    void internalReturnClick()
    {
        NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalSys != null)
        {
            personalSys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, false);
        }
    }

    void returnClick()
    {
        NewPersonalInfoSys personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (personalSys != null)
        {
            personalSys.onReturn();
        }
    }

    /// <summary>
    /// Adds a row for each uploaded song whose detail is cached, in the order sortSongListByTime
    /// leaves. Songs without details get no row now; they are collected into a single detail
    /// request, whose event later rebuilds the list.
    /// </summary>
    void updateUploadSong(Player player)
    {
        if (player == null)
        {
            return;
        }
        List<ulong> songIDList = new List<ulong>();

        // Uses the own-songs prefab and item type when NewPersonalInfoSys is missing.
        bool isMySongList = true;
        if (m_personalSys != null)
        {
            isMySongList = m_personalSys.m_currentState.page == NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG;
        }
        player.sortSongListByTime();

        for (int indexSelfSong = 0; indexSelfSong < player.SelfSongList.Count; indexSelfSong++)
        {
            if (player.SelfSongDetail.ContainsKey(player.SelfSongList[indexSelfSong].ullSongGID))
            {
                GameObject prefab = m_myUploadSongItemPrefab;
                if (!isMySongList)
                {
                    prefab = m_otherSongItemPrefab;
                }
                GameObject songObj = NGUITools.AddChild(m_songTable, prefab);
                SongInfo songInfo = new SongInfo();
                songInfo.go = songObj;
                songInfo.songID = player.SelfSongList[indexSelfSong].ullSongGID;
                songInfo.type = SongListPage.FilterType.FT_UPLOAD;

                // Rows are named by their SelfSongList index, not their row position. Songs
                // without details therefore leave gaps: if song 1 lacks details, the rows are
                // named 0 and 2.
                songObj.name = indexSelfSong.ToString();
                m_scrollViewChildList.Add(songInfo);
                DownloadStateControl download = songObj.GetComponent<DownloadStateControl>();
                if (download != null)
                {
                    download.SetSong(player.SelfSongList[indexSelfSong].ullSongGID, player);
                }
                if (isMySongList)
                {
                    MyUploadSongItem myUploadSongItem = songObj.GetComponent<MyUploadSongItem>();
                    if (myUploadSongItem != null)
                    {
                        myUploadSongItem.ItemIndex = indexSelfSong;
                        myUploadSongItem.Refresh(player);
                    }
                }
                else
                {
                    OtherSongItem otherSongItem = songObj.GetComponent<OtherSongItem>();
                    if (otherSongItem != null)
                    {
                        otherSongItem.ItemIndex = indexSelfSong;
                        otherSongItem.Refresh(player);
                    }
                }

            }
            else
            {
                songIDList.Add(player.SelfSongList[indexSelfSong].ullSongGID);
            }
        }
        if (songIDList.Count > 0)
        {
            CPlayerInfoSys playerInfo = CGameRoot.GetGameSystem<CPlayerInfoSys>();
            if (playerInfo != null)
            {
                playerInfo.NetRequest_ReqSongDetail(songIDList, 1);
            }
        }

        // Only the other-player page updates the empty label, which shows when SelfSongList has no
        // entries at all.
        if (m_personalSys.m_currentState.page == NewPersonalInfoSys.PERSONALINFO_PAGE.PP_NEW_OTHER_SONG)
        {
            NGUITools.SetActive(m_label_noSong.gameObject, player.SelfSongList.Count == 0);
        }


    }

    /// <summary>
    /// Adds a row for each local song, skipping null entries and songs whose GID has cached upload
    /// details. Under FT_ALL such a song therefore appears only as an uploaded row.
    /// </summary>
    void updateLocalSong(Player player)
    {
        LocalSongSys localSongSys = CGameRoot.GetGameSystem<LocalSongSys>();
        int count = localSongSys.LocalSongCount;
        localSongSys.sortSongListByTime();
        for (int indexLocalSong = 0; indexLocalSong < count; indexLocalSong++)
        {
            LocalSongInfo localSong = localSongSys.GetLocalSongConfig(indexLocalSong);
            if (localSong == null)
            {
                continue;
            }
            if (player.SelfSongDetail.ContainsKey(localSong.SongGID))
            {
                continue;
            }

            GameObject songObj = NGUITools.AddChild(m_songTable, m_myLocalSongItemPrefab);
            SongInfo songInfo = new SongInfo();
            songInfo.go = songObj;
            songInfo.songID = localSong.SongGID;

            // Like upload rows, these are named by their index in the local list.
            songObj.name = indexLocalSong.ToString();
            songInfo.type = FilterType.FT_LOCAL;
            m_scrollViewChildList.Add(songInfo);

            DownloadStateControl download = songObj.GetComponent<DownloadStateControl>();
            if (download != null)
            {
                download.SetSong(localSong.SongGID, player);
            }

            MySavedSongItem mySavedSongItem = songObj.GetComponent<MySavedSongItem>();
            if (mySavedSongItem != null)
            {
                mySavedSongItem.ItemIndex = indexLocalSong;
                mySavedSongItem.Refresh();
            }
        }
    }


    /// <summary>
    /// Finds the page's player through PlayerSys. Returns null when either system or the player is
    /// missing; for player ID 0 it also shows a message box.
    /// </summary>
    Player getCurrentPlayer()
    {
        Player player = null;
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (playerSys != null)
        {
            m_personalSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
            if (m_personalSys != null)
            {
                if (m_personalSys.m_currentState.playerID == 0)
                {
                    CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "player id == 0!", null);
                    return null;
                }
                player = playerSys.GetPlayer(m_personalSys.m_currentState.playerID);
            }
        }

        return player;
    }
    /// <summary>
    /// Destroys every recorded row object but leaves the list entries; updateSongList clears the
    /// list right after.
    /// </summary>
    void clearScrollView()
    {
        foreach (var i in m_scrollViewChildList)
        {            
            NGUITools.Destroy(i.go);
        }
        updateScrollViewPos();
    }

    /// <summary>
    /// Adds one row from each prefab, all named "a", then lays them out and centres them.
    /// </summary>
    void test()
    {
        GameObject songObj = NGUITools.AddChild(m_songTable, m_myUploadSongItemPrefab);
        songObj.name = "a";

        songObj = NGUITools.AddChild(m_songTable, m_myLocalSongItemPrefab);
        songObj.name = "a";

        songObj = NGUITools.AddChild(m_songTable, m_otherSongItemPrefab);
        songObj.name = "a";

        updateScrollViewPos();

        makeListPosInMiddle();
    }
    /// <summary>
    /// With no argument the current player is looked up, and a failed lookup leaves existing rows
    /// untouched. On the own-songs page rows follow the filter, with FT_ALL putting uploaded rows
    /// before local ones; on the other-player page only uploaded rows are built. Any other page
    /// clears the rows and skips the final layout and centring.
    /// </summary>
    void updateSongList(Player player = null)
    {
        if (player == null)
        {

            player = getCurrentPlayer();
            if (player == null)
            {
                return;
            }
        }
        clearScrollView();
        m_scrollViewChildList.Clear();

        if (m_personalSys.m_currentState.page == NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG)
        {
            updateUploadAllSongTitle(player);

            switch (m_filterType)
            {
                case FilterType.FT_ALL:
                    {
                        updateUploadSong(player);
                        updateLocalSong(player);
                        break;
                    }
                case FilterType.FT_UPLOAD:
                    {
                        updateUploadSong(player);
                        break;
                    }
                case FilterType.FT_LOCAL:
                    {
                        updateLocalSong(player);
                        break;
                    }
            }

            // Reapplied after the rebuild so new rows match the current edit mode.
            updateEditorUIState();

        }
        else if (m_personalSys.m_currentState.page == NewPersonalInfoSys.PERSONALINFO_PAGE.PP_NEW_OTHER_SONG)
        {
            updateUploadSong(player);
        }
        else
        {
            return;
        }

        updateScrollViewPos();

        makeListPosInMiddle();
    }


    /// <summary>
    /// Shows uploaded songs over uploaded plus local-only songs. With 3 uploaded and 5 local songs,
    /// 2 of which have cached upload details, it shows 3/6.
    /// </summary>
    void updateUploadAllSongTitle(Player player)
    {
        if (player == null)
        {
            return;
        }
        int upload = player.SelfSongList.Count;
        LocalSongSys localSongSys = CGameRoot.GetGameSystem<LocalSongSys>();
        int localCount = localSongSys.LocalSongCount;
        int localSongCount = 0;
        for (int indexLocalSong = 0; indexLocalSong < localCount; indexLocalSong++)
        {
            LocalSongInfo localSong = localSongSys.GetLocalSongConfig(indexLocalSong);
            if (localSong == null)
            {
                continue;
            }
            if (player.SelfSongDetail.ContainsKey(localSong.SongGID))
            {
                continue;
            }

            localSongCount++;

        }

        m_uploadAllLabel.text = "上传" + upload.ToString() + "/" + (upload + localSongCount).ToString();
        
    }

    /// <summary>
    /// Returns the DownloadStateControl of the first row with this song ID. Returns null when no
    /// row matches or the row object is gone.
    /// </summary>
    DownloadStateControl getSongDownloadStateControl(ulong songID)
    {
        DownloadStateControl downloadStateControl = null;
        foreach (var i in m_scrollViewChildList)
        {
            if (i.songID == songID)
            {
                if (i.go != null)
                {
                    downloadStateControl = i.go.GetComponent<DownloadStateControl>();
                }
                break;
            }
        }

        return downloadStateControl;
    }


    /// <summary>
    /// Starts downloading an uploaded song and queues it so notifyDownloadFinish can remove it
    /// from SelfSongList once the download completes. Nothing happens without
    /// cached details.
    /// </summary>
    public void downloadAndDeleteSong(ulong songID, int indexInSelfSongList)
    {
        Player player = getCurrentPlayer();
        if (player == null)
        {
            return;
        }

        if (player.SelfSongDetail.ContainsKey(songID) == false)
        {
            return;
        }

        WebSongInfo webSongInfo = player.SelfSongDetail[songID];
        if (webSongInfo == null)
        {
            return;
        }
        // A song already in the queue is not downloaded again.
        if (m_deleteAfterDownloadSongMap.ContainsKey(songID))
        {
            Debug.Log("[downloadAndDeleteSong] m_deleteAfterDownloadSongMap.ContainsKey(songID) == true,songID = " + songID);
            return;
        }
        m_deleteAfterDownloadSongMap.Add(songID, indexInSelfSongList);
        webSongInfo.Download();
        // The row's progress display is attached only if the row exists; the download goes ahead
        // either way.
        DownloadStateControl downloadStateControl = getSongDownloadStateControl(songID);
        if (downloadStateControl != null)
        {
            downloadStateControl.startUpdateProgress(webSongInfo);
        }
        else
        {
            Debug.Log("[SongListPage] DownloadStateControl == null");
        }
    }

    public void notifyDownloadFinish(ulong songID)
    {
        // Songs not queued by downloadAndDeleteSong are ignored.
        if (m_deleteAfterDownloadSongMap.ContainsKey(songID) == false)
        {
            return;
        }

        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys != null && playerInfoSys.CurPlayer != null)
        {
            // Removal goes by the song's place in SelfSongList now, found by its ID, since earlier
            // removals may have shifted the index stored when the download began.
            playerInfoSys.RemoveSelfSong(playerInfoSys.CurPlayer.SelfSongList.FindIndex(s => s.ullSongGID == songID));
        }
        // The entry is dequeued even when CPlayerInfoSys or its current player is missing, and
        // then the list is rebuilt.
        m_deleteAfterDownloadSongMap.Remove(songID);

        updateSongList();
    }

    void updateScrollViewPos()
    {
        // Requires a UITable on m_songTable; the scroll view position is reset after the layout.
        m_songTable.GetComponent<UITable>().Reposition();
        m_songListScrollView.ResetPosition();
    }

    /// <summary>
    /// Adds five local-song rows with no data and lays them out.
    /// </summary>
    void initSongList2()
    {
        int indexp = 0;
        for (int i = 0; i < 5; ++i)
        {
            GameObject songObj1 = NGUITools.AddChild(m_songTable, m_myLocalSongItemPrefab);
        }

        updateScrollViewPos();
    }

    #region 管理列表
    void editorClick(GameObject go)
    {
        // Flips edit mode, shows 完成 while editing and 管理 otherwise, then applies the mode to the
        // existing rows.
        m_isEditing = !m_isEditing;
        if (m_isEditing)
        {
            m_editorText.text = "完成";
        }
        else
        {
            m_editorText.text = "管理";
        }
        updateEditorUIState();
    }
    /// <summary>
    /// Uploaded rows are switched through MyUploadSongItem and local rows through MySavedSongItem.
    /// </summary>
    void updateEditorUIState()
    {
        foreach (var song in m_scrollViewChildList)
        {
            if (song.type == FilterType.FT_UPLOAD)
            {
                SetEditState<MyUploadSongItem>(m_isEditing, song.go);
            }
            else if (song.type == FilterType.FT_LOCAL)
            {
                SetEditState<MySavedSongItem>(m_isEditing, song.go);
            }
        }
    }
    /// <summary>
    /// Every row passed in must carry a T component, because the controller is used without a null
    /// check.
    /// </summary>
    private void SetEditState<T> (bool bEdit, GameObject song) where T : SongItemBaseUICtrl 
    {
        T controller = song.GetComponent<T>();
        if(bEdit)
        {
            controller.BeginEdit();
        }
        else
        {
            controller.EndEdit();
        }
    }
    #endregion

    void Update()
    {
    }
    #endregion


}
