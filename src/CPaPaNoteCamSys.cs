/*
 * Drives an orthographic note camera that follows the camera key points of the current PaPa
 * stream, and in the editor shows a marker object for each key point. SysEnter builds the camera
 * and a marker root, takes the stream from CTrackDataLoader, and registers for stream edits and
 * for timing. Editing callbacks and playback both rebuild or refresh the markers and then call
 * UpdateCamera. Markers hang on the stream's camera entries through mNoteCamCtrl, and
 * UpdateCamObjs must run before UpdateCamObjVisiable. In the editor, full-screen mode fits the
 * whole canvas instead of following the key points.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class CPaPaNoteCamSys : CGameSystem, IDataEditSupportor, ITimingable
{
    /// <summary>
    /// Loaded in SysEnter and instantiated once for each camera entry that has no marker yet.
    /// </summary>
    public const string cCamObjPrefabPath = "MainGame/PaPaMode/NoteCam/NoteCam";

    //引用PaPaStream
    CPaPaStream mPaPaStream;
    public CPaPaStream PaPaStream
    {
        get { return mPaPaStream; }
    }

    /// <summary>
    /// Exists only between SysEnter and SysLeave, so NoteCamera returns null outside that span.
    /// </summary>
    GameObject mNoteCamera = null;
    public Camera NoteCamera
    {
        get
        {
            if (mNoteCamera == null)
            {
                return null;
            }

            return mNoteCamera.camera;
        }
    }

    void CreateNoteCamera()
    {
        mNoteCamera = new GameObject("_NoteCamera");
        // At z -100 with near 0.3 and far 1000, the view spans z -99.7 to 900, which includes the
        // marker root at z 50.
        mNoteCamera.transform.position = new Vector3(0, 0, -100);
        Camera cam = mNoteCamera.AddComponent<Camera>();
        // Mask 512 has a single bit set, so this camera draws only one layer.
        cam.cullingMask = 512;
        cam.orthographic = true;
        cam.orthographicSize = 320;
        cam.depth = 10;
        // Clearing only depth at depth 10 draws this camera on top of lower-depth cameras and
        // keeps their colour.
        cam.clearFlags = CameraClearFlags.Depth;
        cam.useOcclusionCulling = false;
        cam.farClipPlane = 1000;
        cam.nearClipPlane = 0.3f;
    }

    void DeleteNoteCamera()
    {
        Destroy(mNoteCamera);
    }

    /// <summary>
    /// The camera must exist and mPaPaStream must be set before UpdateCamera runs, because it reads
    /// both.
    /// </summary>
    public override bool SysEnter()
    {
        SysInitial();

        CreateNoteCamera();

        CTrackDataLoader trackLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mPaPaStream = trackLoader.PaPaStream;

        trackLoader.mPaPaStreamListener.Add(this);

        // Creates a fresh marker root, which CreateCamGameObj needs as the parent for new markers.
        CleanObjs();

        mCamObjPrefab = Resources.Load(cCamObjPrefabPath) as GameObject;
        if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
        {
            UpdateCamObjs();
        }

        UpdateCamera();

        CTimeMgr timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        timeMgr.RegisterTimingable(this);

        return false;
    }
    public override void SysLeave()
    {
        CGameRoot.GetGameSystem<CTrackDataLoader>().mPaPaStreamListener.Remove(this);
        mCamObjPrefab = null;

        DeleteNoteCamera();

        CTimeMgr timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        timeMgr.UnRegisterTimingable(this);
    }

    /// <summary>
    /// Markers are stored on the stream's entries, so entry i keeps the same marker across calls
    /// and only new entries instantiate one.
    /// </summary>
    void UpdateCamObjs()
    {
        if (PaPaStream == null)
        {
            throw new Exception();
        }

        for (int i = 0; i < PaPaStream.mCamList.Count; ++i)
        {
            if (PaPaStream.mCamList[i].mNoteCamCtrl == null)
            {
                PaPaStream.mCamList[i].mNoteCamCtrl = CreateCamGameObj(PaPaStream.mCamList[i], i);
            }
            else
            {
                PaPaStream.mCamList[i].mNoteCamCtrl.UpdateData(PaPaStream.mCamList[i]);
            }
        }
    }

    GameObject mCamObjRoot = null;
    GameObject mCamObjPrefab = null;
    /// <summary>
    /// Needs mCamObjPrefab loaded and mCamObjRoot created; the entry's 2D position becomes the
    /// marker's local position under the root.
    /// </summary>
    CNoteCamCtrl CreateCamGameObj(CNoteCamData noteCamData, int idx)
    {
        GameObject obj = GameObject.Instantiate(mCamObjPrefab) as GameObject;
        obj.transform.parent = mCamObjRoot.transform;
        obj.transform.localPosition = new Vector3(noteCamData.mPos.x, noteCamData.mPos.y, 0);
        obj.name = GetCamObjName(idx);

        CNoteCamCtrl camCtrl = obj.GetComponent<CNoteCamCtrl>();
        camCtrl.UpdateData(noteCamData);
        return camCtrl;
    }
    /// <summary>
    /// For example, index 3 gives "KeyPoint3".
    /// </summary>
    public static string GetCamObjName(int idx)
    {
        return string.Format("KeyPoint{0}", idx);
    }

    /// <summary>
    /// Destroying the old root also destroys every marker parented under it.
    /// </summary>
    void CleanObjs()
    {
        if (mCamObjRoot != null)
        {
            GameObject.Destroy(mCamObjRoot);
        }

        mCamObjRoot = new GameObject("_NoteCamObjRoot");
        mCamObjRoot.transform.position = new Vector3(mCamObjRoot.transform.position.x,
                                                    mCamObjRoot.transform.position.y, 50);
    }

    #region Implement IDataEditSupportor
    /// <summary>
    /// A new stream replaces the old one, so markers are rebuilt from an empty root before
    /// visibility is applied.
    /// </summary>
    public void OnNewData()
    {
        mPaPaStream = CGameRoot.GetGameSystem<CTrackDataLoader>().PaPaStream;
        CleanObjs();
        UpdateCamObjs();

        UpdateCamera();

        UpdateCamObjVisiable();
    }

    public void OnChangeData()
    {
        UpdateCamObjs();

        UpdateCamera();
    }

    public void SaveData()
    {

    }
    #endregion

    public float CurTime
    {
        get
        {
            // The camera time always comes from the playing core, so seeking or playing elsewhere
            // moves this camera too.
            CBrivoTixCore pmc = CGameRoot.GetGameSystem<CBrivoTixCore>();
            return pmc.CurNoteTime;
        }
        // The assigned value is discarded; time always comes from CBrivoTixCore. The setter only
        // refreshes the view.
        set
        {
            UpdateCamera();

            if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
            {
                UpdateCamObjVisiable();
            }
        }
    }

    Transform mNoteCamTrans;
    void UpdateCamera()
    {
        Vector2 pos;
        float size;
        // Example: a 1280x720 canvas centres at (640, 360) with size 360, so the full canvas
        // height fits.
        if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa && mIsFullScreen == true)
        {
            pos = new Vector2(PaPaStream.mCanvasSize.x / 2, PaPaStream.mCanvasSize.y / 2);
            size = PaPaStream.mCanvasSize.y / 2;
        }
        else
        {
            // Position and orthographic size come from the stream for the current time.
            PaPaStream.GetCamDataByTime(CurTime, out pos, out size);
        }

        // The transform is cached on first use; it needs mNoteCamera created first.
        if (mNoteCamTrans == null)
        {
            mNoteCamTrans = mNoteCamera.transform;
        }
        mNoteCamTrans.position = new Vector3(pos.x, pos.y, -100);
        mNoteCamera.camera.orthographicSize = size;
    }

    #region ITimingable Impelment
    bool mPlaying = false;
    public void Play(float curTime)
    {
        // Assigning CurTime runs its setter, which refreshes the camera straight away.
        CurTime = curTime;
        mPlaying = true;
    }
    public void Pause()
    {
        mPlaying = false;
    }
    #endregion
    public override void SysUpdate()
    {
        if (mPlaying)
        {
            // This goes through the getter and setter, so the view refreshes from the core's time.
            CurTime += Time.deltaTime;
            UpdateCamera();

            if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
            {
                UpdateCamObjVisiable();
            }
        }
    }

    /// <summary>
    /// Only the markers of the two key points that bracket the current time stay active. It throws
    /// if any entry has no marker, so UpdateCamObjs must run first.
    /// </summary>
    private void UpdateCamObjVisiable()
    {
        CNoteCamData c1, c2;
        PaPaStream.GetStartEndCamByTime(CurTime, out c1, out c2);
        for (int i = 0; i < PaPaStream.mCamList.Count; ++i)
        {
            CNoteCamCtrl camCtrl = PaPaStream.mCamList[i].mNoteCamCtrl;
            if (camCtrl == null)
            {
                throw new Exception();
            }

            if (camCtrl.mCamData == c1 || camCtrl.mCamData == c2)
            {
                camCtrl.gameObject.SetActive(true);
            }
            else
            {
                camCtrl.gameObject.SetActive(false);
            }
        }
    }

    //编辑器模式下摄像机显示控制
    bool mIsFullScreen = true;
    /// <summary>
    /// Starts as true; it only affects UpdateCamera in the editor configuration.
    /// </summary>
    public bool IsFullScreen
    {
        get { return mIsFullScreen; }
    }
    public void SwitchToFullScreen()
    {
        mIsFullScreen = true;
        UpdateCamera();
    }
    public void SwitchToCamera()
    {
        mIsFullScreen = false;
        UpdateCamera();
    }
}
