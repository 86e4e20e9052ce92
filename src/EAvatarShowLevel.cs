/// <summary>
/// Avatar display levels, ordered 0 to 2 from None to Full.
/// </summary>
public enum EAvatarShowLevel
{
    None = 0,
    Simple = 1,
    Full = 2,
}
