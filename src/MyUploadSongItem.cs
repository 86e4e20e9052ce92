/*
 * Controls one item in the uploaded-songs table. ItemIndex picks the song in the stored player's
 * SelfSongList, and Refresh fills the labels and cover from that player's cached song detail. The
 * buttons share the song, set or clear it as a leading song, or delete it after a confirmation box
 * whose callback chooses between downloading a local copy first and removing it outright. Share
 * and leading-song clicks do nothing until Refresh has stored a player, and edit mode swaps the
 * share button for the edit controls.
 */
using UnityEngine;

public class MyUploadSongItem : SongItemBaseUICtrl
{
	public GameObject goEdit = null;
	public GameObject goShare = null;
	public UIEventListener ShareEventListener = null;
	public UIEventListener SetTitleSongEventListener = null;
	public UIEventListener RemoveTitleSongEventListener = null;
	public UIEventListener DeleteUploadSongEventListener = null;
	public UILabel lblLikes=null;
	public UILabel lblEggs=null;

    private Player mPlayer = null;

    private CPlayerInfoSys PlayerInfoSys
    {
        get
        {
            return CGameRoot.GetGameSystem<CPlayerInfoSys>();
        }
    }

    void Start()
    {
		DeleteUploadSongEventListener.onClick = OnDeleteSong;

		SetTitleSongEventListener.onClick = SetLeadingSong;
		RemoveTitleSongEventListener.onClick = DelLeadingSong;
		ShareEventListener.onClick = delegate(GameObject go) {
			if (mPlayer != null)
			{
				var songGid = mPlayer.SelfSongList [ItemIndex].ullSongGID;
				CGameRoot.GetGameSystem<CShareSys>().ShareMusic (songGid, mPlayer.id, null);
			}
		};
    }

    void DelLeadingSong(GameObject go)
    {
		if (mPlayer != null)
		{
			var songGid = mPlayer.SelfSongList [ItemIndex].ullSongGID;
			PlayerInfoSys.NetRequest_DeleteLeadingSong (songGid);
		}
    }

    /// <summary>
    /// At the leading-song limit, the click opens the expand flow instead of sending a request. For
    /// example, with a limit of 3 and 3 leading songs, no request is sent.
    /// </summary>
    void SetLeadingSong(GameObject go)
    {
        if (mPlayer != null)
        {
            if(mPlayer.LeadingSongList.Count >= mPlayer.wLeadingSongNumLimit)
            {
                CGameRoot.GetGameSystem<CPlayerInfoSys>().ExpendLeadingSong();
            }
            else
            {
                ulong songGid = mPlayer.SelfSongList[ItemIndex].ullSongGID;
                CGameRoot.GetGameSystem<CPlayerInfoSys>().NetRequest_SetLeadingSong(songGid);
            }
        }
    }
	/// <summary>
	/// Reads the song id before checking the button, so it needs a stored player and a valid
	/// ItemIndex. On Yes, a song with no local cached copy is downloaded from the server and then
	/// deleted, while one already cached locally is just removed from the uploads. On No, the
	/// upload is removed and any local cached copy is deleted too.
	/// </summary>
	void DeleteCallBack(EMsgBoxBtnType btnType, bool hideByCode)
	{
		var songGid = mPlayer.SelfSongList [ItemIndex].ullSongGID;
		var localSong = CGameRoot.GetGameSystem<LocalSongSys>();
		if(localSong == null){
			return;
		}
		var localsongInfo = localSong.GetLocalCachedInfo(songGid);
		if (btnType == EMsgBoxBtnType.Yes)
        {
            if(ItemIndex < mPlayer.SelfSongList.Count)
            {
                if (localsongInfo == null)
                {
                    var personalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
                    if (personalInfoSys && ItemIndex < mPlayer.SelfSongList.Count)
                    {
                        personalInfoSys.downloadFormServerAndDelete(songGid, ItemIndex);
                    }
                }
                else
                {
                    PlayerInfoSys.RemoveSelfSong(ItemIndex);
                }
            }
		}
		else if(btnType== EMsgBoxBtnType.No)
		{
			PlayerInfoSys.RemoveSelfSong(ItemIndex);
			if(localsongInfo != null)
			{
		        LocalSongSys songsys = localSong;
		        songsys.RemoveLocalSong(localsongInfo);
			}
          
		}
	}

