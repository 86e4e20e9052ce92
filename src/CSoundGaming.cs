/*
 * Runs one singing session as a game system. On entry it fetches the sound core, computes charm,
 * starts audio loading as a coroutine and resets its dialog fields. Each update then polls the
 * core's play status: an error shows a failure dialog and returns to song selection, while an end
 * scores the take, prepares a record save, hides any open end or restart dialog, fires the
 * game-end trigger and moves to the summary state. Complete lets the player stop early through a
 * dialog, and a pause event pauses the core. SysEnter must run before SysUpdate or the event
 * handlers, since they all use the core it sets.
 */
using UnityEngine;

public class CSoundGaming : CGameSystem
{
    private CSoundGamingCore m_soundCore;
    private bool m_bMessageBox;
    private bool m_bCompleted;
    /// <summary>
    /// Sequence numbers of shown dialogs, -1 meaning none; SysUpdate passes them to HideMsgBox when
    /// the song ends, so dialogs still open close with the session.
    /// </summary>
    private int mEndMsgboxSeq = -1;
    private int m_nRestartMsgboxSeq = -1;

    //state
    private EStateType m_NextState = EStateType.SoundPlay;
   
    public override SEventData[] GetEventMap()
    {
        // Maps the pause event and the wake-from-pause event to handlers, both of which return
        // false.
        return new SEventData[]
        {
                new SEventData((int)ESysEvent.GamePause, new DGameEventHandle(this.OnGamePause)),
                new SEventData((int)ESysEvent.AwakeFromPauseEnd, new DGameEventHandle(this.OnGameReture))
        };
    }

    private bool OnGameReture(IEvent evt)
    {
        if (SysEnabled)
        {
        }
        return false;
    }

    private bool OnGamePause(IEvent evt)
    {
        if (SysEnabled)
        {
            if (m_bMessageBox)
            {
            }
            // Checking IsPause first means a repeated pause event does not call Pause and
            // MessagePause a second time.
            if(!m_soundCore.IsPause())
            {
                m_soundCore.Pause();

                m_soundCore.MessagePause();
            }
       
        }
        return false;
    }

    /// <summary>
    /// 设置重唱提示框的序列号
    /// </summary>
    public void SetRestartMsgboxSeq(int nSeq)
    {
        // Kept so the restart dialog can be hidden when playback reaches its end in SysUpdate.
        m_nRestartMsgboxSeq = nSeq;
    }


    public void Complete()
    {
        m_bMessageBox = true;
        // Keeps the dialog's sequence for SysUpdate; m_bMessageBox stays true until the player
        // dismisses it with Close.
        mEndMsgboxSeq = ((MessageBoxSys)CGameRoot.GetGameSystem<MessageBoxSys>()).Show("演唱提示",
            "结束当前演唱将返回点歌画面，当前分数不保存，确认结束吗？", "保存并退出", "不保存退出",
            (EMsgBoxBtnType btnType, bool hideByCode) =>
                {
                    if (btnType == EMsgBoxBtnType.No)
                    {
                        Exit();
                    }
                    else if (btnType == EMsgBoxBtnType.Close)
                    {
                        m_bMessageBox = false;
                    }
                    else
                    {
                        // Any button other than No or Close saves; with no song selection system
                        // there is no song to record, so it exits instead.
                        var selectSys = CGameRoot.GetGameSystem<SelectSongSys>();
                        if (selectSys == null)
                        {
                            Exit();
                            return;
                        }
                          
                        var song = selectSys.CurrentSelectSong;
                        m_soundCore.CalSummarizeScore();
                        var recSave = CGameRoot.GetGameSystem<CRecordSaveHelper>();
                        // The last argument is false here, while the natural end in SysUpdate
                        // passes true.
                        recSave.Init( song, m_soundCore.GetTotalScore(), CRhythmSumNet.GetServerGradeByEval(m_soundCore.GetEval()), m_soundCore._MicrophoneInput.Clip, false);
                        // Save reports through the callback: on success it opens the personal
                        // page's song tab for the current player id, and on failure it exits to
                        // song selection.
                        recSave.Save((bool bSucess) =>
                        {
                            if (bSucess)
                            {
                                var infoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
                                if (infoSys != null)
                                {
                                    ulong Uid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
                                    var personInfoSys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
                                    // 每次从歌曲系统切换到个人中心，都伴随着需要显示的页面的切换，由外界来操作
                                    personInfoSys.switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG, Uid);
                                   
                                }
                            }
                            else
                            {
                                Exit();
                            }
                        });
                        // Setting the status to NULL after Stop overrides whatever Stop left, so
                        // SysUpdate matches neither its ERROR nor its END branch afterwards.
                        m_soundCore.Stop(false);
                        m_soundCore.SoundPlayStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;
                    }
                }); 
    }



    
    public bool Completed
    {
        get { return m_bCompleted; }
        set { m_bCompleted = value; }
    }

    public override void SysInitial()
    {
        base.SysInitial();
    }

    public override bool SysEnter()
    {
        // The core is fetched again on each entry, and the dialog fields are reset so sequences
        // from an earlier session are never hidden.
        m_soundCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        m_soundCore.CalCharm();
        StartCoroutine(m_soundCore.LoadAudio());
        m_NextState =  EStateType.SoundPlay; 
        mEndMsgboxSeq = -1;
        m_bMessageBox = false;
        m_nRestartMsgboxSeq = -1;
        return false;
    }

    public void Exit()
    {
        // Voice mode is set on the select-song system, when present, before the state switch.
        m_NextState = EStateType.SelectSong;
        CSelectSongSys selectSongSys = CGameRoot.GetGameSystem<CSelectSongSys>();
        if (null != selectSongSys)
        {
            selectSongSys.SetSelectMode(SelectMode.VoiceMode);
        }
        CGameRoot.SwitchToState(EStateType.SelectSong);
    }

    public override void SysUpdate()
    {
        if (m_soundCore.SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR)
        {
            // The status is reset first, so the failure dialog and Exit happen once rather than on
            // every frame.
            m_soundCore.SoundPlayStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("演唱中断", "加载歌曲资源失败，请重新尝试", null);
            Exit();
        }
        else if( m_soundCore.SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_END)
        {
           var selectSys = CGameRoot.GetGameSystem<SelectSongSys>();
           if (selectSys == null)
           {
               // The status stays END here, so this branch is checked again on the next frame.
               return;
           }
           var Song = selectSys.CurrentSelectSong;

            m_soundCore.CalSummarizeScore();
            var recSave = CGameRoot.GetGameSystem<CRecordSaveHelper>();
            recSave.Init( Song, m_soundCore.GetTotalScore(), CRhythmSumNet.GetServerGradeByEval(m_soundCore.GetEval()), m_soundCore._MicrophoneInput.Clip, true);
            m_soundCore.SoundPlayStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;

            ((MessageBoxSys)CGameRoot.GetGameSystem<MessageBoxSys>()).HideMsgBox(mEndMsgboxSeq);
            ((MessageBoxSys)CGameRoot.GetGameSystem<MessageBoxSys>()).HideMsgBox(m_nRestartMsgboxSeq);
           
            // Completed is set true only on this natural end path.
            Completed = true;

            EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.EffectGameEnd, 0u, false, 0, null));
            
            m_NextState = EStateType.SoundSummarize;
            CGameRoot.SwitchToState(m_NextState);
        }
   }

    public override void SysLeave()
    {
    }

}
