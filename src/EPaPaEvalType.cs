/// <summary>
/// Grade of a PaPa result, worst to best.
/// </summary>
public enum EPaPaEvalType
{
    D = 0,
    C,
    B,
    A,
    S,
    SS,
    SSS,
}
