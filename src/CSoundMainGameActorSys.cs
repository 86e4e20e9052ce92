/*
 * Adds microphone control to the main game actor setup. MicrophoneBegin fires after the base
 * SysEnter has placed the characters, and MicrophoneEnd fires after the base SysLeave; the base
 * result is passed through.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CSoundMainGameActorSys : CMainGameActorSys
{
    public CSoundMainGameActorSys()
    {
    }

    public override bool SysEnter()
    {
        bool result = base.SysEnter();
        CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.MicrophoneBegin, 0, false));
        return result;
    }
    public override void SysLeave()
    {
        base.SysLeave();
        CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.MicrophoneEnd, 0, false));
    }
}
