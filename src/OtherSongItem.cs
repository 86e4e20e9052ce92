/*
 * Shows one song from another player's upload list. Refresh stores the player, reads the song at
 * ItemIndex and its cached detail to fill the name, artist, upload time and like and dislike
 * counts, and requests the cover from the pooled icon loader. Once a player is stored, the share
 * button sends the song and owner id to the share system.
 */
using UnityEngine;
using System.Collections;

public class OtherSongItem : CBaseUICtrl
{
    public UITexture HeadIcon;
    public UILabel lblSongName;
    public UILabel lblSingerName;
    public UILabel lblTime;
	public UILabel lblLikes=null;
	public UILabel lblEggs=null;
    public int ItemIndex;

	public UIEventListener shareEventListener = null;
    private Player mPlayer = null;
    void Start()
    {
		shareEventListener.onClick = delegate (GameObject go) {
			if (mPlayer != null)
			{
				ulong songGid = mPlayer.SelfSongList [ItemIndex].ullSongGID;
				CGameRoot.GetGameSystem<CShareSys> ().ShareMusic (songGid, mPlayer.id, null);
			}
		};
    }
	void Update()
	{

	}
	/// <summary>
	/// Loads the icon through its own request list, polling each frame until all requests finish.
	/// It assigns the first result only when no error occurred.
	/// </summary>
	IEnumerator LoadTexture(string IconPath)
	{
		CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
		CLoadReqList LoadReqList = new CLoadReqList("SongIcon");
		LoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.Icon, IconPath));
		resourceSys.AddLoadRequestList(LoadReqList);
		while (!LoadReqList.AllDone)
		{
			yield return null;
		}
		if (LoadReqList.mHaveError == false)
		{
			this.HeadIcon.mainTexture = (Texture)(LoadReqList.mList[0].mObject);
		}
	}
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
			ResTable.Song_Client resSong = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, iSongId);
			if(resSong!=null)
			{
				Song song = new Song(resSong);
				string songName = song.songName;
				string singerName = song.artist;
                lblSingerName.text = singerName;
                lblSongName.text = songName;
                lblTime.text = CUtility.ServerTimeToLocalTime(mPlayer.SelfSongList[ItemIndex].dwTime).ToString("yyyy-MM-dd HH:mm");
				lblLikes.text = mPlayer.SelfSongDetail[songGid].songInfo.ullLikeNum.ToString() ;
				lblEggs.text = mPlayer.SelfSongDetail[songGid].songInfo.ullDisLikeNum.ToString() ;
				// The icon arrives later, so the callback checks that the item and the texture
				// widget still exist before assigning it.
				CGameRoot.GetGameSystem<CResourceSys>().LoadIcon(EIconPoolType.PlayerInfo,song.CoverPath,(Texture2D tex)=>{
					if(this.gameObject!=null && HeadIcon !=null && HeadIcon.gameObject!=null)
					{
						this.HeadIcon.mainTexture = tex;
					}
				});
			}
		}
		else
		{
			// Without cached detail, the current cover is unloaded and cleared, and the text
			// fields are emptied.
			Resources.UnloadAsset(this.HeadIcon.mainTexture);
			this.HeadIcon.mainTexture = null;
			lblSingerName.text = string.Empty;
			lblSongName.text = string.Empty;
			lblTime.text = string.Empty;
		}
    }
    
}
