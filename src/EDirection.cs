/// <summary>
/// Direction of a slide note.
/// </summary>
public enum EDirection
{
    Up = 0,
    Down,
    Left,
    Right,
    UpLeft,
    UpRight,
    DownLeft,
    DownRight,
}
