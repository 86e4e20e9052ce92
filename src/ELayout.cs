/// <summary>
/// Unity layers given to CAvatar.SetLayout. L2 is layer 2, as its name says; the avatar cameras
/// use layer 11, which the code writes as a number.
/// </summary>
public static class ELayout
{
    public const int L2 = 2;
}
