/*
 * Drives the player's own song page, which switches between a table of locally saved songs and a
 * table of uploaded songs through two toggles. Start wires server events, buttons, toggles and
 * scroll-view paging. A toggle change picks the table, records it as the active page on the
 * player-info system and refreshes a frame later. Refresh stores the player, updates the
 * count/limit labels, reapplies edit mode and rebuilds the visible table. Both tables grow as they
 * scroll: items are instantiated in a row at 260-unit steps, and dragging near the end raises the
 * shown count by 15 and refreshes only the new items.
 */
using UnityEngine;

public class MySongPageUIctrl : CBaseUICtrl
{
    public GameObject goTableLocalSaved = null;
    public GameObject goTableUpload = null;
    public GameObject goEdit = null;
    public GameObject goFinish=null;
    public GameObject goLocalItemPrefab = null;
    public GameObject goUploadPrefab = null;
	public GameObject goCntSaved = null;
	public GameObject goCntUpload = null;
    public UILabel lblUpload = null;
    public UILabel lblTitleSong = null;
	
	public UIEventListener EditEventListener =null;
	public UIEventListener FinishEventListener =null;
	public UIEventListener AddUploadSpaceEventListener =null;
	public UIEventListener AddTitleSongEventListener =null;
	
	public UIToggle ToggleLocal =null;
	public UIToggle ToggleUpload =null;
	
    /// <summary>
    /// Edit mode flag. RefreshEditState copies it onto the current table's items, so clearing it
    /// elsewhere only takes effect on the next refresh.
    /// </summary>
    private bool m_bIsEditing = false;
    private enum ETableType
    {
        ENone = 0,
        ELocalSavedTable,
        EUploadedTable,
    }
    /// <summary>
    /// Starts as ENone and only ChangeTableType changes it. Until that runs, the refresh and edit
    /// switches do nothing, and ScrollTop falls through to the upload table.
    /// </summary>
    private ETableType m_eTableType = ETableType.ENone;
    private Player mPlayer = null;
    private int m_lastUpdateTime = 0;

    /// <summary>
    /// Page size for paging. Each table starts with this many items and grows by this many on each
    /// qualifying drag.
    /// </summary>
    private static int nIncCountOneTime = 15;
    /// <summary>
    /// Horizontal slot width used for centering, here and by OtherSongUICtrl. Item placement uses
    /// the literal 260, which matches it.
    /// </summary>
    public const int nItemWidth = 260;

	private int nShowSavedSongCount = MySongPageUIctrl.nIncCountOneTime;
    private int nShowUploadSongCount = MySongPageUIctrl.nIncCountOneTime;

    private CPlayerInfoSys PlayerInfoSys
    {
        get
        {
            return CGameRoot.GetGameSystem<CPlayerInfoSys>();
        }
    }

