/*
 * List item for one locally recorded song, found by ItemIndex in LocalSongSys, showing its name,
 * singer, record time, cover, completeness and grade badge, and managing its upload. Each read of
 * songConfig fetches the LocalSongInfo from LocalSongSys again, so the item follows whatever entry
 * now sits at ItemIndex. Refresh fills the labels and, if an upload is running, starts the
 * UplocadProgress coroutine; OnUploadClick checks completeness, the running state and the player's
 * upload quota before starting one. The coroutine polls progress each frame, then AfterUpload
 * either raises the song detail event or offers a retry, and UpdateItemState chooses which of the
 * upload button, progress bar and uploaded badge are visible.
 */
using System;
using UnityEngine;
using System.Collections;
using csproto;

public class MySavedSongItem : SongItemBaseUICtrl
{
    public GameObject goDelete;
    public GameObject goBtnUpload;          // 上传按钮
    public GameObject goProgressUpload;     // 进度条
    public GameObject goSpriteUploaded;     // “已上传”图片
    public GameObject goReferrals;          // “推荐”图片
    public GameObject goNoCompelete;        // “非完整录音”图片
    public UIEventListener deleteEventListener;
    public UIEventListener uploadEventListener;
    public UIEventListener PlayerSongEventListener;
    public UISprite SpriteProgress;         // 录音完成度进度条
    public UILabel lblProgress;             // 录音完成度数字百分比

    private bool IsEditing;

    public UIEventListener pauseEventListener;
    public UIEventListener stopEventListener;

    public UILabel lblPause;

    private MySongPageUIctrl mSongPageUICtrl;

    public MySongPageUIctrl SongPageUICtrl
    {
        get
        {
            return mSongPageUICtrl;
        }
        set
        {
            mSongPageUICtrl = value;
        }
    }

    private CPlayerInfoSys PlayerInfoSys
    {
        get
        {
            return CGameRoot.GetGameSystem<CPlayerInfoSys>();
        }
    }

    /// <summary>
    /// Looked up again on every access, so removing an earlier entry changes which song this item
    /// refers to; UpdateItemState returns early if it is null.
    /// </summary>
    LocalSongInfo songConfig
    {
        get
        {
            LocalSongSys lss = CGameRoot.GetGameSystem<LocalSongSys>();
            return lss.GetLocalSongConfig(ItemIndex);
        }
    }

    void Start()
    {
        deleteEventListener.onClick = new UIEventListener.VoidDelegate(OnDeleteClick);
        uploadEventListener.onClick = new UIEventListener.VoidDelegate(OnUploadClick);
        PlayerSongEventListener.onClick = new UIEventListener.VoidDelegate(OnPlayBack);

        pauseEventListener.onClick = (GameObject go)=>{
            // Acts only while an upload runs: a paused upload resumes and its caption updates at
            // once, while pausing goes through PauseUploadCo because the paused state may take
            // frames to appear.
            if (songConfig.IsUploading)
            {
                if (songConfig.IsPaused())
                {
                    songConfig.Resume();
                    UpdatePauseCaption();
                }
                else
                {
                    using (new MaskHolder())
                        StartCoroutine(PauseUploadCo());
                }
            }
        };
        stopEventListener.onClick = (GameObject go)=>{
            songConfig.StopUpload(true);
        };
    }

    /// <summary>
    /// Calls Pause, then waits frame by frame until IsPaused reports true before updating the
    /// caption, keeping a MaskHolder alive for that wait.
    /// </summary>
    IEnumerator PauseUploadCo()
    {
        using (new MaskHolder())
        {
            songConfig.Pause();
            while (!songConfig.IsPaused())
            {
                yield return null;
            }
            UpdatePauseCaption();
        }
    }

