/// <summary>
/// Loading enums for priority, request errors, load state, content type, and download and upload
/// state, plus a struct of version, preload type, size and load type.
/// </summary>
public enum ELoadPriority
{
    KeyPath = 0,
    Normal,
    Low,
    /// <summary>
    /// Count is 3, the number of priorities listed before it.
    /// </summary>
    Count,
}

public enum ELoadReqError
{
    None = 0,
    NotFound,
    OutOfTime,
    UserCancel,
}

public enum ELoadState
{
    /// <summary>
    /// None at 0 is the default; the states then count up to Done at 8.
    /// </summary>
    None = 0,
    CacheLoading,
    WebInQueue,
    WebLoading,
    CacheLoadError,
    WebDownLoadError,
    WebLoadError,
    UserCancel,
    Done,
}

public enum ELoadType
{
    None = 0,
    Avatar,
    Icon,
    Table,
    SongAudio,
    SongAudioAAC,
    SongText,
    CfgFile,
    Animation,
    HeadIcon,
    ExternalAudio,
    ExternalImage,
}

public struct SVersionData
{
    public ushort mVer;
    public byte mPreLoadType;
    public uint mFileSize;
    public ELoadType mLoadType;
}

public enum EHttpDownloadFlag
{
    EFlag_None = 0,
    EFlag_Downloading,
    EFlag_Sucess,
    EFlag_NetErro,
    EFlag_Terminated,
    EFlag_Error,
    EFlag_Location,
}

public enum EUploadState
{
    EStateNone = 0,
    EStateUploadIng,
    EStateUploadedNotCheck,
    EStateWaitForCheck,
    EStateCheckOutOfTime,
    EStateSucess,
    EStateFailed,
    EStateUseCancled,
    EStatePause,
}
