/*
 * Keeps a stack of return points: each CacheSysData call records the current game state and, when
 * a system is given, a snapshot of that system's base data. Return pops the newest entry, writes
 * the snapshot back into its system and gives the state to go back to, or MainPage when nothing is
 * cached. SysInitial must run first, since it creates the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CFootprint : CGameSystem
{
    #region override

    public override void SysInitial()
    {
        m_stkGameStatue = new Stack<CacheData>();
    }

    #endregion

    #region public

    public void CacheSysData(IFootprintSys fpSys = null)
    {
        var statue = CGameRoot.CurState;
        var data = new CacheData();

        data.m_StatueType = statue;
        data.m_Sys = fpSys;
        if (fpSys != null)
        {
            data.m_Data = fpSys.GetBaseData(); // 保存Data
        }
        m_stkGameStatue.Push(data);
    }

    public EStateType Return()
    {
        if (m_stkGameStatue.Count == 0)
        {
            return EStateType.MainPage;
        }

        var data = m_stkGameStatue.Pop();
        if (data.m_Sys != null) // 设置Data
        {
            data.m_Sys.SetBaseData(data.m_Data);
        }

        return data.m_StatueType;
    }

    #endregion

    #region member 

    /// <summary>
    /// Newest entry on top, so returns unwind in reverse order of caching.
    /// </summary>
    Stack<CacheData> m_stkGameStatue;

    struct CacheData
    {
        public EStateType m_StatueType;             //状态类型
        public IFootprintSys m_Sys;                 //футпринт接口
        public ISysBaseData m_Data;                 //футпринт data数据
    }

    #endregion
}
