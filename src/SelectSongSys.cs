/*
 * Runs the song selection screen. SysEnterCo may first start a guider, then fires the
 * open-song-select task event, instantiates the UI prefab and wires list item and toggle handlers.
 * Tabs fill their lists lazily when first switched on. Search, album and artist results all go
 * into one shared search list, filled by a coroutine one item at a time. Picking a song records
 * lastSelectSongID, moves it to the front of a per-player XML history capped at 1000 names, and
 * switches to SongDetail. Back closes the search view if it is open, otherwise it returns to the
 * main page. SysLeave unregisters the handlers and destroys the UI.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class SelectSongSys : CGameSystem
{
    /// <summary>
    /// Loaded through Resources.Load in SysEnterCo and instantiated as root.
    /// </summary>
    public const string cUIPerfabPath = "UI/SelectSong/SelectSong";

    /// <summary>
    /// When the history already holds this many names, the last (oldest) one is dropped before the
    /// new one is inserted.
    /// </summary>
    private const int HistorySongListLimitedSize = 1000;

    /// <summary>
    /// Public and not reset in SysLeave, so it keeps the last pick after the screen closes;
    /// CurrentSelectSong resolves it.
    /// </summary>
    public uint lastSelectSongID = 0;
    private SelectSongController mUICtrl;
    /// <summary>
    /// Stores pinyin song names with the newest first; InitHistoryList maps them back to songs
    /// through SongSys.Find.
    /// </summary>
    private List<string> historySong = new List<string>();

    /// <summary>
    /// Returns the scroll view of the first top tab whose toggle is on, checked in the order Song,
    /// Artist, History, or null if none is on. Back uses it to restore the tab view after hiding
    /// the search view.
    /// </summary>
    private UIScrollView LastScrollView
    {
        get
        {
            if (mUICtrl.toggle_Song.value)
                return mUICtrl.songListController.scrollView;
            else if (mUICtrl.toggle_Artist.value)
                return mUICtrl.artistListController.scrollView;
            else if (mUICtrl.toggle_History.value)
                return mUICtrl.historySongListController.scrollView;
            return null;
        }
    }

    public Song CurrentSelectSong
    {
        // Searches listSong linearly on every read and returns null when no song has that id.
        get { return CGameRoot.GetGameSystem<SongSys>().listSong.Find(song => song.id == lastSelectSongID); }
    }

    GameObject root;

    public override bool SysEnter()
    {
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();

        // When guider slot 1 is enabled, it records MainPage as the state to return to and
        // switches to the guider scene, yet the UI below is still built in the same step.
        if (guiderSys.m_bIsEnable[1])
        {
            guiderSys.m_bIsShowing[1] = true;
            guiderSys.m_switchStateRecorder = EStateType.MainPage;
            guiderSys.TriggerGuider(EGuiderType.ESoundGamingGuider);
            guiderSys.m_isShowSkip = true;
            CGameRoot.SwitchToState(EStateType.GuiderScene);
        }
        else yield return null;

        //筛选任务事件
        CTaskSys task = CGameRoot.GetGameSystem<CTaskSys>();
        if (task != null)
            task.FilterTaskEvent(csproto.csprotoMacros.CS_TASK_EVENT_OPEN_CHOOSE_SONG_UI, 0);

        GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        root = GameObject.Instantiate(prefab) as GameObject;

        mUICtrl = root.GetComponentInChildren<SelectSongController>();
        // The song, search and history lists share one select handler, so a pick from any of them
        // records history and opens song details.
        mUICtrl.songListController.item_Button_Select_OnClick = this.SongListCtrl_Song_List_Item_Button_Select_OnClick;
        mUICtrl.songListController.item_Button_Album_OnClick = this.SongListCtrl_Song_List_Item_Button_Album_OnClick;

        mUICtrl.artistListController.item_Button_Select_OnClick = this.SongListCtrl_Artist_List_Item_Button_Select_OnClick;
        mUICtrl.searchSongListController.item_Button_Select_OnClick = this.SongListCtrl_Song_List_Item_Button_Select_OnClick;
        mUICtrl.historySongListController.item_Button_Select_OnClick = this.SongListCtrl_Song_List_Item_Button_Select_OnClick;

        //注册返回按钮
        EventDelegate.Add(mUICtrl.button_Back.onClick, SelectSongCtrl_Button_Back_OnClick);
        // SysLeave removes each of these same handlers, so a handler added here must also be
        // removed there.
        EventDelegate.Add(mUICtrl.input_Keyword.onChange, SelectSongCtrl_Input_Search_OnChange);
        EventDelegate.Add(mUICtrl.toggle_Song.onChange, SelectSongCtrl_Toggle_Song_OnChange);
        EventDelegate.Add(mUICtrl.toggle_Artist.onChange, SelectSongCtrl_Toggle_Artist_OnChange);
        EventDelegate.Add(mUICtrl.toggle_History.onChange, SelectSongCtrl_Toggle_History_OnChange);

        EventDelegate.Add(mUICtrl.artistListController.toggle_All.onChange, SelectSongCtrl_Artist_List_Toggle_All_OnChange);
        EventDelegate.Add(mUICtrl.artistListController.toggle_Male.onChange, SelectSongCtrl_Artist_List_Toggle_Male_OnChange);
        EventDelegate.Add(mUICtrl.artistListController.toggle_Female.onChange, SelectSongCtrl_Artist_List_Toggle_Female_OnChange);
        EventDelegate.Add(mUICtrl.artistListController.toggle_Group.onChange, SelectSongCtrl_Artist_List_Toggle_Group_OnChange);

        yield return null;
    }

    public override void SysLeave()
    {
        //注销返回按钮
        EventDelegate.Remove(mUICtrl.button_Back.onClick, SelectSongCtrl_Button_Back_OnClick);
        EventDelegate.Remove(mUICtrl.input_Keyword.onChange, SelectSongCtrl_Input_Search_OnChange);
        EventDelegate.Remove(mUICtrl.toggle_Song.onChange, SelectSongCtrl_Toggle_Song_OnChange);
        EventDelegate.Remove(mUICtrl.toggle_Artist.onChange, SelectSongCtrl_Toggle_Artist_OnChange);
        EventDelegate.Remove(mUICtrl.toggle_History.onChange, SelectSongCtrl_Toggle_History_OnChange);

        EventDelegate.Remove(mUICtrl.artistListController.toggle_All.onChange, SelectSongCtrl_Artist_List_Toggle_All_OnChange);
        EventDelegate.Remove(mUICtrl.artistListController.toggle_Male.onChange, SelectSongCtrl_Artist_List_Toggle_Male_OnChange);
        EventDelegate.Remove(mUICtrl.artistListController.toggle_Female.onChange, SelectSongCtrl_Artist_List_Toggle_Female_OnChange);
        EventDelegate.Remove(mUICtrl.artistListController.toggle_Group.onChange, SelectSongCtrl_Artist_List_Toggle_Group_OnChange);

        // Releases textures and destroys the instantiated root; setting mUICtrl to null also stops
        // any running AddSongItems loop on its next step.
        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            mUICtrl = null;
            GameObject.Destroy(root);
        }

        //卸载下载的封面
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.SelectSong);
    }
    #region 事件响应
    private void SongListCtrl_Song_List_Item_Button_Select_OnClick(SongItemController controller)
    {
        // The id is stored before the state switch so that CurrentSelectSong resolves to this song
        // in SongDetail.
        lastSelectSongID = controller.id;

        AddHistoryItem(controller.id);

        CGameSystem.Footprint.CacheSysData(null);
        //进去歌曲详情
        CGameRoot.SwitchToState(EStateType.SongDetail);
    }

    private void SongListCtrl_Song_List_Item_Button_Album_OnClick(AlbumItemController controller)
    {
        // Shows the search view, titles it with the album's name and hides the album tips before
        // the album's songs are filled in.
        NGUITools.SetActive(mUICtrl.scrollView_Search.gameObject, true);
        mUICtrl.label_Title.text = CGameRoot.GetGameSystem<AlbumSys>().listAlbum.Find(album => album.id == controller.id).name;

        NGUITools.SetActive(mUICtrl.container_AlbumTips.gameObject,false);
        InitAlbumList(controller.id);
    }

    private void SongListCtrl_Artist_List_Item_Button_Select_OnClick(ArtistItemController controller)
    {
        // Stops a fill that is still running so that its items do not mix with this artist's songs
        // in the shared search list.
        StopAllCoroutines();
        NGUITools.SetActive(mUICtrl.scrollView_Search.gameObject, true);
        // controller.id holds the artist's pinyin, because AddArtistItem passes record.pinyin as
        // the item id.
        mUICtrl.label_Title.text = CGameRoot.GetGameSystem<SongSys>().listArtist.Find(artist => artist.pinyin.Equals(controller.id)).name;

        InitArtistSongList(controller.id);
    }

    private void SelectSongCtrl_Input_Search_OnChange()
    {
        // Clearing the keyword is ignored, so the previous results stay on screen.
        if (string.IsNullOrEmpty(mUICtrl.input_Keyword.value))
            return;

        NGUITools.SetActive(mUICtrl.searchSongListController.scrollView.gameObject, true);

        NGUITools.SetActive(mUICtrl.container_Search.gameObject, true);

        // Each keystroke stops the previous fill and restarts the list from the new search result.
        StopAllCoroutines();
        StartCoroutine(AddSongItems(mUICtrl.searchSongListController, CGameRoot.GetGameSystem<SongSys>().Search(mUICtrl.input_Keyword.value)));
    }
    /// <summary>
    /// 点击后退
    /// </summary>
    private void SelectSongCtrl_Button_Back_OnClick()
    {
        // The search view is open, so close it and show the current tab's list again rather than
        // leaving the screen.
        if (mUICtrl.scrollView_Search.gameObject.activeSelf)
        {
            StopAllCoroutines();
            NGUITools.SetActive(mUICtrl.scrollView_Search.gameObject, false);
            NGUITools.SetActive(LastScrollView.gameObject, true);
            NGUITools.SetActive(mUICtrl.container_Search.gameObject, true);
            mUICtrl.label_Title.text = string.Empty;
        }
        else
        {
            //返回到主页面
            CGameRoot.SwitchToState(EStateType.MainPage);
        }
    }

    private void SelectSongCtrl_Toggle_Song_OnChange()
    {
        // onChange fires when a toggle turns off as well as on; UIToggle.current is the toggle
        // raising the event, and only the on case acts.
        if (UIToggle.current.value == false)
            return;

        // Builds the list once, and later selections of the tab keep the existing items.
        if (mUICtrl.songListController.ItemCount > 0)
            return;

        InitSongList();
    }

    private void SelectSongCtrl_Toggle_Artist_OnChange()
    {
        // The artist list is built by the All, Male, Female and Group sub-toggles, not by this
        // tab.
        if (UIToggle.current.value == false)
            return;
    }

    private void SelectSongCtrl_Toggle_History_OnChange()
    {
        if (UIToggle.current.value == false)
            return;

        // Loads history only while its list is empty; LoadHistory shows nothing if no saved file
        // exists.
        if (mUICtrl.historySongListController.ItemCount > 0)
            return;

        LoadHistory();
    }

    private void SelectSongCtrl_Artist_List_Toggle_All_OnChange()
    {
        if (UIToggle.current.value == false)
            return;

        CreateArtistList(Artist.Sort.All);
    }


    private void SelectSongCtrl_Artist_List_Toggle_Male_OnChange()
    {
        if (UIToggle.current.value == false)
            return;

        CreateArtistList(Artist.Sort.Male);
    }

    private void SelectSongCtrl_Artist_List_Toggle_Female_OnChange()
    {
        if (UIToggle.current.value == false)
            return;

        CreateArtistList(Artist.Sort.Female);
    }

    private void SelectSongCtrl_Artist_List_Toggle_Group_OnChange()
    {
        if (UIToggle.current.value == false)
            return;

        CreateArtistList(Artist.Sort.Group);
    }
    #endregion

    #region 初始化数据
    private void InitSongList()
    {
        // Albums come in groups by type: Fill uses one entry, Top1Bottom1 uses two and Top1Bottom2
        // uses three, and i skips the entries a group consumed. For example, types [Top1Bottom2,
        // a, b, Fill] give one item from 0–2, then i becomes 3 for the Fill item. Other types add
        // no item.
        UIAssist.ClearList(mUICtrl.songListController.scrollView, mUICtrl.songListController.table);
        

        AlbumSys albumSys = CGameRoot.GetGameSystem<AlbumSys>();

        for (int i = 0; i < albumSys.listAlbum.Count; i++)
        {
            Album album = albumSys.listAlbum[i];

            GameObject item = null;
            if (album.type == Album.Type.Fill)
            {
                item = mUICtrl.songListController.AddAlbem(album.type, album);
                // Passes the group's first index so that cover loading starts at the same album
                // entry.
                LoadAlbumGroupCover(item, i);
            }
            else if (album.type == Album.Type.Top1Bottom2)
            {
                item = mUICtrl.songListController.AddAlbem(album.type, albumSys.listAlbum[i], albumSys.listAlbum[i + 1], albumSys.listAlbum[i + 2]);
                LoadAlbumGroupCover(item, i);

                i += 2;
            }
            else if (album.type == Album.Type.Top1Bottom1)
            {
                item = mUICtrl.songListController.AddAlbem(album.type, albumSys.listAlbum[i], albumSys.listAlbum[i + 1]);
                LoadAlbumGroupCover(item, i);

                i++;
            }
        }

        // Lays out the table once after all groups are added, then resets the scroll position.
        mUICtrl.songListController.table.Reposition();
        mUICtrl.songListController.ResetPosition();
    }

    private void InitAlbumList(uint id)
    {
        // Fills the shared search list from the album search; the caller shows the view before
        // this runs.
        StartCoroutine(AddSongItems(mUICtrl.searchSongListController, CGameRoot.GetGameSystem<SongSys>().SearchByAlbum(id)));
    }

    private void InitArtistSongList(string artist)
    {
        StartCoroutine(AddSongItems(mUICtrl.searchSongListController, CGameRoot.GetGameSystem<SongSys>().SearchByArtist(artist)));
    }

    private void CreateArtistList(Artist.Sort sort)
    {
        // Clear Music list
        UIAssist.ClearList(mUICtrl.artistListController.scrollView, mUICtrl.artistListController.table);

        foreach (Artist artist in CGameRoot.GetGameSystem<SongSys>().listArtist)
        {
            // All matches every artist; any other sort matches only artists whose sort is equal.
            if (sort == Artist.Sort.All || sort == artist.sort)
            {
                AddArtistItem(artist);
                // Sets the table's reposition flag after each added artist.
                mUICtrl.artistListController.table.repositionNow = true;
            }
        }
    }
    private void InitHistoryList()
    {
        // Keeps history order, so the newest pick is listed first.
        List<Song> songs = new List<Song>();
        foreach (string item in historySong)
        {
            songs.Add(CGameRoot.GetGameSystem<SongSys>().Find(item));
        }
        StartCoroutine(AddSongItems(mUICtrl.historySongListController,songs));
    }
    #endregion

    #region 生成歌曲列表item
    private IEnumerator AddSongItems(SongListController controller, List<Song> songs)
    {
        // Clear Music list
        UIAssist.ClearList(controller.scrollView, controller.table);

        StartCoroutine(UIListAssist.ResetPosition(controller.scrollView));

        foreach (Song song in songs)
        {
            // mUICtrl becomes null in SysLeave, which ends a fill still in progress after the
            // screen closes.
            if (mUICtrl == null)
                break;

            // Songs with shelf false are skipped without the delay.
            if (song.shelf == false)
                continue;

            controller.AddItem(song);
            controller.table.repositionNow = true;

            // One item every 0.05 s, so 40 shelved songs take about 2 seconds to appear.
            yield return new WaitForSeconds(0.05f);
        }
    }

        
    private void AddArtistItem(Artist record)
    {
        // The pinyin is used as the item id, and the artist click handler matches on it.
        mUICtrl.artistListController.AddItem(record.pinyin, record.name, record.CoverPath);
    }   

    #endregion

    #region 生成专辑列表item
    private void LoadAlbumGroupCover(GameObject item, int beginIndex)
    {
        AlbumSys albumSys = CGameRoot.GetGameSystem<AlbumSys>();

        // Controller i gets the cover of listAlbum[beginIndex + i]; for example, a group starting
        // at 4 with three controllers loads covers 4, 5 and 6.
        AlbumItemController[] itemControllers = PrefabHelper.Find<AlbumItemGroupController>(item).controllers;

        for (int i = 0; i < itemControllers.Length; i++)
        {
            // A per-iteration copy, because a lambda in a for loop would otherwise capture the
            // shared loop variable and see its final value.
            int idx = i;
            CGameSystem.ResourceSys.LoadIcon(EIconPoolType.SelectSong, albumSys.listAlbum[(int)(beginIndex + i)].CoverPath, delegate(Texture2D tex)
            {
                // The icon can arrive after the list has been cleared or rebuilt, so the texture
                // and each reference are checked before assignment; a destroyed controller's
                // gameObject compares equal to null.
                if (tex != null && albumSys != null && albumSys.listAlbum != null && (int)idx < albumSys.listAlbum.Count && 
                    itemControllers != null && idx < itemControllers.Length && itemControllers[idx] != null && itemControllers[idx].gameObject != null)
                {
                    UITexture ctex = itemControllers[idx].texture_Cover;

                    if (ctex != null)
                    {
                        ctex.mainTexture = tex;
                    }
                }
            });
        }
    }

    
    #endregion
    
    #region 读取和保存历史记录
    private void AddHistoryItem(uint id)
    {
        Song song = CGameRoot.GetGameSystem<SongSys>().listSong.Find(s => s.id == id);

        // Stored history is read first when the History tab has not loaded it yet, so saving keeps
        // the earlier entries.
        if (historySong.Count == 0)
            ReadHistory();

        // Removing an existing entry first moves a repeated pick to the front without duplicating
        // it.
        if (historySong.Contains(song.songNamePinyin))
            historySong.Remove(song.songNamePinyin);
        // For example, with 1000 names and a new song, the oldest is dropped and the insert brings
        // the count back to 1000.
        if (historySong.Count >= HistorySongListLimitedSize)
            historySong.RemoveAt(historySong.Count - 1);

        // Index 0 holds the newest pick.
        historySong.Insert( 0, song.songNamePinyin);

        SaveHistory();
    }

    private void SaveHistory()
    {
        // Stored per player as persistentDataPath/{player id}/SelectSongHistory;
        // Directory.CreateDirectory does nothing if the folder exists.
        string path = Application.persistentDataPath + "/" + CGameRoot.GetGameSystem<PlayerSys>().self.id + "/SelectSongHistory";
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        XMLHelper.SerializerObject(path, this.historySong);
    }

    private void LoadHistory()
    {
        // With no saved file, the history tab stays empty.
        if (ReadHistory() == false)
            return;

        InitHistoryList();
    }

    private bool ReadHistory()
    {
        string path = Application.persistentDataPath + "/" + CGameRoot.GetGameSystem<PlayerSys>().self.id + "/SelectSongHistory";
        if (System.IO.File.Exists(path) == false)
            return false;

        // Replaces the in-memory list wholesale with the file's contents.
        this.historySong = XMLHelper.DeSerializerObject(path, typeof(List<string>)) as List<string>;
        return true;
    }
    #endregion
}
