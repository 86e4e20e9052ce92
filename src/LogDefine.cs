/// <summary>
/// Log tags counted from None at 0 to NoticeSys at 37, and an interface to open, write to, flush
/// and close a log file.
/// </summary>
public enum ELogTag
{
    /// <summary>
    /// None at 0 is the default tag.
    /// </summary>
    None = 0,
    LogSys,
    GameRoot,
    Event,
    ResourceSys,
    PreLoadSys,
    Table,
    TrackDataLoader,
    RhythmPlay,
    PaPaPlay,
    SoundPlay,
    SoundPlayBack,
    UnityLog,
    Crash,
    Reconnect,
    Login,
    NetSys,
    RhythmFloor,
    SceneLoad,
    HistoryScore,
    MailSys,
    Mask,
    ShopSys,
    Res,
    RoleSelect,
    Share,
    SelectFriends,
    Avatar,
    MsgBox,
    AnimLoad,
    RoomGaming,
    Vip,
    CameraMgr,
    ActorSys,
    Platform,
    Task,
    CompositionInfo,
    NoticeSys,
}

public interface ILogPlatform
{
    void OpenLogFile(string path);

    void CloseLogFile();

    void Log(string logStr);

    void Flush();
}
