/*
 * Audio player that hands playback to the platform layer, addressing each channel by its song type
 * cast to an int. The length comes from the platform when audio is opened, either from a cached
 * file path or from an in-memory AAC buffer, as chosen at construction. The playing state and
 * elapsed time are then worked out locally from Time.time rather than asked of the platform.
 */
using UnityEngine;
using System.IO;

class AudioSoundPhone : AudioSound
{
    /// <summary>
    /// Time.time at the last Play or PlayBegin; elapsed time is measured from here.
    /// </summary>
    float m_fBegintime = 0;
    /// <summary>
    /// Length in seconds as returned by the platform open call, or as written through the time
    /// setter.
    /// </summary>
    float m_ftimelen = 0;
    /// <summary>
    /// Set only on the file path of SetAudio, which makes hasSound true; the stream path leaves it
    /// null.
    /// </summary>
    string m_Path = null;
    bool m_bMute = false;
    bool m_bIsPlaying = false;
    bool m_bStream = false;
    public AudioSoundPhone(GameObject gameObject, VOC_SongType esongtype, bool isStream)
    {
        m_Songtype = esongtype;
        m_bStream = isStream;
    }
    public override AudioClip clip
    {
        get { return null; }
        set { }
    }
    public override float Length
    {
        get { return m_ftimelen; }
    }

    public override float time
    {
        // Reading gives seconds since the start time, while setting stores the value as the
        // length, which changes how long isPlaying stays true.
        get { return Time.time - m_fBegintime; }
        set
        {
            m_ftimelen = value;
        }
    }
    public override bool mute
    {
        get { return m_bMute; }
        set 
        {
            m_bMute = value;
            int mute = 0;
            if (m_bMute)
            {
                mute = 1;
            }
            else
            {
                mute = 0;
            }
            CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallMuteAudio((int)m_Songtype, mute);
        }
    }
    public override bool isPlaying
    {
        get {
            // Example: Play at Time.time 10 with a 180 second length; at 190.5 the elapsed time is
            // 180.5, so the flag is cleared and stays false until the next Play.
            if (m_bIsPlaying && (Time.time - m_fBegintime > m_ftimelen))
            {
                m_bIsPlaying = false;
            }
            return m_bIsPlaying; 
        }
    }

    public override bool hasSound
    {
        get { return (m_Path != null); }
    }

    public override void Load(string filename, AudioClip clip = null)
    {
        Debug.Log("UnityVoc audio path ------------" + filename);
        m_ftimelen = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallOpenAudio((int)m_Songtype, filename);
    }

    public void LoadStream(byte[] data)
    {
        if (null == data)
        {
            Debug.Log("UnityVoc audio stream data null");
            return;
        }
        Debug.Log("UnityVoc audio stream data");

        m_ftimelen = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallOpenAudioStream(data, data.Length);
    }
    public override void SetAudio(CTrackDataLoader dataloader)
    {
        if (dataloader != null)
        {
            if (m_bStream)
            {
                LoadStream(dataloader.AACData);
            }
            else
            {
                CResourceSys sys = CGameRoot.GetGameSystem<CResourceSys>();
                // In non-stream mode a cached file path is resolved: the BGM type takes the
                // background track path and every other type the beat track path.
                if (m_Songtype == VOC_SongType.SONGTYPE_BGM)
                {
                    m_Path = sys.GetCacheRealPath(ELoadType.SongAudio, dataloader.BGMPath);
                }
                else
                {
                    m_Path = sys.GetCacheRealPath(ELoadType.SongAudio, dataloader.BGMBeatPath);
                }

                Load(m_Path, null);
            }
        }
    }

    public override void Play()
    {
        m_bIsPlaying = true;
        m_fBegintime = Time.time;                
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallPlayAudio((int)m_Songtype);
    }

    public override void Stop()
    {
        m_bIsPlaying = false;
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallStopAudio((int)m_Songtype);
    }
    
    public override void UnloadAssets()
    {
    }

    public override void Pause()
    {
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallPauseAudio((int)m_Songtype);
    }

    public override void SaveRecord(string fileName)
    {
        string path = Path.Combine(UnityEngine.Application.persistentDataPath, fileName);
        path += ".mp3";
        CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallSaveRecord(path);
    }

    public override void PlayBack(AudioMicrophone micSnd)
    {
        Stop();
        clip = null;
    }

    public override void PlayBegin()
    {
        // Restarts only the local clock, so elapsed time and the isPlaying cutoff count from now,
        // with no platform call.
        m_fBegintime = Time.time;
    }

    public override bool IsPlayBegin()
    {
        return CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.CallIsBeginPlay();
    }
}