    /// <summary>
    /// Yes downloads and then deletes while the index is still inside the list. Any other button
    /// only removes the upload.
    /// </summary>
    void OnDeleteDownloadCallback(EMsgBoxBtnType btnType, bool hideByCode)
    {
        if (btnType == EMsgBoxBtnType.Yes)
        {
            var personalInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
            if (personalInfoSys && ItemIndex < mPlayer.SelfSongList.Count)
            {
                ulong songGid = mPlayer.SelfSongList[ItemIndex].ullSongGID;
                personalInfoSys.downloadFormServerAndDelete(songGid, ItemIndex);
            }
        }
        else
        {
            PlayerInfoSys.RemoveSelfSong(ItemIndex);
        }
    }
    /// <summary>
    /// The prompt warns that deleting an upload can't be undone and offers saving it locally
    /// instead. DeleteCallBack handles the answer.
    /// </summary>
    void OnDeleteSong(GameObject go)
    {
		CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "删除已上传作品将无法恢复，是否改为保存本地？", "保存本地", "直接删除", DeleteCallBack);
    }

	public override void BeginEdit()
	{
		goEdit.SetActive(true);
		goShare.SetActive(false);
	}
	public override void EndEdit()
	{
		goEdit.SetActive(false);
		goShare.SetActive(true);
	}
    /// <summary>
    /// A null player leaves the labels as they were. With detail cached, the song name and artist
    /// come from the song resource table by iSongResID, and a missing record leaves the labels
    /// unchanged. The cover is cleared before the load so the previous cover isn't shown while the
    /// new one arrives.
    /// </summary>
    public void Refresh(Player player)
    {
		mPlayer = player;
		if(mPlayer == null)
		{
			return;
		}
		ulong songGid = mPlayer.SelfSongList[ItemIndex].ullSongGID;
		if(mPlayer.SelfSongDetail.ContainsKey(songGid))
		{
			int iSongId = mPlayer.SelfSongDetail[songGid].songInfo.iSongResID;
			ResTable.Song_Client resSong = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, (int)iSongId);
			if(resSong!=null)
			{
				Song song = new Song(resSong);
				string songName = song.songName;
				string singerName = song.artist;
				lblSinger.text = singerName;
				lblSongName.text = songName;
				System.DateTime time = CUtility.ServerTimeToLocalTime(mPlayer.SelfSongList[ItemIndex].dwTime);
				lblDateTime.text = time.ToString("yyyy-MM-dd HH:mm");
				HeadTexture.mainTexture = null;
				lblLikes.text = mPlayer.SelfSongDetail[songGid].songInfo.ullLikeNum.ToString() ;
				lblEggs.text = mPlayer.SelfSongDetail[songGid].songInfo.ullDisLikeNum.ToString() ;

				LoadTexture(song.CoverPath);
					
				
			}
		}
		else
		{
			lblSinger.text = string.Empty;
			lblSongName.text = string.Empty;
			lblDateTime.text =  string.Empty;
			HeadTexture.mainTexture = null;
			
		}
    }

	/// <summary>
	/// Shows either the set button or the remove button, depending on whether the song is currently
	/// a leading song.
	/// </summary>
	public void RefreshLeading()
	{
		if(mPlayer != null)
		{
            ulong songGid = mPlayer.SelfSongList[ItemIndex].ullSongGID;
            bool bIsLeading = mPlayer.IsLeadingSong(songGid);
            SetTitleSongEventListener.gameObject.SetActive(!bIsLeading);
            RemoveTitleSongEventListener.gameObject.SetActive(bIsLeading);
		}
	}
}
