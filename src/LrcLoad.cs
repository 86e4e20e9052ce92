/*
 * Splits a lyric byte buffer into its non-empty text lines and serves them by index. Only the line
 * text is filled in, and repeated loads append to the list until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Lrc
{
    public float startTime;

    public float durationTime;

    public string strLrc;
}

public class LrcLoad
{
    private System.Collections.Generic.List<Lrc> m_LrcList = new List<Lrc>();

    public LrcLoad()
    {

    }

    public void LoadLrc(byte[] lrcData)
    {
 
        string str = null;
        using (MemoryStream ms = new MemoryStream(lrcData))
        using (StreamReader sr = new StreamReader(ms))
        {
            // StreamReader picks the text encoding itself, using UTF-8 unless a byte order mark
            // says otherwise.
            str = sr.ReadToEnd();
        }
            
        while (str.Length>0)
        {
            Lrc lrc = new Lrc();

            // The text is cut at the earlier of the first carriage return or line feed, so
            // "a\r\nb" yields "a", then an empty piece that is dropped, then "b".
            int nPosRead = str.IndexOf("\r");
            int nPosLine = str.IndexOf("\n");

            int nPos = -1;

            if(nPosRead!=-1 && nPosLine!=-1)
                nPos = nPosRead<nPosLine?nPosRead:nPosLine;
            else if(nPosRead!=-1)
                nPos = nPosRead;
            else if(nPosLine!=-1)
                nPos = nPosLine;

            if (nPos != -1)
            {
                lrc.strLrc = str.Substring(0, nPos);
                str = str.Substring(nPos + 1);
            }
            else 
            {
                lrc.strLrc = str;
                str = string.Empty;
            }
            
            if (lrc.strLrc == string.Empty)
                continue;
            
            m_LrcList.Add(lrc);
        }
    }

    public  int  LineNum
    {
        get { return m_LrcList.Count; }
    }

    public string GetLyric(int nIndex)
    {
        // Any index at or past the line count returns an empty string.
        if( nIndex < m_LrcList.Count)
        {
           string str = m_LrcList[nIndex].strLrc;
           return str;
        }
        return string.Empty;
    }



    public int GetLyricSentenceCount()
    {
        return m_LrcList.Count;
    }

    public void Clear()
    {
        m_LrcList.Clear();
    }
}
