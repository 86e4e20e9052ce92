/// <summary>
/// Shared Unity layer indices and camera depths; a higher depth renders later, so notes (10) draw
/// beneath UI (11), which draws beneath depth 13.
/// </summary>
public static class CLayerDefine
{
    public const int cUILayer = 8;
    public const int cNoteLayer = 9;
    public const int cSceneLayer = 10;
    public const int cAvatarLayer = 11;
    public const int cSceneGroundLayer = 16;
    public const int cSceneObjLayer = 17;

    public const int cNoteCameraDepth = 10;
    public const int cUICameraDepth = 11;
    public const int cAboveUICameraDepth = 13;
}
