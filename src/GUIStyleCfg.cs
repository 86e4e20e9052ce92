/*
 * Holds the GUI styles the time editor draws with, mostly as pairs of normal and selected styles
 * for each element. Its public fields are serialized by Unity, so they are set in the inspector,
 * and the instance can be reached through the static I.
 */
using UnityEngine;

public class GUIStyleCfg : MonoBehaviour
{
    public static GUIStyleCfg I;

    public GUIStyle TimeEditorTimeText;
    public GUIStyle TimeEditorNoteSingleLeftNormal;
    public GUIStyle TimeEditorNoteSingleLeftSelected;
    public GUIStyle TimeEditorNoteSingleRightNormal;
    public GUIStyle TimeEditorNoteSingleRightSelected;
    public GUIStyle TimeEditorNoteSingleDoubleNormal;
    public GUIStyle TimeEditorNoteSingleDoubleSelected;
    public GUIStyle TimeEditorNoteLongLeftNormal;
    public GUIStyle TimeEditorNoteLongLeftSelected;
    public GUIStyle TimeEditorNoteLongRightNormal;
    public GUIStyle TimeEditorNoteLongRightSelected;
    public GUIStyle TimeEditorNoteLongDoubleNormal;
    public GUIStyle TimeEditorNoteLongDoubleSelected;
    public GUIStyle TimeEditorNoteLongTailNormal;
    public GUIStyle TimeEditorNoteLongTailSelected;
    public GUIStyle TimeEditorShowTimeNormal;
    public GUIStyle TimeEditorShowTimeSelected;

    /// <summary>
    /// A second group of note styles without the left, right and double split used above.
    /// </summary>
    public GUIStyle TimeEditorNoteSingleNormal;
    public GUIStyle TimeEditorNoteSingleSelected;
    public GUIStyle TimeEditorNoteLongNormal;
    public GUIStyle TimeEditorNoteLongSelected;
    public GUIStyle TimeEditorNoteSlideNormal;
    public GUIStyle TimeEditorNoteSlideSelected;
    public GUIStyle TimeEditorNoteLongSlideTailNormal;
    public GUIStyle TimeEditorNoteLongSlideTailSelected;
    public GUIStyle TimeEditorNoteLongSlideNormal;
    public GUIStyle TimeEditorNoteLongSlideSelected;

    /// <summary>
    /// Each pair gives the unselected and the selected look of one element kind.
    /// </summary>
    public GUIStyle TimeEditorNoteCamNormal;
    public GUIStyle TimeEditorNoteCamSelected;

    public GUIStyle TimeEditorCameraNormal;
    public GUIStyle TimeEditorCameraSelected;
    public GUIStyle TimeEditorTriggerNormal;
    public GUIStyle TimeEditorTriggerSelected;

    public GUIStyle TimeEditorBPMSelected;
    public GUIStyle TimeEditorBPMNormal;

    public GUIStyleCfg()
    {
        I = this;
    }
}
