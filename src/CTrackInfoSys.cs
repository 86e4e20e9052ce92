/*
 * Keeps one scene object per track section in step with the track data held by CTrackDataLoader.
 * On enter it takes the loader's current track info, registers as a listener, loads the section
 * prefab and builds a fresh root holding one instance per section. OnNewData repeats that full
 * rebuild for a replaced track, while OnChangeData only recreates the section instances under the
 * existing root. Each instance's CSectionCtrl is stored back on its CSectionData, and
 * CheckSectionNotify later reaches the sections through those references.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTrackInfoSys : CGameSystem, IDataEditSupportor
{
    public  const string cSecObjPrefabPath = "MainGame/PaPaMode/Section";

    private CTrackInfo mTrackInfo;
    private GameObject mSecObjRoot;
    private GameObject mSecObjPrefab;

    public override bool SysEnter()
    {
        CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = loader.TrackInfo;

        loader.mTrankInfoListener.Add(this);

        mSecObjPrefab = (GameObject)Resources.Load(cSecObjPrefabPath);

        CleanObjs();
        UpdateSecObjs();
        return false;
    }

    public override void SysLeave()
    {
        CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        loader.mTrankInfoListener.Remove(this);

        CleanObjs();
    }

    public void OnNewData()
    {
        CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = loader.TrackInfo;

        CleanObjs();
        UpdateSecObjs();
    }

    /// <summary>
    /// Destroying the old root also removes every section object parented under it, and the new
    /// empty root gives UpdateSecObjs a live parent to attach to, so this must run before
    /// UpdateSecObjs whenever the root may be gone.
    /// </summary>
    void CleanObjs()
    {
        if (mSecObjRoot != null)
        {
            GameObject.Destroy(mSecObjRoot);
        }
        mSecObjRoot = new GameObject("_SectionObjRoot");
    }

    /// <summary>
    /// Any controller object a section already has is destroyed before its replacement is made, so
    /// repeated calls do not pile up duplicates; names follow list order, so the third section
    /// becomes "Section2".
    /// </summary>
    void UpdateSecObjs()
    {
        for (int i = 0; i < mTrackInfo.mSectionList.Count; ++i)
        {
            if (mTrackInfo.mSectionList[i].mCtrl != null)
            {
                GameObject.Destroy(mTrackInfo.mSectionList[i].mCtrl.gameObject);
            }
            mTrackInfo.mSectionList[i].mCtrl = CreateSecGameObj(mTrackInfo.mSectionList[i], i);
        }
    }

    CSectionCtrl CreateSecGameObj(CSectionData secData, int idx)
    {
        GameObject secObj = (GameObject)Instantiate(mSecObjPrefab);
        secObj.transform.parent = mSecObjRoot.transform;
        secObj.name = GetSecObjName(idx);
        CSectionCtrl secCtrl = secObj.GetComponent<CSectionCtrl>();
        secCtrl.mData = secData;
        return secCtrl;
    }

    public static string GetSecObjName(int idx)
    {
        return string.Format("Section{0}",idx);
    }



    public void OnChangeData()
    {
        UpdateSecObjs();
    }

    public void SaveData()
    {
  
    }

    /// <summary>
    /// Forwards the time and both callbacks to each section's controller in list order, so it needs
    /// UpdateSecObjs to have filled every mCtrl first.
    /// </summary>
    public void CheckSectionNotify(float time, DSectionNotify beginNotify, DSectionNotify endNotify)
    {
        for (int i = 0; i < mTrackInfo.mSectionList.Count; ++i)
        {
            mTrackInfo.mSectionList[i].mCtrl.CheckNotify(time, beginNotify, endNotify);
        }
    }
}
