/*
 * Two game systems run the in-play screen of a room match, one for the PaPa mode and one for the
 * rhythm mode; they differ mainly in which log and gameplay core they use. On enter, each starts
 * its log, instantiates the room gaming UI prefab and registers the UI's rank and waiting
 * callbacks with CRoomSyncNet. Each frame it pushes progress and score to the UI, and pause and
 * resume events stop and restart the time manager and the log. On leave it unregisters the
 * callbacks, destroys the UI and unloads unused assets. The rhythm system also drives show-time
 * sections, hiding the board and counting down 3, 2, 1 before a section ends.
 */
using UnityEngine;
using csproto;

public class CRoomBrivoTixSys : CGameSystem
{
    /// <summary>
    /// Null before SysEnter and after SysLeave; SysUpdate skips its work while it is null.
    /// </summary>
    public RoomGamingUICtrl mUICtrl;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData((int)ESysEvent.GamePause, OnGamePause),
            new SEventData((int)ESysEvent.AwakeFromPauseEnd, OnAwakeFromPauseEnd),
        };
    }
    bool OnAwakeFromPauseEnd(IEvent evt)
    {
        if( SysEnabled )
        {
            CPaPaLog log = CGameRoot.GetGameSystem<CPaPaLog>();
            if (log != null)
            {
                log.Resume();
            }

            CTimeMgr tm = CGameRoot.GetGameSystem<CTimeMgr>();
            tm.Pause();
            // The clock is stopped before the time is written back and then started again, so play
            // continues from the time it held.
            tm.CurTime = tm.CurTime;//设置当前时间
            tm.Play();
        }
        return false;
    }

    /// <summary>
    /// Like the rhythm variant, this pause handler pauses the time manager as well as the log.
    /// </summary>
    bool OnGamePause(IEvent evt)
    {
        if (SysEnabled)
        {
            CPaPaLog log = CGameRoot.GetGameSystem<CPaPaLog>();
            if (log != null)
            {
                log.Pause();
            }
            CTimeMgr tm = CGameRoot.GetGameSystem<CTimeMgr>();
            tm.Pause();
        }
        return false;
    }

    /// <summary>
    /// The timer is not started here; it starts when the UI's start countdown finishes (see
    /// InitialUI).
    /// </summary>
    public override bool SysEnter()
    {
        CPaPaLog log = CGameRoot.GetGameSystem<CPaPaLog>();
        if (log != null)
        {
            log.BeginPaPa();
        }
        InitialUI();

        return false;
    }

    public override void SysLeave()
    {
        if( mUICtrl != null )
        {
            // Restores the scene view, then unregisters both sync events. Unregistering is by
            // event key, so it removes whatever handler is registered, not only this system's.
            mUICtrl.ShowScene(true);
            CRoomSyncNet roomSyncSys = CGameRoot.GetGameSystem<CRoomSyncNet>();
            roomSyncSys.UnRegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifySync);
            roomSyncSys.UnRegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifyWaitingForOther);
            mUICtrl.ReleaseTexture();
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // 防止出现奇怪的白色屏幕, 实测发现可以为每次初始化game场景前调用有效
        Resources.UnloadUnusedAssets();
    }
    
    public override void SysUpdate()
    {
        if (mUICtrl == null)
            return;

        //update process
        CBrivoTixCore paPaSys = CGameRoot.GetGameSystem<CBrivoTixCore>();
        // Progress comes from the PaPa core and is passed straight to the UI each frame.
        float fpercent = paPaSys.GetCurTimeProg();
        mUICtrl.SetProg(fpercent);
        mUICtrl.SetScore(paPaSys.Score);
    }

    /// <summary>
    /// Overridable source of the song whose name the UI shows; by default it is the room's selected
    /// song.
    /// </summary>
    virtual protected Song GetSongInfo()
    {
        return CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo.CurSelectedSong;
    }

    void InitialUI()
    {
        GameObject uiPrefab = (GameObject)Resources.Load("UI/RoomMode/RoomGaming/RoomGamingUI", typeof(GameObject));
        mUICtrl = ((GameObject)GameObject.Instantiate(uiPrefab)).GetComponent<RoomGamingUICtrl>();
        mUICtrl.gameObject.SetActive(true);
        mUICtrl.Initial();
        // Only the Game configuration resets the clock to 0 and starts it when the countdown ends;
        // in other configurations this callback does nothing.
        mUICtrl.OnStartCountDownFinish = () => {
            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                CGameRoot.GetGameSystem<CTimeMgr>().CurTime = 0;
                CGameRoot.GetGameSystem<CTimeMgr>().Play();
            }
        };

        if (CGameRoot.ConfigType == EGameRootCfgType.Game)
        {
            Song song = GetSongInfo();
            mUICtrl.SetSongName(song.songName);
        }
        // Called with null to draw the initial ranking before any sync event arrives.
        mUICtrl.UpdateRank(null);

        CRoomSyncNet roomSyncSys = CGameRoot.GetGameSystem<CRoomSyncNet>();
        // The UI methods fit SyncDelegate's single object parameter. Because CRoomSyncNet keeps
        // one handler per event, this replaces any handler registered earlier.
        roomSyncSys.RegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifySync, mUICtrl.UpdateRank);
        roomSyncSys.RegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifyWaitingForOther, mUICtrl.ShowWaitingOther);
    }
}

