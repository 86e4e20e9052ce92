#region Header
/**
 * 声音信息
 */
#endregion

using UnityEngine;

/// <summary>
/// Keeps a default and a current value for music volume, voice volume and reverb type. Init sets
/// both sets to 0.8, 0.8 and REVERBTYPE_KTV; before Init every value is zero or the enum's default.
/// A current value changed through its setter reaches the platform only when SetSoundPara runs.
/// </summary>
public class SoundSettings
{
    public float DefaulMusicVolume
    {
        get { return m_fDefaultMusicVolume; }
    }

    public float DefaultVoiceVolume
    {
        get { return m_fDefaultVoiceVolume; }
    }




    public VOC_ReverbType DefaultReverbType
    {
        get
        {
            return m_eDefaultReverbType;
        }
    }

    public float CurMusiceVolume
    {
        get { return m_fCurMusicVolume; }
        set { m_fCurMusicVolume = value; }
    }

    public float CurVoiceVolume
    {
        get { return m_fCurVoiceVolume; }
        set { m_fCurVoiceVolume = value; }
    }

    public VOC_ReverbType CurReverbType
    {
        get { return m_eCurReverbType; }
        set { m_eCurReverbType = value; }
    }

  



    public void Init()
    {        
        m_fDefaultMusicVolume = 0.8f;
        m_fDefaultVoiceVolume = 0.8f;
        m_eDefaultReverbType = VOC_ReverbType.REVERBTYPE_KTV;

        CurMusiceVolume = m_fDefaultMusicVolume;
        CurVoiceVolume = m_fDefaultVoiceVolume;
        CurReverbType = m_eDefaultReverbType;
    }

    public void SetSoundPara()
    {
        // The reverb enum is passed to the platform as its int value.
        int nReverbType = (int)m_eCurReverbType;
        ICallPlatform IPlatform = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform;
        // Without a platform interface nothing is sent, and the current values stay local.
        if (IPlatform == null) return;

        IPlatform.CallBgVolRate(m_fCurMusicVolume);
        IPlatform.CallMicVolRate(m_fCurVoiceVolume);

        IPlatform.CallReverbType(nReverbType);

    }


    private float m_fDefaultMusicVolume;
    private float m_fDefaultVoiceVolume;
    
    private VOC_ReverbType m_eDefaultReverbType;

    private float m_fCurMusicVolume;
    private float m_fCurVoiceVolume;
    
    private VOC_ReverbType m_eCurReverbType;
}
