/*
 * Runs a room song-picking panel that keeps one scrollable song list per difficulty and switches
 * between them with three toggles. Turning a toggle on tells RoomSelectSongSys the new difficulty,
 * then fills that difficulty's list once: a random-song entry followed by up to 20 songs, then the
 * grid is repositioned. Dragging a list far enough down appends more songs in batches of up to 9
 * through SelectSongInfo.OnDragFinished, which calls back into this panel through owner. Clicking
 * an item moves its highlight and reports the song id to RoomSelectSongSys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomHitModeSongUICtrl : CBaseUICtrl
{
	/// <summary>
	/// Number of songs created on the first fill of a list; later songs arrive in batches of
	/// ExpendSize as the user drags.
	/// </summary>
	private const int initMaxSize = 20;

	//选歌列表
	public SelectSongInfo[] m_SongInfoList;

	public UIToggle m_simpleToggle;
	public UIToggle m_normalToggle;
	public UIToggle m_hardToggle;

	//创建的预制体
	public GameObject		m_songSelectPrefab;
	public GameObject		m_RandomItemPrefab;


    private SelectSongInfo GetSectSongInfoByDiff(ResTable.EResSongDiffType diffType)
    {
		// The enum value minus one is the array slot, so the value 1 picks m_SongInfoList[0]; any
		// value outside the array gives null.
		int index = (int)diffType -1;
		if (index >= 0 && index < m_SongInfoList.Length)
			return m_SongInfoList[index];
		return null;
    }

	void Start() 
	{
		foreach(SelectSongInfo info in m_SongInfoList)
		{
			info.m_ScrollView.onDragFinished = info.OnDragFinished;
		}

		//add toggle listener
        EventDelegate.Add(m_simpleToggle.onChange, OnToggleChange);
        EventDelegate.Add(m_normalToggle.onChange, OnToggleChange);
        EventDelegate.Add(m_hardToggle.onChange, OnToggleChange);
        
        // Must follow the listener setup above, since switching this toggle on is meant to reach
        // OnToggleChange and fill the easy list.
        m_simpleToggle.value = true;
    }

    void Awake()
    {
        foreach (SelectSongInfo info in m_SongInfoList)
        {
            info.m_ScrollView.onDragFinished = info.OnDragFinished;
            // Set here because OnDragFinished needs owner to add items and to run coroutines.
            info.owner = this;
        }
    }

	public GameObject AddRandomItem(ResTable.EResSongDiffType songDiffType)
	{
		// The random entry gets song id 0 and is remembered as goRandomItem so ResetSelect can
		// select it later; when the room is in random mode it is highlighted and recorded
		// directly, without reporting a selection.
		GameObject goNewSelectSong = null;

		RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys> ();

		SelectSongInfo selectItem = GetSectSongInfoByDiff (songDiffType);
		if (selectItem == null)
			return null;

		goNewSelectSong = NGUITools.AddChild (selectItem.m_songGrid, m_RandomItemPrefab);
		selectItem.goRandomItem = goNewSelectSong;

		SongSelectCtrl songSelectCtrl = goNewSelectSong.GetComponent<SongSelectCtrl> ();

		//将GameObject绑定选择事件
		songSelectCtrl.m_selectSongClickEL.onClick = selectItem.selectSongOnClick;
		songSelectCtrl.m_SongResId = 0;

		if (selectSongSys.GameInfo.mIsRandomSong)
		{
			songSelectCtrl.m_selectSptite.gameObject.SetActive (true);
			selectItem.m_lastSelectSong = goNewSelectSong;
		}

		return goNewSelectSong;
	}

	//增加一个歌曲选项控件
	public GameObject addSongItem(Song song, ResTable.EResSongDiffType songDiffType)
	{
		// Returns the new item even when it has no SongSelectCtrl, in which case it is left
		// unfilled and unselectable.
		GameObject goNewSelectSong = null;

		RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys> ();

		SelectSongInfo selectItem = GetSectSongInfoByDiff (songDiffType);
		if (selectItem == null)
			return null;

		//创建预制体
		goNewSelectSong = NGUITools.AddChild(selectItem.m_songGrid, m_songSelectPrefab);
		SongSelectCtrl songSelectCtrl = goNewSelectSong.GetComponent<SongSelectCtrl>();

		if(songSelectCtrl == null)
		{
			return goNewSelectSong;
		}

		//初始化组件内容
		songSelectCtrl.m_bpmNumber.text = song.bpm.ToString();
		songSelectCtrl.m_songName.text = CUtility.FormatPlayerName(song.songName, 8);
		songSelectCtrl.m_level.text = "LV" + song.level.ToString();
        songSelectCtrl.m_SongResId = (int)song.id;

        songSelectCtrl.m_Hot.SetActive((song.hot == 0)? false:true);
        songSelectCtrl.m_New.SetActive(song.bNew);

        //将GameObject绑定选择事件
        songSelectCtrl.m_selectSongClickEL.onClick = selectItem.selectSongOnClick;

		//如果是上一次选择过的歌，加载到预制体身上
		if (songSelectCtrl.m_SongResId == selectSongSys.m_curSongResId)
		{
			// For the song last chosen in RoomSelectSongSys, selectSongOnClick clears any older
			// highlight and reports this id back, so the restored choice is kept.
			songSelectCtrl.m_selectSptite.gameObject.SetActive (true);
			selectItem.selectSongOnClick (goNewSelectSong);
			selectItem.m_lastSelectSong = goNewSelectSong;
		}

		// The cover loads asynchronously, so the item is returned before its texture is set.
		LoadCover (song.CoverPath, songSelectCtrl.m_coverTexture);

		return goNewSelectSong;
	}

    //重置ScrollView
    public void updateScrollView(ResTable.EResSongDiffType songDiffType)
    {
		SelectSongInfo selectItem = GetSectSongInfoByDiff (songDiffType);
		if (selectItem == null)
			return;
		
		UIGrid grid = selectItem.m_songGrid.GetComponent<UIGrid> ();
		if (grid == null)
			return;	
		
		// The scroll position is saved before the grid is repositioned and restored afterwards by
		// ResetPosition.
		float bottom = selectItem.m_ScrollBar.value;
		StartCoroutine (UIListAssist.Reposition (grid));
		StartCoroutine (ResetPosition (selectItem.m_ScrollView, selectItem.m_ScrollBar, bottom));
    }

    public IEnumerator ResetPosition(UIScrollView scrollView, UIScrollBar scrollBar, float value)
    {
        // Waiting until the end of the frame lets the grid reposition run first; the panel may be
        // gone by then, hence the null check. Reset and restore are done again one frame later.
        yield return new WaitForEndOfFrame();
        if (scrollView == null || scrollBar == null)
            yield break;
        scrollView.ResetPosition();
        scrollBar.value = value;
        yield return new WaitForEndOfFrame();
        scrollView.ResetPosition();
        scrollBar.value = value;
    }

	private void LoadCover(string path, UITexture uitexture)
	{
		CGameRoot.GetGameSystem<CResourceSys> ().LoadIcon (EIconPoolType.RoomSelectSong, path, (icon) =>
		{
			// The load callback can arrive after this control is destroyed; then the texture is
			// left alone.
			if(Destroyed) return;
			
			if (icon != null)
			{
				uitexture.mainTexture = icon;
				uitexture.SetDirty();
			}
		});
	}

    /// <summary>
    /// 增加新的Item
    /// </summary>
    /// <param name="songDiffType"></param>
    public void updateSelectSongScrollView(ResTable.EResSongDiffType songDiffType)
    {
        RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();

        List<Song> selectSongInfo =	selectSongSys.getCurSongList();
		if (selectSongInfo == null)
			return;
        int totalSongSize = selectSongInfo.Count;
        
		// With 35 songs only 20 items are created now; with 7 songs all 7 are.
		int maxEntrySize = (totalSongSize > initMaxSize) ? initMaxSize : totalSongSize;

		SelectSongInfo selectItem = GetSectSongInfoByDiff (songDiffType);
		// m_IsInited makes each difficulty fill only once, so switching back to a tab keeps its
		// existing items.
		if (selectItem == null || selectItem.m_IsInited)
			return;
		
		selectItem.m_IsInited = true;

		AddRandomItem (songDiffType);
		
		for (int i = 0; i < maxEntrySize; i++)
		{
			Song song = selectSongInfo[i];
			
			//初始化增加每一项
			GameObject songItem = addSongItem(song, songDiffType);
			// A null item ends the fill early, skipping the repositioning below.
			if(songItem == null)
			{
				return;
			}
			
			//取出预制体组件
			SongSelectCtrl songSelectCtrl = songItem.GetComponent<SongSelectCtrl>();
			if (songSelectCtrl == null)
			{
				continue;
			}
		}
		
		updateScrollView(songDiffType);
    }

    void OnToggleChange()
    {
        // onChange also fires for the toggle being switched off; only the one switched on goes on.
        if (!UIToggle.current.value)
            return;
		
		// Easy is the fallback if the current toggle matches none of the three.
		ResTable.EResSongDiffType diffType = ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;
		
		if (UIToggle.current == m_simpleToggle)
		{
			diffType = ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;
		}
		else if (UIToggle.current == m_normalToggle)
		{
			diffType = ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL;
		}
		else if (UIToggle.current == m_hardToggle)
		{
			diffType = ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_HARD;
		}
		
        RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        selectSongSys.SetDiffType(diffType);

		updateSelectSongScrollView(diffType);
    }
    
    public void ResetSelect(ResTable.EResSongDiffType diffType)
    {
        // Selecting the random entry clears the previous highlight and reports song id 0 as the
        // selection.
        SelectSongInfo selectItem = GetSectSongInfoByDiff(diffType);
        selectItem.selectSongOnClick(selectItem.goRandomItem);
    }
    
    #region 曲目列表管理

	/// <summary>
	/// Per-difficulty widgets and list state set in the inspector; array order must follow the
	/// difficulty enum, as GetSectSongInfoByDiff indexes by it.
	/// </summary>
	[System.Serializable]
	public class SelectSongInfo
	{
		const int ExpendSize = 9;

		//选中对象
		[HideInInspector]
		public GameObject m_lastSelectSong;

		//各难度对应的曲目列表
		public GameObject m_songGrid;
		public UIScrollView m_ScrollView;
		public UIScrollBar m_ScrollBar;

		public ResTable.EResSongDiffType  mResSongDiffType;

		[HideInInspector]
		public bool 	m_IsInited;

		[HideInInspector]
		public RoomHitModeSongUICtrl owner;

		[HideInInspector]
		public GameObject goRandomItem;

		public void OnDragFinished()
		{
			// Batches are only added once the scrollbar is past 0.6, near the end of the list.
			if (m_ScrollBar.value > 0.6f)
			{
				RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
				
				List<Song> selectSongInfo =	selectSongSys.getCurSongList();
				if (selectSongInfo == null)
					return;
				
				// The minus one discounts the random entry. With 35 songs and 21 children, songs
				// 20 to 28 are added; the next drag gives 30 children, so songs 29 to 34 are added
				// and further drags add nothing.
				int currEntrySize = m_songGrid.transform.childCount - 1;
				if (currEntrySize < selectSongInfo.Count)
				{
					int max = Math.Min (currEntrySize + ExpendSize, selectSongInfo.Count);
					for (int i = currEntrySize; i < max; i++)
					{
						Song song = selectSongInfo[i];
						
						owner.addSongItem(song, mResSongDiffType);
					}
					
					UIGrid grid = m_songGrid.GetComponent<UIGrid>();
					owner.StartCoroutine(UIListAssist.Reposition(grid));
				}
			}
		}
			
		public void selectSongOnClick(GameObject obj)
		{
			//将最后一次的标记去除
			if (m_lastSelectSong)
			{
				// The previous item's highlight is cleared first, so at most one item per list
				// shows as selected.
				SongSelectCtrl lastSongSelectCtrl = m_lastSelectSong.GetComponent<SongSelectCtrl>();
				if (lastSongSelectCtrl)
				{
					lastSongSelectCtrl.m_selectSptite.gameObject.SetActive(false); 
				}
			}
			
			//更新本次点击标记
			m_lastSelectSong = obj;
			
			// A null object clears the selection without telling RoomSelectSongSys.
			if (obj == null)
			{
				return;
			}
			
			SongSelectCtrl songSelectCtrl = obj.GetComponent<SongSelectCtrl>();
			songSelectCtrl.m_selectSptite.gameObject.SetActive (true);
			
			RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
			
			if (selectSongSys)
			{
				selectSongSys.selectSong (songSelectCtrl.m_SongResId);
			}
		}
	}
    
    #endregion
    
}
