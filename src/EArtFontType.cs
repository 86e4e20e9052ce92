/// <summary>
/// Art-font display kinds, numbered 0 to 6, one for each shown score or counter.
/// </summary>
public enum EArtFontType
{
    GameScore = 0,
    SumScore = 1,
    Level = 2,
    GameCombo = 3,
    VoiceScore = 4,
    RhythmScore = 5,
    Round = 6,
}
