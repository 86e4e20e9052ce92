/*
 * Holds the current song-selection mode for other systems to set and read, and exposes a
 * voice-select object that this class never assigns.
 */
using UnityEngine;

public class CSelectSongSys : CGameSystem {

    private SelectMode m_SelectMode;      //选歌模式
    private VoiceSelect m_VoiceSelect;

    public CSelectSongSys() {
    }

    public void SetSelectMode(SelectMode curMode) {
        m_SelectMode = curMode;
    }
    public SelectMode GetSelectMode() {
        return m_SelectMode;
    }

    public VoiceSelect GetVoiceSelect()
    {
        return m_VoiceSelect;
    }
}
