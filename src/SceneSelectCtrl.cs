/*
 * Holds the texture, name label and scene ID of one scene cell, which the scene-select screen
 * fills in, and forwards drags on the cell to RoomSelectSongSys.
 */
using System;
using UnityEngine;

public class SceneSelectCtrl : CBaseUICtrl
{
    public UITexture m_sceneTexture;
    public UILabel m_sceneName;
    //场景类型
    [NonSerialized]
    public int nSceneID = 0;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// A drag with positive x calls sceneSelectMoveLeft; any other delta, zero included, calls
    /// sceneSelectMoveRight.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        RoomSelectSongSys songSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
        if (delta.x > 0.0f)
            songSys.sceneSelectMoveLeft();
        else
            songSys.sceneSelectMoveRight();
    }
};