/// <summary>
/// Same lifecycle as CRoomBrivoTixSys, but using the rhythm log and CRhythmGamingCore, plus
/// show-time handling driven from SysUpdate.
/// </summary>
public class CRoomRhythmGamingSys : CGameSystem
{
    public RoomGamingUICtrl mUICtrl;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData((int)ESysEvent.GamePause, OnGamePause),
            new SEventData((int)ESysEvent.AwakeFromPauseEnd, OnAwakeFromPauseEnd),
        };
    }
    bool OnAwakeFromPauseEnd(IEvent evt)
    {
        if (SysEnabled)
        {
            CRhythmLog log = CGameRoot.GetGameSystem<CRhythmLog>();
            if (log != null)
            {
                log.Resume();
            }

            CTimeMgr tm = CGameRoot.GetGameSystem<CTimeMgr>();
            tm.Pause();
            // Same stop, write back, restart order as the PaPa system.
            tm.CurTime = tm.CurTime;//设置当前时间
            tm.Play();
        }
        return false;
    }

    /// <summary>
    /// Like the PaPa variant, this handler pauses the time manager as well as the log.
    /// </summary>
    bool OnGamePause(IEvent evt)
    {
        if (SysEnabled)
        {
            CRhythmLog log = CGameRoot.GetGameSystem<CRhythmLog>();
            if (log != null)
            {
                log.Pause();
            }
            CTimeMgr tm = CGameRoot.GetGameSystem<CTimeMgr>();
            tm.Pause();
        }
        return false;
    }

    public override bool SysEnter()
    {
        CRhythmLog log = CGameRoot.GetGameSystem<CRhythmLog>();
        if (log != null)
        {
            log.BeginRhythm();
        }
        InitialUI();

        return false;
    }

    public override void SysLeave()
    {
        if (mUICtrl != null)
        {
            mUICtrl.ShowScene(true);
            CRoomSyncNet roomSyncSys = CGameRoot.GetGameSystem<CRoomSyncNet>();
            roomSyncSys.UnRegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifySync);
            roomSyncSys.UnRegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifyWaitingForOther);
            mUICtrl.ReleaseTexture();
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // 防止出现奇怪的白色屏幕, 实测发现可以为每次初始化game场景前调用有效
        Resources.UnloadUnusedAssets();
    }

    public override void SysUpdate()
    {
        if (mUICtrl == null)
            return;

        //update process
        CRhythmGamingCore rhythmSys = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        float fpercent = rhythmSys.GetCurTimeProg();
        mUICtrl.SetProg(fpercent);
        mUICtrl.SetScore(rhythmSys.Score);

        // Show-time sections are checked every frame, after the progress and score update.
        UpdateShowTime();
    }

    private void UpdateShowTime()
    {
        CRhythmGamingCore rhythmSys = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        CTrackInfoSys trackInfoSys = CGameRoot.GetGameSystem<CTrackInfoSys>();
        // Passes the current note time so CTrackInfoSys can call back the section begin and end
        // handlers below.
        trackInfoSys.CheckSectionNotify(rhythmSys.CurNoteTime, OnSectionNotify, OnSectionEndNotify);
    }
    /// <summary>
    /// Starts show time only for a ShowTime section with preBeatNum 0: the board is hidden, the UI
    /// switches over and ShowTimeBegin is raised.
    /// </summary>
    public void OnSectionNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        CRhythmGamingCore rhythmSys = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        if (mUICtrl != null && sectionType == ESectionType.ShowTime && preBeatNum == 0)
        {
            rhythmSys.HideBoard();
            mUICtrl.StartShowTime();
            CGameSystem.EventMgr.TriggerEvent( new CTriggerEvent(ETriggerEvent.ShowTimeBegin) );
        }
    }
    /// <summary>
    /// Counts down the beats before a ShowTime section ends. preBeatNum 3 brings the board back and
    /// shows 3, then 2 and 1 show their numbers, and 0 ends show time and raises ShowTimeEnd; other
    /// values are ignored.
    /// </summary>
    public void OnSectionEndNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        CRhythmGamingCore rhythmSys = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        if (mUICtrl != null && sectionType == ESectionType.ShowTime)
        {
            if (preBeatNum == 3)
            {
                rhythmSys.ShowBoard();
                mUICtrl.ShowCountDown(3);
            }
            else if (preBeatNum == 2)
            {
                mUICtrl.ShowCountDown(2);
            }
            else if (preBeatNum == 1)
            {
                mUICtrl.ShowCountDown(1);
            }
            else if (preBeatNum == 0)
            {
                mUICtrl.EndShowTime();
                CGameSystem.EventMgr.TriggerEvent( new CTriggerEvent(ETriggerEvent.ShowTimeEnd) );
            }
        }
    }
    virtual protected Song GetSongInfo()
    {
        return CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo.CurSelectedSong;
    }

    void InitialUI()
    {
        GameObject uiPrefab = (GameObject)Resources.Load("UI/RoomMode/RoomGaming/RoomGamingUI", typeof(GameObject));
        mUICtrl = ((GameObject)GameObject.Instantiate(uiPrefab)).GetComponent<RoomGamingUICtrl>();
        mUICtrl.gameObject.SetActive(true);
        mUICtrl.Initial();
        mUICtrl.OnStartCountDownFinish = () =>
        {
            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                CGameRoot.GetGameSystem<CTimeMgr>().CurTime = 0;
                CGameRoot.GetGameSystem<CTimeMgr>().Play();
            }

            // Unlike the PaPa system, the board is shown when the countdown ends in every
            // configuration.
            CRhythmGamingCore rhythmSys = CGameRoot.GetGameSystem<CRhythmGamingCore>();
            rhythmSys.ShowBoard();
        };

        if (CGameRoot.ConfigType == EGameRootCfgType.Game)
        {
            Song song = GetSongInfo();
            mUICtrl.SetSongName(song.songName);
        }
        mUICtrl.UpdateRank(null);

        CRoomSyncNet roomSyncSys = CGameRoot.GetGameSystem<CRoomSyncNet>();
        roomSyncSys.RegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifySync, mUICtrl.UpdateRank);
        roomSyncSys.RegisterSyncEventHandler(CRoomSyncNet.ESyncEvent.ENotifyWaitingForOther, mUICtrl.ShowWaitingOther);
    }

    /// <summary>
    /// Index-driven show-time steps: 1 starts show time, 2 brings the board back, 2 to 4 show the
    /// countdown 5 - idx (2 gives 3, 3 gives 2, 4 gives 1), and 5 ends it. So idx 2 performs two
    /// steps.
    /// </summary>
    public void ShowTimeNotify(int idx)
    {
        if (mUICtrl == null)
            return;

        CRhythmGamingCore rhythmSys = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        if (1 == idx)
        {
            rhythmSys.HideBoard();
            mUICtrl.StartShowTime();
            CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeBegin));
        }

        if (2 == idx)
        {
            rhythmSys.ShowBoard();
        }

        if (idx >= 2 && idx <= 4)
        {
            mUICtrl.ShowCountDown(5 - idx);
        }

        if (5 == idx)
        {
            mUICtrl.EndShowTime();
            CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeEnd));
        } 
    }
}
