/*
 * Sound settings panel that loads the current SettingSys sound settings into music and voice
 * sliders and a four-way reverb choice marked by sprites. Every slider or reverb change is written
 * into SoundSettings at once and applied through its SetSoundPara, so the preview is live. Finish
 * re-stores the values, Default resets them to the defaults, and Close only hides the panel.
 */
using UnityEngine;

public class SoundControlUICtrl : MonoBehaviour
{
	public UISprite m_BaseSprite;
	public UISprite m_KTVSprite;
	public UISprite m_TheatreSprite;
	public UISprite m_ConcertSprite;
	public UISlider m_MusicSlider;
	public UISlider m_VoiceSlider;

	/// <summary>
	/// Set from SettingSys.SndSettings in SetSettings, which Start calls; every handler writes
	/// through it.
	/// </summary>
	SoundSettings m_SoundSettings;

	float m_fDefaultMusicvolume = 0.5f;
	float m_fDefaultVoicevolume = 0.5f;

    VOC_ReverbType m_etype = VOC_ReverbType.REVERBTYPE_KTV;
	// Use this for initialization
	void Start ()
    {
        SetSettings();
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    void SetSettings()
    {
        SettingSys setting = CGameRoot.GetGameSystem<SettingSys>();
		m_SoundSettings = setting.SndSettings;

		m_MusicSlider.value = m_SoundSettings.CurMusiceVolume;
		m_VoiceSlider.value = m_SoundSettings.CurVoiceVolume;
        SetReverbtypeSwitch(m_SoundSettings.CurReverbType);
    }

    void SetReverbtypeSwitch(VOC_ReverbType etype)
    {
        m_etype = etype;
        ClearChoice();
		// ClearChoice hides all four markers first so exactly one shows; an unlisted type shows
		// the base marker but is still stored as given.
		switch(etype)
		{
        case VOC_ReverbType.REVERBTYPE_BASE:
			m_BaseSprite.transform.gameObject.SetActive(true);
			break;
        case VOC_ReverbType.REVERBTYPE_KTV:
			m_KTVSprite.transform.gameObject.SetActive(true);
			break;
        case VOC_ReverbType.REVERBTYPE_THREATE:
			m_TheatreSprite.transform.gameObject.SetActive(true);
			break;
        case VOC_ReverbType.REVERBTYPE_CONCERT:
			m_ConcertSprite.transform.gameObject.SetActive(true);
			break;
		default:
			m_BaseSprite.transform.gameObject.SetActive(true);
			break;
		}
		m_SoundSettings.CurReverbType = m_etype;
		SetSoundPara();
    }

    /// <summary>
    /// Re-stores values that the slider and reverb handlers have already written, then hides the
    /// panel.
    /// </summary>
    public void OnFinishSettings()
    {
		m_SoundSettings.CurMusiceVolume = m_MusicSlider.value;
		m_SoundSettings.CurVoiceVolume = m_VoiceSlider.value;
		m_SoundSettings.CurReverbType = m_etype;

		Debug.Log("Finish Settings");
		gameObject.SetActive(false);
    }

	/// <summary>
	/// Hides without reverting, because the slider and reverb handlers have already written and
	/// applied their changes.
	/// </summary>
	public void OnClose()
	{
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Copies the defaults into the current values, then SetSettings refreshes the sliders and
    /// marker. That refresh already applies the settings through SetReverbtypeSwitch before the
    /// extra SetSoundPara call.
    /// </summary>
    void OnDefaultSettings()
    {
		SettingSys setting = CGameRoot.GetGameSystem<SettingSys>();
		SoundSettings sndSettings = setting.SndSettings;
		sndSettings.CurMusiceVolume = sndSettings.DefaulMusicVolume;
		sndSettings.CurVoiceVolume = sndSettings.DefaultVoiceVolume;
		sndSettings.CurReverbType = sndSettings.DefaultReverbType;
		SetSettings();
		SetSoundPara();
		Debug.Log("Default Settings");
		gameObject.SetActive(false);
    }

    void ClearChoice()
    {
         m_BaseSprite.transform.gameObject.SetActive(false);
		 m_KTVSprite.transform.gameObject.SetActive(false);
		 m_TheatreSprite.transform.gameObject.SetActive(false);
		 m_ConcertSprite.transform.gameObject.SetActive(false);
    }

    void OnBaseVoice()
    {
		SetReverbtypeSwitch(VOC_ReverbType.REVERBTYPE_BASE);
    }

    void OnKTVVoice()
    {
		SetReverbtypeSwitch(VOC_ReverbType.REVERBTYPE_KTV);
    }

    void OnTheatreVoice()
    {
		SetReverbtypeSwitch(VOC_ReverbType.REVERBTYPE_THREATE);
    }

    void OnConcertVoice()
    {
		SetReverbtypeSwitch(VOC_ReverbType.REVERBTYPE_CONCERT);
    }

    /// <summary>
    /// Writes the slider value into the settings and applies it at once.
    /// </summary>
    public void OnMusicSlider()
    {
		float fMusic = m_MusicSlider.value;
		Debug.Log("Music value" + fMusic);

		m_SoundSettings.CurMusiceVolume = fMusic;
        SetSoundPara();
    }

    public void OnVoiceSlider()
    {
		float fVoice = m_VoiceSlider.value;
		Debug.Log("Voice value" + fVoice);

		m_SoundSettings.CurVoiceVolume = fVoice;
        SetSoundPara();
    }

    void SetSoundPara()
    {
		m_SoundSettings.SetSoundPara();
    }
}
