using UnityEngine;

/// <summary>
/// 编辑器快捷键配置
/// </summary>
public class HotKeyCfg : MonoBehaviour
{
    public static HotKeyCfg I;

    public KeyCode Undo = KeyCode.Z;
    public KeyCode Redo = KeyCode.Y;
    public KeyCode OperSelection = KeyCode.S;
    public KeyCode OperCreate = KeyCode.C;

    /// <summary>
    /// Save shares S with OperSelection, and Redo shares Y with MovePosUp, so one key press can
    /// trigger both of its actions.
    /// </summary>
    public KeyCode Save = KeyCode.S;
    public KeyCode Load = KeyCode.L;

    public KeyCode TimeBack = KeyCode.LeftArrow;
    public KeyCode TimeForward = KeyCode.RightArrow;
    public KeyCode RunPause = KeyCode.R;
    public KeyCode NoteTimeBack = KeyCode.Comma;
    public KeyCode NoteTimeForward = KeyCode.Period;

    public KeyCode NoteDelete = KeyCode.D;

    public KeyCode FullScreenSwitch = KeyCode.F;
    public KeyCode KeepOnGridSwitch = KeyCode.K;

    public KeyCode MovePosUp = KeyCode.Y;
    public KeyCode MovePosDown = KeyCode.H;
    public KeyCode MovePosLeft = KeyCode.G;
    public KeyCode MovePosRight = KeyCode.J;

    public KeyCode CopySelected = KeyCode.V;

    public HotKeyCfg()
    {
        I = this;
    }
}
