/*
 * Keeps one scene object per BPM change entry of the loaded track, all parented under a shared
 * root object. SysEnter takes the track info from the data loader, adds itself to the loader's
 * listener list, rebuilds the root and loads the prefab before the first update. OnNewData rebinds
 * to the loader's current track info, destroys the old objects and clears every entry's controller
 * so that each object is created again. OnChangeData only creates objects for entries that have
 * none and renames the rest.
 */
using System;
using UnityEngine;

/// <summary>
/// BPM变速处理类
/// </summary>
public class CBpmChangeMgr : CGameSystem, IDataEditSupportor
{
    #region declare&initialize

    /// <summary>
    /// BPM修改对象预设
    /// </summary>
    public const string cBPMChangeObjPrefabPath = "EditorRes/BPMChange/BPMChange";

    /// <summary>
    /// BPM节奏信息
    /// </summary>
    private CTrackInfo mTrackInfo;
    public CTrackInfo TrackInfo
    {
        get
        {
            return mTrackInfo;
        }
    }

    /// <summary>
    /// BPM对象辅助节点
    /// </summary>
    private GameObject mBPMChangeRoot;

    /// <summary>
    /// BPM对象预设
    /// </summary>
    private GameObject mBPMChangeObjPrefab;

    #endregion

    #region implementation

    public override bool SysEnter()
    {
        //对BPM列表进行修改
        CTrackDataLoader tLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = tLoader.TrackInfo;
        // Throws if the loader has no track info yet, so the loader must already hold data when
        // this system enters.
        if (mTrackInfo == null)
            throw new System.Exception();
        tLoader.mTrankInfoListener.Add(this);

        //创建显示对象
        CleanObjs();
        // The prefab has to be loaded before UpdateBPMChangeObjs runs, because
        // CreateBPMChangeGameObj instantiates it; CleanObjs first provides the root that new
        // objects are parented to.
        mBPMChangeObjPrefab = (GameObject)Resources.Load(cBPMChangeObjPrefabPath);
        UpdateBPMChangeObjs();
        return false;
    }

    /// <summary>
    /// 根据列表中的BPM信息更新游戏中的BPM对象信息
    /// </summary>
    private void UpdateBPMChangeObjs()
    {
        if (TrackInfo == null)
            throw new System.Exception();
        for (int i = 0; i < TrackInfo.mBPMList.Count; i++)
        {
            // Existing controllers are kept and only renamed, so an entry whose mIdx changed to 3
            // gets the name "3_BPM".
            if (TrackInfo.mBPMList[i].mCtrl == null)
                TrackInfo.mBPMList[i].mCtrl = CreateBPMChangeGameObj(TrackInfo.mBPMList[i]);
            else
                TrackInfo.mBPMList[i].mCtrl.gameObject.name = GetObjName(TrackInfo.mBPMList[i].mIdx);
        }
    }

    /// <summary>
    /// 创建一个BPM修改信息对象
    /// </summary>
    /// <param name="bpmData"></param>
    /// <returns></returns>
    private CBPMChangeCtrl CreateBPMChangeGameObj(CBPMData bpmData)
    {
        GameObject tObj = (GameObject)GameObject.Instantiate(mBPMChangeObjPrefab);
        tObj.transform.parent = mBPMChangeRoot.transform;
        tObj.name = GetObjName(bpmData.mIdx);
        CBPMChangeCtrl tCtrl = tObj.GetComponent<CBPMChangeCtrl>();
        tCtrl.mBPMData = bpmData;
        return tCtrl;
    }

    /// <summary>
    /// 获取BPM信息对象的名字
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public static string GetObjName(int idx)
    {
        // For example, idx 12 gives "12_BPM".
        return string.Format("{0}_BPM", idx);
    }

    #endregion

    #region IDataEditSupportor

    public void OnNewData()
    {
        mTrackInfo = CGameRoot.GetGameSystem<CTrackDataLoader>().TrackInfo;
        CleanObjs();
        for (int i = 0; i < TrackInfo.mBPMList.Count; i++)
            TrackInfo.mBPMList[i].mCtrl = null;
        UpdateBPMChangeObjs();
    }

    private void CleanObjs()
    {
        // Destroying the root also removes every BPM object parented under it, and a fresh empty
        // root then takes its place.
        GameObject.Destroy(mBPMChangeRoot);
        mBPMChangeRoot = new GameObject("_BPMChangeRoot");
    }

    public void OnChangeData()
    {
        UpdateBPMChangeObjs();
    }

    public void SaveData()
    {
        //BPM信息已存储在列表中，这里不用再处理
    }

    #endregion
}
