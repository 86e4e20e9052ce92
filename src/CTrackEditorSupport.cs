/*
 * Turns per-frame input into track editor calls. Scrolling or the time keys move the view by
 * sections or grids, and the play/pause and copy keys are forwarded to the editor, which is looked
 * up through CEditorSupport.
 */
using UnityEngine;

/// <summary>
/// 轨道编辑辅助系统
/// </summary>
public class CTrackEditorSupport:CGameSystem
{
    #region property

    public ITrackEditor TrackEditor
    {
        get
        {
            // Looked up on every access, so it follows the current editor root and throws while
            // that root is null.
            CEditorSupport tSupport = CGameRoot.GetGameSystem<CEditorSupport>();
            return tSupport.TrackEditor;
        }
    }

    #endregion

    private void Update()
    {
        if (HotKeyCfg.I == null)
            return;

        // Scrolling and the time-step keys only count while the mouse is inside the screen
        // rectangle, edges included.
        if (Input.mousePosition.x >= 0 && Input.mousePosition.x <= Screen.width)
        {
            if (Input.mousePosition.y >= 0 && Input.mousePosition.y <= Screen.height)
            {
                float tScrollForce = Input.GetAxis("Mouse ScrollWheel");
                // Scrolling down or pressing the forward key steps by +1, a whole section with
                // Ctrl held and one visual grid otherwise. Scrolling up or pressing the back key
                // does the same with -1.
                if (tScrollForce < 0 || Input.GetKeyDown(HotKeyCfg.I.TimeForward))
                {
                    if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                    {
                        TrackEditor.AddSection(1);
                    }
                    else
                    {
                        TrackEditor.AddVisualGrid(1);
                    }
                }
                else if (tScrollForce > 0 || Input.GetKeyDown(HotKeyCfg.I.TimeBack))
                {
                    if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                    {
                        TrackEditor.AddSection(-1);
                    }
                    else
                    {
                        TrackEditor.AddVisualGrid(-1);
                    }
                }
            }
        }

        // Acts when the key is released, unlike the other bindings, which act when it is pressed.
        if (Input.GetKeyUp(HotKeyCfg.I.RunPause))
        {
            TrackEditor.SwitchPlayPause();
        }

        if (Input.GetKeyDown(HotKeyCfg.I.CopySelected)
            && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
        {
            TrackEditor.CopySelected();
        }
    }
}
