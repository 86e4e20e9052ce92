/*
 * Starts the two play modes by asking the server to open a stage and, on a good reply, preparing
 * the client to load it. RhythmStart and the network SongStart each record the mode, floor or song
 * and the friends, then fetch the high score for the history fields. Each then sends a guaranteed
 * start request with up to two friends. On success they store attribute scoring data, raise a BGM
 * update event, set the song on the track loader and begin loading. The restart methods resend
 * with the stored values, so a start call must come first.
 */
using System;
using UnityEngine;

public class CPlayStartNet : CGameSystem
{
    #region 成员
    /// <summary>
    /// Set on each start call and sent as the argument of the UpdateBGM event, so listeners learn
    /// which mode is running.
    /// </summary>
    private SByte mGameType;
    private ushort mFloorId;
    private int mSongId;
    /// <summary>
    /// Kept so the restart methods can resend the same dancers; only the first two entries are ever
    /// sent.
    /// </summary>
    private ulong[] mFriends;
    /// <summary>
    /// Both history fields are written only by the high-score callbacks; until one runs, each holds
    /// the value from the previous start, or zero.
    /// </summary>
    int mRhythmCurHistoryScore;
    int mSoundCurHistoryScore;
    #endregion

    #region 属性
    public int RhythmCurHistoryScore { get { return mRhythmCurHistoryScore; } }
    public int SoundCurHistoryScore { get { return mSoundCurHistoryScore; } }
    
    #endregion

    #region 系统函数
    public void RhythmStart(ushort floorId, ulong[] friends, DStartCallBack callBack)
    {
        mGameType = (SByte)(csproto.csprotoMacros.CS_STAGE_GAME_RHYTHM);
        mFloorId = floorId;
        mFriends = friends;

        var rd = RecordSys.GetRecord<ResTable.ResRhythmFloorInfo>(CRecordMgrSys.cIdxRhythmFloor, floorId);
        // A floor with no rhythm record ends the call silently: no request goes out and callBack
        // is never invoked.
        if (rd == null) return;
        var songId = rd.iSongID;

        //历史成绩相关
        var hs = CGameRoot.GetGameSystem<CHistoryScoreSys>();
        hs.GetSongHighScore(songId, csproto.csprotoMacros.CS_STAGE_GAME_RHYTHM, (int songId1,csproto.CSResGetSongHighScore score) => {
            mRhythmCurHistoryScore = score.iHighScore;
        });
        var cfs = CGameRoot.GetGameSystem<CRhythmFloorSys>();
        var msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_START_RHYTHM_FLOOR);
        // The request's floor id comes from the rhythm floor system's current floor, not from the
        // floorId argument.
        msg.stStartRhythmFloor.wFloorID = (ushort)cfs.CurPlayingFloorId;
        // At most two friends dance: three friends give a count of 2, none give 0. friends must
        // not be null because its Length is read.
        int dance = Mathf.Min(mFriends.Length, 2);
        msg.stStartRhythmFloor.stDancer.wDanceCount = (ushort)(dance);
        for (int i = 0; i < dance; i++)
        {
            msg.stStartRhythmFloor.stDancer.DanceFriend[i] = mFriends[i];
        }
        var rLog = CGameRoot.GetGameSystem<CRhythmLog>();
        if (rLog != null) rLog.BeginRhythm();
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_START_RHYTHM_FLOOR, msg, csproto.csprotoMacros.CS_RES_START_RHYTHM_FLOOR, (bool success, CNetSysEvent netEvt) =>
        {
            // When success is false callBack is not called at all, so callers do not hear about
            // every attempt.
            if (success)
            {
                var resbody = netEvt.mMsg.stBody.stStartRhythmFloor;
                // A true return from RemindNetResult marks a server error; the start is reported
                // as failed and no loading begins.
                if (CGameSystem.RemindNetResult(resbody.iResult))
                {
                    if (callBack != null) callBack(false);
                    return;
                }

                //记录attrScore属性分信息
                var attrSys = CGameRoot.GetGameSystem<CGamingAttrSys>();
                attrSys.SetData(resbody.wMiss2Great,resbody.wGreat2Perfect,resbody.wComboLimit,resbody.dwComboAdd);

                var eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
                eventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.UpdateBGM, (int)mGameType));
                //加载轨道数据
                var trackLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
                trackLoader.SetSong((UInt32)songId);
                CGameRoot.GetGameSystem<CLoadingSys>().Load(ELoadingType.ELoadingRhythm);

                if (callBack != null) callBack(true);
            }
        });
    }

    public void RhythmRestart(DStartCallBack callback)
    {
        RhythmStart(mFloorId, mFriends, callback);
    }

    public void SongStart(UInt32 unSongId)
    {
        var trackLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        trackLoader.SetSong(unSongId);
        // Copies the guide info from the song detail system's songRank, which must already be set
        // when this overload runs.
        trackLoader.GuiderSongInfo = CGameRoot.GetGameSystem<SongDetailSys>().songRank.guild;
        CGameRoot.GetGameSystem<CLoadingSys>().Load(ELoadingType.ELoadingSound);
    }

    public void SongStart(UInt16 songId, ulong[] friends, DStartCallBack callBack)
    {
        mGameType = (SByte)(csproto.csprotoMacros.CS_STAGE_GAME_VOICE);
        mSongId = songId;
        mFriends = friends;

        //历史成绩相关
        var hs = CGameRoot.GetGameSystem<CHistoryScoreSys>();
        hs.GetSongHighScore(songId, csproto.csprotoMacros.CS_STAGE_GAME_VOICE, (int songId1, csproto.CSResGetSongHighScore score) => {
            mSoundCurHistoryScore = score.iHighScore;
        });
        //向服务器请求歌曲数据的接口
        var msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_START_VOICE_STAGE);
        msg.stStartVoiceStage.iSongResID = mSongId;
        int dance = Mathf.Min(mFriends.Length, 2);
        msg.stStartVoiceStage.stDancer.wDanceCount = (ushort)(dance);
        for (int i = 0; i < dance; i++)
        {
            msg.stStartVoiceStage.stDancer.DanceFriend[i] = mFriends[i];
        }
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_START_VOICE_STAGE, msg, csproto.csprotoMacros.CS_RES_START_VOICE_STAGE, (bool success, CNetSysEvent netEvt) =>
        {
			if (success)
            {
                var resbody = netEvt.mMsg.stBody.stStartVoiceStage;
                if (CGameSystem.RemindNetResult(resbody.iResult))
                {
                    if (callBack != null) callBack(false);
                    return;
                }

                //记录attrScore属性分信息
                var attrSys = CGameRoot.GetGameSystem<CGamingAttrSys>();
                attrSys.SetSoundData(resbody.iAttrAddScore);

                CEventMgr eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
                eventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.UpdateBGM, (int)mGameType));

                // Loading uses the song id the server sent back, not the one in the request.
                SongStart((UInt32)netEvt.mMsg.stBody.stStartVoiceStage.iSongResID);

                //成功
                if (callBack != null) callBack(true);
            }
        });
    }

    public void SongRestart(DStartCallBack callback)
    {
        // mSongId is stored as int and narrowed back to ushort here, matching the id type first
        // passed in.
        SongStart((ushort)mSongId, mFriends, callback);
    }

    #endregion
}
