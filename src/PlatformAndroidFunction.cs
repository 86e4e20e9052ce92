/*
 * Implements ICallPlatform on Android by forwarding calls to methods of the current activity,
 * fetched from UnityPlayer's currentActivity static. Init must run first: it resolves the Java
 * class and activity once and sends the temp record file path. Later methods return a default
 * (nothing, -1, 0, false or an empty string) when either handle is missing; otherwise they call an
 * activity method. Recording, pitch, channel playback, volume, reverb, payment and video cache
 * calls all work this way, while PayIOS, GetIPhoneFreeDiskSpace and SetCpuLevel do nothing or
 * return 0.
 */
using UnityEngine;

public class PlatformAndroidFunction : ICallPlatform
{
    AndroidJavaClass m_jc;
    AndroidJavaObject m_jo;
    
    /// <summary>
    /// Static, so it is shared by all instances. A second instance's Init returns at once, its
    /// handles stay null, and its calls return defaults.
    /// </summary>
    static bool bInit = false;
    public void Init()
    {
        if (bInit == true) return;
        if (m_jc == null)
            m_jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (m_jo == null)
        {
            if (m_jc != null)
                m_jo = m_jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        if (m_jc == null || m_jo == null)
            Debug.Log("Unity Find Android Activity Failed");
        // The path is sent to the activity before bInit is set.
        string szfilepath = CResPathMgr.GetTempRecordFilePath();
        m_jo.Call("_SetRealMp3Path", new object[] { szfilepath});
        bInit = true;
    }

    public void CallBeginRecord()
    {
        if (m_jc == null || m_jo == null)
            return;
 
        m_jo.Call("_BeginRecord");
    }

    /// <summary>
    /// Returns -1 when either handle is missing.
    /// </summary>
    public int CallGetPitch()
    {
        if (m_jc == null || m_jo == null)
            return -1;
        return m_jo.Call<int>("_GetPitch");
    }

    /// <summary>
    /// Get reads a Java field named _GetFrequency rather than calling a method.
    /// </summary>
    public float CallGetFrequency()
    {
        if (m_jc == null || m_jo == null)
            return 0;
        return m_jo.Get<float>("_GetFrequency");
    }

    public void CallEndRecord()
    {
        if (m_jc == null || m_jo == null)
            return;
  
        m_jo.Call("_StopRecord");
    }

    public void CallPlayRecord()
    {
        if (m_jc == null || m_jo == null)
            return;
    
        m_jo.Call("_PlayRecord");
    }


    public void CallSaveRecord(string szfilename)
    {
        if (m_jc == null || m_jo == null)
            return;

        m_jo.Call("_SaveRecord", new object[] { szfilename });
    }

    public void CallStopPlay()
    {
        if (m_jc == null || m_jo == null)
            return;

        m_jo.Call("_StopPlay");
    }

    /// <summary>
    /// Returns 0 when either handle is missing; otherwise returns the activity's result for the
    /// channel and path.
    /// </summary>
    public int CallOpenAudio(int nchannelid, string szpath)
    {
        if (m_jc == null || m_jo == null)
            return 0;        
        return m_jo.Call<int>("_OpenAudio", new object[] { nchannelid, szpath });
    }

    public int CallOpenAudioStream(byte[] pbuf, int nLen)
    {
        if (m_jc == null || m_jo == null)
            return 0;
        // The buffer and its length go to the activity's _OpenAacStream method.
        return m_jo.Call<int>("_OpenAacStream", new object[] {pbuf, nLen });
    }

    public void CallPlayAudio(int nchannelid)
    {
        if (m_jc == null || m_jo == null)
            return;
        
        m_jo.Call("_PlayAudio", new object[] { nchannelid });
    }

    public void CallStopAudio(int nchannelid)
    {
        if (m_jc == null || m_jo == null)
            return;
        
        m_jo.Call("_StopAudio", new object[] { nchannelid });
    }

    public void CallPauseAudio(int nchannelid)
    {
        if (m_jc == null || m_jo == null)
            return;
      
        m_jo.Call("_PauseAudio", new object[] { nchannelid });
    }
    /// <summary>
    /// bMute is an int and is passed on unchanged.
    /// </summary>
    public void CallMuteAudio(int nchannelid,int bMute)
    {
        if (m_jc == null || m_jo == null)
            return;

        m_jo.Call("_MuteAudio", new object[] { nchannelid,bMute });
    }
    public void PayMoney(int nMoneyType,int nLevel)
    {
        if (m_jc == null || m_jo == null)
            return;
        m_jo.Call("PayMoney", new object[] { nMoneyType, nLevel });
    }

    /// <summary>
    /// Passes its five arguments in order to the activity's PayInit method.
    /// </summary>
    public void MidasSetting(string sandBoxString, bool bDebug, string zoneId, string yuekaCode, string yuekaName)
    {
        if (m_jc == null || m_jo == null)
            return;
        m_jo.Call("PayInit", new object[] { sandBoxString, bDebug, zoneId, yuekaCode, yuekaName });
    }

    public void PayIOS(string productIDString, string PayItemNum, string ZoneIDString)
    {
    }
    /// <summary>
    /// Only the guard runs; no Java method is called.
    /// </summary>
    public void CallEnableMicrophone()
    {
        if (m_jc == null || m_jo == null)
            return;
    }
 

    /// <summary>
    /// As with CallEnableMicrophone, only the guard runs.
    /// </summary>
    public void CallInterruptAudio(int nId)
    {
        if (m_jc == null || m_jo == null)
            return;
     }

    public void CallMicVolRate(float fRate)
    {
          if (m_jc == null || m_jo == null)
            return;
        m_jo.Call("_SetMicVolRate", new object[] { fRate });
    }
    public void CallBgVolRate(float fRate)
    {
        if (m_jc == null || m_jo == null)
            return;
        m_jo.Call("_SetBgVolRate", new object[] { fRate });
    }
    public void CallReverbType(int ntype)
    {
        if (m_jc == null || m_jo == null)
            return;

        m_jo.Call("_SetReverbType", new object[] { ntype});
    }

    public bool CallIsBeginPlay()
    {
        if (m_jc == null || m_jo == null)
            return false;
        
        return m_jo.Call<bool>("_IsBeginPlay");
    }


    /// <summary>
    /// Logs the command before the call and the result after it; pOutput is passed to the Java side
    /// with the other arguments.
    /// </summary>
    public int CallInvoke(int nCmd,int nParam1,int nParam2,int[] pOutput)
    {
        if (m_jc == null || m_jo == null)
            return 0;

        Debug.Log("devuser Call Invoke" + nCmd);
        int iInvokeRet=m_jo.Call<int>("_Invoke", new object[] {nCmd, nParam1,nParam2,pOutput });
        Debug.Log("devuser Call Invoke iInvokeRet=" + iInvokeRet);
        return iInvokeRet;
    }
    public string GetVersion()
    {
        if (m_jc == null || m_jo == null)
            return string.Empty;
        Debug.Log("GetVersion()");
        return m_jo.Call<string>("_GetVersion");
    }

    public int GetIPhoneFreeDiskSpace()
    {
       return 0;
    }

    public void SetCpuLevel(int nLevel)
    {

    }


    /// <summary>
    /// Uses m_jo without the handle guard, so Init must have found the activity.
    /// </summary>
    public void OpenURL(string url)
    {
        Debug.Log("OpenURL()");
        m_jo.Call("_OpenURL", new object[] { url });
    }

    public string GetRecordVideoCache()
    {
        if (m_jc == null || m_jo == null)
            return string.Empty;

        return m_jo.Call<string>("_GetRecordVideoCache");
    }
    public void ClearRecordVideoCache()
    {
        if (m_jc == null || m_jo == null)
            return;

        m_jo.Call("_ClearRecordVideoCache");
    }
}
