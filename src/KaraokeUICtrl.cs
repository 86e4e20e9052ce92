/*
 * Shows two lyric lines, the current one and the next one, using either the left or the centered
 * pair of LyricControlUICtrl objects chosen in InitKaraoke. Process advances the current line, and
 * once that line reports its time has passed the two are swapped. The old next line becomes
 * current, and the caller refills the other one through SetNextLyric.
 */
using UnityEngine;
using System.Collections.Generic;

public class KaraokeUICtrl : MonoBehaviour
{
    LyricControlUICtrl curLyric;
    LyricControlUICtrl nextLyric;
    public LyricControlUICtrl curLyricL;
    public LyricControlUICtrl nextLyricL;
    public LyricControlUICtrl curLyricM;
    public LyricControlUICtrl nextLyricM;
    bool m_bCenter;
    /// <summary>
    /// This must run before Process, Show or SetNextLyric, which use curLyric and nextLyric without
    /// a null check; Clear sets both back to null.
    /// </summary>
    public void InitKaraoke(List<LrcInfo> cur, List<LrcInfo> next, bool bCenter)
    {
        m_bCenter = bCenter;
        if (m_bCenter)
        {
            curLyric = curLyricM;
            nextLyric = nextLyricM;
            curLyricL.gameObject.SetActive(false);
            nextLyricL.gameObject.SetActive(false);
            curLyricM.gameObject.SetActive(true);
            nextLyricM.gameObject.SetActive(true);
        }
        else
        {
            curLyric = curLyricL;
            nextLyric = nextLyricL;
            curLyricL.gameObject.SetActive(true);
            nextLyricL.gameObject.SetActive(true);
            curLyricM.gameObject.SetActive(false);
            nextLyricM.gameObject.SetActive(false);
        }
        curLyric.SetLyric(cur);
        nextLyric.SetLyric(next);
    }

    public void SetNextLyric(List<LrcInfo> cur)
    {
        nextLyric.SetLyric(cur);
    }
    public void Clear()
    {
        if (null != curLyric)
        {
            curLyric.Clear();
            curLyric = null;
        }
        if (null != nextLyric)
        {
            nextLyric.Clear();
            nextLyric = null;
        }
    }

    public bool Process(float time)
    {
        bool ret = curLyric.Process(time);
        if(ret)
        {
            LyricControlUICtrl temp = curLyric;
            // After the swap, nextLyric still holds the finished lyrics until SetNextLyric
            // replaces them.
            curLyric = nextLyric;
            nextLyric = temp;
        }
        return ret;
    }
    public void Show(bool bShowKalaOK)
    {
        if (bShowKalaOK)
        {
            curLyric.gameObject.SetActive(true);
            nextLyric.gameObject.SetActive(true);
        }
        else
        {
            curLyric.gameObject.SetActive(false); 
            nextLyric.gameObject.SetActive(false);
        }
    }
}
