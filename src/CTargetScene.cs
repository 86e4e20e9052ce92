/*
 * Each instance registers its GameObject in a static map under mId when it starts and removes it
 * when destroyed, so other code can find scene targets by id through GetGameObjById.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTargetScene : MonoBehaviour
{
    public int mId;
    bool mRegistered;

    static Dictionary<int, GameObject> sSceneTargetMap = new Dictionary<int, GameObject>();

    public static GameObject GetGameObjById(int id)
    {
        if (sSceneTargetMap.ContainsKey(id))
        {
            return sSceneTargetMap[id];
        }
        else
        {
            return null;
        }
    }

    void Start()
    {
        if (sSceneTargetMap.ContainsKey(mId))
        {
            Debug.LogError("Same Scene Cam Target Id Exist!");
            return;
        }
        mRegistered = true;
        sSceneTargetMap.Add(mId, gameObject);
    }

    void OnDestroy()
    {
        if (mRegistered)
        {
            // Only the instance that registered removes the entry, so destroying a rejected
            // duplicate leaves the first instance's entry in place.
            sSceneTargetMap.Remove(mId);
        }
    }
}