    void Start()
    {

		// The detail reply carries the player as parm1. The Destroyed check skips replies that
		// arrive after this page is gone.
		PlayerInfoSys.RegisterEvent(CPlayerInfoSys.EEventType.E_SongDetailEvent, (object parm1, object parm2) =>
        {
            if (!Destroyed)
            {
                Player player = parm1 as Player;
                Refresh(player);
            }
        });
        PlayerInfoSys.RegisterEvent(CPlayerInfoSys.EEventType.E_LeadingExpandEvent, (object parm1, object parm2) =>
        {
            // parm1 must be a boxed ulong song id, or the unboxing cast throws.
            ulong songGID = (ulong)parm1;
            RefreshLeadingState(songGID);
        });
        PlayerInfoSys.RegisterEvent(CPlayerInfoSys.EEventType.E_SongLimitChange, (object parm1, object parm2) =>
        {
            RefreshLimit();
        });
		
		EventDelegate.Add(ToggleLocal.onChange, OnToggleChanged);
		EventDelegate.Add(ToggleUpload.onChange, OnToggleChanged);

		EditEventListener.onClick=OnEditBtnClick;
		FinishEventListener.onClick=OnFinishEditClick;
		AddUploadSpaceEventListener.onClick = ExpendUploadSpace;
		AddTitleSongEventListener.onClick = ExpendLeadingSongEventListener;

		var svLocalSong =  goCntSaved.GetComponentInChildren<UIScrollView>();
		if(svLocalSong!=null)
		{
			// When the bar is past 0.6 and songs remain, the count grows by 15, capped at the
			// total, and only items from the old count onward are refreshed. Example: with 40
			// songs and 15 shown, the count becomes 30 and the refresh starts at 15; the next drag
			// caps 45 at 40.
			svLocalSong.onDragFinished = ()=>{
				var bar =  goCntSaved.GetComponentInChildren<UIScrollBar>();
				if(bar!=null&&bar.value >0.6f && nShowSavedSongCount <  CGameRoot.GetGameSystem<LocalSongSys> ().LocalSongCount)
				{
					var nPreCount = nShowSavedSongCount;
			        nShowSavedSongCount += MySongPageUIctrl.nIncCountOneTime;
					nShowSavedSongCount = System.Math.Min( CGameRoot.GetGameSystem<LocalSongSys> ().LocalSongCount,nShowSavedSongCount);
					RefreshSavedSong(nPreCount);
				}
			};
		}			
		var svUploadSong = goCntUpload.GetComponentInChildren<UIScrollView>();
		if(svUploadSong!=null)
		{
			svUploadSong.onDragFinished = ()=>{
				var bar = goCntUpload.GetComponentInChildren<UIScrollBar>();
				if(bar!=null&&bar.value >0.6f && nShowUploadSongCount < PlayerInfoSys.CurPlayer.SelfSongList.Count)
				{
					var nPreCount = nShowUploadSongCount;
			        nShowUploadSongCount += MySongPageUIctrl.nIncCountOneTime;
					nShowUploadSongCount = System.Math.Min( PlayerInfoSys.CurPlayer.SelfSongList.Count,nShowUploadSongCount);
					RefreshUploadSong(nPreCount);
				}
			};
		}
		// The player-info system's active page decides which toggle starts on.
		var page = PlayerInfoSys.GetActivatePage();
		var bLocal = page == PlayerInfoPageType.PAGE_SONGINFO_MY_LOCAL;
        ToggleLocal.value = bLocal;
        ToggleUpload.value = !bLocal;
        StartCoroutine(StartCo());
		m_bIsEditing = false;
    }
    protected override void OnDestroy()
    {
        // Undoes the three registrations made in Start, by event type.
        if (PlayerInfoSys != null)
        {
            PlayerInfoSys.UnRegisterEvent(CPlayerInfoSys.EEventType.E_LeadingExpandEvent);
            PlayerInfoSys.UnRegisterEvent(CPlayerInfoSys.EEventType.E_SongDetailEvent);
            PlayerInfoSys.UnRegisterEvent(CPlayerInfoSys.EEventType.E_SongLimitChange);
        }
        ReleaseTexture();
        base.OnDestroy();
    }
    /// <summary>
    /// Splits setup across frames. Labels and edit state are set now, the table a frame later, and
    /// the anchor reset after that, so the items created by RefreshSongList exist before ScrollTop
    /// runs. RefreshLimit does nothing here until a Refresh has stored a player.
    /// </summary>
    System.Collections.IEnumerator StartCo()
    {
        RefreshLimit();
        RefreshEditState();
        yield return null;
        RefreshSongList();
        yield return null;
        ScrollTop();
    }
    /// <summary>
    /// Leaving the page drops edit mode, so the next RefreshEditState shows the items in browse
    /// mode.
    /// </summary>
    void OnDisable()
    {
        m_bIsEditing = false;
    }
    void ExpendUploadSpace(GameObject go)
    {
        PlayerInfoSys.ExpendUploadSpace();
    }
    void ExpendLeadingSongEventListener(GameObject go)
    {
        PlayerInfoSys.ExpendLeadingSong();
    }
 
