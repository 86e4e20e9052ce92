/*
 * Drives the network side of a room match. While the track runs, SysUpdate copies the local score
 * and hit counts into mRoomSyncInfo each frame and reports them to the server every few seconds.
 * It also feeds the same data to CRoomGamingActorMgr for the local player, and server sync notices
 * update the other players the same way. A track end or death event sends a guaranteed final score
 * report and stops the periodic sync. The server's end-score notice then switches to the summary
 * state for the current hit mode. UI code learns of changes only through the single handler
 * registered per ESyncEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using csproto;

/// <summary>
/// 房间模式的游戏本体
/// </summary>
public class CRoomSyncNet : CGameSystem
{
    public enum ESyncEvent
    {
        ENotifySync,
        ENotifyWaitingForOther
    }
    public delegate void SyncDelegate(object param1);

    /// <summary>
    /// Seconds between the periodic sync reports sent from SysUpdate.
    /// </summary>
    const float s_fSyncTick = 3.0f;
    /// <summary>
    /// Time.time of the last report. Starting at 0 means the first report goes out once Time.time
    /// passes the tick.
    /// </summary>
    float mLastSyncTime = 0.0f;
    /// <summary>
    /// One handler per event: registering again replaces the previous one, and SysLeave clears them
    /// all.
    /// </summary>
    Dictionary<ESyncEvent, SyncDelegate> mNotifySyncHanderDict = new Dictionary<ESyncEvent, SyncDelegate>();
    CSRoomSyncInfo mRoomSyncInfo = new CSRoomSyncInfo();              //当前的游戏情况,每3秒钟要向服务器提交游戏情况信息 
    CSNotifyRoomGameEndScore mRoomGameEndScore = null;                //当整局游戏结束的时候用来通知客户端的当前的游戏所获得得分

    VoidDelegate mNotifyWaitngForOther = null;
    /// <summary>
    /// Set when the track ends; it stops SysUpdate from refreshing and reporting sync info.
    /// </summary>
    bool mIsTrackEnd = false;
    /// <summary>
    /// When no end-score notice has arrived yet, falls back to a one-entry result carrying only the
    /// local player's id, so this getter never returns null.
    /// </summary>
    public CSNotifyRoomGameEndScore RoomGameEndScore
    {
        get
        {
            if (mRoomGameEndScore == null)
            {
                mRoomGameEndScore = new CSNotifyRoomGameEndScore();
                mRoomGameEndScore.bCount = 1;
                mRoomGameEndScore.astRoomGameEndScore[0].ullPlayerGuid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            }
            return mRoomGameEndScore;
        }
    }
    /// <summary>
    /// Read from RoomSelectSongSys on each access rather than cached.
    /// </summary>
    private RoomSelectSongSys.EHiteMode HitMode
    {
        get
        {
            RoomSelectSongSys.RoomGameInfo roomData = CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo;
            return roomData.HitMode;
        }
    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData(csprotoMacros.CS_NOTIFY_ROOMGAME_SYNCINFO , NetResponse_NotifyRoomGameSyncInfo ),
            new SEventData(csprotoMacros.CS_NOTIFY_ROOMGAME_END_SCORE , NetResponse_NotifyRoomGameEndScore ),
            new SEventData(csprotoMacros.CS_RES_NEW_NOTIFY_PLAYER_CHG , NetResponse_NotifyPlayerChg ),
            new SEventData(csprotoMacros.CS_RES_REPORT_ROOMGAME_SYNCINFO , NetResReportRoomGameSyncInfo ),
            new SEventData(csprotoMacros.CS_NOTIFY_PLAYER_PAUSE_OR_RESUME,NetNotifPlayerPauseOrResum),
            new SEventData((int)ESysEvent.RhythmTrackEnd , OnTrackEnd ),
            new SEventData((int)ESysEvent.PaPaTrackEnd , OnTrackEnd ),
            new SEventData((int)ESysEvent.RhythmDead , OnTrackEnd ),//游戏中断,会直接跳去结算
            new SEventData((int)ESysEvent.PaPaDead , OnTrackEnd ),
            new SEventData((int)ESysEvent.NetDisconnected, OnNetDisConnected),
            new SEventData((int)ESysEvent.GamePause, OnGamePause),
            new SEventData((int)ESysEvent.AwakeFromPauseEnd, OnawakeFromPauseEnd),
        };
    }

    bool OnGamePause(IEvent evt)
    {
        if (SysEnabled)
        {
            NetRequest_PauseGame(true);
        }
        return false;
    }
    bool OnawakeFromPauseEnd(IEvent evt)
    {
        if (SysEnabled)
        {
           NetRequest_PauseGame(false);
        }
        return false;
    }
    /// <summary>
    /// chState is 0 to pause and 1 to resume. NetNotifPlayerPauseOrResum reads the same encoding
    /// from other players' notices.
    /// </summary>
    void NetRequest_PauseGame(bool bPause)
    {
        CSMsgReqBody msgreq = new CSMsgReqBody();
        msgreq.construct(csprotoMacros.CS_REQ_PAUSE_OR_RESUME_ROOM_GAME);
        msgreq.stPauseOrResumeRoomGame.chState = bPause ? (sbyte)0 : (sbyte)1;
        CGameSystem.NetSys.SendMsg(msgreq, csprotoMacros.CS_REQ_PAUSE_OR_RESUME_ROOM_GAME);
    }


    bool NetNotifPlayerPauseOrResum(IEvent evt)
    {
        CNetSysEvent evtnet = evt as CNetSysEvent;
        if(evtnet != null)
        {
            // The paused account and its state are forwarded to the actor manager, which applies
            // them to that player.
            bool bPause = evtnet.mMsg.stBody.stNotifyPauseOrResumeRoomGame.chState == 0;
            CRoomGamingActorMgr actorMgr = CGameRoot.GetGameSystem<CRoomGamingActorMgr>();
            actorMgr.NotifyGamePaused(evtnet.mMsg.stBody.stNotifyPauseOrResumeRoomGame.ullAccountGid ,bPause);
        }
        return false;
    }

    bool OnNetDisConnected(IEvent evt)
    {
        if (SysEnabled)
        {
            CSystemEvent evtsys = evt as CSystemEvent;
            if (evtsys != null)
            {
                // Only a drop of the main connection shows the dialog, and only when a message box
                // exists. Confirming it switches the game to the login state.
                ENetConnectType nettype = (ENetConnectType)(int)evtsys.GetParam1();
                if (nettype == ENetConnectType.MainConnection && CGameSystem.msgBox)
                {
                    CGameSystem.msgBox.ShowOK("提示", "与服务器断开连接，请重新登录！",
                        (EMsgBoxBtnType btnType, bool hideByCode) =>
                        {
                            CGameRoot.SwitchToState(EStateType.Login);
                        });
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Both modes' track-end and death events lead here. The final score report is sent first, and
    /// then mIsTrackEnd freezes the per-frame sync.
    /// </summary>
    bool OnTrackEnd(IEvent evt)
    {
        Debug.Log("On Track end");
        if (!SysEnabled)
            return false;
        //此时要向服务器提交最终的游戏结算信息
        NetRequest_ReportRoomGameEndScore();

        mIsTrackEnd = true;
        return true;
    }

    /// <summary>
    /// 网络消息上报当前的游戏信息
    /// </summary>
    void NetRequest_ReportRoomGameSyncInfo()
    {
        CSMsgReqBody msgreq = new CSMsgReqBody();
        msgreq.construct(csprotoMacros.CS_REQ_REPORT_ROOMGAME_SYNCINFO);
        // Sends the current contents of mRoomSyncInfo, which SysUpdate refreshes every frame
        // before calling this.
        msgreq.stReqRoomSyncInfo.stRoomSyncInfo = mRoomSyncInfo;
        CGameSystem.NetSys.SendMsg(msgreq, csprotoMacros.CS_REQ_REPORT_ROOMGAME_SYNCINFO);
    }
    /// <summary>
    /// 服务器通知当前所有的游戏玩家的信息
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    bool NetResponse_NotifyRoomGameSyncInfo(IEvent evt)
    {
        // Set when the actor manager reports a change for any listed player, so the UI is notified
        // once per message rather than once per player.
        bool bcangetsynedinfo = false;
        CNetSysEvent netmsg = evt as CNetSysEvent;
        if (netmsg != null)
        {
            CRoomGamingActorMgr playermgr = CGameRoot.GetGameSystem<CRoomGamingActorMgr>();
            // Only the first bCount entries of astSyncInfo are read.
            for (int i = 0; i < netmsg.mMsg.stBody.stRoomSyncInfo.bCount; i++)
            {
                CSPlayerRoomSyncInfo player = netmsg.mMsg.stBody.stRoomSyncInfo.astSyncInfo[i];
                if (playermgr.NotifyRoomGameSyncInfo(player.ullPlayerGuid, player.stRoomSyncInfo))
                {
                    bcangetsynedinfo = true;
                }
            }
        }

        //仅仅通知UI进行刷新，不能修改演员数据,演员只跟随演奏
        if (bcangetsynedinfo) NotifySync(ESyncEvent.ENotifySync,null);
        return false;
    }
    /// <summary>
    /// 当客户端游戏演奏完毕，服务器回复了消息通知
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    bool NetResponse_NotifyRoomGameEndScore(IEvent evt)
    {
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.RoomGaming, "NotifyRoomGameEndScore");
        CNetSysEvent netmsg = evt as CNetSysEvent;
        if (netmsg != null)
        {
            // Stores the server's result for the summary screen (see RoomGameEndScore), then picks
            // the summary state from the hit mode. Rhythm mode goes to the rhythm summary; every
            // other mode goes to the PaPa summary.
            mRoomGameEndScore = netmsg.mMsg.stBody.stRoomGameEndScore;
            if (HitMode == RoomSelectSongSys.EHiteMode.ERhythmMode)
            {
                CGameRoot.SwitchToState(EStateType.RoomRhythmSummarize);
            }
            else
            {
                CGameRoot.SwitchToState(EStateType.RoomPaPaSum);
            }
        }

        return false;
    }
    /// <summary>
    /// Maps an evaluation to the grade value sent to the server: D through SSS rise in steps of
    /// 1000, from 31000 to 37000. Any other value throws.
    /// </summary>
    public static ushort GetServerGradeByEval(ERhythmEvalType evalType)
    {
        switch (evalType)
        {
            case ERhythmEvalType.A:
                return 34000;
            case ERhythmEvalType.B:
                return 33000;
            case ERhythmEvalType.C:
                return 32000;
            case ERhythmEvalType.D:
                return 31000;
            case ERhythmEvalType.S:
                return 35000;
            case ERhythmEvalType.SS:
                return 36000;
            case ERhythmEvalType.SSS:
                return 37000;
            default:
                throw new Exception();
        }
    }
    /// <summary>
    /// Same mapping for the PaPa evaluation enum.
    /// </summary>
    public static ushort GetServerGradeByEval(EPaPaEvalType evalType)
    {
        switch (evalType)
        {
            case EPaPaEvalType.A:
                return 34000;
            case EPaPaEvalType.B:
                return 33000;
            case EPaPaEvalType.C:
                return 32000;
            case EPaPaEvalType.D:
                return 31000;
            case EPaPaEvalType.S:
                return 35000;
            case EPaPaEvalType.SS:
                return 36000;
            case EPaPaEvalType.SSS:
                return 37000;
            default:
                throw new Exception();
        }
    }
    /// <summary>
    /// 结算的时候要向服务器提交成绩！
    /// </summary>
    void NetRequest_ReportRoomGameEndScore()
    {
        // Refreshes the counts first so the report carries the final values. The refresh only
        // happens in a room play state; otherwise the last stored values are sent.
        UpdateRoomSyncInfo();
        CSMsgReqBody msgreq = new CSMsgReqBody();
        msgreq.construct(csprotoMacros.CS_REQ_REPORT_ROOMGAME_END_SCORE);
        msgreq.stRoomGameEndScore.iScore = (int)mRoomSyncInfo.iGameScore;
        msgreq.stRoomGameEndScore.nGood = (short)mRoomSyncInfo.nGood;
        msgreq.stRoomGameEndScore.nGreat = (short)mRoomSyncInfo.nGreat;
        msgreq.stRoomGameEndScore.nMiss = (short)mRoomSyncInfo.nMiss;
        msgreq.stRoomGameEndScore.nPerfect = (short)mRoomSyncInfo.nPerfect;

        // Grade and max combo come from the core of the active hit mode. That mode's log system,
        // if present, gets the request before it is sent.
        if (HitMode == RoomSelectSongSys.EHiteMode.ERhythmMode)
        {
            CRhythmGamingCore rhythmsys = CGameRoot.GetGameSystem<CRhythmGamingCore>();
            msgreq.stRoomGameEndScore.wGrade = GetServerGradeByEval(rhythmsys.Eval);
            msgreq.stRoomGameEndScore.wMaxCombo = (ushort)rhythmsys.MaxCombo;
            var rlogSys = CGameRoot.GetGameSystem<CRhythmLog>() as CRhythmLog;
            if (rlogSys != null)
            {
                rlogSys.EndRoomRhythm(msgreq);
            }
        }
        else if (HitMode == RoomSelectSongSys.EHiteMode.EPapaMode)
        {
            CBrivoTixCore papasys = CGameRoot.GetGameSystem<CBrivoTixCore>();
            msgreq.stRoomGameEndScore.wGrade = GetServerGradeByEval(papasys.Eval);
            msgreq.stRoomGameEndScore.wMaxCombo = (ushort)papasys.MaxCombo;
            var plogSys = CGameRoot.GetGameSystem<CPaPaLog>() as CPaPaLog;
            if (plogSys != null)
            {
                plogSys.EndRoomPaPa(msgreq);
            }
        }
        // Sent through the reconnect system, paired with the expected response id. On success the
        // registered WaitingForOther handler is told that this player is done; on failure only an
        // error is logged.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_REPORT_ROOMGAME_END_SCORE, msgreq,
            csprotoMacros.CS_RES_REPORT_ROOMGAME_END_SCORE, (bool bSucess, CNetSysEvent evt) =>
            {
                if (bSucess)
                {
                    NotifySync(ESyncEvent.ENotifyWaitingForOther, null);
                    CGameSystem.Log(ELogLevel.Verbose, ELogTag.RoomGaming, "发送结算消息成功");
                }
                else
                {
                    CGameSystem.Log(ELogLevel.Error, ELogTag.RoomGaming, "成功发送结算消息失败");
                }
            });
    }

    bool NetResponse_NotifyPlayerChg(IEvent evt)
    {
        if( mSysEnabled )
        {
            CNetSysEvent netevent = evt as CNetSysEvent;
            if( netevent != null )
            {
                CSNotifyPlayerChg chg = netevent.mMsg.stBody.stNotifyPlayerChg;
                if (chg.bChgType == 2)//2代表有人重连成功! Rejoin
                {
                    NotifySync(CRoomSyncNet.ESyncEvent.ENotifySync, null);
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// 当同步发包返回时，要看返回结果，如果不成功则提示玩家
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    bool NetResReportRoomGameSyncInfo(IEvent evt)
    {
        if( mSysEnabled )
        {
            CNetSysEvent netmsg = evt as CNetSysEvent;
            // Only logs the server's result code.
            CGameSystem.Log(ELogLevel.Verbose, ELogTag.RoomGaming, "NetResReportRoomGameSyncInfo Result=" + netmsg.mMsg.stBody.stResRoomSyncInfo.iResult);
        }
        return false;
    }

    /// <summary>
    /// 请求提交当前的游戏情况
    /// </summary>
    void UpdateRoomSyncInfo()
    {
        // The source is chosen from the current game state, not from HitMode; outside the two room
        // play states nothing is updated.
        if (CGameRoot.CurState == EStateType.RoomRhythmPlay)
        {
            UpdateRhythmSyncInfo();
        }
        else if (CGameRoot.CurState == EStateType.RoomPaPaPlay)
        {
            UpdatePaPaSyncInfo();
        }
    }
    void UpdateRhythmSyncInfo()
    {
        CRhythmGamingCore rhythm = CGameRoot.GetGameSystem<CRhythmGamingCore>();
        mRoomSyncInfo.iGameScore = (int)rhythm.Score;
        // Counts are narrowed to short, and nGood takes the Amazing count.
        mRoomSyncInfo.nGood = (short)rhythm.GetHitResultCnt(ERhyHitResult.Amazing);
        mRoomSyncInfo.nPerfect = (short)rhythm.GetHitResultCnt(ERhyHitResult.Prefect);
        mRoomSyncInfo.nGreat = (short)rhythm.GetHitResultCnt(ERhyHitResult.Great);
        mRoomSyncInfo.nMiss = (short)rhythm.GetHitResultCnt(ERhyHitResult.Miss);
    }

    void UpdatePaPaSyncInfo()
    {
        CBrivoTixCore paPa = CGameRoot.GetGameSystem<CBrivoTixCore>();
        mRoomSyncInfo.iGameScore = (int)paPa.Score;
        mRoomSyncInfo.nGood = (short)paPa.GetHitResultCnt(EPaPaHitResult.Amazing);
        mRoomSyncInfo.nPerfect = (short)paPa.GetHitResultCnt(EPaPaHitResult.Prefect);
        mRoomSyncInfo.nGreat = (short)paPa.GetHitResultCnt(EPaPaHitResult.Great);
        mRoomSyncInfo.nMiss = (short)paPa.GetHitResultCnt(EPaPaHitResult.Miss);
    }

	/// <summary>
	/// Clears the track-end flag so the per-frame sync runs again for a new match.
	/// </summary>
	public override bool SysEnter ()
	{
        mIsTrackEnd = false;
        return false;
    }
    
	/// <summary>
	/// Drops all UI handlers and resets the report timer, so the next match starts with no handlers
	/// and an early first report.
	/// </summary>
	public override void SysLeave ()
    {
        mIsTrackEnd = false;
        mNotifySyncHanderDict.Clear();
        mLastSyncTime = 0;
    }
    public override void SysUpdate ()
	{
        if (!mIsTrackEnd)
        {
            UpdateRoomSyncInfo();

            // Example: with the last report at 7.1 s, a frame at 10.2 s sends one and stores 10.2;
            // frames up to 10.1 s send nothing.
            if (Time.time - mLastSyncTime > s_fSyncTick)
            {
                mLastSyncTime = Time.time;
                NetRequest_ReportRoomGameSyncInfo();
            }

            //刷新自己
            ulong playerid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            // The local player is refreshed from local data every frame, but the UI is notified
            // only when the actor manager reports a change.
            if (CGameRoot.GetGameSystem<CRoomGamingActorMgr>().NotifyRoomGameSyncInfo(playerid, mRoomSyncInfo))
            {
                NotifySync(ESyncEvent.ENotifySync, null);
            }
        }
    }

    public void RegisterSyncEventHandler(ESyncEvent syncEvt, SyncDelegate eventHander)
    {
        // Replaces any existing handler for the event.
        mNotifySyncHanderDict[syncEvt] = eventHander;
    }

    public void UnRegisterSyncEventHandler(ESyncEvent syncEvt)
    {
        if (mNotifySyncHanderDict.ContainsKey(syncEvt))
        {
            mNotifySyncHanderDict.Remove(syncEvt);
        }
    }

    /// <summary>
    /// Does nothing when no handler is registered for the event.
    /// </summary>
    void NotifySync(ESyncEvent syncEvt, object param)
    {
        if (mNotifySyncHanderDict.ContainsKey(syncEvt))
        {
            mNotifySyncHanderDict[syncEvt](param);
        }
    }
}
