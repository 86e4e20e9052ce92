/*
 * Scene-side configuration component, found by the object name "PartySceneCfg". It holds the main
 * camera object, interactable objects, a waypoint root and per-child-scene anchor transforms.
 * BuildWayPoints copies the world positions of the waypoint root's children into the list that
 * WayPoints returns, so the list has to be rebuilt after those children move. In the editor,
 * OnDrawGizmos marks the waypoints and anchors as coloured spheres.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CPartyChildScene
{
    public Transform mOperPos;
    public Transform mOpeePos;
    public Transform mCamPos;
    public float mCamFov;
}

public class CPartySceneCfg : MonoBehaviour
{
    public GameObject mMainCamera;
    public GameObject[] mInteractObjs;
    public Transform mWayPointRoot;
    public CPartyChildScene[] mChildScene;

    /// <summary>
    /// Filled only by BuildWayPoints, so it stays empty until that runs.
    /// </summary>
    private List<Vector3> mWayPoints = new List<Vector3>();

    public List<Vector3> WayPoints
    {
        get
        {
            return mWayPoints;
        }
    }

    public void BuildWayPoints()
    {
        // Clearing first keeps repeated builds from appending the same points again.
        mWayPoints.Clear();
        for (var i = 0; i < mWayPointRoot.childCount; ++i)
        {
            mWayPoints.Add(mWayPointRoot.GetChild(i).position);
        }
    }

    public static CPartySceneCfg GetCurSceneCfg()
    {
        // GameObject.Find returns only active objects, so an inactive or absent config object
        // makes this return null.
        var cfgObj = GameObject.Find("PartySceneCfg");
        if (cfgObj)
        {
            var cfg = cfgObj.GetComponent<CPartySceneCfg>();
            return cfg;
        }

        return null;
    }
    
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        for (var i = 0; i < mWayPointRoot.childCount; ++i)
        {
            Gizmos.DrawSphere(mWayPointRoot.GetChild(i).position, 0.2f);
        }

        // Each child scene shows mOperPos in yellow, mOpeePos in green and mCamPos in red, all
        // spheres of radius 0.2.
        for(var i = 0; i < mChildScene.Length;++i)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(mChildScene[i].mOperPos.position, 0.2f);
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(mChildScene[i].mOpeePos.position, 0.2f);
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(mChildScene[i].mCamPos.position, 0.2f);
        }
    }
}
