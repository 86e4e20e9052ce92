/*
 * Player info window controller whose only work is on destroy: after base cleanup it releases
 * textures through ReleaseTexture and logs.
 */
using System;
using UnityEngine;


public class PlayerInfoUICtrl : CBaseUICtrl
{
    /////////////////////////////////////////////////////
    // Attribute
    public UIEventListener UIEventReturnListener;
    // End

    // Use this for initialization
    void Start()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
        UnityEngine.Debug.Log("end ReleaseTexture");
    }
}
