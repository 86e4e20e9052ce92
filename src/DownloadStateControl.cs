/*
 * Drives one list item's download indicator for a song owned by a given player. It shows a play
 * button when LocalSongSys reports the song cached locally, a download button otherwise, and a
 * percentage progress display while the song's WebSongInfo reports it is downloading. SetSong must
 * run first to store the song id and owner, because UpdateState, the enable and visibility hooks
 * and both click handlers read them. The UpdateProgress coroutine polls progress each frame,
 * restores the button state when the download ends and, on success, notifies NewPersonalInfoSys.
 * download asks the server for song details when the owner's SelfSongDetail lacks the id, then
 * starts the download.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using csproto;

// 用于CompositionInfoItem作品广场和HomePlayDetailItem我的足迹的下载上传状态控制
public class DownloadStateControl : MonoBehaviour {
    public GameObject goDownload;
    public GameObject goPlay;

    public GameObject goProgressCnt;
    public UISprite spriteProgress;
    public UILabel lblProgress;

    public UITexture texture;
    public UIEventListener DownloadEventListener;
    public UIEventListener PlayEventListerner;

    private ulong m_SongGID;
    private Player mPlayer;

    private static int s_DownloadCount = 0;

	void Start () {
        DownloadEventListener.onClick = new UIEventListener.VoidDelegate(OnDownloadClick);
        PlayEventListerner.onClick = new UIEventListener.VoidDelegate(OnPlayBackClick);
	}
	void Update () {
	}

    /// <summary>
    /// Caches NewPersonalInfoSys data in CFootprint before opening the composition info for this
    /// owner and song, the same as OnDownloadClick; mPlayer must have been set by SetSong.
    /// </summary>
    public void OnPlayBackClick(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (sys != null)
        {
            CGameRoot.GetGameSystem<CFootprint>().CacheSysData(sys);
        }
        CGameRoot.GetGameSystem<CompositionInfoSys>().ShowCompositionInfo(mPlayer.id, (int)mPlayer.level, m_SongGID);
    }


    // pool OR SetSong时候调用，Reset UI Ctrl 的guid
    public void ResetUI()
    {
        goProgressCnt.SetActive(false);
        goDownload.SetActive(false);
        goPlay.SetActive(false);
        if(texture != null && texture.mainTexture != null)
            texture.mainTexture = null;
    }

    /// <summary>
    /// Unity stops a MonoBehaviour's coroutines when its GameObject is deactivated, so re-enabling
    /// a pooled item restarts progress polling or, when not downloading, refreshes the buttons.
    /// </summary>
    void OnEnable()
    {
        if(m_SongGID != 0 && mPlayer != null && mPlayer.SelfSongDetail.ContainsKey(m_SongGID))
        {
            WebSongInfo song = mPlayer.SelfSongDetail[m_SongGID];
            if (song.IsDownloading)
            {
                goProgressCnt.SetActive(true);
                StartCoroutine(UpdateProgress(song));
            }else
            {
                UpdateState();
            }
        }
    }

    /// <summary>
    /// Unlike OnEnable, this only resumes the progress display and leaves the buttons alone when
    /// the song is not downloading.
    /// </summary>
    void OnBecameVisible()
    {
        if (m_SongGID != 0 && mPlayer != null && mPlayer.SelfSongDetail.ContainsKey(m_SongGID))
        {
            WebSongInfo song = mPlayer.SelfSongDetail[m_SongGID];
            if(song.IsDownloading){
                goProgressCnt.SetActive(true);
                StartCoroutine(UpdateProgress(song));
            }
        }
    }

    public void SetSong(ulong uSongGID, Player songOwner)
    {
        // A changed id or a zero id clears the UI and stops running progress coroutines, so a
        // recycled item does not keep showing another song's progress; calling again with the same
        // nonzero id keeps the running coroutine.
        if(m_SongGID != uSongGID || m_SongGID == 0)
        {
            ResetUI();
            StopAllCoroutines();
        }
        mPlayer = songOwner;
        m_SongGID = uSongGID;
        // With a zero id the item stays fully hidden after ResetUI.
        if (m_SongGID != 0)
        {
            UpdateState();
        }
    }

    // 弱版本
    public void UpdateState()
    {
        // Cached songs show play and others show download; the progress display is hidden, then
        // shown again with a fresh polling coroutine if the owner's detail entry is still
        // downloading.
        bool cached = CGameRoot.GetGameSystem<LocalSongSys>().IsLocalCached(m_SongGID);

        goPlay.SetActive(cached);
        goDownload.SetActive(!cached);

        goProgressCnt.SetActive(false);
        if (spriteProgress != null)
        {
            spriteProgress.gameObject.SetActive(false);
        }
        

        if (mPlayer.SelfSongDetail.ContainsKey(m_SongGID))
        {
            WebSongInfo song = mPlayer.SelfSongDetail[m_SongGID];
            if (song.IsDownloading)
            {
                goProgressCnt.SetActive(true);
                StartCoroutine(UpdateProgress(song));
            }
        }
    }

    public void startUpdateProgress(WebSongInfo songInfo)
    {
        StartCoroutine(UpdateProgress(songInfo));
    }

    IEnumerator UpdateProgress(WebSongInfo songInfo)
    {
        if (songInfo.IsDownloading)
        {
            goPlay.SetActive(false);
            goDownload.SetActive(false);
            goProgressCnt.SetActive(true);
            if (spriteProgress != null)
            {
                spriteProgress.gameObject.SetActive(true);
            }
        }
        while (songInfo.IsDownloading)
        {
            // The cast truncates, so progress 0.456 gives the label 45% while the sprite fill
            // stays 0.456.
            int nProgress = (int)(songInfo.progress * 100);
            lblProgress.text = nProgress.ToString() + "%";
            if (spriteProgress != null)
            {
                spriteProgress.fillAmount = songInfo.progress;
            }
            // Resumes on the next frame, so the loop polls once per frame until IsDownloading
            // turns false.
            yield return null;
        }

        // Restores the play or download button before the success check; IsDownloadSucess only
        // decides whether NewPersonalInfoSys is notified.
        UpdateState();
        if (songInfo.IsDownloadSucess)
        {
            NewPersonalInfoSys npis = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
            if (npis != null)
            {
                npis.notifyDownloadFinish(songInfo.songInfo.ullSongGID);
            }
        }
    }

    void OnDownloadClick(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (sys != null)
        {
            CGameRoot.GetGameSystem<CFootprint>().CacheSysData(sys);
        }
        CGameRoot.GetGameSystem<CompositionInfoSys>().ShowCompositionInfo(mPlayer.id, (int)mPlayer.level, m_SongGID);
    }

    /// <summary>
    /// Replaces the stored id without clearing the UI, unlike SetSong; mPlayer must already be set.
    /// </summary>
    public void download(ulong songID)
    {
        m_SongGID = songID;
        OnDownload();
    }

    void OnDownload()
    {
        
        // isn't Cached from Other Player's alloc 
        if (!mPlayer.SelfSongDetail.ContainsKey(m_SongGID))
        {
            // The request carries a single id; the callback scans the returned entries up to
            // bCount and stores a WebSongInfo for the match in the owner's SelfSongDetail, so
            // later calls take the else branch.
            List<ulong> songGIDList = new List<ulong>();
            songGIDList.Add(m_SongGID);
            CGameRoot.GetGameSystem<CPlayerInfoSys>().NetRequest_ReqSongDetailAndWaiting(songGIDList, mPlayer.id, (bool bSucess, CNetSysEvent netEvt) =>
            {
                if (bSucess)
                {
                    for (int i = 0; i < netEvt.mMsg.stBody.stSongDetail.bCount; ++i)
                    {
                        if (netEvt.mMsg.stBody.stSongDetail.astSongInfo[i].ullSongGID == m_SongGID)
                        {
                            WebSongInfo songInfo = new WebSongInfo();
                            songInfo.songInfo = netEvt.mMsg.stBody.stSongDetail.astSongInfo[i];

                            mPlayer.SelfSongDetail[m_SongGID] = songInfo;
                            // Polling starts only when Download() returns true.
                            if (songInfo.Download())
                            {
                                StartCoroutine(UpdateProgress(songInfo));
                            }
                        }
                    }
                }
            });
        }
        else
        {
            WebSongInfo songInfo = mPlayer.SelfSongDetail[m_SongGID];
            if (songInfo.Download())
            {
                StartCoroutine(UpdateProgress(songInfo));
            }
        }
    }
}
