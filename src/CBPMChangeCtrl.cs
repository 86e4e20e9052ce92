/*
 * Renames its GameObject using CBpmChangeMgr and the index held in mBPMData.
 */
using UnityEngine;

public class CBPMChangeCtrl : CBaseCtrl
{
    [System.NonSerialized]
    public CBPMData mBPMData;

    public void UpdateObjByData()
    {
        this.name = CBpmChangeMgr.GetObjName(mBPMData.mIdx);
    }
}
