/*
 * Drives one singing session: it loads the backing beat, a guide or recorded stream, and the MIDI
 * and lyric data, then moves a status machine that starts playback, syncs with the native player
 * and advances song time. Loaders are coroutines that pick the mode and leave m_eStatus at
 * BEGINREADY, WAIT or ERROR, and SysUpdate acts on that status every frame. Pause, seek, retry and
 * guide switching all work by resetting m_eStatus and m_time, so SysUpdate resumes from the new
 * state. Playback position goes to the platform layer through numbered CallInvoke requests, while
 * MidiPlay gets m_fAudiotime for judging, lyrics and UI.
 */
using UnityEngine;

using System;


using System.Collections;

using System.Collections.Generic;





public class CSoundGamingCore : CGameSystem
{
    /// <summary>
    /// Resources path of the main voice UI prefab, which SysEnter instantiates before it wires
    /// MidiPlay to the prefab's MidiSpriteMgrUICtrl.
    /// </summary>
    public const string cUIVoicePrefabPath = "UI/SoundMode/UIVoice";

    public MidiPlay m_MidiPlay = null;

    private AudioMicrophone m_MicrophoneInput = null;

    public MidiSpriteMgrUICtrl m_MidiUICtrl = null;

    public GameObject m_UISound = null;

    /// <summary>
    /// Holds the guide, recorded or learn-mode track, depending on which loader created it;
    /// ChangeAudio and Retry can also build it lazily as an HTTP stream.
    /// </summary>
    private AudioSound m_AudioSource = null;

    /// <summary>
    /// Backing-beat track used in normal mode; it and m_AudioSource are muted in turn when the
    /// guide is toggled.
    /// </summary>
    private AudioSound m_AudioSourceBeat = null;

    private bool m_bUpdateFirst = false;

    /// <summary>
    /// Real-time stamp of the last frame that advanced m_fAudiotime. Resume and the sync step reset
    /// it so a pause is not counted as played time.
    /// </summary>
    private float m_time = 0.0f;

    private bool m_bShowTimeUICtrl = false;

    /// <summary>
    /// True while the active track is an HTTP stream. Continue and resume paths then go through
    /// WAIT so the native player can buffer and seek before playing.
    /// </summary>
    private bool m_bHttpStream = false;

    private bool m_bStudyTime = false;

    /// <summary>
    /// Path and source type saved by LoadRecordAudio so Retry can reload the same recording.
    /// </summary>
    private string m_strPlayback;

    private CSoundPlayBack.ESongSourceType m_ePlaybackType;

    private float m_fSeekPos = 0.0f;

    /// <summary>
    /// Current song position in seconds. It is advanced per frame while playing, set from a
    /// progress fraction when seeking, and zeroed on stop and retry.
    /// </summary>
    private float m_fAudiotime = 0.0f;

    /// <summary>
    /// Song length in seconds, read from the loaded track. In WAIT it can be replaced by the stream
    /// length the platform reports, when it is still unset (0 or less) or exactly 100.
    /// </summary>
    private float m_fAudioLen = 0.0f;

    private string m_SongName;

    public GameObject m_UIShowTime = null;

    public MidiPlay midiplay {
        get { return m_MidiPlay; }
    }

    public float AudioTime {
        get { return m_fAudiotime; }
    }

    /// <summary>
    /// Chooses, in the learn state, between scored judging (true) and teacher-mode judging (false)
    /// in SysUpdate.
    /// </summary>
    public bool StudyTiming {
        set { m_bStudyTime = value; }
    }

    public CSoundShowtimeUICtrl mUICtrl;

    /// <summary>
    /// Status machine driven by SysUpdate: BEGINREADY starts the tracks, BEGIN waits for the
    /// platform to report playback, WAIT polls a buffering stream, PLAYING advances time, and PAUSE
    /// and ERROR stop all per-frame work.
    /// </summary>
    private Voc_SoundPlayStatus m_eStatus;

    public Voc_SoundPlayStatus SoundPlayStatus {
        get { return m_eStatus; }
        set { m_eStatus = value; }
    }

    /// <summary>
    /// Selects the active track (beat, learn or replay) for loading, starting, pausing and
    /// retrying. Pause and Retry do nothing in learn mode.
    /// </summary>
    private Voc_SoundMode m_eMode = Voc_SoundMode.SOUNDMODE_NORMAL;

    private int UpdateIndex;

    public AudioMicrophone _MicrophoneInput {
        get { return m_MicrophoneInput; }

    }

    /// <summary>
    /// Creates MidiPlay and the microphone once for the life of the system and hands the microphone
    /// to MidiPlay before base initialisation runs.
    /// </summary>
    public override void SysInitial()
    {
        m_MidiPlay = new MidiPlay();

        m_MicrophoneInput = AudioMicrophoneFactory.CreateAudioMicrophoneFactory(this.gameObject);

        m_MidiPlay.Initialse(m_MicrophoneInput);

        base.SysInitial();
    }

