/*
 * Shows one lyric line as two labels with the same text, where the foreground label sits in a
 * clipped panel whose clip region moves to track how much of the line has been sung. SetLyric
 * loads the pieces and their timing. Process is called with the current playback time: it finds
 * the piece being sung, works out the clip offset, and returns true once the time passes the
 * line's last end time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One lyric piece; startTime and endTime use the same clock as the time passed to Process.
/// </summary>
public class LrcInfo
{
    public string Lyric;
    public float startTime;
    public float endTime;
    public bool bEnglish;
}
public class LyricControlUICtrl : MonoBehaviour
{
    public UILabel Label_doneLyric;
    public UIPanel Panel_foreground;
    public UILabel Label_curLyric;
    private float m_curLrcBeginTime;
    private float m_curLrcEndTime;
    private float m_fRootWidth;
    List<LrcInfo> m_LrcInfoList = new List<LrcInfo>();
    void Start()
    {
        m_fRootWidth = UIRoot.GetAjustWidth();
        UIRect.AnchorPoint left = Panel_foreground.leftAnchor;
        UIRect.AnchorPoint right = Panel_foreground.rightAnchor;
        UIRect.AnchorPoint top = Panel_foreground.topAnchor;
        UIRect.AnchorPoint bottom = Panel_foreground.bottomAnchor;

        // Clears the target of each of the panel's four anchors, so its clip region is set only
        // from code.
        left.target = null;
        right.target = null;
        top.target = null;
        bottom.target = null;
    }
    public void SetLyric(List<LrcInfo> LrcInfoList)
    {
        Label_curLyric.text = string.Empty;
        Label_doneLyric.text = string.Empty;
        for (int i = 0; i < LrcInfoList.Count; ++i)
        {
            Label_curLyric.text += LrcInfoList[i].Lyric;
            Label_doneLyric.text += LrcInfoList[i].Lyric;
        }

        // With an empty list the previous end time is kept, but Process then returns false at once
        // because the list is empty.
        if (LrcInfoList.Count > 0)
        {
            this.m_curLrcBeginTime = LrcInfoList[0].startTime;
            m_curLrcEndTime = LrcInfoList[LrcInfoList.Count - 1].endTime;
        }


        // Resets the clip region to x 0 with the full adjusted root width.
        Vector4 _region = Panel_foreground.baseClipRegion;
        _region.z = m_fRootWidth;
        _region.x = 0;
        Panel_foreground.baseClipRegion = _region;
        m_LrcInfoList = LrcInfoList;

    }

    public void Clear()
    {
        Label_curLyric.text = string.Empty;
        Label_doneLyric.text = string.Empty;
        m_curLrcBeginTime = 0;
        m_curLrcEndTime = 0;
    }

    public bool Process(float time)
    {
        if (m_LrcInfoList.Count <= 0)
        {
            return false;
        }
        float curTime = time;
        Vector4 _region = Panel_foreground.baseClipRegion;
        if(_region.z != Label_curLyric.width)
        {
			_region.z = Label_curLyric.width;
        }
        int _index = -1;
        for (int i = 0; i < m_LrcInfoList.Count; i++)
        {
            // The first piece whose closed interval contains the time is taken, so at a shared
            // boundary the earlier piece wins.
            if (curTime >= m_LrcInfoList[i].startTime && curTime <= m_LrcInfoList[i].endTime)
            {
                _index = i;
                break;
            }
        }

        if (_index == -1)
        {
            //外面那个判断是防止从倒数结束到歌词开始显示这段时间被判定为歌词过去。
            if (curTime > m_curLrcEndTime)
            {
                return true;
            }
            return false;
        }
		float _fDelta = 0;
        // Each earlier piece adds one whole cell, unless it is English, in which case it adds half
        // a cell per character. The current piece's own width is sized the same way below.
        float _fSpace = Label_curLyric.fontSize + Label_curLyric.spacingX;
        for (int i = 0; i < _index; i++)
        {
            if (m_LrcInfoList[i].bEnglish)
            {
				_fDelta += _fSpace /2 * m_LrcInfoList[i].Lyric.Length;
            }
            else
            {
				_fDelta += _fSpace;
            }
        }
       
        if (m_LrcInfoList[_index].bEnglish)
        {
			{
          		_fSpace = _fSpace/2 *  m_LrcInfoList[_index].Lyric.Length;
			}
        }



		// Example: with a 20 px cell, two non-English pieces before give 40; halfway through a 2 s
		// non-English piece adds 20 / 2 × 1 = 10, so x is 50.
		_region.x = _fDelta +
		            _fSpace / (m_LrcInfoList[_index].endTime - m_LrcInfoList[_index].startTime) *
		            (curTime - m_LrcInfoList[_index].startTime);

        Panel_foreground.baseClipRegion = _region;
        return false;
    }

}
