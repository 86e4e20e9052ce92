/*
 * Wraps one level-experience row found by level through CRecordMgrSys. The private constructor
 * makes GetResByLevel the only way to build one, and it returns null when the manager or the row
 * is missing.
 */
using UnityEngine;
using System.Timers;
using ResTable;

public class CLevelUpExpRes
{
    private ResLevelExp m_levelExp;

    private CLevelUpExpRes(ResLevelExp levelExp)
    {
        m_levelExp = levelExp;
    }

    public static CLevelUpExpRes GetResByLevel(int nLevel)
    {
        CRecordMgrSys mgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (mgr == null)
        {
            return null;
        }        
        
        // nLevel is the row key, cast to uint inside GetRecord, not a position in the table.
        ResLevelExp levelExp = mgr.GetRecord<ResLevelExp>(CRecordMgrSys.cIdxLevelUpExp, nLevel);

        if (levelExp != null)
        {
            return new CLevelUpExpRes(levelExp);
        }

        return null;
    }

    public int GetLevel()
    {
        if (m_levelExp != null)
        {
            return m_levelExp.iLevel;
        }

        return 0;
    }

    public int GetGold()
    {
        if (m_levelExp != null)
        {
            return m_levelExp.iGold;
        }

        return 0;
    }

    public int GetDiamond()
    {
        if (m_levelExp != null)
        {
            return m_levelExp.iDiamond;
        }

        return 0;
    }
}
