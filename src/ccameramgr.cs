/*
 * Defines a serializable camera shot record and the game system that drives the scene camera from
 * the loaded shot and trigger lists. SysEnter must run first: it loads the marker prefabs,
 * registers with the track loader and the time manager, builds one marker object per shot and
 * trigger, and registers every shot clip on the camera's Animation. While playing, SysUpdate
 * advances the current time, raises any trigger event crossed, eases the camera root toward the
 * shot's target and switches to the next shot once its start time is reached. The CurTime setter
 * scrubs the camera to a still pose for a given time. Show-time events and fixed-camera mode
 * override normal shot playback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Fields not marked XmlIgnore are written by XmlSerializer; the clip, the controller and the
/// derived properties are rebuilt at runtime.
/// </summary>
public class CCamData
{
    /// <summary>
    /// SysUpdate reaches the next shot through mIdx + 1, so this must equal the shot's position in
    /// the stream list.
    /// </summary>
    public int mIdx;
    public int mGrid;
    /// <summary>
    /// Start time in whole milliseconds; this is the only stored form of the start time.
    /// </summary>
    public int mTick;
    public string mAnimClipPath;
    [System.Xml.Serialization.XmlIgnore]
    public AnimationClip mAnimClip;
    public ETargetType mTargetType;
    public int mTargetId;
    public Vector3 mTargetDeltaPos;
    public bool mFollowX = false;
    public bool mFollowY = false;
    public bool mFollowZ = false;
    [System.Xml.Serialization.XmlIgnore]
    public CCamCtrl mCamCtrl;
    /// <summary>
    /// A value of -1 or any value of 0 or less leaves the camera's field of view unchanged; only
    /// positive values are applied.
    /// </summary>
    public float mFieldOfView = -1;
    /// <summary>
    /// Divides the clip length in EndTime and multiplies the elapsed time when seeking. A value of
    /// 0 makes EndTime infinite and pins the seek position at the clip's start.
    /// </summary>
    public float mPlaySpeed = 1.0f;


    [System.Xml.Serialization.XmlIgnore]
    public CTrackInfo TrackInfo
    {
        get
        {
            CTrackDataLoader cGameSys = CGameRoot.GetGameSystem<CTrackDataLoader>();
            if (cGameSys == null)
            {
                throw new Exception();
            }
            return cGameSys.TrackInfo;
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public float Time
    {
        get
        {
            return (float)mTick / 1000.0f;
        }

        set
        {
            mTick = (int)(value * 1000.0f);
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public float EndTime
    {
        get
        {
            AnimationClip clip = AnimClip;
            if (clip == null)
            {
                // A shot without a clip counts as lasting 3 seconds; otherwise the clip length is
                // scaled by speed, e.g. Time 10, a 4 s clip at speed 2 gives 12.
                return Time + 3.0f;
            }
            else
            {
                return Time + (clip.length / mPlaySpeed);
            }
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public virtual int Grid
    {
        get
        {
            return mGrid;
        }
        set
        {
            mGrid = value;
            Time = TrackInfo.GetTimeFromGrid(value);
        }
    }

    [System.Xml.Serialization.XmlIgnore]
    public AnimationClip AnimClip
    {
        get
        {
            // The clip is loaded lazily and cached. A failed load leaves mAnimClip null, so each
            // later read tries the load again.
            if (mAnimClip == null)
            {
                // A null path throws NullReferenceException, and a path shorter than 22 characters
                // makes Substring throw ArgumentOutOfRangeException.
                string path =mAnimClipPath.Substring(17);
                path = path.Substring(0, path.Length - 5);
                mAnimClip = Resources.Load(path, typeof(AnimationClip)) as AnimationClip;
            }
            return mAnimClip;
        }
    }

    public void SetGrid(int id, CTrackInfo trackInfo)
    {
        mGrid = id;
        Time = trackInfo.GetTimeFromGrid(id);                  
    }

}

// 相机控制器
public class CCameraMgr : CGameSystem,IDataEditSupportor, ITimingable
{

    /// <summary>
    /// Each read goes through GetCurSceneCfg, which searches the scene by name, so the result
    /// follows whatever scene is currently loaded.
    /// </summary>
    Transform CameraRoot
    {
        get
        {
            return GetCameraRoot();
        }
    }

    GameObject SceneCamera
    {
        get
        {
            return GetSceneCamObj();
        }
    }

    public Camera SceneCam
    {
        get
        {
            // Falls back to the first Camera among the children, including inactive ones; if there
            // is none, the index access throws.
            Camera sceneCam = SceneCamera.GetComponent<Camera>();
            if (sceneCam == null)
            {
                sceneCam = SceneCamera.GetComponentsInChildren<Camera>(true)[0];
            }
            return sceneCam;
        }
    }

    SceneCfg GetCurSceneCfg()
    {
        // GameObject.Find returns only active objects, so an inactive SceneCfg makes every camera
        // lookup here return null.
        GameObject curSceneCfg = GameObject.Find("SceneCfg");
        if(curSceneCfg)
        {
            SceneCfg sceneCfg = curSceneCfg.GetComponent<SceneCfg>();
            return sceneCfg;
        }
        return null;
    }

    public Transform GetCameraRoot()
    {
        SceneCfg sceneCfg = GetCurSceneCfg();
        if (sceneCfg == null)
        {
            return null;
        }
        return sceneCfg.GetCameraRoot();
    }

    public GameObject GetSceneCamObj()
    {
        SceneCfg sceneCfg = GetCurSceneCfg();
        if (sceneCfg == null)
        {
            return null;
        }
        return sceneCfg.GetSceneCam();
    }

    public GameObject GetAvatarCamObj()
    {
        SceneCfg sceneCfg = GetCurSceneCfg();
        if (sceneCfg == null)
        {
            return null;
        }
        return sceneCfg.GetAvatarCam();
    }

    /// <summary>
    /// Unlike SceneCam there is no child fallback: this returns null when the root object carries
    /// no Camera.
    /// </summary>
    public Camera GetSceneCam()
    {
        GameObject sceneObj = GetSceneCamObj();
        if (sceneObj != null)
        {
            return sceneObj.GetComponent<Camera>();
        }
        return null;
    }

    public Camera GetAvatarCam()
    {
        GameObject sceneObj = GetAvatarCamObj();
        if (sceneObj != null)
        {
            return sceneObj.GetComponent<Camera>();
        }
        return null;
    }

    /// <summary>
    /// A missing loader throws here, so the callers' null checks only catch a loader whose stream
    /// is null.
    /// </summary>
    CCameraStream CameraStream
    {
        get
        {
            CTrackDataLoader cGameSys = CGameRoot.GetGameSystem<CTrackDataLoader>();
            if (cGameSys == null)
            {
                throw new Exception();
            }
            return cGameSys.CameraStream;
        }
    }

    /// <summary>
    /// Routes the show-time begin and end trigger events to the two handlers below.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData((int)ETriggerEvent.ShowTimeBegin, PlayShowTimeCamera),
            new SEventData((int)ETriggerEvent.ShowTimeEnd, StopShowTimeCamera),
        };
    }

    public const string cCameraPrefabPath = "EditorRes/Camera/Camera";
    GameObject mCameraPrefab;
    /// <summary>
    /// Parents for the marker objects. CleanObjs recreates them, and it must run before either
    /// Create method uses them.
    /// </summary>
    GameObject mCameraObjRoot;

    public const string cTriggerPrefabPath = "EditorRes/Camera/Trigger";
    GameObject mTriggerPrefab;
    GameObject mTriggerObjRoot;

    /// <summary>
    /// When true, SysUpdate plays the shots one after another through a coroutine, and the CurTime
    /// setter does nothing.
    /// </summary>
    public bool m_UseSelfCamera = false;
    string showTimeCamAnimationPath="animation/CameraLib0331/cam_showtime01";
    bool m_bShowTime = false;              //是否开始换场

    /// <summary>
    /// Remembers whether fixed mode was on when show time began, so StopShowTimeCamera can turn it
    /// back on.
    /// </summary>
    bool m_fixCameraBack = false;

    private void Update()
    {
      
        // Keys H and G raise the show-time begin and end events through EventMgr, which reach the
        // handlers mapped in GetEventMap.
        if (Input.GetKeyDown(KeyCode.H))
        {
            EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeBegin, 0, false));
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeEnd, 0, false));
        }
    }

    /// <summary>
    /// Suspends fixed mode, registers the show-time clip on first use, moves the root onto the
    /// scene target and plays the clip. The m_bShowTime flag it sets makes PlayCurCamData do
    /// nothing and switches SysUpdate's follow behaviour. It returns true in every path.
    /// </summary>
    bool PlayShowTimeCamera(IEvent evt)
    {
        m_fixCameraBack = mFixCamera;
        if (mFixCamera)     //还原固定机位    强制加载
        {
            mFixCamera = false;
        }
        CTriggerEvent triggerEvt = evt as CTriggerEvent;
        if (SceneCamera != null && SceneCamera.animation!=null)
        {
            AnimationClip clip = null;
            // The clip is added only once; later events reuse the state already registered on the
            // Animation.
            if (SceneCamera.animation["cam_showtime01"] == null)
            {
                clip = Resources.Load(showTimeCamAnimationPath, typeof(AnimationClip)) as AnimationClip;
                if (clip)
                {
                    SceneCamera.animation.AddClip(clip, clip.name);
                }
            }
            CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
            GameObject target = cTargetMgr.GetTargetObj(ETargetType.TargetScene,0);
            if (target != null)
            {
                CameraRoot.position = target.transform.position;
                SceneCamera.animation.clip = SceneCamera.animation.GetClip("cam_showtime01");
                SceneCamera.animation.Play();
                m_bShowTime = true;
                // Show time forces a 45 degree field of view; a shot's own value is reapplied only
                // when PlayCurCamData runs again.
                SceneCam.fieldOfView = 45.0f;
            }
            else
            {
                Debug.LogError(string.Format("Can not Find Target: <{0}:{1}>", ETargetType.TargetScene, 0));
            }
        }
        return true;
    }

    bool StopShowTimeCamera(IEvent evt)
    {
        if (m_fixCameraBack)
        {
            mFixCamera = m_fixCameraBack;
            m_fixCameraBack = false;
        }
        // The flag must be cleared before PlayCurCamData runs below, because that method returns
        // early while show time is on.
        m_bShowTime = false;
        CTriggerEvent triggerEvt = evt as CTriggerEvent;
        if (SceneCamera != null && SceneCamera.animation != null)
        {
            SceneCamera.animation.Stop("cam_showtime01");
            if (mFixCamera)
            {
                ShowFixCamera(mFixCamera);
            }
            else
            {
                PlayCurCamData();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false both when the stream is missing and after a full setup.
    /// </summary>
    public override bool SysEnter()
    {
        mFixCamera = false;
        if (SceneCamera.GetComponent<Animation>() == null)
        {
            SceneCamera.AddComponent<Animation>();            
        }
            
        if (CameraStream == null)
        {
            return false;
        }        

        mCameraPrefab = Resources.Load(cCameraPrefabPath) as GameObject;
        mTriggerPrefab = Resources.Load(cTriggerPrefabPath) as GameObject;

        CTrackDataLoader cGameSys = CGameRoot.GetGameSystem<CTrackDataLoader>();
        // Registering as a listener is what lets the loader call OnNewData and OnChangeData on
        // this system.
        cGameSys.mCameraStreamListener.Add(this);
        CTimeMgr cTimeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        cTimeMgr.RegisterTimingable(this);

        CleanObjs();
        UpdateCamObjs();
        UpdateTriggerObjs();

        int num = CameraStream.mCamList.Count;
        // One flag per shot present at entry; PlayCameAnimation sets a shot's flag so each clip is
        // started only once.
        m_CameraPlaying = new bool[num];

        for(int i = 0; i < num; ++i)
        {
            m_CameraPlaying[i] = false;

            CCamData camData = CameraStream.mCamList[i];
            if(camData.AnimClip)
            {
                // Clips are registered under their own names, which PlayCameAnimation later passes
                // to Play.
                SceneCamera.animation.AddClip(camData.AnimClip, camData.AnimClip.name);
            }
        }

        m_StartTime = Time.time;
        return false;
    }

    /// <summary>
    /// Removing the Animation component means the next SysEnter adds a fresh one. Unity's Destroy
    /// takes effect at the end of the frame.
    /// </summary>
    public override void SysLeave()
    {
        m_bShowTime = false;
        Animation anim = SceneCamera.GetComponent<Animation>();
        if (anim)
        {
            Destroy(anim);
        }
        anim = null;

        CTrackDataLoader cGameSys = CGameRoot.GetGameSystem<CTrackDataLoader>();
        cGameSys.mCameraStreamListener.Remove(this);

		// Resets the camera root's local transform, undoing the placement done by shots, show time
		// and fixed mode.
		CameraRoot.localPosition = new Vector3(0f, 0f, 0f);
		CameraRoot.localRotation = Quaternion.identity;
		CameraRoot.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Creates a marker for each shot that has no controller, and rebinds an existing controller to
    /// the shot at the same index before refreshing it.
    /// </summary>
    void UpdateCamObjs()
    {
        if (CameraStream == null)
        {
            return;
        }
        for (int i = 0; i < CameraStream.mCamList.Count; ++i)
        {
            if (CameraStream.mCamList[i].mCamCtrl == null)
            {
                CameraStream.mCamList[i].mCamCtrl = CreateCamGameObj(CameraStream.mCamList[i], i);
            }
            else
            {
                CameraStream.mCamList[i].mCamCtrl.mCamData = CameraStream.mCamList[i];
                CameraStream.mCamList[i].mCamCtrl.UpdateObjByData();
            }
            
        }
    }

    /// <summary>
    /// Needs mCameraPrefab to be loaded and mCameraObjRoot to exist; the prefab must carry a
    /// CCamCtrl component. Markers are named by index.
    /// </summary>
    private CCamCtrl CreateCamGameObj(CCamData camData, int idx)
    {
        CCamCtrl ret = null;

        GameObject go = (GameObject)GameObject.Instantiate(mCameraPrefab);
        go.transform.parent = mCameraObjRoot.transform;
        go.transform.position = Vector3.zero;
        go.name = GetCameraObjName(idx);

        ret = go.GetComponent<CCamCtrl>();
        ret.mCamData = camData;
        ret.UpdateObjByData();
        return ret;
    }

    public static string GetCameraObjName(int idx)
    {
        return string.Format("{0}", idx); 
    }

    /// <summary>
    /// Unlike UpdateCamObjs, a null stream throws here instead of returning.
    /// </summary>
    void UpdateTriggerObjs()
    {
        if (CameraStream == null)
        {
            throw new Exception();
        }
        for (int i = 0; i < CameraStream.mTriggerList.Count; ++i)
        {
            if (CameraStream.mTriggerList[i].mCtrl == null)
            {
                CameraStream.mTriggerList[i].mCtrl = CreateTriggerGameObj(CameraStream.mTriggerList[i], i);
            }
            else
            {
                CameraStream.mTriggerList[i].mCtrl.mData = CameraStream.mTriggerList[i];
                CameraStream.mTriggerList[i].mCtrl.UpdateObjByData();
            }            
        }
    }

    CTriggerCtrl CreateTriggerGameObj(CTriggerData data, int idx)
    {
        CTriggerCtrl ret = null;

        GameObject go = (GameObject)GameObject.Instantiate(mTriggerPrefab);
        go.transform.parent = mTriggerObjRoot.transform;
        go.transform.position = Vector3.zero;
        go.name = GetTriggerObjName(idx);

		ret = go.GetComponent<CTriggerCtrl>();
        ret.mData = data;
        ret.UpdateObjByData();
        return ret;
    }

    string GetTriggerObjName(int idx)
    {
        return string.Format("{0}", idx);
    }

    /// <summary>
    /// Destroying a root also destroys the markers parented to it.
    /// </summary>
    void CleanObjs()
    {
        if (mCameraObjRoot != null)
        {
            Destroy(mCameraObjRoot);
        }
        mCameraObjRoot = new GameObject("_CameraObjRoot");

        if (mTriggerObjRoot != null)
        {
            Destroy(mTriggerObjRoot);
        }
        mTriggerObjRoot = new GameObject("_TriggerObjRoot");
    }

    /// <summary>
    /// New data rebuilds both marker roots, while changed data only rebinds the markers. Both then
    /// reassign CurTime so the camera is re-posed at the current time.
    /// </summary>
    public void OnNewData()
    {
        CleanObjs();
        UpdateCamObjs();
        UpdateTriggerObjs();
        CurTime = mCurTime;
    }

    public void OnChangeData()
    {
        UpdateCamObjs();
        UpdateTriggerObjs();
        CurTime = mCurTime;
    }

    public void SaveData()
    {

    }

    float m_StartTime;
    float mCurTime = 0.0f;

    public float CurTime
    {
        get
        {
            return mCurTime;
        }
        // Scrubbing, used when not playing the camera's own sequence. It picks the shot active at
        // the given time, places the root at that shot's target plus offset, and freezes the clip
        // at the elapsed point. mCurCamData is not changed here.
        set
        {
            if (m_UseSelfCamera == false)
            {
                if (CameraStream == null)
                {
                    return;
                }
                mCurTime = value;
                // The search uses start Time. Example: shots start at 0, 5 and 10 and value is 7;
                // the miss complements to 2, and the decrement picks 1, the shot starting at 5. An
                // empty list complements to 0 and is rejected by the range check below.
                mCamDataBinarySeachSomparer.mTime = value;
                int startIdx = CameraStream.mCamList.BinarySearch(null, mCamDataBinarySeachSomparer);
                if (startIdx < 0)
                {
                    startIdx = ~startIdx;
                }
                if (startIdx > 0)
                {
                    startIdx -= 1;
                }
                if (startIdx < 0 || startIdx >= CameraStream.mCamList.Count)
                {
                    return;
                }
                CCamData camData = CameraStream.mCamList[startIdx];

                CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
                GameObject target = cTargetMgr.GetTargetObj(camData.mTargetType, camData.mTargetId);
                if (target == null)
                {
                    return;
                }
                CameraRoot.position = target.transform.position + camData.mTargetDeltaPos;
                AnimationClip clip = camData.AnimClip;

                if (SceneCamera.animation == null)
                {
                    SceneCamera.AddComponent<Animation>();                    
                }
                SceneCamera.animation.clip = clip;
                foreach (AnimationState state in SceneCamera.animation)
                {
                    if (state.clip == clip)
                    {
                        state.enabled = true;
                        state.weight = 1.0f;
                        // Speed 0 holds the pose. Example: time 7, shot start 5, play speed 1.5
                        // give 3 s into the clip.
                        state.speed = 0.0f;
                        state.time = (mCurTime - camData.Time) * camData.mPlaySpeed;
                    }
                    else
                    {
                        state.enabled = false;
                    }
                }
                SceneCamera.animation.Play();
                if (camData.mFieldOfView > 0)
                {
                    SceneCam.fieldOfView = camData.mFieldOfView;
                }
                // Clearing the trigger cursor makes the next playing SysUpdate search for the
                // trigger again from the new time.
                mCurTriggerData = null;

            }
        }
    }

    //开始播放
    public void Play(float curTime)
    {
        // Clearing mCurCamData makes the next SysUpdate binary-search the shot for this time and
        // start it.
        mCurTime = curTime;
        mPlaying = true;
        mCurCamData = null;
    }


    public void Pause()
    {
        mPlaying = false;
        if (SceneCamera.animation)
        {
            // Stops every clip on the camera, including the show-time clip.
            SceneCamera.animation.Stop();
        }
    }

    CCamData mCurCamData = null;
    /// <summary>
    /// The next trigger not yet passed; SysUpdate steps it forward through the trigger's mIdx.
    /// </summary>
    CTriggerData mCurTriggerData = null;

    public CCamData CurCamData
    {
        get { return mCurCamData; }
    }

    bool mPlaying = false;

    public override void SysUpdate()
    {
        if (CameraStream == null)
        {
            return;
        }

        // Fixed mode follows only a shot already chosen; with none it leaves the root in place.
        if (mFixCamera)     //固定相机
        {
            //单纯跟随

            CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
            GameObject target = mCurCamData != null ? cTargetMgr.GetTargetObj(mCurCamData.mTargetType, mCurCamData.mTargetId) : null;
            if (target != null)
            {
                Vector3 rootPos = CameraRoot.position;
                Vector3 targetPos = target.transform.position;
                float smoothTime = 0.1f;
                float smoothValX = 0f;
                float smoothValY = 0f;
                float smoothValZ = 0f;
                rootPos.x = Mathf.SmoothDamp(rootPos.x, targetPos.x, ref smoothValX, smoothTime);
                rootPos.y = Mathf.SmoothDamp(rootPos.y, targetPos.y, ref smoothValY, smoothTime);
                rootPos.z = Mathf.SmoothDamp(rootPos.z, targetPos.z, ref smoothValZ, smoothTime);
                CameraRoot.position = rootPos;
            }
            return ;
        }

        if (m_UseSelfCamera == false)
        {
            if (mPlaying)
            {
                // This frame covers the interval from prevTime to the new mCurTime, which advances
                // by Unity's frame delta.
                float prevTime = mCurTime;
                mCurTime += Time.deltaTime;

                // The search starts at prevTime, so after a reset the cursor lands on the first
                // trigger at or after the frame's start.
                if (mCurTriggerData == null && CameraStream.mTriggerList.Count > 0)
                {
                    mTriggerDataBinarySeachSomparer.mTime = prevTime;
                    int startIdx = CameraStream.mTriggerList.BinarySearch(null, mTriggerDataBinarySeachSomparer);
                    if (startIdx < 0)
                    {
                        startIdx = ~startIdx;
                    }

                    if (startIdx < CameraStream.mTriggerList.Count)
                    {
                        mCurTriggerData = CameraStream.mTriggerList[startIdx];
                    }
                }

                if (mCurTriggerData != null)
                {
                    // At most one event is raised per frame: the cursor trigger, and only if it
                    // lies in [prevTime, CurTime). The loop below then moves the cursor past every
                    // trigger earlier than CurTime.
                    if (mCurTriggerData.Time >= prevTime && mCurTriggerData.Time < CurTime)
                    {
                        EventMgr.TriggerEvent(new CTriggerEvent(mCurTriggerData.mTriggerEvent, 0, false));
                    }
                    while (mCurTriggerData != null && mCurTriggerData.Time < CurTime)
                    {
                        // Relies on trigger mIdx equalling the list position, as kept by the
                        // stream's _UpdateTriggerIdx.
                        if (mCurTriggerData.mIdx + 1 < CameraStream.mTriggerList.Count)
                        {
                            mCurTriggerData = CameraStream.mTriggerList[mCurTriggerData.mIdx + 1];
                        }
                        else
                        {
                            mCurTriggerData = null;
                        }
                    }
                }

                // Each frame SmoothDamp moves the root part of the way toward the target, with a
                // fresh zero velocity and a 0.1 s smoothing time. The shot's offset is not added
                // here.
                if (mCurCamData != null && m_bShowTime == false)
                {
                    CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
                    GameObject target = cTargetMgr.GetTargetObj(mCurCamData.mTargetType, mCurCamData.mTargetId);
                    if (target != null)
                    {
                        Vector3 rootPos = CameraRoot.position;
                        Vector3 targetPos = target.transform.position;
                        float smoothTime = 0.1f;
                        float smoothValX = 0f;
                        float smoothValY = 0f;
                        float smoothValZ = 0f;
                        rootPos.x = Mathf.SmoothDamp(rootPos.x, targetPos.x, ref smoothValX, smoothTime);
                        rootPos.y = Mathf.SmoothDamp(rootPos.y, targetPos.y, ref smoothValY, smoothTime);
                        rootPos.z = Mathf.SmoothDamp(rootPos.z, targetPos.z, ref smoothValZ, smoothTime);
                        CameraRoot.position = rootPos;
                    }
                }
                else if (mCurCamData != null && m_bShowTime == true)
                {
                    CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
                    GameObject target = cTargetMgr.GetTargetObj(ETargetType.TargetScene, 0);
                    if (target != null)
                    {
                        Vector3 rootPos = CameraRoot.position;
                        Vector3 targetPos = target.transform.position;
                        float smoothTime = 0.1f;
                        float smoothValX = 0f;
                        float smoothValY = 0f;
                        float smoothValZ = 0f;
                        rootPos.x = Mathf.SmoothDamp(rootPos.x, targetPos.x, ref smoothValX, smoothTime);
                        // During show time the root eases toward the scene target horizontally
                        // while its height is held at 0.
                        rootPos.y = 0f;
                        rootPos.z = Mathf.SmoothDamp(rootPos.z, targetPos.z, ref smoothValZ, smoothTime);
                        CameraRoot.position = rootPos;
                    }
                }


                // Uses the same rule as the CurTime setter: the last shot starting before the
                // current time, or the first shot when the time precedes them all.
                if (mCurCamData == null)
                {
                    mCamDataBinarySeachSomparer.mTime = mCurTime;
                    int startIdx = CameraStream.mCamList.BinarySearch(null, mCamDataBinarySeachSomparer);
                    if (startIdx < 0)
                    {
                        startIdx = ~startIdx;
                    }
                    if (startIdx > 0)
                    {
                        startIdx -= 1;
                    }
                    if (startIdx >= 0 && startIdx < CameraStream.mCamList.Count)
                    {
                        mCurCamData = CameraStream.mCamList[startIdx];
                        PlayCurCamData();
                    }
                }
                else
                {
                    // Advances at most one shot per frame, once the next shot's start is reached.
                    // Example: current shot index 1, next shot starts at 10, mCurTime 10.01
                    // switches to index 2.
                    int nextIdx = mCurCamData.mIdx + 1;
                    if (nextIdx >= 0 && nextIdx < CameraStream.mCamList.Count)
                    {
                        CCamData nextData = CameraStream.mCamList[nextIdx];
                        if (nextData.Time <= mCurTime)
                        {
                            mCurCamData = nextData;
                            PlayCurCamData();
                        }
                    }
                }
            }
        }
        else
        {
            if (mPlaying)
            {
                // Starts a coroutine on every playing frame; the m_CameraPlaying flag keeps each
                // shot's clip from being restarted.
                StartCoroutine(PlayCameAnimation());
            }
        }
    }

    /// <summary>
    /// Plays the shot at m_Index, waits for the clip's own length without applying mPlaySpeed, then
    /// increments m_Index so a later frame's coroutine starts the next shot.
    /// </summary>
    IEnumerator PlayCameAnimation()
    {
        int len = CameraStream.mCamList.Count;

        if(m_Index < len && m_CameraPlaying[m_Index] == false )
        {
            m_CameraPlaying[m_Index] = true;

            CCamData curData = CameraStream.mCamList[m_Index];
            if (curData.AnimClip)
            {
                if (curData.mFieldOfView > 0)
                {
                    // The field of view is set on the camera of the first child of the scene
                    // camera object.
                    SceneCamera.transform.GetChild(0).camera.fieldOfView = curData.mFieldOfView;
                }
                SceneCamera.animation.clip = curData.AnimClip;

                SceneCamera.animation.Play(curData.AnimClip.name);
                float curCamTimeLen = curData.AnimClip.length;
                yield return new WaitForSeconds(curCamTimeLen);

                m_Index += 1;
            }
        }
    }

    /// <summary>
    /// Seeks the current shot's clip to the elapsed time and plays it at the shot's speed, with
    /// every other state disabled.
    /// </summary>
    void PlayCurCamData()
    {
        if (m_bShowTime) { return; }
        if (mCurCamData == null)
        {
            CGameSystem.Log( ELogLevel.Error, ELogTag.CameraMgr, "curData == null");
            return;
        } 
        CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
        GameObject target = cTargetMgr.GetTargetObj(mCurCamData.mTargetType,mCurCamData.mTargetId);
        if (target != null)
        {
            CameraRoot.position = target.transform.position + mCurCamData.mTargetDeltaPos;
            AnimationClip clip = mCurCamData.AnimClip;
            if(clip)
            {
                SceneCamera.animation.clip = clip;
                // The clip is added again under its own name before the state loop runs.
                SceneCamera.animation.AddClip(clip, clip.name);
                foreach (AnimationState state in SceneCamera.animation)
                {
                    if (state.clip == clip)
                    {
                        state.enabled = true;
                        state.weight = 1.0f;
                        state.speed = mCurCamData.mPlaySpeed;
                        // Example: mCurTime 12, shot start 10, speed 2 seek 4 s into the clip,
                        // which then advances at double speed.
                        state.time = (mCurTime - mCurCamData.Time) * mCurCamData.mPlaySpeed;
                    }
                    else
                    {
                        state.enabled = false;
                    }
                }
                SceneCamera.animation.Play();
                if (mCurCamData.mFieldOfView > 0)
                {
                    SceneCam.fieldOfView = mCurCamData.mFieldOfView;
                }
            }
            else
            {
                Debug.Log("cameramgr error : mCurCamData idx = " + mCurCamData.mIdx);
            }
        }
        else
        {
            Debug.LogError(string.Format("Can not Find Target: <{0}:{1}>", mCurCamData.mTargetType, mCurCamData.mTargetId));
        }
    }

    /// <summary>
    /// When true, SysUpdate only eases the root toward the current shot's target and skips time,
    /// triggers and shot changes.
    /// </summary>
    bool mFixCamera = false;

    public void ShowFixCamera(bool bFix)
    {
        // Turning fixed mode on sets a fixed local pose and holds the cam_normal01 clip on its
        // last frame. Turning it off resumes the current shot, if there is one.
        mFixCamera = bFix;
        //首先看看是哪一个固定相机，然后，固定位置
        if (bFix)
        {
            CameraRoot.transform.localPosition = new Vector3(0f, 1.5f, 1.5f);
            CameraRoot.transform.localRotation = Quaternion.identity;

            GameObject sceneCamera = GetSceneCamObj();
            sceneCamera.animation.Stop();

            sceneCamera.animation.AddClip(Resources.Load("animation/CameraLibRand/cam_normal01") as AnimationClip, "cam_normal01");
            sceneCamera.animation.Play("cam_normal01");
            // Setting the state's time to its length shows the clip's final pose.
            sceneCamera.animation["cam_normal01"].time = sceneCamera.animation["cam_normal01"].length;

            CTargetMgr cTargetMgr = CGameRoot.GetGameSystem<CTargetMgr>();
            // With no shot chosen the root keeps the fixed view; with one, its target must be found.
            if (mCurCamData != null)
            {
                GameObject target = cTargetMgr.GetTargetObj(mCurCamData.mTargetType, mCurCamData.mTargetId);
                CameraRoot.position = target.transform.position + mCurCamData.mTargetDeltaPos;
            }
        }
        else
        {
            if (mCurCamData != null)
            {
                PlayCurCamData();
            }
        }
    }

    /// <summary>
    /// Used by the CurTime setter and SysUpdate to find the shot that starts at or before a given
    /// time.
    /// </summary>
    public class CCamDataSeachComparer : IComparer<CCamData>
    {
        public float mTime;
        public CCamDataSeachComparer(float time)
        {
            mTime = time;
        }

        /// <summary>
        /// Compares start Time rather than EndTime, unlike the stream's comparer; the key y is
        /// unused.
        /// </summary>
        public int Compare(CCamData x, CCamData y)
        {
            if (x.Time < mTime)
            {
                return -1;
            }
            else if (x.Time == mTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    CCamDataSeachComparer mCamDataBinarySeachSomparer = new CCamDataSeachComparer(0.0f);

    /// <summary>
    /// Compares trigger start Time under the same null-key convention; SysUpdate uses it to place
    /// the trigger cursor.
    /// </summary>
    public class CTriggerDataSeachComparer : IComparer<CTriggerData>
    {
        public float mTime;
        public CTriggerDataSeachComparer(float time)
        {
            mTime = time;
        }

        public int Compare(CTriggerData x, CTriggerData y)
        {
            if (x.Time < mTime)
            {
                return -1;
            }
            else if (x.Time == mTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    CTriggerDataSeachComparer mTriggerDataBinarySeachSomparer = new CTriggerDataSeachComparer(0.0f);

	/// <summary>
	/// State for self-camera playback: one started flag per shot, and the index of the shot
	/// PlayCameAnimation plays next.
	/// </summary>
	bool[] m_CameraPlaying;
	int m_Index;
}
