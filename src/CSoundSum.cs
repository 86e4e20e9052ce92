/*
 * Shows the results screen after a singing stage. On a fresh entry, SysEnter reports the stage
 * result to the server, and when the reply arrives ShowUI builds the summary UI from both the
 * reply and the local scoring system. A later return from playback reuses the stored reply without
 * sending a second request. SysLeave only tells the UI controller to leave, while SysLastLeave
 * frees its textures, destroys the instance and unloads the summary icon pool.
 */
using UnityEngine;

public class CSoundSum : CGameSystem 
{
    public override bool SysEnter()
    {
        // ReturnFromPlayBack sets this flag, so the stored server reply is shown again and no new
        // finish request is sent.
        if (mReturnFromPlayBack)
        {
            mReturnFromPlayBack = false;
            ShowUI(mCurinishStage);
            return true;
        }

        var tdc = CGameRoot.GetGameSystem<CSoundGamingCore>();
        // Scores are summarized before any of the values below are read from the core.
        tdc.CalSummarizeScore();
        int song_id = (int)CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong.id;

        csproto.CSMsgReqBody req = new csproto.CSMsgReqBody();
        req.construct(csproto.csprotoMacros.CS_REQ_FINISH_VOICE_STAGE);
        req.stFinishVoiceStage.wGrade = CRhythmSumNet.GetServerGradeByEval(tdc.GetEval());
        req.stFinishVoiceStage.iSkillScore = tdc.GetTotalScore();
        // Each result count is cast to ushort for the request, so a count above 65535 would wrap.
        req.stFinishVoiceStage.wAmazing = (ushort)tdc.GetVoiceResultCnt(Vote.Amazing);
        req.stFinishVoiceStage.wPerfect = (ushort)tdc.GetVoiceResultCnt(Vote.Prefect);
        req.stFinishVoiceStage.wGreat = (ushort)tdc.GetVoiceResultCnt(Vote.Great);
        req.stFinishVoiceStage.wMiss = (ushort)tdc.GetVoiceResultCnt(Vote.Miss);
        req.stFinishVoiceStage.iSongResID = song_id;
        // GetSubmitNoteData writes into the request's note buffer, and its return value is stored
        // as the data length.
        req.stFinishVoiceStage.stNoteData.wDataLen = (ushort)tdc.GetSubmitNoteData(req.stFinishVoiceStage.stNoteData.szNoteData);


        // The callback receives a success flag and, only when it is true, the event carrying the
        // finish response.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_FINISH_VOICE_STAGE, req, csproto.csprotoMacros.CS_RES_FINISH_VOICE_STAGE, delegate(bool success, CNetSysEvent netEvt) {
            if (success) {
                csproto.CSResFinishVoiceStage resMsg = netEvt.mMsg.stBody.stFinishVoiceStage;
                // When RemindNetResult returns true for the result code, the player goes back to
                // song select; otherwise the reply is shown and kept for a later return from
                // playback.
                if (CGameSystem.RemindNetResult(resMsg.iResult)) {
                    CGameRoot.SwitchToState(EStateType.SelectSong);
                } else {
                    ShowUI(resMsg);
                    mCurinishStage = resMsg;
                }
            }
            else
            {
                // When the send fails, a network error box is shown and the player is sent back to
                // song select.
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("唱歌提示", "网络异常，服务校验失败", null);
                CGameRoot.SwitchToState(EStateType.SelectSong);
            }
        });
        return true;
    }
    /// <summary>
    /// Each call loads and instantiates a new summary prefab and wires up its controller. Icon
    /// loads finish asynchronously, so every callback checks that the controller and its object
    /// still exist before touching them.
    /// </summary>
    public  void    ShowUI(csproto.CSResFinishVoiceStage finishStage)
    {
        CSoundGamingCore core = CGameRoot.GetGameSystem<CSoundGamingCore>();
        CPlayStartNet mPlayStartNet = CGameRoot.GetGameSystem<CPlayStartNet>();
        GameObject collectsResource = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        m_UISum = Instantiate(collectsResource) as GameObject;
        mUICtrl = m_UISum.GetComponent<CSummarizeUICtrl>();
        mUICtrl.SetIsSoundSum();

        CTrackDataLoader mTrackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        Song mSongInfo = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;
        Debug.Log("mSongInfo.CoverPath");
        CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Summarize, mSongInfo.CoverPath, delegate(Texture2D tex)
        {
            if(mUICtrl!=null&&tex!=null&&mUICtrl.gameObject!=null)
            {
                mUICtrl.SongIcon = tex;
            }
        });
        mUICtrl.SongName = mSongInfo.songName;
        mUICtrl.Label_SouSongName.text = mSongInfo.songName;
        mUICtrl.Label_DetailFloorInfo.text = string.Empty;
        mUICtrl.Artist = mSongInfo.artist;
        mUICtrl.SongInfo = mSongInfo.time;

        // Back normally returns to song select. While the sound gaming guider is showing, it goes
        // to the main page instead and asks the guider UI to show its next step after 0.5 seconds.
        EventDelegate.Set(mUICtrl.Button_Back.onClick, delegate()
        {
            GuiderSys tGuiderSys = CGameRoot.GetGameSystem<GuiderSys>();
            if (tGuiderSys != null && tGuiderSys.m_bIsShowing[(int)EGuiderType.ESoundGamingProcessGuider])
            {
                CGameRoot.SwitchToState(EStateType.MainPage);
                if (tGuiderSys.m_curGuiderUI != null)
                {
                    SoundGamingProcessGuiderUICtrl tSoundGuiderUICtrl = tGuiderSys.m_curGuiderUI.GetComponent<SoundGamingProcessGuiderUICtrl>();
                    if (tSoundGuiderUICtrl != null)
                        tSoundGuiderUICtrl.OnDelayShowNext(0.5f);
                }
            }
            else
                CGameRoot.SwitchToState(EStateType.SelectSong);
        }
        );
        mUICtrl.Sprite_BtnReplay_Listener.onClick = delegate(GameObject click)
        {
            // Only a failed restart is handled here, by returning to song select.
            mPlayStartNet.SongRestart((bool success) =>
            {
                if (!success)
                {
                    CGameRoot.SwitchToState(EStateType.SelectSong);
                }
            });
        };

        long song_id = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong.id;

        mUICtrl.Amazing = core.GetVoiceResultCnt(Vote.Amazing);
        mUICtrl.Perfect = core.GetVoiceResultCnt(Vote.Prefect);
        mUICtrl.Great = core.GetVoiceResultCnt(Vote.Great);
        mUICtrl.Miss = core.GetVoiceResultCnt(Vote.Miss);

        mUICtrl.MaxCombo = core.GetMaxCombo();

        // The total is skill plus charm from the server reply, while the charm label shows the
        // local friend love addition rather than the reply's charm score.
        mUICtrl.SetScore(finishStage.iSkillScore + finishStage.iCharmScore);        
        mUICtrl.SetSkillScore(finishStage.iSkillScore);
        mUICtrl.SetCharmScore(CGameRoot.GetGameSystem<CSelectFriendsSys>().GetLoveAddition());

        mUICtrl.PlayTeacherEffect(core.GetTeacherShowCnt(), core.GetTeacherShowIndex());

        CTaskSys tTaskSys = CGameRoot.GetGameSystem<CTaskSys>();
        if (tTaskSys != null)
        {
            tTaskSys.FilterTaskEvent(csproto.csprotoMacros.CS_TASK_EVENT_FINISH_SING, core.GetTeacherTurnInfo());
        }
        
        mUICtrl.SetEval(CRhythmSumNet.GetEvalByServerGrade(finishStage.wGrade));
        mUICtrl.SetReward(finishStage.iRewardGold, finishStage.iRewardExp);
        // A total equal to the stored history score is not a new record, and this comparison runs
        // before SoundUpdateScore below is called.
        if (finishStage.iCharmScore + finishStage.iSkillScore > mPlayStartNet.SoundCurHistoryScore)
            mUICtrl.SetNewRecord(true);
        else
            mUICtrl.SetNewRecord(false);


        CHistoryScoreSys mHistoryScoreSys = CGameRoot.GetGameSystem<CHistoryScoreSys>();
        mHistoryScoreSys.SoundUpdateScore((int)song_id, finishStage.iCharmScore + finishStage.iSkillScore, finishStage.wGrade);

        CSelectFriendsSys mSelectFriendsSys = CGameRoot.GetGameSystem<CSelectFriendsSys>();

        PlayerSys mPlayerSys = CGameRoot.GetGameSystem<PlayerSys>();

        ulong[] mFriendIdArray = mSelectFriendsSys.GetCurSelectFriends();
        // Slot 0 is the player and slots from 1 up are selected friends. All three are cleared
        // first, so a friend with no player record or a failed icon load leaves a blank slot.
        mUICtrl.SetPlayer(0, null, "");
        mUICtrl.SetPlayer(1, null, "");
        mUICtrl.SetPlayer(2, null, "");

        for (int i = 0; i < mFriendIdArray.Length; ++i)
        {

            Player mPlayer = mPlayerSys.GetPlayer(mFriendIdArray[i]);
            if (mPlayer != null)
            {
                // Slot and name are copied on each iteration so that each asynchronous icon
                // callback fills its own friend's slot.
                var idx = i + 1;
                var name = mPlayer.name;
                CGameSystem.ResourceSys.LoadHeadIcon(EIconPoolType.Summarize, mPlayer.id, mPlayer.url, delegate(Texture2D tex)
                {
                    if (tex != null && mUICtrl != null && mUICtrl.gameObject != null)
                    {
                        mUICtrl.SetPlayer(idx, tex, name);
                    }
                });
            }
        }

        CGameSystem.ResourceSys.LoadHeadIcon(EIconPoolType.Summarize, CGameSystem.GetSelfID(), CGameSystem.GetSelfIconUrl(), delegate(Texture2D tex)
        {
            if (tex != null && mUICtrl != null && mUICtrl.gameObject != null)
            {
                mUICtrl.SetPlayer(0, tex, CGameSystem.GetSelfName());
            }
        });
    }
    public const string cUIPerfabPath = "UI/Summarize/Summarize";

    /// <summary>
    /// Created by ShowUI; a non-null value also marks that the icon pool still needs unloading in
    /// SysLastLeave.
    /// </summary>
    private GameObject m_UISum = null;
    private CSummarizeUICtrl mUICtrl = null;
    public override void    SysLeave()
    {
        // Only the controller is told to leave here; the instance and its icons live on until
        // SysLastLeave.
        if (null != mUICtrl)
        {
            mUICtrl.Leave();
        }
    }
    private bool  mReturnFromPlayBack = false;
    /// <summary>
    /// Last finish reply stored by the network callback, shown again after a return from playback.
    /// </summary>
    private csproto.CSResFinishVoiceStage mCurinishStage = null;

    public void ReturnFromPlayBack()
    {
        // The state is switched only when not already on the sound summary, so a call made from
        // inside it never leaves the flag set.
        if (CGameRoot.CurState != EStateType.SoundSummarize)
        {
            mReturnFromPlayBack = true;
            CGameRoot.SwitchToState(EStateType.SoundSummarize);
        }
    }
    public override void    SysLastLeave()
    {
        if(null!=mUICtrl)
        {
            mUICtrl.ReleaseTexture();
        }

        if(null!=m_UISum)
        {
            DestroyImmediate(m_UISum);
            m_UISum = null;
            CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.Summarize);
        }
    }
}
