/*
 * Shows another player's profile with a horizontal list of their uploaded songs. Start registers
 * for song-detail replies and, a frame later, refreshes with the player-info system's current
 * player; the frame after that, it enables the table's anchor. Refresh builds enough items, binds
 * each shown item to its song, batches requests for missing details and updates the name, level,
 * head icon and empty-list marker. Each detail reply calls Refresh again, so items fill in as
 * their details arrive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OtherSongUICtrl : CBaseUICtrl
{
    public UILabel lblName = null;
    public UILabel lblLv = null;
    public UITexture headIcon = null;
    public GameObject goSongItemPrefab = null;
    public GameObject goTable =null;
    public GameObject goNoSong = null;

    private Player mPlayer = null;
	/// <summary>
	/// Set once Start has registered the detail handler.
	/// </summary>
	public bool m_bStart = false;
	/// <summary>
	/// Removes the detail handler by event type. This is skipped when the system is already gone.
	/// </summary>
	protected override void OnDestroy()
	{
		var pl = CGameRoot.GetGameSystem<CPlayerInfoSys> ();
		if (pl != null)
		{
			pl.UnRegisterEvent (CPlayerInfoSys.EEventType.E_SongDetailEvent);
		}
		ReleaseTexture ();
		base.OnDestroy ();
	}
    void Start()
    {
		var pl = CGameRoot.GetGameSystem<CPlayerInfoSys> ();
		pl.RegisterEvent (CPlayerInfoSys.EEventType.E_SongDetailEvent,(object parm1,object parm2)=>{
			if(!Destroyed)
			{
	            Player player = parm1 as Player;
	            Refresh(player);
        	}
		});
		m_bStart = true;
       

		StartCoroutine (StartCo ());
    }
	IEnumerator StartCo()
	{
		yield return null;
		var playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys >();
		Refresh (playerInfoSys.CurPlayer);
		yield return null;
		goTable.GetComponent<UIAnchor> ().enabled = true;

		
	}
	void Update()
	{
	}
    /// <summary>
    /// The base x is where slot 0 would sit: with 3 children and the last at 650, 650 + 260 - 780 =
    /// 130. When the viewport is wider than all the needed items, a centred start replaces the
    /// base, as in MySongPageUIctrl. Existing items are never removed or moved.
    /// </summary>
    void CreateSongItemNeed(GameObject goRoot, GameObject goPrefab, int nNeedCount)
    {
        int nChildCount = goRoot.transform.childCount;
        float nStartPosX = 130f;
        float nPosY = -172f;
        if (nChildCount > 0)
        {
            nPosY = goRoot.transform.GetChild(nChildCount - 1).transform.localPosition.y;
            nStartPosX = goRoot.transform.GetChild(nChildCount - 1).transform.localPosition.x + 260 - nChildCount * 260;
        }
		var panel =goRoot.transform.parent.GetComponent<UIPanel>();
		var fWidth = panel.GetViewSize().x;
		if(nNeedCount > 0 && fWidth >nNeedCount*MySongPageUIctrl.nItemWidth)
		{
			nStartPosX = 130 + (fWidth - nNeedCount*MySongPageUIctrl.nItemWidth)/2;
		}
        for (int i = nChildCount; i < nNeedCount; i++)
        {
            GameObject goItem = GameObject.Instantiate(goPrefab) as GameObject;
            goItem.transform.parent = goRoot.transform;
            // Positions use the absolute index i, with the base taken back from the last existing
            // child.
            goItem.transform.localPosition = new Vector3(nStartPosX + i * 260, nPosY);
            goItem.transform.localScale = Vector3.one;
            OtherSongItem mySavedItem = goItem.GetComponent<OtherSongItem>();
            if (mySavedItem != null)
            {
                mySavedItem.ItemIndex = i;
            }
        }
    }
    /// <summary>
    /// Every shown item gets its download state bound, whether or not its detail is cached. Missing
    /// details are collected up to MAX_REQ_DETAIL_COUNT, skipping id 0, and sent in one request.
    /// Items beyond the song count are hidden, and goNoSong shows only for an empty list.
    /// </summary>
    public void Refresh(Player player)
    {
		mPlayer = player;
		if (mPlayer == null)
        {
            return;
        }
        int nMaxSongCount = mPlayer.SelfSongList.Count;
        CreateSongItemNeed(goTable, goSongItemPrefab, nMaxSongCount);
        int nChildCount = goTable.transform.childCount;
        List<ulong> ReqSongGidList = new List<ulong>();
        for (int i = 0; i < nChildCount; i++)
        {
            GameObject goChild = goTable.transform.GetChild(i).gameObject;
            if (i < nMaxSongCount)
            {
                goChild.SetActive(true);
                OtherSongItem item = goChild.GetComponent<OtherSongItem>();
				ulong ulSongGid =  mPlayer.SelfSongList[i].ullSongGID;
                 goChild.GetComponent<DownloadStateControl>().SetSong(ulSongGid, mPlayer);
				item.Refresh(mPlayer);
				if(!mPlayer.SelfSongDetail.ContainsKey(ulSongGid))
				{
					 if (ReqSongGidList.Count < CPlayerInfoSys.MAX_REQ_DETAIL_COUNT && mPlayer.SelfSongList[i].ullSongGID != 0ul)
	                {
	                    ReqSongGidList.Add(mPlayer.SelfSongList[i].ullSongGID);
					}
				}
            }
            else
            {
                goChild.SetActive(false);
            }
        }
        if(ReqSongGidList.Count > 0)
        {
            CGameRoot.GetGameSystem<CPlayerInfoSys>().NetRequest_ReqSongDetail(ReqSongGidList,1);
        }
        RefreshHeadIcon();
        lblLv.text = "Lv" + mPlayer.level.ToString();
        lblName.text = mPlayer.name;
        goNoSong.SetActive(nMaxSongCount == 0);
    }
    /// <summary>
    /// Needs mPlayer to be set, which holds here because it is called only after Refresh's null
    /// check. The callback checks that the widget still exists before the icon is applied.
    /// </summary>
    public void RefreshHeadIcon()
    {
		CGameRoot.GetGameSystem<CResourceSys>().LoadHeadIcon(EIconPoolType.PlayerInfo,mPlayer.id,mPlayer.url,(Texture2D icon)=>{
			if(this.gameObject!=null && headIcon !=null && headIcon.gameObject!=null)
			{
				headIcon.mainTexture = icon;
				headIcon.SetDirty();
			}
		});
    }
}
