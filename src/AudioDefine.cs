/// <summary>
/// Enums for reverb, song kind, sound mode, playback status, stream status and voice or mode
/// choice, most counting up by one from their first explicit value.
/// </summary>
public enum VOC_ReverbType
{
    REVERBTYPE_BASE = 0,
    REVERBTYPE_KTV,
    REVERBTYPE_THREATE,
    REVERBTYPE_CONCERT,
}

public enum VOC_SongType
{
    /// <summary>
    /// Counting starts at 1, so 0, the default of an unset field, matches no member.
    /// </summary>
    SONGTYPE_BGMBEAT = 1,
    SONGTYPE_BGM,
    SONGTYPE_RECORD,
    SONGTYPE_HTTPSTREAM,
}

public enum Voc_SoundMode
{
    SOUNDMODE_NORMAL = 0,
    SOUNDMODE_LEAREN,
    SOUNDMODE_REPLAY,
}

public enum Voc_SoundPlayStatus
{
    SOUNDPLAYSTATUS_NULL = 0,
    SOUNDPLAYSTATUS_BEGINREADY,
    SOUNDPLAYSTATUS_BEGIN,
    SOUNDPLAYSTATUS_END,
    SOUNDPLAYSTATUS_PLAYING,
    SOUNDPLAYSTATUS_PAUSE,
    SOUNDPLAYSTATUS_WAIT,
    SOUNDPLAYSTATUS_ERROR,
}

public enum StreamStatus
{
    /// <summary>
    /// With Error at -1, Stream_Init becomes 0 and so is the default value.
    /// </summary>
    Stream_Error = -1,
    Stream_Init,
    Stream_Buffering,
    Stream_Ready,
    Stream_Seeking,
    Stream_SeekEnd,
    Stream_Pause,
    Stream_Playing,
    Stream_Over,
}

public enum VoiceSelect
{
    Single = 0,
    Chorus,
}

public enum SelectMode
{
    VoiceMode = 0,
    RhythmMode,
}
