/*
 * Drives the loading screen for a song. Load records which kind of loading is wanted and switches
 * to the matching loading state. SysEnter then creates the loading UI, lays it out for that type
 * and hands control to it. Each update copies the track loader's progress to the UI until
 * LoadDone; at that point SetLoadingDone fires SwitchToNextState once, which moves on to the
 * begin-show state for the type. SysLastLeave resets the type, destroys the UI and unloads the
 * Loading icon pool. preLoading is a coroutine that waits for the current song's cover icon.
 */
using UnityEngine;
using System.Collections;

public class CLoadingSys : CGameSystem
{
    public const string cLoadingPrefabPath = "UI/Loading/UILoading";

    protected LoadingUICtrl m_LoadingUICtrl = null;
    private ELoadingType m_LoadingType = ELoadingType.ELoadingNone;
    private float fBeginTime;
    public bool m_preLoadingFinish = false;
    public ELoadingType LoadingType { get { return m_LoadingType; } }

    private bool mLoadingDone = false;

    /// <summary>
    /// Acts only when the value changes. SysUpdate calls it with true on every frame after loading
    /// is done, yet SwitchToNextState runs just once; SysEnter and SysLastLeave set it back to
    /// false to re-arm it.
    /// </summary>
    private void SetLoadingDone(bool bLoadingDone)
    {
        if (bLoadingDone != mLoadingDone)
        {
            mLoadingDone = bLoadingDone;
            if (mLoadingDone)
            {
                SwitchToNextState();
            }
        }
    }

    // 功能：切换到场景后调用该函数
    public override bool SysEnter()
    {
        SetLoadingDone(false);
        GameObject LoadingObject = Resources.Load(cLoadingPrefabPath) as GameObject;
        GameObject uiLoading = (GameObject)GameObject.Instantiate(LoadingObject);
		// The instance survives scene changes, so ClearUI has to destroy it explicitly.
		GameObject.DontDestroyOnLoad (uiLoading);
        m_LoadingUICtrl = uiLoading.GetComponent<LoadingUICtrl>();
        // Without the controller the method returns false before layout and StartLoading, and
        // SysUpdate then returns early because m_LoadingUICtrl stays null.
        if (null == m_LoadingUICtrl)
        {
            return false;
        }
        setUILoadingUI();
        m_LoadingUICtrl.StartLoading(this);
        fBeginTime = Time.time;
        return true;
    }

