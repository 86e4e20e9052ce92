/// <summary>
/// Keys of the events that trigger executors (CTriExecutor) and camera triggers react to. They
/// share the event key space with the system, game and network keys, so they start at 30000, a
/// range none of those use. TriggerEvtStart means "no event". RhythmEnd and RhythmResFaield are the
/// system keys that the rhythm stage and the room sync listen for.
/// </summary>
public enum ETriggerEvent
{
    TriggerEvtStart = 30000,
    ShowTimeBegin,
    ShowTimeEnd,
    ComboEffect,
    MicrophoneBegin,
    MicrophoneEnd,
    VoiceOneTeacherTurn,
    VoiceAllTeacherTurn,
    EffectGameEnd,
    RhythmEnd = (int)ESysEvent.RhythmTrackEnd,
    RhythmResFaield = (int)ESysEvent.RhythmDead,
}
