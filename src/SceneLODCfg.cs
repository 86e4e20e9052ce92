/*
 * Switches scene detail on or off according to the LOD level held by SceneLODSys. Awake applies it
 * once, and ChangeSceneLOD can be called again later. Level 1 or below hides every object in both
 * mNormalLevel and mHighLevel and zeroes the reflect layers of their mirrors. Level 2 or above
 * shows those objects and restores the layers, so the two lists are treated alike.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneLODCfg : MonoBehaviour {


    [System.Serializable]
    public class LODInfo
    {
        public GameObject[] mDeactiveObj;
        public GameObject[] mDeactiveComponent;
    }



    public LODInfo mNormalLevel;
    public LODInfo mHighLevel;
 

    #region function


    public static SceneLODCfg GetCurSceneLODCfg()
    {
        // Finds the same named object as SceneCfg.GetCurSceneCfg; returns null if no such object
        // is found.
        GameObject sceneCfgObj = GameObject.Find("SceneCfg");
        if (sceneCfgObj)
        {
            SceneLODCfg pCfg = (SceneLODCfg)sceneCfgObj.GetComponent<SceneLODCfg>();
            return pCfg;
        }
        return null;
    }


    void Awake()
    {
        ChangeSceneLOD();
    }


    public void ChangeSceneLOD()
    {
        SceneLODSys sceneLodSys = CGameRoot.GetGameSystem<SceneLODSys>();
        // Nothing changes when the LOD system is unavailable.
        if (sceneLodSys)
        {
            int lod = sceneLodSys.GetLOD();
            if (lod <= 1) //低画质
            {
                ToggleObjects(mNormalLevel, false);
                ToggleObjects(mHighLevel, false);
                ToggleComponents(mNormalLevel, false);
                ToggleComponents(mHighLevel, false);
            }
            else if(lod >=2)
            {
                ToggleObjects(mNormalLevel, true);
                ToggleObjects(mHighLevel,   true);
                ToggleComponents(mNormalLevel, true);
                ToggleComponents(mHighLevel,   true);
            }

        }
    }

    private void ToggleObjects(LODInfo info, bool bActive)
    {
        // Null arrays, empty arrays and unassigned entries are all skipped.
        if (info.mDeactiveObj != null)
        {
            int len = info.mDeactiveObj.Length;
            if (len > 0)
            {
                foreach (var item in info.mDeactiveObj)
                {
                    if (item)
                    {
                        item.SetActive(bActive);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Original reflect-layer mask for each mirror, recorded the first time that mirror is toggled.
    /// </summary>
    private readonly Dictionary<MirrorReflection, int> mReflectLayers = new Dictionary<MirrorReflection, int>();

    /// <summary>
    /// The null check tests mDeactiveObj, not mDeactiveComponent. Each listed object's
    /// MirrorReflection has its reflect layers cleared to 0 when bActive is false, and restored to the first value seen when true.
    /// </summary>
    private void ToggleComponents(LODInfo info, bool bActive)
    {
        if (info.mDeactiveObj != null)
        {
            int len = info.mDeactiveComponent.Length;
            if (len > 0)
            {
                foreach (var item in info.mDeactiveComponent)
                {
                    if (item != null)
                    {
                        MirrorReflection mirrorReflection = item.GetComponent<MirrorReflection>();
                        if (mirrorReflection)
                        {
                            // The mask must be cached before it is written. A mirror first seen at
                            // low LOD with mask 5 stores 5 and is set to 0, and a later high-LOD
                            // call puts 5 back.
                            if (!mReflectLayers.ContainsKey(mirrorReflection))
                                mReflectLayers[mirrorReflection] = mirrorReflection.m_ReflectLayers.value;
                            mirrorReflection.m_ReflectLayers.value = bActive ? mReflectLayers[mirrorReflection] : 0;
                        }
                        else
                        {
                            // A listed object without a MirrorReflection logs an error and is
                            // otherwise left alone.
                            Debug.LogError("MirrorReflection obj is not setting");
                        }
                    }
                }
            }
        }
    }
    #endregion
}