    /// <summary>
    /// Chooses the song by loading type: the playback song for playback, the track loader's song
    /// for rhythm, and the selected song for anything else. When a song is found it yields false
    /// each frame until the cover icon callback runs, then sets m_preLoadingFinish and yields true.
    /// With no song it finishes at once.
    /// </summary>
    public IEnumerator preLoading()
    {
        Song SongInfo = null;
        m_preLoadingFinish = false;
        if (LoadingType == ELoadingType.ELoadingSoundPlayBack)
        {
            CSoundPlayBack cSoundPlayBack = CGameRoot.GetGameSystem<CSoundPlayBack>();
            if (cSoundPlayBack)
            {
                SongInfo = cSoundPlayBack.PlayBackSong;
            }
        }
        else if (LoadingType == ELoadingType.ELoadingRhythm)
        {
            CTrackDataLoader DataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
            if (DataLoader)
            {
                SongInfo = DataLoader.Song;
            }
        }
        else
        {
            SelectSongSys cSelectSongSys = CGameRoot.GetGameSystem<SelectSongSys>();
            if (cSelectSongSys)
            {
                SongInfo = cSelectSongSys.CurrentSelectSong;
            }
        }

        if (SongInfo != null)
        {
            bool bCallBack = false;
            CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Loading, SongInfo.CoverPath, (tex) =>
                {
                    bCallBack = true;
                });
            // bCallBack is captured by the icon callback, so the loop waits only for the callback
            // to run, whatever texture it receives.
            while (!bCallBack)
            {
                yield return false;
            }
        }
        m_preLoadingFinish = true; 
        yield return true;
    }

    public override void SysUpdate()
    {
        if (null == m_LoadingUICtrl)
        {
            return;
        }

        // Progress always comes from the track loader, whatever the loading type; once LoadDone is
        // set the bar is pinned at 1.0 and the done transition fires.
        CTrackDataLoader DataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        if (DataLoader.LoadDone)
        {
            m_LoadingUICtrl.SetLoadingProgress(1.0f);
            SetLoadingDone(true);
        }
        else
        {
            float progress = DataLoader.GetLoadProgress();
            m_LoadingUICtrl.SetLoadingProgress(progress);
        }
    }

	/// <summary>
	/// Every branch reaches SoundBeginShow, and the only difference is whether a prompt appears
	/// first. The prompt shows only when the setting has not been suppressed and the platform
	/// reports no headset support. Any button other than Yes also sets IsEarphoneTips, so later
	/// sound loads skip the prompt.
	/// </summary>
	public void EarphoneTips()
	{
        SettingSys settingSys = CGameRoot.GetGameSystem<SettingSys>();
	    if (null == settingSys)
	    {
            CGameRoot.SwitchToState(EStateType.SoundBeginShow);
	        return;
	    }

	    bool isHeadsetSupported = false;

		// A status of 0 means no headset support, and any nonzero status counts as supported.
		int nStatus = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke((int)EPlatformFunctionID.IsHeadsetSupported, 0, 0, null);
		if (nStatus == 0)
		{
			isHeadsetSupported = false;
		}
		else
		{
			isHeadsetSupported = true;
		}

		if (!settingSys.IsEarphoneTips && !isHeadsetSupported)
        {
            // "确定"+"不再提示"
            CGameRoot.GetGameSystem<MessageBoxSys>().Show(EMsgBoxType.OKCancel,
                "演唱提示", "戴上耳机可以获得更好的演唱效果哦，但不同设备声音反馈可能有区别哦！", "确定", "不再提示",
                (btnType, hideByCode) =>
                {
                    if (EMsgBoxBtnType.Yes == btnType)
                    {
                        CGameRoot.SwitchToState(EStateType.SoundBeginShow);
                    }
                    else
                    {
                        settingSys.IsEarphoneTips = true;
                        CGameRoot.SwitchToState(EStateType.SoundBeginShow);
                    }
                });
        }
        else
        {
            CGameRoot.SwitchToState(EStateType.SoundBeginShow);
        }
	}

    /// <summary>
    /// Rhythm loading shows the bpm widget and uses the left anchor pair for the name and time
    /// block. Sound and playback hide the widget and use the centred pair. Other types keep the
    /// prefab's layout.
    /// </summary>
    private void setUILoadingUI() 
    {
        switch (m_LoadingType)
        {
            case ELoadingType.ELoadingRhythm:
                {
                    NGUITools.SetActive(m_LoadingUICtrl.m_bpmWidget.gameObject, true);
                    m_LoadingUICtrl.m_nameAndTime.leftAnchor = m_LoadingUICtrl.m_nameTimeLeftAnchors.leftAnchor;
                    m_LoadingUICtrl.m_nameAndTime.rightAnchor = m_LoadingUICtrl.m_nameTimeLeftAnchors.rightAnchor;
                }
                break;
            case ELoadingType.ELoadingSound:
            case ELoadingType.ELoadingSoundPlayBack:
                {
                    NGUITools.SetActive(m_LoadingUICtrl.m_bpmWidget.gameObject, false);
                    m_LoadingUICtrl.m_nameAndTime.leftAnchor = m_LoadingUICtrl.m_nameTimeCenterAnchors.leftAnchor;
                    m_LoadingUICtrl.m_nameAndTime.rightAnchor = m_LoadingUICtrl.m_nameTimeCenterAnchors.rightAnchor;
                }
                break;
        }
    }

    protected void SwitchToNextState()
    {
        // ELoadingNone and any type not listed fall through to ReturnToSelectFriend.
        switch (m_LoadingType)
        {
            case ELoadingType.ELoadingRhythm:
                CGameRoot.SwitchToState(EStateType.RhythmBeginShow);
                break;
            case ELoadingType.ELoadingSound:
                EarphoneTips();
                break;
            case ELoadingType.ELoadingSoundPlayBack:
                CGameRoot.SwitchToState(EStateType.SoundPlayBackBeginShow);
                break;
            case ELoadingType.ELoadingPaPa:
                CGameRoot.SwitchToState(EStateType.RoomPaPaBeginShow);
                break;
            default:
                ReturnToSelectFriend();
                break;
        }
    }

    // 功能：请求开始加载
    public void Load(ELoadingType LoadType)
    {
        m_LoadingType = LoadType;
        switch (LoadType)
        {
            case ELoadingType.ELoadingRhythm:
                {
                    if (CGameRoot.CurState != EStateType.RhythmLoading)
                    {
                        CGameRoot.SwitchToState(EStateType.RhythmLoading);
                    }
                }
                break;
            case ELoadingType.ELoadingSound:
                {
                    if (CGameRoot.CurState != EStateType.SoundLoading)
                    {
                        CTrackDataLoader DataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
                        DataLoader.PlaybackFlag = false;
                        CGameRoot.SwitchToState(EStateType.SoundLoading);
                    }
                }
                break;
            case ELoadingType.ELoadingSoundPlayBack:
                {
                    if(CGameRoot.CurState != EStateType.SoundLoading)
                    {
                        CTrackDataLoader DataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
                        DataLoader.PlaybackFlag = true;
                        CGameRoot.SwitchToState(EStateType.SoundLoading);
                    }
                }
                break;
            case ELoadingType.ELoadingPaPa:
                {
                    CTrackDataLoader DataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
                    DataLoader.SetSong(100073);
                    CGameRoot.SwitchToState(EStateType.RoomPaPaLoading); 
                }
                break;
            default:
                break;
        }
    }

    // <summary> Return to Choose Friend. </summary>
    public void ReturnToSelectFriend()
    {
        // Playback leaves through CSoundPlayBack.EndPlayBack rather than switching to
        // SelectFriends directly.
        if (m_LoadingType == ELoadingType.ELoadingSoundPlayBack)
        {
            CGameRoot.GetGameSystem<CSoundPlayBack>().EndPlayBack();
        }
        else
        {
            CGameRoot.SwitchToState(EStateType.SelectFriends);
        }
    }

    private void ClearUI()
    {
        // Releases the texture before destroying the object, and the null afterwards makes a
        // repeated call do nothing.
        if (null != m_LoadingUICtrl)
        {
            m_LoadingUICtrl.ReleaseTexture();
            GameObject.Destroy(m_LoadingUICtrl.gameObject);
            m_LoadingUICtrl = null;
        }
    }

    /// <summary>
    /// Undoes what Load and SysEnter set up, re-arming SetLoadingDone for the next load.
    /// </summary>
    public override void SysLastLeave()
    {
        m_LoadingType = ELoadingType.ELoadingNone;
        ClearUI();
        SetLoadingDone(false);
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.Loading);
    }       
}