    /// <summary>
    /// 回放Config录音.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnPlayBack(GameObject go)
    {
        // The player id is captured before playback so the finish callback returns to this
        // player's my-song page.
        Player player = PlayerInfoSys.CurPlayer;
        ulong uPlayerId = player.id;
        CGameRoot.GetGameSystem<CSoundPlayBack>().PlayBack(songConfig, uPlayerId, () => {
            NewPersonalInfoSys play = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
            play.switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG, uPlayerId);
        });
    }

    bool IsUploaded(ulong ullSongGID)
    {
        for (int i = 0; i < PlayerInfoSys.CurPlayer.SelfSongList.Count; i++)
        {
            if (ullSongGID == PlayerInfoSys.CurPlayer.SelfSongList[i].ullSongGID)
            {
                // 已上传
                return true;
            }
        }
        return false;
    }

    public bool IsSongUploaded()
    {
        // A zero SongGID counts as not uploaded; otherwise the song is uploaded when the current
        // player's SelfSongList has an entry with that id.
        if (songConfig.SongGID != 0)
        {
            CSSongList found = PlayerInfoSys.CurPlayer.SelfSongList.Find(delegate(CSSongList info) { return info.ullSongGID == songConfig.SongGID; });
            return !(found == null);
        }
        return false;
    }

    public void UpdatePauseCaption()
    {
        // The caption names the action the button will perform: resume when paused, pause
        // otherwise.
        if (songConfig.IsPaused())
        {
            lblPause.text = "继续";
        }
        else
        {
            lblPause.text = "暂停";
        }
    }

    /// <summary>
    /// 刷新状态按钮,包括上传,上传中,已上传按钮.
    /// </summary>
    public void UpdateItemState()
    {
        if (songConfig == null)
        {
            return;
        }

        if (songConfig.IsUploading)
        {
            goBtnUpload.SetActive(false);
            goSpriteUploaded.SetActive(false);
            goProgressUpload.SetActive(true);
            UpdatePauseCaption();
        }
        else
        {
            // Outcomes: complete and not uploaded shows the upload button, uploaded shows the
            // badge, incomplete and not uploaded shows neither.
            bool uploaded = IsSongUploaded();
            goBtnUpload.SetActive(!uploaded && songConfig.IsComplete);
            goSpriteUploaded.SetActive(uploaded);
            goProgressUpload.SetActive(false);
        }
    }


    // 刷新本地制曲
    public void Refresh()
    {
        // Indices at or past LocalSongCount leave the labels untouched.
        if (ItemIndex >= CGameRoot.GetGameSystem<LocalSongSys>().LocalSongCount)
        {
            return;
        }

        // Metadata comes from the client song record for the local SongId; without a record the
        // labels and cover are blanked.
        ResTable.Song_Client song = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(6, (int)songConfig.SongId);
        if (song != null)
        {
            Song songInfo = new Song(song);
            string strName = songInfo.songName;
            string strSinger = songInfo.artist;

            lblSinger.text = strSinger;
            lblSongName.text = strName;

            // SongSingTime is used as DateTime ticks and shown as year-month-day hours:minutes.
            DateTime dt = new DateTime(songConfig.SongSingTime);
            lblDateTime.text = dt.ToString("yyyy-MM-dd HH:mm");

            HeadTexture.mainTexture = null;
            LoadTexture(songInfo.CoverPath);


            if (songConfig.IsUploading)
            {
                // Resumes polling for an upload already running when the item is refreshed.
                StartCoroutine(UplocadProgress());
            }

            goNoCompelete.SetActive(!songConfig.IsComplete);

            UpdateItemState();
            updateGrade(songConfig.nGrade);
        }
        else
        {
            goNoCompelete.SetActive(false);
            lblSinger.text = string.Empty;
            lblSongName.text = string.Empty;
            lblDateTime.text = string.Empty;
            HeadTexture.mainTexture = null;
        }
   }

    private void updateGrade(int grade)
    {
        // Grades of 35000 and above show the recommended badge, so 34999 hides it.
        if (grade >= 35000)
        {
            goReferrals.active = true;
        }
        else
        {
            goReferrals.active = false;
        }
    }

    // 进入编辑模式
    public override void BeginEdit()
    {
        // Hides every upload widget while the delete button is shown.
        goBtnUpload.SetActive(false);
        goSpriteUploaded.SetActive(false);
        goProgressUpload.SetActive(false);
        goDelete.SetActive(true);
        IsEditing = true;
    }

    // 退出编辑模式
    public override void EndEdit()
    {
        goDelete.SetActive(false);
        // UpdateItemState brings back the widgets that BeginEdit hid, according to the current
        // upload state.
        UpdateItemState();
        IsEditing = false;
    }

    // 删除
    public void OnDeleteClick(GameObject go)
    {
        CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "删除的作品将无法恢复，是否确认删除？",
            (EMsgBoxBtnType btnType, bool hideByCode) =>
            {
                if(btnType == EMsgBoxBtnType.Yes)
                {
                    // Removes the entry at ItemIndex, then raises the song detail event for the
                    // current player so listeners can rebuild the list.
                    CGameRoot.GetGameSystem<LocalSongSys>().RemoveLocalSongAt(ItemIndex);
                    PlayerInfoSys.TriggerEvent(CPlayerInfoSys.EEventType.E_SongDetailEvent, PlayerInfoSys.CurPlayer, null);
                }
            });
    }

    private void AfterUpload(LocalSongInfo songCfg)
    {
        // Success raises the song detail event; a failure not cancelled by the user offers a retry
        // that reruns OnUploadClick with all its checks.
        if (songCfg.mbSucess)
        {
            CPlayerInfoSys sys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
            if (sys != null)
            {
                sys.TriggerEvent(CPlayerInfoSys.EEventType.E_SongDetailEvent, sys.CurPlayer, null);
            }
        }
        else if(!songConfig.IsCancleByUser)             // 不是用户取消/暂停的话，询问失败重连
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("上传失败", "上传失败,是否尝试重新上传?",
               (EMsgBoxBtnType btnType, bool hideByCode) =>
               {
                   if (btnType == EMsgBoxBtnType.Yes)
                   {
                       OnUploadClick(null);
                   }
               });
        }
    }


    IEnumerator UplocadProgress()
    {
        UnityEngine.Debug.Log("Start UploadProgress");

        while (songConfig.IsUploading)
        {
            // UploadProgress runs from 0 to 100, so 42.7 gives fill 0.427 and the label 42%.
            SpriteProgress.fillAmount = songConfig.UploadProgress / 100.0f;
            int Progress = (int)songConfig.UploadProgress;
            lblProgress.text = String.Format("{0}%", Progress.ToString());
            yield return null;
        }
        // Runs once the loop sees IsUploading turn false, then resets the widgets.
        AfterUpload(songConfig);
        UpdateItemState();
        UnityEngine.Debug.Log("End UploadProgress");
    }

    public void OnUploadClick(GameObject go)
    {
        if (!songConfig.IsComplete)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "您选择的作品非完整录音，无法上传！", null);
            return;
        }
        if (songConfig.IsUploading)
        {
            // 正在上传中
            return;
        }

        // 上传数量限制
        Player player = PlayerInfoSys.CurPlayer;
        // At or above the quota, for example 10 uploaded songs with a limit of 10, asks to expand
        // upload space instead of uploading.
        if (player.SelfSongList.Count >= player.wUploadSongNumLimit)
        {
            PlayerInfoSys.ExpendUploadSpace();
            return;
        }
        // The progress coroutine starts only when Upload() returns true.
        if (songConfig.Upload())
        {            
            UpdateItemState();
            StartCoroutine(UplocadProgress());
        }
    }
}
