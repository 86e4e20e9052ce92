/// <summary>
/// Hit results, judge states and note kinds, each with None at 0; two of them end in a Count
/// member.
/// </summary>
public enum EPaPaHitResult
{
    None = 0,
    Amazing,
    Prefect,
    Great,
    Miss,
    Count,
}

public enum EPaPaNoteJudeState
{
    None = 0,
    LongStartHit,
    Hit,
    Miss,
}

public enum EPaPaNoteType
{
    None = 0,
    Single,
    LongCircle,
    Long,
    Slide,
    LongSlide,
    Count,
}
