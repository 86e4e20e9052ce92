using System.Collections;
using UnityEngine;

/// <summary>
/// Base of every system. CGameRoot creates each system once on its own object, calls SysInitial
/// once, and enables the system while a state that lists it is on the active path.
/// </summary>
public abstract class CGameSystem : MonoBehaviour
{
    protected bool mSysEnabled = false;
    protected bool mSysEntering = false;
    private EStateType mEnableInState = EStateType.None;
    private SEventData[] mEventMap = null;

    public bool SysEnabled { get { return mSysEnabled; } }

    /// <summary>
    /// True from the start of SysEnter until SysEnterCo has finished.
    /// </summary>
    public bool SysEntering { get { return mSysEntering; } }

    /// <summary>
    /// The state whose system list enabled this system.
    /// </summary>
    public EStateType EnableInState { get { return mEnableInState; } }

    #region 系统公用对象
    public static CNetSys NetSys { get { return CGameRoot.GetGameSystem<CNetSys>(); } }
    public static CResourceSys ResourceSys { get { return CGameRoot.GetGameSystem<CResourceSys>(); } }
    public static CReConnectSys ReConnectSys { get { return CGameRoot.GetGameSystem<CReConnectSys>(); } }
    public static CRecordMgrSys RecordSys { get { return CGameRoot.GetGameSystem<CRecordMgrSys>(); } }
    public static CEventMgr EventMgr { get { return CGameRoot.GetGameSystem<CEventMgr>(); } }
    public static CFootprint Footprint { get { return CGameRoot.GetGameSystem<CFootprint>(); } }
    public static MessageBoxSys msgBox { get { return CGameRoot.GetGameSystem<MessageBoxSys>(); } }
    #endregion

    #region 生命周期
    /// <summary>
    /// Called once after all systems exist. Registers the event map for the whole run, so handlers
    /// that only act while enabled check SysEnabled themselves.
    /// </summary>
    public virtual void SysInitial()
    {
        if (mEventMap != null)
        {
            return;
        }
        mEventMap = GetEventMap();
        if (mEventMap == null)
        {
            return;
        }
        CEventMgr eventMgr = EventMgr;
        foreach (SEventData data in mEventMap)
        {
            eventMgr.AddListener(data.eventKey, data.eventHandle, null);
        }
    }

    /// <summary>
    /// Returns true to have the root run SysEnterCo and wait for it before the next system enters.
    /// </summary>
    public virtual bool SysEnter()
    {
        return false;
    }

    public virtual IEnumerator SysEnterCo()
    {
        yield break;
    }

    public virtual void SysUpdate()
    {
    }

    public virtual void SysLeave()
    {
    }

    /// <summary>
    /// Called after the next state has fully entered, for systems that left in that switch.
    /// </summary>
    public virtual void SysLastLeave()
    {
    }

    public virtual void SysFinalize()
    {
        if (mEventMap == null)
        {
            return;
        }
        CEventMgr eventMgr = EventMgr;
        if (eventMgr != null)
        {
            foreach (SEventData data in mEventMap)
            {
                eventMgr.DetachListener(data.eventKey, data.eventHandle);
            }
        }
        mEventMap = null;
    }

    public virtual SEventData[] GetEventMap()
    {
        return null;
    }
    #endregion

    #region CGameRoot调用
    internal bool BeginEnter(EStateType state)
    {
        mEnableInState = state;
        mSysEntering = true;
        return SysEnter();
    }

    internal void EndEnter()
    {
        mSysEntering = false;
        mSysEnabled = true;
    }

    internal void DoLeave()
    {
        mSysEnabled = false;
        mSysEntering = false;
        SysLeave();
    }
    #endregion

    #region 公用函数
    public static void Log(ELogLevel level, ELogTag tag, string msg, params object[] args)
    {
        if (args != null && args.Length > 0)
        {
            msg += string.Concat(args);
        }
        CLogSys.Log(level, tag, msg);
    }

    protected bool Assert(bool condition)
    {
        if (!condition)
        {
            Log(ELogLevel.Error, ELogTag.GameRoot, GetType().Name + " assert failed");
        }
        return condition;
    }

    /// <summary>
    /// True means result is an error code and it has been shown to the player.
    /// </summary>
    public static bool RemindNetResult(int result)
    {
        if (result == 0)
        {
            return false;
        }
        string content = "error:" + result;
        CRecordMgrSys recordSys = RecordSys;
        if (recordSys != null)
        {
            ResTable.ResNotifyTxt txt = recordSys.GetRecord<ResTable.ResNotifyTxt>(CRecordMgrSys.cIdxNotifyTxt, result);
            if (txt != null)
            {
                content = CUtility.TdrBytesToString(txt.szContent);
            }
        }
        Log(ELogLevel.Warning, ELogTag.NetSys, "RemindNetResult ", result);
        MessageBoxSys box = msgBox;
        if (box != null)
        {
            box.ShowOK("提示", content, null);
        }
        return true;
    }

    public static ulong GetSelfID()
    {
        return CGameRoot.GetGameSystem<PlayerSys>().self.id;
    }

    public static string GetSelfName()
    {
        return CGameRoot.GetGameSystem<PlayerSys>().self.name;
    }

    public static string GetSelfIconUrl()
    {
        return CGameRoot.GetGameSystem<PlayerSys>().self.url;
    }

    public static void ShowWaitingMask()
    {
        CGameRoot.GetGameSystem<CMaskSys>().ShowMask(0);
    }

    public static void HideWaitingMask()
    {
        CGameRoot.GetGameSystem<CMaskSys>().HideMask();
    }
    #endregion
}
