/*
 * Shares content to QQ from a managed system: a screenshot path and a song share driven through
 * MSDK. SharePhoto checks that QQ is installed, stores the tag and the after-share callback, and
 * creates the photo share UI once. Platform notifications (OnNotifyPlatformInstalled,
 * OnShareNotify) and that UI's return button all end in FinishShare, which runs the callback and
 * destroys the UI. CaptureScreen writes a screenshot under a fresh name, and WaitingForFile polls
 * until the file appears or the timeout passes. ShareMusic asks the user where to share, fetches
 * download info, calls MSDK and then reports the share to the server.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using csproto;

/// <summary>
/// 分享功能系统，暂时只有分享截图，为了方便组件化和后期扩展分享其他数据
/// </summary>
public class CShareSys : CGameSystem {

    public CShareSys() { }
    /// <summary>
    /// Set from Time.realtimeSinceStartup by CaptureScreen; WaitingForFile measures its timeout
    /// from this value.
    /// </summary>
    float m_CaptureTime = 0;                            //分享截图截图操作获取到的系统的时间
    bool m_bShareDone = false;                          //判断分享是否成功
	/// <summary>
	/// Starts as a fixed name, but each CaptureScreen replaces it with a tick-based name, so
	/// ShareFilePath always points at the latest capture.
	/// </summary>
	string m_ScreenFile = "screenshot.jpg";				//截图产生的临时文件
    string m_IconFile = string.Empty;
    /// <summary>
    /// In seconds; with the 0.1 s poll in WaitingForFile this allows roughly 100 checks.
    /// </summary>
    float m_MaxWaitTime = 10f;
    bool mShareTaskFlag = true;                         //是否弹活动任务的flag,一次就够了

    /// <summary>
    /// Invoked by ShareMusic after the share call and the statistics request have been sent, with
    /// the owner id and the song GID from the download callback.
    /// </summary>
    public delegate void ShareMusicCallback(ulong dwOwnerID, ulong dwSongGID);

    private static string s_strPhotoShareUI = "UI/Share/PhotoShareUIPrefab";
    GameObject m_goPhotoShareUI;
    public VoidDelegate m_AfterShareCallback;
    EShareTag m_ShareTag;

    public bool ShareDone
    {
        get { return m_bShareDone; }
    }

    public EShareTag ShareTag
    {
        get { return m_ShareTag; }
    }

    public string ShareFilePath
    {
        get
        {
            return Application.persistentDataPath + "/" + m_ScreenFile;
        }
    }

    public override void SysInitial()
    {
 
    }

    public override void SysLeave()
    {
        // Frees the icons loaded into the Share pool while this system was active.
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.Share);
    }

    void OnNotifyPlatformInstalled(string strInstalled)
    {
        Debug.Log("strInstalled = " + strInstalled);
        bool bInstalled = false;
        // bool.TryParse accepts "True" or "false" in any case; any other string leaves bInstalled
        // false, so it is treated as not installed.
        bool.TryParse(strInstalled, out bInstalled);
        if (!bInstalled)
        {
            CGameSystem.msgBox.ShowOK("提示", "您没有安装手Q，分享失败！");
            // Closes the share flow so the callback runs and the share UI is removed, just as when
            // a share completes.
            FinishShare();
        }
    }
    void OnShareNotify(string strFlag)
    {
        int iFlag = 0;
        // A string that fails to parse leaves iFlag at 0, which is then cast to ECallBackFlag
        // unchanged.
        int.TryParse(strFlag, out iFlag);
        ECallBackFlag eFlag = (ECallBackFlag)iFlag;
        switch (eFlag)
        {
            case ECallBackFlag.eFlag_Succ:
                m_bShareDone = true;
                CGameSystem.Log(ELogLevel.Verbose, ELogTag.Share, "分享成功");
                break;
            case ECallBackFlag.eFlag_QQ_NotInstall:
                CGameSystem.msgBox.ShowOK("提示", "您没有安装手Q，分享失败！");
                break;
            default:
                CGameSystem.Log(ELogLevel.Verbose, ELogTag.Share, string.Format("分享失败eFlag = {0}", eFlag));
                break;
        }
        // Runs for every flag, success or not, so the after-share callback fires even on failure;
        // callers check ShareDone to tell the cases apart.
        FinishShare();
    }

    public void FinishShare()
    {
        if (m_AfterShareCallback != null)
        {
            // The callback is not cleared here, so it stays set until the next SharePhoto replaces
            // it.
            m_AfterShareCallback();
        }

        if (m_goPhotoShareUI)
        {
            // Once the object is destroyed, Unity's equality makes the field compare equal to
            // null, so the next SharePhoto builds a fresh UI.
            GameObject.DestroyObject(m_goPhotoShareUI);
        }
    }

    public void SharePhoto( EShareTag eTag, VoidDelegate afterShareCallback )
    {
        // Checks installation before any state changes; if QQ is missing, the previous callback,
        // tag and UI stay as they were.
        if (!MSDK.Instance._IsPlatformInstalled((int)EPlatform.ePlatform_QQ))
        {
            CGameSystem.msgBox.ShowOK("提示", "您没有安装手Q，分享失败！");
            return;
        }

        // Reset so that ShareDone turns true only when OnShareNotify reports success for this
        // share.
        m_bShareDone = false;
        m_AfterShareCallback = afterShareCallback;
        m_ShareTag = eTag;

        // An existing live UI is reused, and only the callback and tag are replaced.
        if (m_goPhotoShareUI == null)
        {
            m_goPhotoShareUI = GameObject.Instantiate(Resources.Load(s_strPhotoShareUI) as GameObject) as GameObject;
            PhotoShareUICtrl ctrl = m_goPhotoShareUI.GetComponent<PhotoShareUICtrl>();
            if (ctrl != null)
            {
                // EventDelegate.Set replaces the button's handlers, so the return button only ends
                // the share.
                EventDelegate.Set(ctrl.m_ReturnButton.onClick, () =>
                {
                    FinishShare();
                });
            }
        }
    }

    void OnDestroy()
    {
        // Deletes only the file under the current name; CaptureScreen has already removed the
        // earlier ones.
        if (File.Exists(this.ShareFilePath))
        {
            File.Delete(this.ShareFilePath);
        }
    }

    /// <summary>
    /// 截图获取屏幕图像，以文件的方式存储起来
    /// </summary>
    public void CaptureScreen()
    {
        // Delete the previous capture before the name changes, because after that its path is no
        // longer tracked.
        m_CaptureTime = Time.realtimeSinceStartup;
        if (File.Exists(ShareFilePath))
        {
            File.Delete(ShareFilePath);
        }
        // For example, a tick count of 636000000000000000 gives "636000000000000000.jpg", so each
        // capture has a unique name.
        m_ScreenFile = string.Format("{0}.jpg", System.DateTime.Now.Ticks.ToString());

        //使用引擎中截图的临时缓存
        Application.CaptureScreenshot(m_ScreenFile);
    }

    /// <summary>
    /// 等待截图文件生成
    /// </summary>
    /// <returns></returns>
    public IEnumerator WaitingForFile()
    {
        // Exits when the file exists or after m_MaxWaitTime seconds; a timeout ends the coroutine
        // quietly, so callers must check File.Exists themselves.
        while (!File.Exists(ShareFilePath))
        {
            Debug.Log(ShareFilePath);
            if (Time.realtimeSinceStartup - m_CaptureTime >= m_MaxWaitTime)
                yield break;//超过等待时间，继续
            yield return new WaitForSeconds(0.1f);
        }
    }
    
    // 分享歌曲
    public void ShareMusic(ulong songGid, ulong uOwnerId,ShareMusicCallback callback = null)
    {
        PlayerSys ps = CGameRoot.GetGameSystem<PlayerSys>();
        Player p = ps.GetPlayer(uOwnerId);
        // Only songs in the owner's SelfSongDetail can be shared; otherwise the method does
        // nothing and the callback is not called.
        if (p.SelfSongDetail.ContainsKey(songGid))
        {
            WebSongInfo songInfo = p.SelfSongDetail[songGid];
            ResTable.Song_Client song = CGameSystem.RecordSys.GetRecord<ResTable.Song_Client>(
                CRecordMgrSys.cIdxSong, songInfo.songInfo.iSongResID);
            // A song id that has no client resource record also ends the method silently.
            if (song != null)
            {
                Song info = new Song(song);

                //询问分享
                CGameSystem.msgBox.Show(info.songName, string.Format("演唱者：{0}", p.name),
                        "分享给好友", "分享到空间", delegate(EMsgBoxBtnType btnType, bool hideByCode)
                        {
                            // Close cancels; Yes shares to a chat session and the other button to
                            // QZone.
                            if (btnType == EMsgBoxBtnType.Close)
                            {
                                return;
                            }
                            
                            // Any button other than Yes or Close picks QZone.
                            EShareScene eScene = (btnType == EMsgBoxBtnType.Yes) ? EShareScene.QQSESSION : EShareScene.QQZONE;

                            // Download info arrives asynchronously; on failure nothing is shared,
                            // no request is sent and the callback does not run.
                            songInfo.GetDownloadInfo(delegate(bool bSucess, string strDataUrl, ulong ullSongGid)
                            {
                                if (bSucess)
                                {
                                    // 歌词绑定的媒体路径
                                    string szFileID = CUtility.TdrBytesToString(songInfo.songInfo.szFileID);
                                    string strWebSet = CGameSystem.ResourceSys.RootCfg.mMusicShareWebSetUrl;
                                    // An empty configured web set falls back to MSDK's default, so
                                    // the video URL always has a host part.
                                    if(string.IsNullOrEmpty(strWebSet))
                                    {
                                        strWebSet = MSDK.cDefaultWebSet;
                                    }
                                    // The URL is built by formatting MSDK.VideoPlayUrl with the
                                    // web set and the file id taken from the song's TDR bytes.
                                    string strVideoUrl = string.Format(MSDK.VideoPlayUrl, strWebSet, szFileID);
                                    Debug.Log(strVideoUrl);
                                    MSDK.Instance.ShareMusic((int)eScene, info.songName,
                                         strVideoUrl, strDataUrl,
                                        string.Format("演唱者：{0}", p.name), p.url);

                                    //调用分享统计接口
                                    csproto.CSMsgReqBody stReq = new CSMsgReqBody();
                                    stReq.construct((uint)csproto.csprotoMacros.CS_REQ_SHARE_SONG);
                                    // Uses the GID returned by the download callback, which is
                                    // also the value passed to the caller's callback.
                                    stReq.stShareSong.ullSongGID = ullSongGid;
                                    CGameSystem.NetSys.SendMsg(stReq, csproto.csprotoMacros.CS_REQ_SHARE_SONG);

                                    if (callback != null)
                                    {
                                        callback(uOwnerId, ullSongGid);
                                    }
                                }
                            });
                        }
                );
            }
        }      
    }
}
