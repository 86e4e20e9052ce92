/*
 * Creates and initialises the Android platform bridge in SysInitial and hands it out through
 * CallPlatform, logging each access.
 */
using UnityEngine;

internal class CPlatformSys : CGameSystem
{
    private ICallPlatform m_CallPlatform = null;

    public ICallPlatform CallPlatform
    {
        get
        {
            CGameSystem.Log(ELogLevel.Verbose, ELogTag.Platform, "CallPlatForm");
            return m_CallPlatform;
        }
    }


    public override void SysInitial()
    {
        m_CallPlatform = new PlatformAndroidFunction();
        m_CallPlatform.Init();
        base.SysInitial();
    }
}
