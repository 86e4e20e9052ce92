/*
 * Walks the player through the sound-game screen one dialog panel at a time, advanced by handlers
 * for the sound, lyric, settings and top-right menu controls. Most handlers advance immediately.
 * Opening the top-right menu instead hides the current panel behind the mask and advances half a
 * second later. When the last panel has been passed, NextStep raises a GuiderPopupFinish system
 * event through CEventMgr.
 */
using UnityEngine;

public class SoundGamingDialog1_GuiderUICtrl : CBaseUICtrl
{
    public GameObject m_mask;
    public GameObject[] m_dialogPanel;

    public GameObject[] m_teacherPos;

    /// <summary>
    /// Not assigned in Start, so the first panel shown is index 0 for a new instance.
    /// </summary>
    private int m_index;
    void Start()
    {
        if (m_dialogPanel != null)
        {
            for (int i = 0; i < m_dialogPanel.Length; i++)
            {
                m_dialogPanel[i].SetActive(false);
            }

            m_mask.SetActive(false);

            if(m_index >= 0  && m_index < m_dialogPanel.Length &&  m_dialogPanel[m_index] != null)
            {
                m_dialogPanel[m_index].SetActive(true);
            }
        }
    }
    
	protected override void OnDestroy()
	{
		base.OnDestroy();
        ReleaseTexture();
		UnityEngine.Debug.Log("ReleaseTexture");
	}

    public void NextStep()
    {
        if (m_mask.activeSelf)
        {
            m_mask.SetActive(false);
        }

        // Once m_index reaches the array length this check fails, so the finish event is raised
        // only once and later calls only clear the mask.
        if (m_dialogPanel != null && m_index >= 0 && m_index < m_dialogPanel.Length && m_dialogPanel[m_index] != null)
        {
            m_dialogPanel[m_index].SetActive(false);
            m_index ++;

            if (m_index < m_dialogPanel.Length)
            {
                m_dialogPanel[m_index].SetActive(true);
            }
            else
            {
                CGameRoot.GetGameSystem<CEventMgr>().TriggerEvent(new CSystemEvent(ESysEvent.GuiderPopupFinish, 0, 0));
            }
        }
    }

    public void OnChangeSound(bool isOriginSound)
    {
        // The new setting is ignored; any change just advances the guide.
        NextStep();
    }

    public void OnChangeLyricChange(bool isKaraoke)
    {
        NextStep();
    }

    public void OnSoundSettingClose()
    {
        // The guide advances before the MIDI UI's settings panel is hidden, with each link of that
        // chain checked for null.
        NextStep();

        CSoundGamingCore soundGamingCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (soundGamingCore != null && soundGamingCore.m_MidiUICtrl != null && soundGamingCore.m_MidiUICtrl.m_UISettings != null)
        {
            soundGamingCore.m_MidiUICtrl.m_UISettings.SetActive(false);
        }
    }

    public void OnShowTopRight()
    {
        CSoundGamingCore soundGamingCore = CGameRoot.GetGameSystem<CSoundGamingCore>();

        if (soundGamingCore != null && soundGamingCore.m_MidiUICtrl != null && soundGamingCore.m_MidiUICtrl.m_menuOpenTween != null)
        {
            soundGamingCore.m_MidiUICtrl.m_menuOpenTween.PlayForward();
        }

        if (m_dialogPanel != null && m_index >= 0 && m_index < m_dialogPanel.Length && m_dialogPanel[m_index] != null)
        {
            m_dialogPanel[m_index].SetActive(false);
            m_mask.SetActive(true);
        }

        // The mask shown above is cleared by NextStep when this delayed call runs.
        Invoke("NextStep", 0.5f);
    }

    public void OnCloseTopRight()
    {
        NextStep();

        CSoundGamingCore soundGamingCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        if (soundGamingCore != null && soundGamingCore.m_MidiUICtrl != null && soundGamingCore.m_MidiUICtrl.m_menuOpenTween != null)
        {
            // Reverses the same menu tween that OnShowTopRight plays forward.
            soundGamingCore.m_MidiUICtrl.m_menuOpenTween.PlayReverse();
        }
    }
}
