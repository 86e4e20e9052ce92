/*
 * Drives a guide-vocal panel that streams another player's recording of the current song and shows
 * its progress. Init() only fills the labels and starts an animated waiting message, while
 * Init(float, string) looks up the guide's song info and calls OnPlay, which creates the stream
 * once and sets the WAIT state. Update then steps a state machine through WAIT, BEGINREADY, BEGIN
 * and PLAYING, using platform calls for length and sync, and drives the time labels and slider.
 * Pause and error states leave it idle. A failed lookup shows a message box whose button closes
 * the panel through OnClose, which resumes the game core.
 */
using UnityEngine;
using System.Collections;



public class SoundGuiderUICtrl : MonoBehaviour {

    public UISprite m_SpritePlay;

    public UISlider m_ProgressSlider;

    public UILabel m_LabelSongName;
    public UILabel m_LabelName;

    public UILabel m_LabelCity;

    public UILabel m_LabelWaiting;

    public GameObject m_SoundGuiderObject;

    public UITexture m_TexHeadIcon;

    public UILabel m_LabelCurTime;
    public UILabel m_LabelTotalTime;

    /// <summary>
    /// Play/pause toggle; it also ends the SoundWaiting loop once set, and SetStatus uses it to
    /// pick the play or pause sprite.
    /// </summary>
    private bool m_bPlay;

    /// <summary>
    /// Platform-reported length, treated as seconds; it stays zero until the WAIT state gets a
    /// positive answer.
    /// </summary>
    private float m_fAudiolen = 0f;
    private float m_fAudiotime = 0f;
    /// <summary>
    /// Shared by two clocks: SoundWaiting stores Time.time here for its timeout, while the PLAYING
    /// path stores Time.realtimeSinceStartup to measure per-frame deltas.
    /// </summary>
    private float m_ftime;

    private Player m_player = null;


    AudioSound m_AudioSource;



    private Voc_SoundPlayStatus m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;

    private WebSongInfo m_WebSongInfo;

    /// <summary>
    /// Shared counter: SoundWaiting cycles it for the dots, and ClosePanel resets it and counts
    /// seconds up to 5.
    /// </summary>
    private int Count = 0;

    public void Clear()
    {
        m_bPlay = false;
        m_fAudiolen = 0;
        m_fAudiotime = 0;
        m_bPlay = false;
    }

    public void Init()
    {
        CTrackDataLoader dataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        PlayerSys pSys = CGameRoot.GetGameSystem<PlayerSys>();
        SongDetailSys songsys = CGameRoot.GetGameSystem<SongDetailSys>();
        m_LabelSongName.text = dataLoader.Song.songName;

        if (null == songsys.songRank.guild)
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;
            GuiderTips();
            return;
        }

        if (songsys.songRank.guild.id == 0 || 
            songsys.songRank.guild.songid == 0)
        {
            GuiderTips();
            return;
        }

        m_player = pSys.GetPlayer(songsys.songRank.guild.id);
        if (null != m_player)
            PlayerPlatformInfo.Instance.Set(EIconPoolType.SoundPlay, m_player, m_LabelName, m_TexHeadIcon);
        else
        {
            GuiderTips();
            return;
        }