    /// <summary>
    /// Runs on each entry. It clears stream, song name and time, instantiates the voice UI and
    /// show-time UI, and connects them to MidiPlay. The time manager is paused at 0 until the sync
    /// step in SysUpdate starts it.
    /// </summary>
    public override bool SysEnter()
    {
        m_bHttpStream = false;

        m_SongName = string.Empty;

        m_fAudiotime = 0.0f;

       

        GameObject uiResObj = Resources.Load(cUIVoicePrefabPath) as GameObject;

        m_UISound = (GameObject)UnityEngine.Object.Instantiate(uiResObj);

        m_MidiUICtrl = m_UISound.GetComponent<MidiSpriteMgrUICtrl>();

        m_MidiPlay.SetMidiSpriteMgr(m_MidiUICtrl);

        m_MidiPlay.SetTeacherUICtrl(m_MidiUICtrl.m_TeacherCtrl);

        GameObject res = Resources.Load("UI/SoundMode/SndShowtime") as GameObject;

        m_UIShowTime = (GameObject)UnityEngine.Object.Instantiate(res);
        mUICtrl = m_UIShowTime.GetComponent<CSoundShowtimeUICtrl>();

        // Continue from the show-time UI. A stream goes back to WAIT so the native player confirms
        // its state before play restarts; a local track resumes at once.
        mUICtrl.OnContinue = delegate {
            if (m_bHttpStream)
            {
                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;
            }
            else
            {
                Resume();
            }
        };

     
        // Only the SoundPlay state initialises the show-time controller; other states still get
        // the OnContinue hook.
        if (EnableInState == EStateType.SoundPlay) {
            mUICtrl.Initial();
        }

        CTimeMgr timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();

        timeMgr.Pause();

        timeMgr.CurTime = 0.0f;

        return false;
    }

    /// <summary>
    /// Builds the track objects the current m_eMode needs: learn makes only the learn record
    /// source, normal only the beat, and replay or any other mode makes both as record sources.
    /// </summary>
    public void CreateAudio() {
        switch (m_eMode) {
            case Voc_SoundMode.SOUNDMODE_LEAREN:
                m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_RECORD, true);
                break;

            case Voc_SoundMode.SOUNDMODE_NORMAL:
                m_AudioSourceBeat = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_BGMBEAT, false);
                break;

