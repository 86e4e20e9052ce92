/*
 * Looks up a target GameObject by type and id; only scene targets resolve, and any other type
 * gives null.
 */
using IXLANEX;
using UnityEngine;


public class CTargetMgr : CGameSystem
{
    public GameObject GetTargetObj(ETargetType targetType,int id)
    {
        if (targetType == ETargetType.TargetScene)
        {
            return CTargetScene.GetGameObjById(id);
        }
        else
        {
            return null;
        }
    }
}
