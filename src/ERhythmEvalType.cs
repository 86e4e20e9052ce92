/// <summary>
/// Grade of a rhythm or singing result, worst to best, so grades compare with &lt; and &gt;.
/// </summary>
public enum ERhythmEvalType
{
    D = 0,
    C,
    B,
    A,
    S,
    SS,
    SSS,
}