            case Voc_SoundMode.SOUNDMODE_REPLAY:
            default:
                m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject,VOC_SongType.SONGTYPE_RECORD, false);

                m_AudioSourceBeat = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_RECORD, false);

                break;
        }
    }

    /// <summary>
    /// Sets up replay of a saved or web recording. It waits one frame, reuses m_AudioSource if one
    /// exists, loads the path or clip, reads the length and loads MIDI with note meshes. A web song
    /// ends in WAIT with m_bHttpStream set, a local one in BEGINREADY. On failure the status stays
    /// ERROR from LoadMidi, or is left unchanged if no source could be made.
    /// </summary>
    public IEnumerator LoadRecordAudio(string strPath, CSoundPlayBack.ESongSourceType etype, bool bShowKalaOK,AudioClip clip)
    {
        yield return null;

        m_strPlayback = strPath;

        m_ePlaybackType = etype;

        m_eMode = Voc_SoundMode.SOUNDMODE_REPLAY;

        Debug.Log("Load Record Audio Begin");

        // The source type is chosen only when none exists, so a source left from an earlier load
        // keeps its type.
        if (null == m_AudioSource)
        {
            if (etype == CSoundPlayBack.ESongSourceType.EWebSong)
            {
                m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_HTTPSTREAM, false);
            }
            else
            {
                m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_RECORD, false);
            }
        }

        if (null == m_AudioSource)
        {
            Debug.Log("null == m_AudioSource");
            yield break;
        }

        m_MidiUICtrl.ShowSliderControl(true);


        CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

        m_AudioSource.Load(strPath, clip);

        m_AudioSource.mute = false;

        // The length must be read before LoadMidi, which passes m_fAudioLen to MidiPlay.LoadMidi.
        m_fAudioLen = m_AudioSource.Length;

        if (false == LoadMidi(trackDataLoader,true))
        {
            yield break;
        }

        ChangeLyricPlay(bShowKalaOK);

        Debug.Log("m_AudioSource begin play");

        // A web song waits for the platform's stream state; SysUpdate in WAIT then seeks or
        // resumes.
        if (etype == CSoundPlayBack.ESongSourceType.EWebSong)
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;

            m_bHttpStream = true;
        }
        else
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY;
        }      
    }

    /// <summary>
    /// Prepares learn mode from the loaded track data: it creates the source if needed, applies the
    /// track, reads the length, loads MIDI and sets the song name. Unlike the other loaders it has
    /// no opening frame wait and leaves m_eStatus unchanged on success.
    /// </summary>
    public IEnumerator LoadLearnAudio() {

        m_eMode = Voc_SoundMode.SOUNDMODE_LEAREN;

        if (null == m_AudioSource)
        {
            m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_BGM,true);
        }
        if (null == m_AudioSource)
        {
            Debug.Log("BeginSoundGame false, No songInfo or no AudioSource");

            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;

            yield break;
        }

        CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

        // Length is taken right after SetAudio, because LoadMidi needs it.
        m_AudioSource.SetAudio(trackDataLoader);

        m_AudioSource.mute = false;

        m_fAudioLen = m_AudioSource.Length;

        string songName = string.Empty;

        Song songInfo = trackDataLoader.Song;

        if (null != songInfo)
        {
            songName = songInfo.songName;
        }

        if (false == LoadMidi(trackDataLoader, true))
        {
            yield break;
        }

        m_MidiPlay.SetSongInfo(songName);

        // Same platform request with arguments 1 and 0 that LoadAudio sends; Stop sends it with 0.
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(3003, 1, 0, null);
    }

    /// <summary>
    /// Prepares normal singing over the beat track. After a one-frame wait it loads beat and MIDI,
    /// sets the song name, moves to BEGINREADY so the next SysUpdate starts playback, and starts
    /// microphone recording. A missing source or a MIDI failure ends in ERROR.
    /// </summary>
    public IEnumerator LoadAudio()
    {
        yield return null;

        m_eMode = Voc_SoundMode.SOUNDMODE_NORMAL;

        if (null == m_AudioSourceBeat)
        {
            m_AudioSourceBeat = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_BGMBEAT, false);
        }

        if (null == m_AudioSourceBeat)
        {
            Debug.Log("BeginSoundGame false, No songInfo or no AudioBeat");

            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;

            yield break;
        }

        CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

        m_AudioSourceBeat.SetAudio(trackDataLoader);

        m_AudioSourceBeat.mute = false;

        // m_fAudioLen comes from the beat track here, which SysUpdate uses as the end of the song.
        m_fAudioLen = m_AudioSourceBeat.Length;

        string songName = string.Empty;

        Song songInfo = trackDataLoader.Song;

        if (null != songInfo)
        {
            songName = songInfo.songName;
        }

        if (false==LoadMidi(trackDataLoader, true))
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;

            yield break;
        }

        m_MidiPlay.SetSongInfo(songName);

        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(3003, 1, 0, null);

        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY;

        if (null != m_MicrophoneInput) 
        {
            // Record length is the MIDI total plus 10, e.g. a total of 215.7 becomes (int)215.7 +
            // 10 = 225.
            m_MicrophoneInput.StartRecord((int)m_MidiPlay.GetMidiTotalTime() + 10);
        }

        // Without a usable guide song (no info, or a song id or player id of 0) the guide switch
        // button is disabled and greyed, so ChangeAudio(false) cannot be reached from it.
        SongRank.PlayerData guidersong = trackDataLoader.GuiderSongInfo;
        if (null == guidersong || 0 == guidersong.songid || 0 == guidersong.id)
        {
            SoundEventUICtrl soundEventUICtrl = m_MidiUICtrl.GetComponent<SoundEventUICtrl>();
            if (soundEventUICtrl)
            {
                soundEventUICtrl.Button_Change.enabled = false;
                soundEventUICtrl.Sprite_Change.spriteName = "Voice_GuiderGray";
            }
            yield break;
        }
    }

    /// <summary>
    /// Loads MIDI timed to m_fAudioLen, then matches lyrics to it. Either failure sets ERROR and
    /// returns false, so callers only need to stop. bCreateMeshNote is true on first load and false
    /// on retry.
    /// </summary>
    public bool LoadMidi(CTrackDataLoader trackdataLoader,bool bCreateMeshNote) {

        if (false == m_MidiPlay.LoadMidi(trackdataLoader.MidiData, null, 0.0f, m_fAudioLen))
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;

            return false;
        }

       
        // Lyric matching needs the MIDI loaded by the step above, so the two calls must stay in
        // this order.
        if (false == m_MidiPlay.MidiMatchingLrc(trackdataLoader.LyricData, bCreateMeshNote))
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;

            return false;
        }

        return true;
    }

    /// <summary>
    /// Toggles between the beat and the guide stream, in normal mode only. true mutes and pauses
    /// the guide and unmutes the beat. false pauses, seeks the platform half a second ahead, makes
    /// sure the guide stream exists, then swaps mute states and enters WAIT for the stream.
    /// </summary>
    public void ChangeAudio(bool bAudio)
    {
        if (Voc_SoundMode.SOUNDMODE_NORMAL == m_eMode)
        {
            if (bAudio) 
            {
                m_bHttpStream = false;

                m_AudioSourceBeat.mute = false;

                if (null != m_AudioSource)
                {
                    m_AudioSource.mute = true;

                    m_AudioSource.Pause();
                }

                m_MidiUICtrl.HideGuiderUI(true);
            }
            else 
            {
                // The pause comes before the seek, so no frame advances m_fAudiotime between them.
                Pause();

                OriginalSeek(1);

                // The guide stream is built once, from the guider song's download URL. If no
                // player is found, no source is created and play resumes on the beat alone.
                if (null == m_AudioSource)
                {
                    CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

                    SongRank.PlayerData guidersong = trackDataLoader.GuiderSongInfo;

                    PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();

                    Player player = playerSys.GetPlayer(guidersong.id);

                    if (null != player)
                    {
                        WebSongInfo websong = player.SelfSongDetail[guidersong.songid] as WebSongInfo;

                        Debug.Log("httpStream:" + websong.DownloadUrl);

                        string httpStream = websong.DownloadUrl;

                        m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject,VOC_SongType.SONGTYPE_HTTPSTREAM, false);

                        m_AudioSource.Load(httpStream, null);

                        m_AudioSource.mute = true;
                    }

                }

                // Also covers a guider player that was not found; status was set to PAUSE above,
                // and Resume moves it back to BEGINREADY.
                if (null == m_AudioSource)
                {
                    Resume();
                    return;
                }

                m_AudioSource.mute = false;

                m_bHttpStream =true;

                m_AudioSourceBeat.mute =true;

                // WAIT makes SysUpdate poll the stream and seek it to m_fAudiotime before
                // restarting.
                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;

                m_MidiUICtrl.ShowGuiderUI(0f, m_SongName);
            }
        }
    }

    /// <summary>
    /// Seeks by a progress fraction from 0 to 1, e.g. 0.25 of a 200 s song gives m_fAudiotime = 50
    /// and a platform seek to 50000 ms. Channel 2 is used for a local track, 4 for a stream. Resume
    /// then restarts through BEGINREADY.
    /// </summary>
    public void SetAudioPos(float fProgress)
    {
        m_fAudiotime = m_fAudioLen * fProgress;

        if (false == m_bHttpStream)
        {
            SetAudioPos(m_fAudiotime, 2);
        }
        else
        {
            SetAudioPos(m_fAudiotime, 4);
        }

        Resume();
    }

    /// <summary>
    /// Sends m_fAudiotime converted to whole milliseconds, together with the channel, through
    /// platform request 4003.
    /// </summary>
    public void SetAudioPos(float fAudiotime, int nCh)
    {
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(4003, (int)(m_fAudiotime * 1000), nCh, null);
    }


    /// <summary>
    /// Makes the next SysUpdate start the tracks again. m_time is reset so the paused span is not
    /// added to song time.
    /// </summary>
    public void Resume()
    {
        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY;

        m_time = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Seeks the platform 500 ms past the current time on the given channel, e.g. 12.3 s becomes
    /// 12800 ms.
    /// </summary>
    public void OriginalSeek(int nCh)
    {
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(4003, 
            (int)(m_fAudiotime * 1000 + 500), nCh, null);
    }

    /// <summary>
    /// Seeks the platform just past the current time, then asks whether to restart or continue. It
    /// does not pause by itself, so the caller pauses first. Normal mode uses channel 1, every
    /// other mode channel 2.
    /// </summary>
    public void MessagePause()
    {
        if (Voc_SoundMode.SOUNDMODE_NORMAL == m_eMode)
        {
            OriginalSeek(1);
        }
        else
        {
            OriginalSeek(2);
        }

        string strTitle = "演唱提示";
        string strLeft = "重新开始";
        string strRight = "继续演唱";

        // Every mode except normal swaps the dialog title and button captions for their replay
        // versions.
        if (Voc_SoundMode.SOUNDMODE_NORMAL != m_eMode) 
        {
            strTitle = "回放提示";
            strLeft = "重新回放";
            strRight = "继续回放";
        }

        // The right button is passed as the confirm option and the left as the cancel option; No
        // is the restart choice.
        CGameRoot.GetGameSystem<MessageBoxSys>().Show(EMsgBoxType.OKCancel, strTitle, "暂停中请选择操作", strRight, strLeft, delegate(EMsgBoxBtnType btnType, bool hideByCode) {
            if (btnType == EMsgBoxBtnType.No)
            {
                Retry();
            }
            else
            {
                // Normal mode continues through the show-time countdown. Other modes resume
                // directly, or through WAIT for a stream, the same way as OnContinue.
                if (Voc_SoundMode.SOUNDMODE_NORMAL == m_eMode) 
                {
                    mUICtrl.ContinueCountDown();
                }
                else {
                    if (m_bHttpStream)
                    {
                        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;
                    }
                    else
                    {
                        Resume();
                    }
                }
              
            }
        });
    }

    /// <summary>
    /// Pauses both tracks and the time manager and sets PAUSE, which makes SysUpdate return early.
    /// Learn mode is ignored.
    /// </summary>
    public void Pause()
    {
        if (Voc_SoundMode.SOUNDMODE_NORMAL != m_eMode && Voc_SoundMode.SOUNDMODE_REPLAY != m_eMode)
        {
            return;
        }

        if (m_AudioSource != null)
         {
             m_AudioSource.Pause();
         }

         if (null != m_AudioSourceBeat)
         {
             m_AudioSourceBeat.Pause();
         }

        CGameRoot.GetGameSystem<CTimeMgr>().Pause();

        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PAUSE;
    }

    public bool IsPause()
    {
        bool bPause = (m_eStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PAUSE);

        return bPause;
    }

    /// <summary>
    /// Stops the tracks and microphone, pauses time and zeroes m_fAudiotime without releasing the
    /// sources. On retry a guide HTTP stream is not stopped, so Retry can seek it instead of
    /// reloading.
    /// </summary>
    public void Stop(bool bRetry=false)
    {
        if (m_AudioSource != null)
        {
            if (false == bRetry)
            {
                m_AudioSource.Stop();
            }
            else 
            {
                if (false == m_bHttpStream)
                {
                    m_AudioSource.Stop();
                }
            }
     
        }

        if (m_AudioSourceBeat != null)
        {
            m_AudioSourceBeat.Stop();
        }

        if (null != m_MicrophoneInput) 
        {
            m_MicrophoneInput.StopRecord();
        }

        CGameRoot.GetGameSystem<CTimeMgr>().Pause();

        m_fAudiotime = 0.0f;

        // Arguments 0 and 0 here, against 1 and 0 when loading starts.
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(3003, 0, 0, null);
    }

    /// <summary>
    /// Stops, unloads and nulls both sources, so the next loader or CreateAudio builds new ones.
    /// The microphone is kept and only stopped.
    /// </summary>
    public void ClearAudio()
    {
        if (m_AudioSource != null)
        {
            m_AudioSource.Stop();

            m_AudioSource.UnloadAssets();

            m_AudioSource = null;
        }

        if (m_AudioSourceBeat != null)
        {
            m_AudioSourceBeat.Stop();

            m_AudioSourceBeat.UnloadAssets();

            m_AudioSourceBeat = null;
        }

        if (null != m_MicrophoneInput)
        {
            m_MicrophoneInput.StopRecord();
        }
    }

    /// <summary>
    /// Restarts the song from 0 in normal or replay mode. It restores the voice UI, ends show time,
    /// stops with retry semantics, then sets up the mode's tracks and status, resets the time
    /// manager and MidiPlay, and reloads MIDI without meshes. The status the mode branch sets is
    /// overwritten only if MIDI loading fails.
    /// </summary>
    public void Retry()
    {
        if (Voc_SoundMode.SOUNDMODE_NORMAL != m_eMode && Voc_SoundMode.SOUNDMODE_REPLAY != m_eMode)
        {
            return;
        }


        StartCoroutine (m_MidiUICtrl.ShowUI(true));

        mUICtrl.EndShowTime();

        CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeEnd));
        
        // Stop must run before the status changes, because it zeroes time and pauses the time
        // manager that the later steps reset.
        Stop(true);

        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY;

        CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

        switch (m_eMode)
        {
            case Voc_SoundMode.SOUNDMODE_NORMAL:
                {
                    if (null != m_AudioSourceBeat)
                    {
                        m_AudioSourceBeat.SetAudio(trackDataLoader);
                    }

                    // An active guide stream is either rebuilt, when none exists, or seeked to the
                    // start on channel 4; both paths then wait in WAIT.
                    if (m_bHttpStream)
                    {  
                        if (null == m_AudioSource)
                        {
                            CTrackDataLoader trackdataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

                            SongRank.PlayerData guidersong = trackdataLoader.GuiderSongInfo;

                            PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();

                            Player player = playerSys.GetPlayer(guidersong.id);

                            if (null != player)
                            {
                                WebSongInfo websong = player.SelfSongDetail[guidersong.songid] as WebSongInfo;

                                Debug.Log("httpStream:" + websong.DownloadUrl);

                                string httpStream = websong.DownloadUrl;

                                m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject,VOC_SongType.SONGTYPE_HTTPSTREAM, false);

                                m_AudioSource.Load(httpStream, null);
                            }
                        }
                        else
                        {
                            SetAudioPos(0f, 4);
                        }

                        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;
                    }

                    if (null != m_MicrophoneInput)
                    {
                        m_MicrophoneInput.StartRecord((int)m_MidiPlay.GetMidiTotalTime() + 10);
                    }

                    break;
                }
            case Voc_SoundMode.SOUNDMODE_REPLAY:
                {
                    // Replay reloads the saved path without a clip. A local file starts in
                    // BEGINREADY, a stream seeks to 0 and waits.
                    if (null != m_AudioSource)
                    {
                        m_AudioSource.Load(m_strPlayback, null);

                        if (false == m_bHttpStream)
                        {
                            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY;
                        }
                        else 
                        {
                            SetAudioPos(0f, 4);

                            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;
                        }
                    }

                    break;
                }
        }

        // Zeroed again because the mode branches above may have left it changed; ReStart and the
        // time manager then start from 0.
        m_fAudiotime = 0.0f;

        CGameRoot.GetGameSystem<CTimeMgr>().CurTime = 0.0f;

        m_MidiPlay.ReStart(0.0f);

        if (false == LoadMidi(trackDataLoader,false)) 
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;

            return;
        }
    }

    public void CalSummarizeScore()
    {
        m_MidiPlay.CalSummarizeScore();
    }


    /// <summary>
    /// Per-frame status machine. PAUSE and ERROR skip everything. BEGINREADY starts the mode's
    /// tracks and falls into BEGIN in the same frame. BEGIN polls the platform until it reports a
    /// delay of 0 or more, then syncs and sets PLAYING. WAIT polls stream length and state. PLAYING
    /// advances m_fAudiotime by real time and drives judging, lyrics and section events.
    /// </summary>
    public override void SysUpdate()
    {
        if (Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR == m_eStatus) 
        {
            return;
        }

        if (Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PAUSE == m_eStatus)
        {
            return;
        }

        if (Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY == m_eStatus)
        {
            // Normal mode always plays the beat and plays the guide only when a stream is active;
            // learn and replay play m_AudioSource.
            if (Voc_SoundMode.SOUNDMODE_NORMAL == m_eMode)
            {
                m_AudioSourceBeat.Play();

                if (m_bHttpStream)
                {
                    m_AudioSource.Play();
                }
             
            }
            else if (Voc_SoundMode.SOUNDMODE_LEAREN == m_eMode)
            {
                m_AudioSource.Play();
            }
            else 
            {
                m_AudioSource.Play();
            }

            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGIN;
        }

        if (Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGIN == m_eStatus)
        {
            Debug.Log("Voc -------------- Judge IsPlayBegin");

            int nDetaltime = -1;

            // A negative result means playback has not started yet, and the check repeats next
            // frame.
            nDetaltime = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(3002, 0, 0, null);

            // Near the end the platform may never report a start. With at most 4 s left of a song
            // longer than 100 s, e.g. time 198 of 200, the delay is forced to 0 so the game still
            // reaches PLAYING and then END.
            if ((m_fAudiotime + 4.0f) >= m_fAudioLen && m_fAudioLen > 100.0f && nDetaltime < 0) 
            {
                Debug.Log("Voc -------------- Judge IsPlayBegin,it will be finish!");

                nDetaltime = 0;
            }

            if (nDetaltime >= 0)
            {
                m_time = Time.realtimeSinceStartup;

                m_MidiPlay.SetBeginTime(0.13f);

                // The reported delay is in milliseconds, e.g. 130 adds 0.13 s to m_fAudiotime
                // before the time manager is synced to it.
                m_fAudiotime += (nDetaltime*0.001f);

                CGameRoot.GetGameSystem<CTimeMgr>().CurTime = m_fAudiotime;

                CGameRoot.GetGameSystem<CTimeMgr>().Play();

                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PLAYING;

                Debug.Log("voc sync nDetaltime=" + nDetaltime);

                if (m_bHttpStream)
                {
                    m_MidiUICtrl.HideGuiderUI(false);                  
                }

                if (null != m_MidiPlay) {
                    m_MidiPlay.ResetKalaOK(m_fAudiotime);
                }
                
            }
            else 
            {
                Debug.Log("nDetaltime=" + nDetaltime);
            }
        }

        if (Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT == m_eStatus)
        {
            Debug.Log("Voc -------------- GetStreamLen");

            int nDetaltime = -1;

            // A positive result is a stream length that can replace an unset m_fAudioLen; -100
            // mutes the guide source.
            nDetaltime = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(4002, 0, 0, null);

            if (nDetaltime > 0)
            {
                Debug.Log("Voc -------------- m_fAudioLen="+m_fAudioLen);

                if (m_fAudioLen <= 0.0f || m_fAudioLen == 100.0f ) 
                {

                    Debug.Log("Voc -------------- GetStreamLen="+nDetaltime);

                    m_fAudioLen = nDetaltime;

                    m_MidiPlay.SetMidiTotalTime(m_fAudioLen);                   
                }
            }
            else if(-100 == nDetaltime)
            {
                m_AudioSource.mute = true;
            }


            int playStatus = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(4001, 0, 0, null);

            // States 1, 2 and 5 repeat the seek to m_fAudiotime on channel 4. Any other state of 4
            // or more, or -1, restarts through Resume. Remaining values keep waiting.
            if (2 == playStatus || 1 == playStatus || 5 == playStatus)
            {
                SetAudioPos(m_fAudiotime, 4);
            }
            else if(playStatus>=4)
            {
                Resume();
            }
            else if (playStatus == -1)
            {
                Resume();
            }
        }

        if (Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PLAYING != m_eStatus)
        {
            return;
        }

        // On reaching the length, status becomes END but this frame still advances and judges.
        // Later frames stop at the PLAYING check above.
        if (m_fAudiotime >= m_fAudioLen)
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_END;

            m_MicrophoneInput.StopRecord();
        }

        if (m_MidiPlay == null) { return; }

        // Real time is used, so frame-rate drops do not slow song time. The delta runs from
        // m_time, which the sync step and Resume set.
        float deltTime = Time.realtimeSinceStartup - m_time;

        m_time = Time.realtimeSinceStartup;

        m_fAudiotime += deltTime;

        m_MidiPlay.ProcessUI(m_fAudiotime);

        UpdateShowTime();

        m_MidiPlay.UpdateLighting();

        // Learn state judges in teacher mode unless StudyTiming is set; SoundPlay always judges
        // against song time.
        if (EnableInState == EStateType.SoundGamingLearn) {
            if (!m_bStudyTime)
            {
                m_MidiPlay.ProcessTeacherModeJudge();
            }
            else 
            {
                  m_MidiPlay.ProcessJudge(m_fAudiotime);
            }
        }
        if (EnableInState == EStateType.SoundPlay) {
            m_MidiPlay.ProcessJudge(m_fAudiotime);
        }
    }

    public int GetTotalScore() {
        // Sets the screen to never sleep as a side effect of reading the score.
        Screen.sleepTimeout = -1;
        return m_MidiPlay.GetTotalScore();
    }

    public void ClearUI()
    {
        if (null != m_UIShowTime)
        {
            UnityEngine.Object.Destroy(m_UIShowTime);

            m_UIShowTime = null;
        }

        if (null != m_UISound)
        {
            m_UISound.GetComponent<MidiSpriteMgrUICtrl>().ClearUI();

            m_UISound.GetComponent<MidiSpriteMgrUICtrl>().ReleaseTexture();

            UnityEngine.Object.Destroy(m_UISound);

            m_UISound = null;
        }
    }



    public override void SysLeave()
    {
        Debug.Log("Voc -------------- game core SysLeave, status=" + m_eStatus);
        Stop();

        m_MidiPlay.ResetAct();

        m_MidiPlay.ClearData();

        ClearUI();
        ClearAudio();

        CGameRoot.GetGameSystem<CTimeMgr>().Pause();

        m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;

        m_fAudiotime = 0.0f;

        m_bHttpStream = false;

        m_fAudioLen = 0;

    }

    public int GetVoiceResultCnt(Vote vote) {
        if (m_MidiPlay != null) {
            return m_MidiPlay.GetVoteCount(vote);
        }
        return 0;
    }

    public int GetMaxCombo() {
        if (m_MidiPlay != null) {
            return m_MidiPlay.GetMaxCombo();
        }
        return 0;
    }
    /// <summary>
    /// Maps MidiPlay's score ratio to a grade by descending thresholds, e.g. 0.72 gives S and 0.05
    /// gives D. Without MidiPlay the grade is D.
    /// </summary>
    public ERhythmEvalType GetEval() {
        ERhythmEvalType ret = ERhythmEvalType.D;
        if (m_MidiPlay != null) {
            float fScoreEval = m_MidiPlay.GetScoreEval();
            if (fScoreEval >= 0.95f) {
                ret = ERhythmEvalType.SSS;
            }
            else if (fScoreEval >= 0.85f) {
                ret = ERhythmEvalType.SS;
            }
            else if (fScoreEval >= 0.7f) {
                ret = ERhythmEvalType.S;
            }
            else if (fScoreEval >= 0.5f) {
                ret = ERhythmEvalType.A;
            }
            else if (fScoreEval >= 0.3f) {
                ret = ERhythmEvalType.B;
            }
            else if (fScoreEval >= 0.1f) {
                ret = ERhythmEvalType.C;
            }
        }
        return ret;
    }

    public float GetMidiTotalTime()
    {
        float fTime = 0f;

        if (null != m_MidiPlay)
        {
            fTime = m_MidiPlay.GetMidiTotalTime();
        }

        return fTime;
    }

    public int GetTeacherShowCnt() {
        if (m_MidiPlay != null) {
            return m_MidiPlay.GetTeacherShowCnt();
        }
        return 0;
    }
    public int GetTeacherTurnInfo() {
        if (m_MidiPlay != null) {
            return m_MidiPlay.GetTeacherShowInfo();
        }
        return 0;
    }
    public bool[] GetTeacherShowIndex()
    {
         return m_MidiPlay.GetTeacherShowIndex(); 
    }

    /// <summary>
    /// Sends the stage as the only element of an int array on the ComboEffect event.
    /// </summary>
    public void SetComboEffect(int EffectStage) {
        int[] nParam = new int[1];
        nParam[0] = EffectStage;
        CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ComboEffect,0,false,0,nParam));
    }

    public void SetOneTeacherTurnEffect() {
        CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.VoiceOneTeacherTurn));
    }
    public void SetAllTeacherTurnEffect() {
        CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.VoiceAllTeacherTurn));
    }

    public void ChangeLyricPlay(bool bKaraoke)
    {
        if (null != m_MidiPlay)
        {
            m_MidiPlay.ChangeLyricPlay(bKaraoke);
        }
    }

    /// <summary>
    /// Hands song time to the track info system, which calls the two section callbacks below.
    /// </summary>
    private void UpdateShowTime() {
        CTrackInfoSys trackInfoSys = CGameRoot.GetGameSystem<CTrackInfoSys>();

        trackInfoSys.CheckSectionNotify(m_fAudiotime,OnSectionNotify, OnSectionEndNotify);
    }

    /// <summary>
    /// Show time starts on the ShowTime section when no lead-in beats remain. SoundPlay also hides
    /// the voice UI.
    /// </summary>
    public void OnSectionNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        CRhythmGamingCore gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        if (null != mUICtrl && sectionType == ESectionType.ShowTime && preBeatNum == 0)
        {
            if (EnableInState == EStateType.SoundPlay)
            {
                StartCoroutine(m_MidiUICtrl.ShowUI(false));
            }

            mUICtrl.StartShowTime();

            CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeBegin));
        }
    }

    /// <summary>
    /// At the end of show time the last three beats count down 3, 2, 1 in SoundPlay, and the voice
    /// UI comes back at 3. Beat 0 ends show time in every state.
    /// </summary>
    public void OnSectionEndNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        CRhythmGamingCore gamingCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();

        if (null != mUICtrl && sectionType == ESectionType.ShowTime)
        {
            if (3 == preBeatNum)
            {

                if (EnableInState == EStateType.SoundPlay)
                {
                   StartCoroutine(m_MidiUICtrl.ShowUI(true));

                    mUICtrl.ShowCountDown(3);
                    
                }
            }
            else if (2 == preBeatNum)
            {
                if (EnableInState == EStateType.SoundPlay)
                {
                    mUICtrl.ShowCountDown(2);
                }
            }
            else if (1 == preBeatNum) 
            {
                if (EnableInState == EStateType.SoundPlay)
                {
                    mUICtrl.ShowCountDown(1);
                }
            }
            else if (0 == preBeatNum)
            {
                mUICtrl.EndShowTime();

                CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeEnd));
            }
        }
    }

    public void ShowMidiUI(bool bShow)
    {
        if (null != m_MidiPlay)
        {
            m_MidiPlay.ShowMidiUI(bShow);
        }
    }

    public void ShowTopRightUI(bool bShow)
    {
        if (null != m_MidiPlay)
        {
            m_MidiPlay.ShowTopRightUI(bShow);
        }
    }

    public void ShowTopLeftUI(bool bShow)
    {
        if (null != m_MidiPlay)
        {
            m_MidiPlay.ShowTopLeftUI(bShow);
        }
    }

    public void ShowBottomUI(bool bShow)
    {
        if (null != m_MidiPlay)
        {
            m_MidiPlay.ShowBottomUI(bShow);
        }
    }

    /// <summary>
    /// Total charm is the player's own charm plus half of each selected friend's charm, the
    /// friend's charm cast to int first. E.g. own 100 and friends 30 and 41 give 100 + 15 + 20.5 =
    /// 135.5. Friends not found are skipped.
    /// </summary>
    public void CalCharm()
    {
        PlayerSys playerSys=CGameRoot.GetGameSystem<PlayerSys>();
        CSelectFriendsSys selectStage=CGameRoot.GetGameSystem<CSelectFriendsSys>();
        if(null==playerSys || null==selectStage)
        {
            return;
        }

        float totalCharm=0;
        if(null!=playerSys.self)
        {
            totalCharm=playerSys.self.GetSelfCharm();             
        }
        
        ulong[] friendsIds = selectStage.GetCurSelectFriends();
        for (int i = 0; i < friendsIds.Length; ++i)
        {
            Player player = playerSys.GetPlayer(friendsIds[i]);
            if (null != player)
            {                
                totalCharm += (int)player.charm * 0.5f; 
            }
        }

        m_MidiPlay.SetCharm(totalCharm);     

    }

    /// <summary>
    /// Packs every note vote into noteData at 2 bits each, in list order, and returns the writer's
    /// length after WriteEnd. noteData must be large enough for all the votes.
    /// </summary>
    public int GetSubmitNoteData(byte []noteData)
    {        
        SoundScore soundScore = m_MidiPlay.m_SoundScore;

        CBitWriter bitWriter=new CBitWriter(noteData);        
        for (int i = 0; i < soundScore.NoteVoteList.Count; ++i)
        {
            // Stores 3 minus the vote value, e.g. vote 0 becomes 3 and vote 2 becomes 1.
            byte voice = (byte)(3 - (byte)soundScore.NoteVoteList[i]);
            bitWriter.WriteBits(voice, 2);          
        }

        bitWriter.WriteEnd();

        return bitWriter.Length;
    }
}