    /// <summary>
    /// Does nothing when the type is unchanged, so a repeated toggle event for the same table
    /// doesn't rebuild it. The refresh is delayed a frame through ChangeTableTypeCo and uses the
    /// player-info system's current player rather than mPlayer.
    /// </summary>
    void ChangeTableType(ETableType eTableType)
    {
        if(m_eTableType != eTableType)
        {
            m_eTableType = eTableType;
            goCntSaved.SetActive(eTableType == ETableType.ELocalSavedTable);
            goCntUpload.SetActive(eTableType == ETableType.EUploadedTable);
			var page = PlayerInfoPageType.PAGE_SONGINFO_MY_LOCAL ;
			if(eTableType == ETableType.EUploadedTable)
			{
				page = PlayerInfoPageType.PAGE_SONGINFO_MY_UPLOAD ;
			}
			PlayerInfoSys.ActivatePage = page;
			StartCoroutine(ChangeTableTypeCo());
			
        }
    }
	System.Collections.IEnumerator ChangeTableTypeCo()
	{
		yield return null;
		Refresh(PlayerInfoSys.CurPlayer);
	}
    /// <summary>
    /// Visits every child of the table, hidden ones included. Each child must carry a T component,
    /// or GetComponent returns null and the call throws. Also swaps the Edit and Finish buttons so
    /// exactly one of them shows.
    /// </summary>
    void SetEditState<T>(bool bEdit,GameObject TableRoot) where T:SongItemBaseUICtrl
    {
        for (int i = 0; i < TableRoot.transform.childCount; i++)
        {
            GameObject goChild = TableRoot.transform.GetChild(i).gameObject;
            T item =goChild.GetComponent<T>();
            if(bEdit)
            {
                item.BeginEdit();
            }
            else
            {
                item.EndEdit();
            }
        }
        goEdit.SetActive(false == bEdit);
        goFinish.SetActive(bEdit);
		m_bIsEditing = bEdit;
    }
    /// <summary>
    /// Applies edit mode only to the table on screen. With ENone, only the flag changes.
    /// </summary>
    public void OnEditBtnClick(GameObject go)
    {
		m_bIsEditing = true;
        if(m_eTableType == ETableType.ELocalSavedTable)
        {
            SetEditState<MySavedSongItem>(m_bIsEditing, goTableLocalSaved);
        }
        else if(m_eTableType == ETableType.EUploadedTable)
        {
            SetEditState<MyUploadSongItem>(m_bIsEditing, goTableUpload);
        }
    }
    public void OnFinishEditClick(GameObject go)
    {
        m_bIsEditing = false;
        if(m_eTableType == ETableType.ELocalSavedTable)
        {
            SetEditState<MySavedSongItem>(m_bIsEditing, goTableLocalSaved);
        }
        else if(m_eTableType == ETableType.EUploadedTable)
        {
            SetEditState<MyUploadSongItem>(m_bIsEditing, goTableUpload);
        }
    }
    /// <summary>
    /// Re-enables the table's UIAnchor so that the table is repositioned. Any type other than the
    /// local table, including ENone, uses the upload table.
    /// </summary>
    void ScrollTop()
    {
		Debug.Log ("ScrollTop");
		if(m_eTableType == ETableType.ELocalSavedTable)
        {

            goTableLocalSaved.GetComponent<UIAnchor>().enabled =true;
        }
        else
        {

            goTableUpload.GetComponent<UIAnchor>().enabled = true;
        }
    }
	/// <summary>
	/// Both toggles call this, and ToggleLocal wins if both report on; if neither is on, the table
	/// stays as it is. Edit mode is cleared after the switch, and the delayed refresh then ends
	/// editing on the new table's items.
	/// </summary>
	void OnToggleChanged()
	{
		if(ToggleLocal.value)
		{
			ChangeTableType(ETableType.ELocalSavedTable);
		}
		else if(ToggleUpload.value) 
		{
			ChangeTableType(ETableType.EUploadedTable);
		}
		m_bIsEditing = false;
		Debug.Log ("OnToggleChanged");
	}
    void RefreshEditState()
    {
        switch(m_eTableType)
        {
        case ETableType.ELocalSavedTable:
            SetEditState<MySavedSongItem>(m_bIsEditing, goTableLocalSaved);
            break;
        case ETableType.EUploadedTable:
            SetEditState<MyUploadSongItem>(m_bIsEditing, goTableUpload);
            break;
        default:
            break;
        }
    }
    void RefreshSongList()
    {
        switch(m_eTableType)
        {
        case ETableType.ELocalSavedTable:
            RefreshSavedSong();
            break;
        case ETableType.EUploadedTable:
            RefreshUploadSong();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// If the page object is inactive, the call logs an error and returns before storing the
    /// player, so mPlayer keeps its old value.
    /// </summary>
    public void Refresh(Player curPlayer)
    {
		Debug.Log ("Refresh");
		if(!gameObject.activeSelf)
		{
			Debug.LogError("refress too fast");
			return;
		}
        mPlayer = curPlayer;
        RefreshLimit();
        RefreshEditState();
        RefreshSongList();
    }
    /// <summary>
    /// Shows the uploaded count against the upload limit and the leading-song count against its
    /// limit. Does nothing until a player is stored.
    /// </summary>
    public void RefreshLimit()
    {
        if(mPlayer!=null)
        {
            lblUpload.text = string.Format("上传{0}/{1}", mPlayer.SelfSongList.Count, mPlayer.wUploadSongNumLimit);
            lblTitleSong.text = string.Format("主打歌{0}/{1}",mPlayer.LeadingSongList.Count, mPlayer.wLeadingSongNumLimit);
        }
    }
    /// <summary>
    /// Only adds items, never removes them. Children from index childCount up to nNeedCount-1 are
    /// created, each 260 units right of the previous one. In an empty table the first x is 130, or
    /// centred when the viewport is wider than all the items: a width of 1300 with 3 items gives
    /// 130 + (1300 - 780)/2 = 390. With existing children, the row continues from the last child's
    /// x + 260 at its y. Does nothing while the root is inactive.
    /// </summary>
    void CreateSongItemNeed(GameObject goRoot, GameObject goPrefab,int nNeedCount)
    {
		if(!goRoot.activeSelf)
		{
			return;
		}
        int nChildCount = goRoot.transform.childCount;
        bool bNeedReset = nChildCount == 0;
        float nStartPosX = 130f;
        float nPosY = -172f;
		var panel =goRoot.transform.parent.GetComponent<UIPanel>();
		var fWidth = panel.GetViewSize().x;
		if(nNeedCount > 0 && fWidth >nNeedCount*MySongPageUIctrl.nItemWidth)
		{
			nStartPosX = 130 + (fWidth - nNeedCount*MySongPageUIctrl.nItemWidth)/2;
		}
        if(nChildCount>0)
        {
            nPosY = goRoot.transform.GetChild(nChildCount - 1).transform.localPosition.y;
            nStartPosX = goRoot.transform.GetChild(nChildCount-1).transform.localPosition.x + 260;
        }
        for (int i = nChildCount; i < nNeedCount; i++)
        {
            GameObject goItem = GameObject.Instantiate(goPrefab) as GameObject;
            goItem.transform.parent = goRoot.transform;
            goItem.transform.localPosition = new Vector3( nStartPosX + (i-nChildCount)*260, nPosY);
            goItem.transform.localScale = Vector3.one;
            // ItemIndex ties each item to position i of its data list. Saved items also get a back
            // reference to this page.
            MySavedSongItem mySavedItem= goItem.GetComponent<MySavedSongItem>();
            if(mySavedItem != null)
            {
                mySavedItem.ItemIndex = i;
                mySavedItem.SongPageUICtrl = this;
            }
            MyUploadSongItem myDeleteItem = goItem.GetComponent<MyUploadSongItem>();
            if(myDeleteItem != null)
            {
                myDeleteItem.ItemIndex = i;
            }
        }

        // A first fill of an empty table resets its scroll position.
        if(bNeedReset&&nNeedCount>nChildCount)
        {
            ScrollTop();
        }
    }
    /// <summary>
    /// Child i shows SelfSongList[i], so the matching list index finds the item. Songs beyond the
    /// created items, not yet paged in, are skipped. Acts only while the upload table is shown.
    /// </summary>
    public void RefreshLeadingState(ulong uSongGid)
    {
        if(mPlayer == null)
        {
            return;
        }
        if( m_eTableType== ETableType.EUploadedTable)
        {
            int nCount = mPlayer.SelfSongList.Count;
            int nChildCount = goTableUpload.transform.childCount;
            for (int i=0;i<nCount;i++)
            {
                if(mPlayer.SelfSongList[i].ullSongGID == uSongGid )
                {
                    if(i< nChildCount)
                    {
                        GameObject goChild = goTableUpload.transform.GetChild(i).gameObject;
                        MyUploadSongItem item = goChild.GetComponent<MyUploadSongItem>();
                        item.RefreshLeading();
                    }
                }
            }
        }
    }
    /// <summary>
    /// StartIndex limits the pass to items from that index on, which paging uses. Items past the
    /// shown count are hidden rather than destroyed, and they are reused if the list grows.
    /// </summary>
    void RefreshSavedSong(int StartIndex=0)
    {
        LocalSongSys songsys = CGameRoot.GetGameSystem<LocalSongSys>();
        int nLocalSongCount =  songsys.LocalSongCount;
        nLocalSongCount = nLocalSongCount<nShowSavedSongCount?nLocalSongCount:nShowSavedSongCount;
        CreateSongItemNeed(goTableLocalSaved, goLocalItemPrefab, nLocalSongCount);
        int nChildCount = goTableLocalSaved.transform.childCount;
        for (int i = StartIndex; i < nChildCount; i++)
        {
            GameObject goChild = goTableLocalSaved.transform.GetChild(i).gameObject;
            if (i < nLocalSongCount)
            {
                goChild.SetActive(true);
                MySavedSongItem item = goChild.GetComponent<MySavedSongItem>();
                item.Refresh();
            }
            else
            {
                goChild.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Songs with cached detail get their download state bound. The rest are batched, at most
    /// MAX_REQ_DETAIL_COUNT per pass, into one detail request whose reply comes back through
    /// E_SongDetailEvent and triggers a full Refresh. Each shown item is refreshed either way and
    /// shows blank labels until its detail arrives.
    /// </summary>
    void RefreshUploadSong(int StartIndex=0)
    {
		if(mPlayer == null)
		{
			return;
		}
        int nMaxSongCount = mPlayer.SelfSongList.Count;
        nMaxSongCount = System.Math.Min(nMaxSongCount, nShowUploadSongCount);
        CreateSongItemNeed(goTableUpload, goUploadPrefab, nMaxSongCount);
        int nChildCount = goTableUpload.transform.childCount;
        System.Collections.Generic.List<ulong> ReqSongGidList  = new System.Collections.Generic.List<ulong>();
        for (int i = StartIndex; i < nChildCount; i++)
        {
            GameObject goChild = goTableUpload.transform.GetChild(i).gameObject;
            if (i < nMaxSongCount)
            {
                goChild.SetActive(true);
                MyUploadSongItem item = goChild.GetComponent<MyUploadSongItem>();
                if (mPlayer.SelfSongDetail.ContainsKey(mPlayer.SelfSongList[i].ullSongGID))
                {
                    DownloadStateControl dsc = goChild.GetComponent<DownloadStateControl>();
                    dsc.SetSong(mPlayer.SelfSongList[i].ullSongGID, mPlayer);

                }
                else if(ReqSongGidList.Count< CPlayerInfoSys.MAX_REQ_DETAIL_COUNT )
                {
                    ReqSongGidList.Add(mPlayer.SelfSongList[i].ullSongGID);
                }
                item.Refresh(mPlayer);
            }
            else
            {
                goChild.SetActive(false);
            }
        }
        if (ReqSongGidList.Count > 0)
        {
            PlayerInfoSys.NetRequest_ReqSongDetail(ReqSongGidList,1);
        }

    }
}
