/// <summary>
/// State, loading and song kinds as enums counted from 0, plus an interface that reads and replaces
/// an ISysBaseData object.
/// </summary>
public enum EStateType
{
    /// <summary>
    /// Only None is set explicitly; each later member adds one, so Root is 1 and News is 68, and
    /// inserting a member shifts every value after it.
    /// </summary>
    None = 0,
    Root,
    Initial,
    PlayVideo,
    PreLoad,
    Login,
    RoleSelect,
    MainPage,
    Rank,
    BuyGold,
    BuyDiamond,
    BuyEnergy,
    SelectSong,
    SongDetail,
    SongRank,
    RhythmFloorStart,
    SelectFriends,
    RhythmMode,
    RhythmLoading,
    RhythmGame,
    RhythmBeginShow,
    RhythmPlay,
    RhythmSumNet,
    RhythmSummarize,
    SoundMode,
    SoundLoading,
    SoundGame,
    SoundBeginShow,
    SoundPlay,
    SoundSummarize,
    SoundPrePlayBack,
    SoundPlayBackBeginShow,
    SoundPlayBack,
    RoomHallSys,
    RoomWaitingSys,
    RoomMode,
    RoomBeginShow,
    RoomLoading,
    RoomGaming,
    RoomRhythmGaming,
    RoomRhythmPlay,
    RoomRhythmSummarize,
    RoomPaPaMode,
    RoomPaPaLoading,
    RoomPaPaGame,
    RoomPaPaBeginShow,
    RoomPaPaPlay,
    RoomPaPaSum,
    Shop,
    PlayerInfo,
    MainMail,
    EnterRealTimeParty,
    RealTimeParty,
    RewordBox,
    StarPointBox,
    RhythmLearn,
    SoundGamingLearn,
    GuiderScene,
    TaskSys,
    GameSetting,
    RoomSelectSong,
    CompositionInfo,
    Noble,
    ChatSysUI,
    AttrInfo,
    AttrTraining,
    MusicBox,
    GodArmor,
    News,
}

public enum ELoadingType
{
    ELoadingNone = 0,
    ELoadingSound,
    ELoadingSoundPlayBack,
    ELoadingRhythm,
    ELoadingPaPa,
}

public enum ESongType
{
    /// <summary>
    /// None at 0 is the default, so a song kind left unset reads as None rather than Sound.
    /// </summary>
    None = 0,
    Sound,
    Rhythm,
    PaPa,
}

public interface IFootprintSys
{
    ISysBaseData GetBaseData();

    void SetBaseData(ISysBaseData stData);
}
