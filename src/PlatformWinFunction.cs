/*
 * Implements ICallPlatform with methods that do nothing. Queries return fixed values: pitch -1,
 * frequency 0, audio opening, CallInvoke and free disk space 0, CallIsBeginPlay true, and empty
 * strings for the version and video cache. Callers therefore get neutral results without any
 * native recording, audio, payment or URL handling.
 */
using UnityEngine;


public class PlatformWinFunction : ICallPlatform
{
	public PlatformWinFunction()
	{
	}

	public void Init()
	{
	}
	// recorder
	public void CallBeginRecord()
	{
	}
	public int CallGetPitch()
	{
		return -1;
	}
    public float CallGetFrequency()
    {
        return 0;
    }
	public void CallEndRecord()
	{
	}
	public void CallPlayRecord()
	{
	}
	public void CallSaveRecord(string szfilename)
	{
	}
	public void CallStopPlay()
	{
	}

	public int CallOpenAudio(int nchannelid, string szpath)
	{
		return 0;
	}

	public int CallOpenAudioStream(byte[] pbuf, int nLen)
	{
		return 0;
	}

	public void CallPlayAudio(int nchannelid)
	{

	}

	public void CallStopAudio(int nchannelid)
	{
	}

	public void CallPauseAudio(int nchannelid)
	{
	}

	public void CallMuteAudio(int nchannelid, int bMute)
	{
	}

	public void MidasSetting(string sandBoxString,bool bDebug,string zoneId,string yuekaCode,string yuekaName)
    {
    }
    
	public void PayMoney(int nMoneyType, int nLevel)
	{
	}
	
	public void CallEnableMicrophone()
	{
	}

	public void CallInterruptAudio(int nId)
	{
	}
	public void CallMicVolRate(float fRate)
	{
	}
	public void CallBgVolRate(float fRate)
	{
	}
	public void CallReverbType(int ntype)
	{
	}

	public bool CallIsBeginPlay()
	{
		return true;
	}
	
	public int CallInvoke(int nCmd, int nParam1, int nParam2, int[] pOutput)
	{
		return 0;
	}
	public string GetVersion()
	{
		return string.Empty;
	}

    public int GetIPhoneFreeDiskSpace()
    {
        return 0;
    }

    public void SetCpuLevel(int nLevel)
    {
    }
    public void OpenURL(string url)
    {
    }
    public void PayIOS(string productIDString, string PayItemNum, string ZoneIDString)
    {
    }

    public string GetRecordVideoCache()
    {
        return string.Empty;
    }
    public void ClearRecordVideoCache()
    {
    }
}
