/*
 * Wraps one popularity title row, exposing its text, level, colour and required score. Rows are
 * found through CRecordMgrSys either by score threshold or by level key. Both finders return null
 * when the record manager system is absent.
 */
using UnityEngine;
using ResTable;

public class CPopularityTitleRes {
    
    private ResPopularityTitle m_ResPopTitle;

    public CPopularityTitleRes(ResPopularityTitle ResPopTitle) {
        m_ResPopTitle = ResPopTitle;
    }

    public string Title
    {
        get
        {
            // szTitle is a byte field, converted through CUtility.TdrBytesToString on every read.
            return CUtility.TdrBytesToString(m_ResPopTitle.szTitle);
        }
    }

    public int Level
    {
        get 
        {
            return m_ResPopTitle.iLv;
        }
    }

    public Color TitleColor
    {
        get
        {
            // Colour codes 1 to 5 map to fixed colours built from byte values divided by 255. Any
            // other code falls back to white, the same as code 1.
            switch (m_ResPopTitle.iColor)
            {
                case 1:
                    return Color.white;                    
                case 3:
                    return new Color(0x2A / 255.0f, 0x93 / 255.0f, 0xFF / 255.0f);                    
                case 5:
                    return new Color(0xFF / 255.0f, 0xDB / 255.0f, 0x26 / 255.0f);
                case 4: 
                    return new Color(0xD8 / 255.0f, 0x37 / 255.0f, 0xFF / 255.0f); 
                case 2:
                    // 0xB9/2.55f/100.0f equals 185/255, the same scaling the other cases use.
                    return new Color(0xB9/2.55f/100.0f, 1.0352942f, 0x1B / 2.55f / 100.0f);
                default:
                    return Color.white;
            }
        }
    }

    public int Score
    {
        get
        {
            return m_ResPopTitle.iNeedScore;
        }
    }    

    /// <summary>
    /// Scans from the last row down and takes the first row whose iNeedScore is at or below
    /// nScore, so rows must be in ascending iNeedScore. With thresholds 0, 100 and 500, a score of
    /// 99 gives the 0 row and 100 gives the 100 row. Null when no row qualifies.
    /// </summary>
    public static CPopularityTitleRes GetRecordByScore(int nScore)
    {
        CRecordMgrSys mgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (mgr == null)
        {
            return null;
        }

        // A missing table also gives null, through the final return.
        RecordTable<ResPopularityTitle> table = mgr.LoadTable<ResPopularityTitle>(CRecordMgrSys.cIdxPopulariyTitle);

        if (table != null)
        {
            for (int i = table.Count - 1; i >= 0; --i)
            {
                ResPopularityTitle resTitle = table.GetRecord(i);

                if (resTitle.iNeedScore <= nScore)
                {                    
                    return new CPopularityTitleRes(resTitle);
                }
            }
        }
  
        return null;
    }

    public static CPopularityTitleRes GetRecordByLevel(int nLv)
    {
        CRecordMgrSys mgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (mgr == null)
        {            
            return null;
        }

        // nLv is looked up as a row key through GetRecord's int overload, not as a position.
        return new CPopularityTitleRes(mgr.GetRecord<ResPopularityTitle>(CRecordMgrSys.cIdxPopulariyTitle, nLv));
    }
}
