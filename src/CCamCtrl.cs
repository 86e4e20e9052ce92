/*
 * Renames its GameObject using CCameraMgr and the index held in mCamData.
 */
using UnityEngine;

public class CCamCtrl : MonoBehaviour
{
    public CCamData mCamData;

    public void UpdateObjByData()
    {
        this.name = CCameraMgr.GetCameraObjName(mCamData.mIdx);
    }
}
