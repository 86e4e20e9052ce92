/*
 * Connects runtime game code to editor-only features. On entry it scans the loaded assemblies for
 * the one named "Assembly-CSharp-Editor" and calls the static Initial method of its CEditorRoot
 * type through reflection. If mEditorRoot is still null afterwards, a warning is logged and Update
 * does nothing. The properties forward to the editor root, and Update maps hotkeys and left clicks
 * to editor-root calls.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 编辑器辅助系统，通过这个类调用所有编辑器内部功能
/// </summary>
public class CEditorSupport : CGameSystem
{
    #region const

    /// <summary>
    /// Mouse button indices as Unity's Input reads them: 0 is the left button and 1 the right.
    /// </summary>
    private const int cSelectMouseButton = 0;
    private const int cCancelMouseButton = 1;

    #endregion

    #region sys base

    /// <summary>
    /// Every proxy property below dereferences this field, so each of them throws while it is null.
    /// </summary>
    public IEditorRoot mEditorRoot;

    #endregion

    #region editorRootProxy

    public ITrackEditor TrackEditor
    {
        get
        {
            return mEditorRoot.TrackEditor;
        }
    }

    public CTrackInfo TrackInfo
    {
        get
        {
            return mEditorRoot.TrackInfo;
        }
    }

    public CCameraStream CameraStream
    {
        get
        {
            return mEditorRoot.CameraStream;
        }
    }

    public CRhythmStream RhythmStream
    {
        get
        {
            return mEditorRoot.RhythmStream;
        }
    }

    public CPaPaStream PaPaStream
    {
        get
        {
            return mEditorRoot.PaPaStream;
        }
    }

    public CAnimationStream AnimationStream
    {
        get
        {
            return mEditorRoot.AnimationStream;
        }
    }

    #endregion

    #region overrides

    public override bool SysEnter()
    {
        Assembly[] tAssemblies = AppDomain.CurrentDomain.GetAssemblies();
        for (int i = 0; i < tAssemblies.Length; ++i)
        {
            // An assembly FullName reads "Name, Version=..., Culture=...", so the part before the
            // first comma is the simple name.
            string tName = tAssemblies[i].FullName.Split(',')[0];
            if (tName == "Assembly-CSharp-Editor")
            {
                Type tType = tAssemblies[i].GetType("CEditorRoot");
                // Called as a static member with no target and no arguments.
                tType.InvokeMember("Initial", BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, null, null);
            }
        }
        if (mEditorRoot == null)
        {
            Log(ELogLevel.Warning, ELogTag.GameRoot, "CEditorSupport: no editor root, Assembly-CSharp-Editor is not loaded");
        }
        return false;
    }

    #endregion

    private void Update()
    {
        if (HotKeyCfg.I == null)
            return;

        if (mEditorRoot == null)
            return;

        // Selection runs before the mode keys are checked, so a mode switch made in this frame
        // only takes effect on the next frame.
        if (mEditorRoot.OperType == EEditorOperType.Select)
            DoSelection();
        if (Input.GetKeyDown(HotKeyCfg.I.OperSelection))
            mEditorRoot.OperType = EEditorOperType.Select;
        if (Input.GetKeyDown(HotKeyCfg.I.OperCreate))
            mEditorRoot.OperType = EEditorOperType.Create;
        // Undo and redo both need Shift held. Because of the else-if, only undo runs when both
        // keys go down in the same frame.
        if (Input.GetKeyDown(HotKeyCfg.I.Undo)
            && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
        {
            mEditorRoot.UnDo();
        }
        else if (Input.GetKeyDown(HotKeyCfg.I.Redo))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                mEditorRoot.ReDo();
            }
        }
        // With the default bindings, Save and OperSelection are both S, so Shift+S saves and also
        // switches to select mode.
        if (Input.GetKeyDown(HotKeyCfg.I.Save))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                mEditorRoot.Save();
            }
        }
        if (Input.GetKeyDown(HotKeyCfg.I.Load))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                mEditorRoot.Load();
            }
        }
    }

    private void DoSelection()
    {
        if (Input.GetMouseButtonDown(cSelectMouseButton))
        {
            Camera tCamera = GetNoteCamera();
            Ray tRay = tCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit tHit;
            // The ray comes from the note camera, and the collider of the closest hit is passed to
            // the editor root.
            if (Physics.Raycast(tRay, out tHit))
            {
                mEditorRoot.SelectGameObj(tHit.collider.gameObject);
            }
        }
    }
    public static Camera GetNoteCamera()
    {
        // The camera depends on the root config type. Any config other than the rhythm or PaPa
        // editor throws, so DoSelection only works in those two.
        if (CGameRoot.ConfigType == EGameRootCfgType.EditorRhythm)
        {
            CRhythmGamingCore tCore = CGameRoot.GetGameSystem<CRhythmGamingCore>();
            return tCore.NoteCamera;
        }
        else if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
        {

            CPaPaNoteCamSys tCore = CGameRoot.GetGameSystem<CPaPaNoteCamSys>();
            return tCore.NoteCamera;
        }
        throw new NotSupportedException();
    }
}