        // White undoes the red colour that an earlier timeout may have left.
        m_LabelWaiting.color = new Color(1, 1, 1);
        StartCoroutine(SoundWaiting());
    }

    /// <summary>
    /// Checks m_bPlay before each half-second wait, so the loop ends within about 0.5 s of Close.
    /// Count runs 0, 1, 2, 3 and then wraps to 1, so the label first shows no dots and then 1, 2
    /// and 3 dots in a repeating cycle.
    /// </summary>
    private IEnumerator SoundWaiting()
    {
        m_bPlay = false;

        m_ftime = Time.time;

        while (true)
        {
            if (m_bPlay)
            {
                m_LabelWaiting.text = string.Empty;
                break;
            }

            yield return new WaitForSeconds(0.5f);

            switch (Count)
            {
                case 0:
                    m_LabelWaiting.text = "导唱歌手入场中，请稍后";
                    break;
                case 1:
                    m_LabelWaiting.text = "导唱歌手入场中，请稍后 .";
                    break;
                case 2:
                    m_LabelWaiting.text = "导唱歌手入场中，请稍后 ..";
                    break;
                default:
                    m_LabelWaiting.text = "导唱歌手入场中，请稍后 ...";
                    break;
            }
            Count++;
            if (Count > 3)
                Count = 1;

            float ftime = Time.time;
            // Measured from the coroutine start; after 10 s the label turns red and the loop
            // stops, leaving that text on screen.
            if (Mathf.Abs(m_ftime - ftime) > 10f)
            {
                m_LabelWaiting.text = "加载导唱超时，请关闭当前窗口重试";
                m_LabelWaiting.color = new Color(1, 0, 0);
                break;
            }
        }
    }

    /// <summary>
    /// Setting m_bPlay first stops any running SoundWaiting loop.
    /// </summary>
    public void Close(bool bImmediately)
    {
        m_bPlay = true;
        if (bImmediately)
        {
            m_SoundGuiderObject.SetActive(false);
        }
        else
        {
            StartCoroutine(ClosePanel());
        }
    }

    /// <summary>
    /// Counts five one-second waits, so the panel hides about 5 s after Close.
    /// </summary>
    private IEnumerator ClosePanel()
    {
        Count = 0;

        while (true)
        {
            if (Count >= 5)
            {
                m_SoundGuiderObject.SetActive(false);
                break;
            }

            yield return new WaitForSeconds(1f);
            Count++;
        }
    }

    public void Init(float fValue, string sonaName)
    {
        // Clear sets m_bPlay to false, so the OnPlay call below toggles it to true and starts
        // loading.
        Clear();
        // BEGINREADY later turns this slider value into the start position.
        m_ProgressSlider.value = fValue;

        
        CTrackDataLoader dataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        PlayerSys pSys = CGameRoot.GetGameSystem<PlayerSys>();
        SongDetailSys songsys = CGameRoot.GetGameSystem<SongDetailSys>();
        m_LabelSongName.text = dataLoader.Song.songName;

        if (null == songsys.songRank.guild)
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;
            GuiderTips();
            return;
        }
        if (songsys.songRank.guild.id == 0 || songsys.songRank.guild.songid == 0)
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;
            GuiderTips();
            return;
        }

        m_player = pSys.GetPlayer(songsys.songRank.guild.id);
        if (null != m_player)
        {
            PlayerPlatformInfo.Instance.Set(EIconPoolType.SoundPlay, m_player, m_LabelName, m_TexHeadIcon);

            m_WebSongInfo = m_player.SelfSongDetail[songsys.songRank.guild.songid];
            
            Debug.Log("httpStream:" + m_WebSongInfo.DownloadUrl);
        }
        else
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;
            GuiderTips();
            return;
        }

        // Reached only when the guide's song info was found, so OnPlay can start loading it.
        OnPlay();
    }

    /// <summary>
    /// Pauses the stream, hides the panel and hands audio back to the game core before notifying
    /// SoundEventUICtrl. The audio source object is kept, so a later OnPlay reuses it.
    /// </summary>
    public void OnClose()
    {
        if (null != m_AudioSource)
        {
            m_AudioSource.Pause();
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;
        }

        m_SoundGuiderObject.SetActive(false);

        CSoundGamingCore core = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (null != core)
        {
            core.ChangeAudio(true);
            core.Resume();
        }

        SoundEventUICtrl uictrl = core.m_MidiUICtrl.gameObject.GetComponent<SoundEventUICtrl>();
        uictrl.OnChangeSound();
        Clear();
    }
    
    public void GuiderTips()
    {
        // The OK callback runs OnClose, so dismissing the box hides the panel and resumes the
        // core.
        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("导唱提示", "导唱歌曲不存在，等待玩家上传歌曲", (btnType, hidebyCode) => { OnClose(); });
    }

    /// <summary>
    /// Waits one frame before creating the stream; until then m_AudioSource is null and Update
    /// returns early, so WAIT polling only begins afterwards.
    /// </summary>
    private IEnumerator CreateAudio()
    {
        yield return null;

        CTrackDataLoader dataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();

        m_AudioSource = AudioSoundFactory.CreateAudioSound(this.gameObject, VOC_SongType.SONGTYPE_HTTPSTREAM, false);

        string strHttp = m_WebSongInfo.DownloadUrl;

        m_AudioSource.Load(strHttp, null);
        m_AudioSource.mute = false;
    }

    public void OnPlay()
    {
        float fValue = m_ProgressSlider.value;

        CSoundGamingCore core = CGameRoot.GetGameSystem<CSoundGamingCore>();

        // Playing enters WAIT, so Update re-queries the length and seeks again from the slider.
        // Pausing enters PAUSE, which Update ignores.
        m_bPlay = !m_bPlay;

        if (m_bPlay)
        {
            if (null == m_AudioSource)
            {
                StartCoroutine(CreateAudio());
            }

            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;
        }
        else
        {
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PAUSE;
            if (null != m_AudioSource)
            {
                m_AudioSource.Pause();               
            }
        }
        SetStatus();
        
    }

    public void SetValue(float fValue)
    {
        m_ProgressSlider.value = fValue;
    }

    /// <summary>
    /// Converts the current time to milliseconds (for example, 12.5 s becomes 12500) and passes it
    /// with the channel to platform call 4003.
    /// </summary>
    public void SetAudioPos(float fAudiotime, int nCh)
    {
        CPlatformSys platformsys = CGameRoot.GetGameSystem<CPlatformSys>();

        platformsys.CallPlatform.CallInvoke(4003,
                (int)(m_fAudiotime * 1000), nCh, null);
    }


    // Update is called once per frame
    void Update()
    {
        if (m_eStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR)
        {
            return;
        }

        if (m_eStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PAUSE)
        {
            return;
        }

        if (null == m_AudioSource)
        {
            return;
        }

        // The stages are checked in reverse order, so each forward step takes effect on a later
        // frame; only BEGIN to PLAYING also runs its PLAYING step in the same frame.
        if (m_eStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGIN)
        {
            Debug.Log("Voc -------------- Judge IsPlayBegin");
            int nDetaltime = -1;
            nDetaltime = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(3002, 0, 0, null);
            // A negative result is polled again next frame. A non-negative one is added as
            // milliseconds, so 40 adds 0.04 s.
            if (nDetaltime >= 0)
            {
                m_fAudiotime = m_fAudiotime + nDetaltime * 0.001f;
                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PLAYING;
                m_ftime = Time.realtimeSinceStartup;

                Debug.Log("voc sync nDetaltime=" + nDetaltime);
            }
            else
            {
                Debug.Log("nDetaltime=" + nDetaltime);
            }
        }

        if (m_eStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY)
        {
            // For example, a 200 s track with the slider at 0.25 starts at 50 s.
            m_fAudiotime = m_fAudiolen * m_ProgressSlider.value;
            SetAudioPos(m_fAudiotime, 4);
            m_AudioSource.Play();
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGIN;
        }

        if (m_eStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT)
        {
            int nAudioLen = -1;
            nAudioLen = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallInvoke(4002, 0, 0, null);

            // A length of 125 shows as 02:05.
            if (nAudioLen > 0)
            {
                m_fAudiolen = nAudioLen;
                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_BEGINREADY;

                int nSecond = (int)(m_fAudiolen / 60);
                int nMinute = (int)(m_fAudiolen % 60);
                m_LabelTotalTime.text = string.Format("{0:00}:{1:00}", nSecond, nMinute);
            }

            // -100 mutes the stream and stops the machine with the tips box; other non-positive
            // results keep polling.
            if (nAudioLen == -100)
            {
                m_AudioSource.mute = true;
                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR;
                GuiderTips();
            }
        }

        if (m_eStatus != Voc_SoundPlayStatus.SOUNDPLAYSTATUS_PLAYING)
        {
            return;
        }

        {
            // Uses unscaled real time, so Time.timeScale does not affect the clock.
            float fTime = Time.realtimeSinceStartup - m_ftime;
            m_ftime = Time.realtimeSinceStartup;
            m_fAudiotime += fTime;
            // Clamping at the end and setting NULL stops further updates.
            if (m_fAudiotime >= m_fAudiolen)
            {
                m_fAudiotime = m_fAudiolen;
                m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;
            }

            int nSecon = (int)(m_fAudiotime / 60);
            int nMinute = (int)(m_fAudiotime % 60);
            m_LabelCurTime.text = string.Format("{0:00}:{1:00}", nSecon, nMinute);

            SetValue(m_fAudiotime / m_fAudiolen);
        }
    }

    public void SetStatus()
    {
        if (m_bPlay)
        {
            m_SpritePlay.spriteName = "pause1";
        }
        else
        {
            m_SpritePlay.spriteName = "play1";
        }
    }

    public void OnUpdatePos()
    {
        // Guards the division below while no length is known.
        if (m_fAudiolen <= 0)
        {
            return;
        }

        float fValue = m_ProgressSlider.value;
        float fTime = m_fAudiotime / m_fAudiolen;
        // Update writes progress into the slider every frame, so a value within 0.01 of current
        // progress (for example, 0.505 against 0.5) is not treated as a seek.
        if ( Mathf.Abs(fValue - fTime) < 0.01f )
        {
            return;
        }

        // A seek while playing restarts from WAIT, and BEGINREADY sets the position from the
        // slider; while paused nothing changes.
        if (m_bPlay && m_eStatus != Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT )
        {
            m_fAudiotime = m_fAudiolen * fValue;
            m_eStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_WAIT;
        }
    }
}
