/*
 * Runs the client side of a rhythm stage while it is active. It builds the rhythm UI on enter,
 * refreshes HP, progress, score and floor condition from the gaming core, drives show-time
 * sections and their countdown, and reacts to pause, death and track end events. mStarted, set
 * only when the UI reports the rhythm has started, gates the pause paths, and mIsDead keeps the
 * pause menu hidden while a death is handled. In the Game configuration a death runs a coroutine
 * that asks the server whether a revive is allowed and what it costs. It then waits for the
 * player's choice and either revives and resumes or returns to floor selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CRhythmGaming : CGameSystem
{
    /// <summary>
    /// Frame counter used to spread UI refreshes across frames instead of doing all of them every
    /// update.
    /// </summary>
    private int mUpdateCounter = 0;

    #region 属性

    public CRhythmUICtrl mUICtrl;

    /// <summary>
    /// False until the UI's OnRhythmStart fires; pause events before that are ignored.
    /// </summary>
    private bool mStarted;

    /// <summary>
    /// True from death until a successful revive; while set, pausing still freezes time but does
    /// not open the pause menu, leaving the revive dialogs in front.
    /// </summary>
    private bool mIsDead;

    #endregion

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData((int)ESysEvent.GamePause, OnGamePause),
            new SEventData((int)ESysEvent.AwakeFromPauseStart, OnAwakeFromPauseStart),
            new SEventData((int)ESysEvent.RhythmDead, OnRhythmDead),
            new SEventData((int)ESysEvent.RhythmTrackEnd, OnRhythmTrackEnd),
            new SEventData((int)ESysEvent.ExitMsgBoxShow, OnExitMsgBoxShow),
        };
    }

    /// <summary>
    /// Opening the exit box pauses the same way OnGamePause does, including the rhythm log; it
    /// returns false in every case.
    /// </summary>
    private bool OnExitMsgBoxShow(IEvent evt)
    {
        if (SysEnabled)
        {
            if (mStarted)
            {
                if (mUICtrl != null)
                {
                    if (!mIsDead)
                    {
                        mUICtrl.ShowPauseMenu();
                    }
                    mUICtrl.OnGamePause();
                }
                DoPause();
                var rLog = CGameRoot.GetGameSystem<CRhythmLog>();
                if (rLog != null) rLog.Pause();
            }
        }

        return false;
    }

    /// <summary>
    /// Track end moves to the net summary state; this is the only handler here that returns true,
    /// and only while the system is enabled.
    /// </summary>
    private bool OnRhythmTrackEnd(IEvent evt)
    {
        if (SysEnabled)
        {
            CGameRoot.SwitchToState(EStateType.RhythmSumNet);
            return true;
        }
        return false;
    }

    private bool OnRhythmDead(IEvent evt)
    {
        if (SysEnabled)
        {
            Dead();

            return false;
        }
        return false;
    }

    /// <summary>
    /// Same as OnGamePause except that the rhythm log is not paused.
    /// </summary>
    private bool OnAwakeFromPauseStart(IEvent evt)
    {
        if (SysEnabled)
        {
            if (mStarted)
            {
                if (mUICtrl != null)
                {
                    if (!mIsDead)
                    {
                        mUICtrl.ShowPauseMenu();
                    }
                    mUICtrl.OnGamePause();
                }
                DoPause();
            }
        }

        return false;
    }

    private bool OnGamePause(IEvent evt)
    {
        if (SysEnabled)
        {
            if (mStarted)
            {
                if (mUICtrl != null)
                {
                    if (!mIsDead)
                    {
                        mUICtrl.ShowPauseMenu();
                    }
                    mUICtrl.OnGamePause();
                }
                DoPause();
                var rLog = CGameRoot.GetGameSystem<CRhythmLog>();
                if (rLog != null) rLog.Pause();
            }
        }

        return false;
    }

    /// <summary>
    /// Resets both flags before the UI is built, so a new stage never inherits death or started
    /// state from the last one.
    /// </summary>
    public override bool SysEnter()
    {
        mIsDead = false;
        mStarted = false;

        InitialUI();

        return false;
    }

    public override void SysLeave()
    {
        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            UnityEngine.Object.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // Runs after the UI is destroyed, so its textures and prefab instance can be freed.
        Resources.UnloadUnusedAssets();
    }

    public override void SysUpdate()
    {
        mUpdateCounter++;
        var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        UpdateShowTime();

        // Each refresh has its own remainder so they land on different frames. Live, progress and
        // score each update once every 30 frames, and the floor condition once every 60. HP is
        // divided by 10000, so an HP of 7500 shows as 0.75.
        if (mUICtrl != null && mUpdateCounter % 30 == 0)
        {
            mUICtrl.SetLive(gamingCore.HP / 10000f);
        }

        if (mUpdateCounter % 30 == 1)
        {
            var prog = gamingCore.GetCurTimeProg();
            mUICtrl.SetProg(prog);
        }

        if (mUpdateCounter % 30 == 2)
        {
            mUICtrl.SetScore(gamingCore.Score);
        }

        if (mUpdateCounter % 60 == 3)
        {
            UpdateFloorCondi();
        }
    }

    private void UpdateShowTime()
    {
        var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        var trackInfo = CGameRoot.GetGameSystem<CTrackInfoSys>();
        // Passes the core's current note time so the track info can fire the section start and end
        // callbacks below.
        trackInfo.CheckSectionNotify(gamingCore.CurNoteTime, OnSectionNotify, OnSectionEndNotify);
    }

    public void OnSectionNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        if (mUICtrl != null)
        {
            // Show time begins only on the callback with zero beats left: the board is hidden, the
            // UI enters show time and a ShowTimeBegin trigger is raised.
            if (sectionType == ESectionType.ShowTime && preBeatNum == 0)
            {
                gamingCore.HideBoard();

                mUICtrl.StartShowTime();

                CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeBegin, 0, false, 0, null));
            }
        }
    }

    public void OnSectionEndNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        if (mUICtrl != null)
        {
            // Ending show time counts down over the last beats. At 3 the board returns and the
            // countdown shows 3, then it shows 2 and 1. At 0 show time ends and ShowTimeEnd is
            // raised.
            if (sectionType == ESectionType.ShowTime)
            {
                if (preBeatNum == 3)
                {
                    gamingCore.ShowBoard();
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
                    CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeEnd, 0, false, 0, null));
                }
            }
        }
    }

    private void InitialUI()
    {
        // Loads and instantiates the rhythm UI prefab; the pause menu starts hidden and appears
        // only through the pause paths.
        GameObject uiPrefab = (GameObject)Resources.Load("UI/RhythmUI/RhythmUIPrefab", typeof(GameObject));
        mUICtrl = ((GameObject)GameObject.Instantiate(uiPrefab)).GetComponent<CRhythmUICtrl>();
        mUICtrl.gameObject.SetActive(true);
        mUICtrl.Initial();
        mUICtrl.PauseMenu.gameObject.SetActive(false);

        mUICtrl.OnRhythmStart = delegate()
        {
            // Only the Game configuration resets the clock to zero and starts it; in other
            // configurations the clock is left as it is.
            if(CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                var timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
                timeMgr.CurTime = 0;
                timeMgr.Play();
            }

            var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();
            gamingCore.ShowBoard();

            mStarted = true;
        };

        if (CGameRoot.ConfigType == EGameRootCfgType.Game)
        {
            var songFriends = CGameRoot.GetGameSystem<CTrackDataLoader>();

            mUICtrl.SetSongName(songFriends.Song.songName);
        }

        // The UI pause button also requires mStarted, but unlike the event handlers it always
        // shows the menu.
        mUICtrl.OnPause = delegate()
        {
            if (mStarted)
            {
                mUICtrl.ShowPauseMenu();
                DoPause();

                var rLog = CGameRoot.GetGameSystem<CRhythmLog>();
                if (rLog != null) rLog.Pause();
            }
        };

        // Continuing resumes play through the gaming core, and the rhythm log resumes with it.
        mUICtrl.OnContinue = delegate()
        {
            var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();
            gamingCore.DoPlay();

            var rLog = CGameRoot.GetGameSystem<CRhythmLog>();
            if (rLog != null) rLog.Resume();
        };

        mUICtrl.OnRestart = delegate()
        {
            Restart();
        };

        mUICtrl.OnReSelectSong = delegate()
        {
            CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
        };
    }

    private void DoPause()
    {
        var timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        timeMgr.Pause();
    }

    private void DoContinue()
    {
        mUICtrl.ContinueCountDown();
    }

    private void Restart()
    {
        var playStart = CGameRoot.GetGameSystem<CPlayStartNet>();
        // A failed restart returns the player to floor selection; on success the start flow
        // reloads the stage.
        playStart.RhythmRestart(delegate(bool success)
        {
            if (!success)
            {
                CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
            }
        });
    }

    private void Dead()
    {
        mIsDead = true;
        // The revive flow runs only in the Game configuration; elsewhere the player stays flagged
        // dead.
        if(CGameRoot.ConfigType == EGameRootCfgType.Game)
        {
            StartCoroutine(DoReviveCo());
        }
    }

    private IEnumerator DoReviveCo()
    {
        // Time and the log are paused first so the stage stands still while the server is asked.
        DoPause();
        var rLog = CGameRoot.GetGameSystem<CRhythmLog>();
        if (rLog != null) rLog.Pause();

        var floorSys = CGameRoot.GetGameSystem<CRhythmFloorSys>();
        var msg = new csproto.CSMsgReqBody();

        //请求复活倒计时的接口
        msg.construct(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE_INFO);
        msg.stRhythmFloorReliveInfo.wFloorID = (ushort)floorSys.CurPlayingFloorId;

        var reliveInfo = (csproto.CSResRhythmFloorReliveInfo)null;
        var receive = false;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE_INFO, msg,
        csproto.csprotoMacros.CS_RES_RHYTHM_FLOOR_RELIVE_INFO, (bool success, CNetSysEvent netEvt1) =>
        {
            receive = true;

            if (success)
            {
                reliveInfo = netEvt1.mMsg.stBody.stRhythmFloorReliveInfo;
            }
        });
        // Polls once per frame until the callback sets receive, turning the callback request into
        // sequential coroutine steps.
        while (!receive)
        {
            yield return null;
        }

        // A failed send leaves reliveInfo null, and a server error is reported by RemindNetResult;
        // either way the coroutine ends here without showing a dialog.
        if (reliveInfo == null)
        {
            yield break;
        }

        if (CGameSystem.RemindNetResult(reliveInfo.iResult))
        {
            yield break;
        }

        var select = false;
        var selectYes = false;

        // A zero or negative bCanRelive shows the notice with only a cancel button, which counts
        // as declining.
        if (reliveInfo.bCanRelive <= 0)
        {
            mUICtrl.NoReliveNotify.SetActive(true);
            mUICtrl.Btn_NoReliveCancel.onClick = (GameObject obj) =>
            {
                select = true;
                selectYes = false;
                mUICtrl.NoReliveNotify.SetActive(false);
            };
        }
        else
        {
            int reliveCost = reliveInfo.iDiamond;
            // Shows the diamond cost, so a cost of 30 reads X30.
            mUICtrl.Label_ReliveCnt.text = string.Format("X{0}", reliveCost);
            mUICtrl.ReliveNotify.gameObject.SetActive(true);
            mUICtrl.Btn_ReliveCancel.onClick = (GameObject obj) =>
            {
                select = true;
                selectYes = false;
                mUICtrl.ReliveNotify.SetActive(false);
            };
            mUICtrl.Btn_ReliveOK.onClick = (GameObject obj) =>
            {
                select = true;
                selectYes = true;
                mUICtrl.ReliveNotify.SetActive(false);
            };
        }

        // Waits a frame at a time until one of the buttons sets select.
        while (!select)
        {
            yield return null;
        }

        if (selectYes)
        {
            var reliveMsg = new csproto.CSMsgReqBody();
            reliveMsg.construct(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE);
            reliveMsg.stRhythmFloorRelive.wFloorID = (ushort)floorSys.CurPlayingFloorId;
            CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_RHYTHM_FLOOR_RELIVE, reliveMsg,
            csproto.csprotoMacros.CS_RES_RHYTHM_FLOOR_RELIVE, (bool success, CNetSysEvent netEvt1) =>
            {
                receive = true;
                
                if (success)
                {
                    var resbody = netEvt1.mMsg.stBody.stRhythmFloorRelive;
                    // On a server error the revive is dropped and nothing else changes.
                    if (CGameSystem.RemindNetResult(resbody.iResult))
                    {
                        return;
                    }

                    var gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();
                    // After the core revives, clearing mIsDead lets later pauses show the menu
                    // again, and DoContinue starts the UI's continue countdown.
                    gamingCore.Relive();

                    mIsDead = false;
                    DoContinue();
                }
            });
        }
        else
        {
            // Declining, including the no-revive case, returns to floor selection.
            CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
        }
    }

    public void UpdateFloorCondi()
    {
        var floorSys = CGameRoot.GetGameSystem<CRhythmFloorSys>();
        // Shows the floor system's current condition text; SysUpdate calls this every 60 frames.
        mUICtrl.FloorCondi.text = floorSys.GetCurTraceCondiStr();
    }
}
