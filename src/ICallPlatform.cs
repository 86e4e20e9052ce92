/// <summary>
/// Declares the calls a platform layer must supply: recording and pitch, audio channel open, play,
/// stop, pause and mute, volume and reverb, payment, version and disk queries, CPU level, URL
/// opening and the recorded video cache; enums for platform, share scene and share tag follow.
/// </summary>
public interface ICallPlatform
{
    void Init();

    void CallBeginRecord();

    int CallGetPitch();

    float CallGetFrequency();

    void CallEndRecord();

    void CallPlayRecord();

    void CallSaveRecord(string szfilename);

    void CallStopPlay();

    int CallOpenAudio(int nchannelid, string szpath);

    int CallOpenAudioStream(byte[] pbuf, int nLen);

    void CallPlayAudio(int nchannelid);

    void CallStopAudio(int nchannelid);

    void CallPauseAudio(int nchannelid);

    void CallMuteAudio(int nchannelid, int bMute);

    void PayMoney(int nMoneyType, int nLevel);

    void MidasSetting(string sandBoxString, bool bDebug, string zoneId, string yuekaCode, string yuekaName);

    void CallEnableMicrophone();

    void CallInterruptAudio(int nId);

    void CallMicVolRate(float fRate);

    void CallBgVolRate(float fRate);

    void CallReverbType(int ntype);

    bool CallIsBeginPlay();

    int CallInvoke(int nCmd, int nParam1, int nParam2, int[] pOutput);

    string GetVersion();

    int GetIPhoneFreeDiskSpace();

    void SetCpuLevel(int nLevel);

    void OpenURL(string url);

    void PayIOS(string productIDString, string PayItemNum, string ZoneIDString);

    string GetRecordVideoCache();

    void ClearRecordVideoCache();
}

public enum EPlatform
{
    /// <summary>
    /// None is 0 and the four platforms follow as 1 to 4.
    /// </summary>
    ePlatform_None = 0,
    ePlatform_Weixin,
    ePlatform_QQ,
    ePlatform_WTLogin,
    ePlatform_QQHall,
}

public enum EShareScene
{
    /// <summary>
    /// The second and third members both equal 1, so the value 1 maps back to two names and
    /// Enum.ToString may return either.
    /// </summary>
    WXSESSION = 0,
    WXTIMELINE = 1,
    QQZONE = 1,
    QQSESSION = 2,
}

public enum EShareTag
{
    NONE = 0,
    SONG_SCORE,
    SONG_RECORD,
    FLOOR_SCORE,
    FLOOR_RECORD,
    PARTY_SCORE,
    RANK_UP,
    SEND_ROSE,
    LEVEL_UP,
    SEND_GIFT,
    SEND_INVITE,
    ROOM_SUM,
}
