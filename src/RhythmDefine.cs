/// <summary>
/// Rhythm enums for difficulty, hit result, key sound, key side, judge state, note kind, track and
/// section, plus a serializable tick and key value pair, and vote and teacher enums.
/// </summary>
[System.Serializable]
public enum ENoteDiff
{
    Easy = 0,
    Normal,
    Hard,
}

public enum ERhyHitResult
{
    None = 0,
    Amazing,
    Prefect,
    Great,
    Miss,
    Count,
}

public enum ERhyKeySound
{
    /// <summary>
    /// Values start at 24 and rise by one per name, with twelve names per row over seven rows, so
    /// C1 is 36, C6 is 96 and B6 is 107.
    /// </summary>
    C0 = 24, CX0, D0, DX0, E0, F0, FX0, G0, GX0, A0, AX0, B0,
    C1, CX1, D1, DX1, E1, F1, FX1, G1, GX1, A1, AX1, B1,
    C2, CX2, D2, DX2, E2, F2, FX2, G2, GX2, A2, AX2, B2,
    C3, CX3, D3, DX3, E3, F3, FX3, G3, GX3, A3, AX3, B3,
    C4, CX4, D4, DX4, E4, F4, FX4, G4, GX4, A4, AX4, B4,
    C5, CX5, D5, DX5, E5, F5, FX5, G5, GX5, A5, AX5, B5,
    C6, CX6, D6, DX6, E6, F6, FX6, G6, GX6, A6, AX6, B6,
}

public enum ERhyKeyType
{
    Left = 0,
    Right,
    Double,
}

public enum ERhyNoteJudeState
{
    None = 0,
    HalfHitLeft,
    HalfHitRight,
    LongStartHit,
    Hit,
    Miss,
}

public enum ERhyNoteType
{
    None = 0,
    Single,
    Long,
    Count,
}

public enum ERhyTrackType
{
    Up = 0,
    Mid,
    Down,
}

public enum ESectionType
{
    Stage = 0,
    ShowTime,
}

[System.Serializable]
public struct SKeySound
{
    public float mTick;
    public int mKeyValue;
}

public enum Vote
{
    /// <summary>
    /// Starts with Amazing at 0, while ERhyHitResult reserves 0 for None, so the same name differs
    /// by one between the two enums.
    /// </summary>
    Amazing = 0,
    Prefect,
    Great,
    Miss,
    Count,
}

public enum TeacherPhase
{
    OneTeacher = 0,
    TwoTeacher,
    ThreeTeacher,
    FourTeacher,
    NoneTeacher,
}

public enum TeacherTurn
{
    TEACHERBACK = 0,
    TEACHERRTURN,
    TEACHERFRONT,
}
