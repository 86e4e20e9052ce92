/// <summary>
/// How an animation clip begins: plain start (0) or cross-fade (1).
/// </summary>
public enum AniClipStartMode
{
    Normal = 0,
    CrossFade = 1,
}
