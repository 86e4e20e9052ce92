/*
 * Loads game data from an in-memory avatar cache, a versioned disk cache under the persistent data
 * path, or the web, preferring them in that order. The data covers config files, tables, song
 * audio and text, avatar and icon asset bundles, head icons, and external images or audio. Callers
 * submit CLoadReq objects, and _AddLoadRequest either finishes each one at once, loads it from
 * disk, or puts it on one of three priority queues. A per-frame coroutine runs UpdateLoadState for
 * retries and cleanup, then ScheduleLoadStream, which keeps at most two downloads running;
 * LoadFromWebCo unpacks and CRC-checks the bytes, builds the object, writes the cache file and
 * finishes the request. URLs and cache paths come from GetUrlRealPath and GetCacheRealPath, which
 * need the game config, root config and the three version lists that LoadCfgCo fills at startup,
 * so config loading must finish before any internal resource is requested.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

// 资源系统, 加载资源, 包括. 配置文件, 歌曲资源, 效果资源

public class CResourceSys : CGameSystem {
    /// <summary>
    /// Counts active web downloads in the static mDownLoadingCnt: construction adds one and Dispose
    /// removes one. Wrapping a download in a using block therefore keeps the count right even when
    /// the coroutine leaves the block early through break or yield break. ScheduleLoadStream reads
    /// the count to cap how many downloads run at once.
    /// </summary>
    private class CDownLoadCntHolder : IDisposable {
        public CDownLoadCntHolder()
        {
            CResourceSys.mDownLoadingCnt++;
        }
        public void Dispose()
        {
            CResourceSys.mDownLoadingCnt--;
        }
    }

    #region ConstDefine

    /// <summary>
    /// Maximum number of LoadFromWebCo coroutines that ScheduleLoadStream lets run together,
    /// compared against mDownLoadingCnt before each new download starts.
    /// </summary>
    const int LOAD_STREAM_CNT = 2;

    /// <summary>
    /// Number of leading characters of the MD5 string that HashPath keeps; it sets the length of
    /// every hashed URL and cache file name.
    /// </summary>
    public const int cHashNameLen = 16;
    /// <summary>
    /// Static, so it counts downloads from every CResourceSys instance together; only
    /// CDownLoadCntHolder changes it.
    /// </summary>
    private static int mDownLoadingCnt = 0;

    public const float cMinDownloadSpeed2G = 10.0f;
    public const float cMinDownloadSpeedWifi = 30.0f;
    public const float cMaxDownloadConnectTime = 3.0f;
    /// <summary>
    /// LoadFromWebCo compares a request's time limit with this value. A request whose limit is
    /// above 10 seconds and that still times out gets its remaining retries set to zero.
    /// </summary>
    public const float cRetryLimitTime = 10.0f;

    /// <summary>
    /// Resources path of the TextAsset that LoadGameCfg deserializes. It is read synchronously and
    /// supplies UrlBasePath, RootCfgPath and DoPathHash to everything else.
    /// </summary>
    private const string cGameCfgPath = "Config/GameCfgAndroid";
    #endregion

    #region DataType

    /// <summary>
    /// Reference-counted entry of mAvatarMemCache. mRefCnt goes up on each store or memory hit and
    /// down in UnloadRes, and the entry is dropped once the count reaches zero or below.
    /// </summary>
    private class CMemCacheObj {
        public int mRefCnt;
        public object mObj;
    }
    #endregion

    #region Private Data

    /// <summary>
    /// Set true at the start of LoadCfgCo and cleared by any config step that fails; SysEnterCo
    /// keeps retrying until it stays true.
    /// </summary>
    private bool mCfgLoadSucess;
    private bool mLoadStreamRuning;
    private bool mLoadStreamStop;

    private CGameCfg mGameCfg;
    private CRootCfg mRootCfg;

    /// <summary>
    /// Holds every request handed to _AddLoadRequest, including ones finished immediately.
    /// UpdateLoadState walks it each frame to retry failed requests and drop Done ones.
    /// </summary>
    private LinkedList<CLoadReq> mLoadReqQueue = new LinkedList<CLoadReq>();
    /// <summary>
    /// One FIFO queue per ELoadPriority value, indexed by (int)mPriority. ScheduleLoadStream always
    /// serves the lowest non-empty index first. The queues are only created in SysEnter.
    /// </summary>
    private LinkedList<CLoadReq>[] mWebLoadQueues = new LinkedList<CLoadReq>[3];

    private Dictionary<string, CMemCacheObj> mAvatarMemCache = new Dictionary<string, CMemCacheObj>();
    
    /// <summary>
    /// Per-EIconPoolType texture caches, indexed by (int)poolType. LoadIcon and LoadHeadIcon create
    /// each one lazily in the same call as the matching mIconLoadingPool entry, so a non-null pool
    /// always has a non-null loading pool.
    /// </summary>
    private Dictionary<string, Texture2D>[] mIconPool = new Dictionary<string, Texture2D>[22];
    /// <summary>
    /// In-flight icon requests per pool, keyed by the same path string as mIconPool. Later callers
    /// for that path attach to the existing request instead of starting a second one.
    /// </summary>
    private Dictionary<string, CLoadReq>[] mIconLoadingPool = new Dictionary<string, CLoadReq>[22];

    /// <summary>
    /// Version lists for tables, general resources and songs. LoadVerListCo fills them, and the
    /// path builders read them for each file's version number and download size.
    /// </summary>
    private CVersionList mTableVerList = new CVersionList();
    private CVersionList mResVerList = new CVersionList();
    private CVersionList mSongVerList = new CVersionList();

    #endregion

    #region Exported Internal Interface

    public CResourceSys() {
    }

    /// <summary>
    /// File under the persistent data path that LoadVerListCo appends preload-diff lines to, one
    /// line per entry in the form path*preload type*size*numeric load type.
    /// </summary>
    public static readonly string cPreLoadDiffFile = Path.Combine(CResourceSys.CacheBasePath, "PreLoadDiff.lst");
    /// <summary>
    /// Creates the three web queues before starting the scheduling coroutine; a request that
    /// reached a web queue before this ran would find a null list. Returns true without waiting for
    /// config, which SysEnterCo loads separately.
    /// </summary>
    public override bool SysEnter() {
        for (int i = 0; i < mWebLoadQueues.Length; ++i ) {
            mWebLoadQueues[i] = new LinkedList<CLoadReq>();
        }
        StartCoroutine(StartLoadStreamCo());

        return true;
    }

    public bool CfgLoadSucess { get { return mCfgLoadSucess; } }
    /// <summary>
    /// Retries LoadCfgCo until it succeeds. After each failure it shows a message box and yields
    /// frame by frame until the box's callback sets select, whichever button was pressed, so the
    /// next attempt only starts when the player answers.
    /// </summary>
    public override IEnumerator SysEnterCo() {
        while (!mCfgLoadSucess) {
            yield return StartCoroutine(LoadCfgCo());

            if (!mCfgLoadSucess) {
                bool select = false;
                CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "更新配置失败，请检查网络连接并重试", (EMsgBoxBtnType btnType, bool hideByCode) => {
                    select = true;
                    Log(ELogLevel.Verbose, ELogTag.ResourceSys, "Retry LoadCfgCo");
                });

                while (!select) {
                    yield return null;
                }                
            }
        }
    }

    #region LoadCallBackObjMethod

    /// <summary>
    /// Scratch result for one load. oriData is the unpacked payload and cacheData the bytes to
    /// write to the disk cache, with null meaning write nothing. loadSuc holds the outcome, and
    /// isPackData and crcSuccess are the flags UnPackTools reports.
    /// </summary>
    public class CLoadInfo {
        public bool isPackData;
        public bool crcSuccess;
        public bool loadSuc;
        public byte[] oriData;
        public byte[] cacheData;
    }

    /// <summary>
    /// Uses the unpacked bytes as the result object and takes the raw WWW bytes as cache data, so
    /// the disk keeps the bytes as downloaded. Without a WWW, cache data is null and nothing is
    /// written.
    /// </summary>
    private void LoadObjBytes(CLoadReq loadReq, CLoadInfo loadInfo) {
        loadReq.mObject = loadInfo.oriData;

        loadInfo.cacheData = loadReq.mWWW == null ? null : loadReq.mWWW.bytes;
        loadInfo.loadSuc = true;
    }

    private void LoadObjAudio(CLoadReq loadReq, CLoadInfo loadInfo) {
        // Builds a 2D, streamed MPEG clip from the finished WWW; success depends only on a clip
        // coming back, and the WWW bytes become the cache data.
        loadReq.mObject = loadReq.mWWW.GetAudioClip(false, true, AudioType.MPEG);
        
        if(loadReq.mObject != null) {
            loadInfo.cacheData = loadReq.mWWW.bytes;
            loadInfo.loadSuc = true;
        } else {
            loadInfo.loadSuc = false;
        }
    }

    private IEnumerator LoadObjAudioInPack(CLoadReq loadReq, CLoadInfo loadInfo) {
        CacheLocalFile(loadReq, loadInfo.oriData);
        WWW www = new WWW("file://" + loadReq.mCachePath);
        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error)) {
            loadInfo.loadSuc = false;
            yield break;
        }
        loadReq.mObject = www.GetAudioClip(false, true, AudioType.MPEG);
        loadInfo.cacheData = null;

        loadInfo.loadSuc = (loadReq.mObject != null) ? true : false;
    }

    /// <summary>
    /// Passes the unpacked AAC bytes on as cache data and reports success without setting mObject,
    /// so mObject keeps whatever value it already had.
    /// </summary>
    private void LoadObjAudioAAC(CLoadReq loadReq, CLoadInfo loadInfo) {
        loadInfo.cacheData = loadInfo.oriData;
        loadInfo.loadSuc = true;
    }

    /// <summary>
    /// Checks the CONTENT-TYPE response header. For image/gif it decodes frame 0 with GifHelper and
    /// caches a PNG re-encoding of that frame; otherwise it takes WWW's non-readable texture and
    /// caches the original bytes. Either way the texture is named after the request path without
    /// its extension.
    /// </summary>
    private void LoadObjImage(CLoadReq loadReq, CLoadInfo loadInfo) {
        WWW www = loadReq.mWWW;
        string contentType = null;
        www.responseHeaders.TryGetValue("CONTENT-TYPE", out contentType);

        if(contentType == "image/gif") {
            using (MemoryStream ms = new MemoryStream(www.bytes)) {
                Texture2D texture2d = GifHelper.GifToTexture(ms, 0);
                texture2d.name = System.IO.Path.GetFileNameWithoutExtension(loadReq.Path);

                loadReq.mObject = texture2d;
                loadInfo.cacheData = texture2d.EncodeToPNG();
                loadInfo.loadSuc = true;
            }
        } else {
            Texture2D texture2d = www.textureNonReadable;
            texture2d.name = System.IO.Path.GetFileNameWithoutExtension(loadReq.Path);
            loadReq.mObject = texture2d;

            loadInfo.cacheData = www.bytes;
            loadInfo.loadSuc = true;
        }
    }

    /// <summary>
    /// Opens the bundle at mCachePath, so the file must already be on disk, and loads the asset
    /// named after the last segment of mPath. Unload(false) then frees the bundle while keeping the
    /// loaded asset alive. A null bundle or any exception reports failure.
    /// </summary>
    private void LoadObjBundle(CLoadReq loadReq, CLoadInfo loadInfo) {
        try {
            AssetBundle bundle = AssetBundle.CreateFromFile(loadReq.mCachePath);
            if (bundle == null) {
                Log(ELogLevel.Error, ELogTag.ResourceSys, "LoadObjBundleF null");
                loadInfo.loadSuc = false;
                return;
            }

            string bundleName = System.IO.Path.GetFileName(loadReq.mPath);
            loadReq.mObject = bundle.Load(bundleName);
            bundle.Unload(false);
            loadInfo.cacheData = null;
            loadInfo.loadSuc = true;

        } catch (Exception ex) {
            Log(ELogLevel.Error, ELogTag.ResourceSys, "LoadObjBundleF ex: " + ex.ToString());
            loadInfo.loadSuc = false;
        }
    }
    #endregion

    /// <summary>
    /// An empty list has no request whose completion would finish it, so CheckAllDone is called
    /// directly. Otherwise each request goes through AddLoadRequest in list order.
    /// </summary>
    public void AddLoadRequestList(CLoadReqList loadReqList) {
        if (loadReqList.mList.Count == 0) {
            loadReqList.CheckAllDone();
        }

        for (int i = 0; i < loadReqList.mList.Count; ++i) {
            CLoadReq loadReq = loadReqList.mList[i];
            AddLoadRequest(loadReq);
        }
    }

    /// <summary>
    /// True only if every request's cache file exists, and true for an empty list. Avatars held in
    /// the memory cache don't count; only files on disk do.
    /// </summary>
    public bool IsAllInCache(CLoadReqList loadReqList) {
        foreach(CLoadReq loadReq in loadReqList) {
            if(!FileInCache(loadReq)) {
                return false;
            }
        }

        return true;
    }

    public void AddLoadRequest(CLoadReq loadReq) {
        // Non-preload Icon and HeadIcon requests belong in LoadIcon or LoadHeadIcon so the pools
        // track them. This only logs an error and still queues the request.
        if (loadReq.mLoadType == ELoadType.Icon || loadReq.mLoadType == ELoadType.HeadIcon) {
            if (!loadReq.mIsPreLoad) {
                Debug.LogError("Use LoadIcon/LoadHeadIcon");
            }
        }
        _AddLoadRequest(loadReq);
    }

    /// <summary>
    /// Synchronous load of one internal resource. It tries the avatar memory cache first, which
    /// also raises the ref count, then the disk cache, and returns null when the file is missing.
    /// WWW-based types throw because they need a coroutine. The request never enters mLoadReqQueue,
    /// so a CacheLoadError set while loading here is not retried by UpdateLoadState, and the method
    /// returns whatever mObject then holds.
    /// </summary>
    public object LoadResFromCache(ELoadType loadType, string path) {
        CLoadReq loadReq = CLoadReq.ForInternal(loadType, path);
        object obj = LoadResFromMemory(loadReq);
        if(obj != null) {
            return obj;
        }

        if (FileInCache(loadReq)) {
            loadReq.mLoadState = ELoadState.CacheLoading;

            if (IsReqWWWLoadType(loadReq.mLoadType)) {
                throw new Exception("LoadResFromCache Do not support this type: " + loadType);
            } else {
                LoadFromCache(loadReq);
            }
            Log(ELogLevel.Verbose, ELogTag.ResourceSys, "LoadResFormCache: " + loadReq.mCachePath);

            return loadReq.mObject;
        }
        
        Log(ELogLevel.Warning, ELogTag.ResourceSys, "LoadResFormCache File not In Cache: " + loadReq.mCachePath);
        return null;
    }

    /// <summary>
    /// Each non-null request is appended to mLoadReqQueue first so UpdateLoadState can later retry
    /// or remove it. Preloads only need the file on disk: an existing cache file finishes them
    /// without reading anything, otherwise they go to a web queue. Normal requests try memory, then
    /// the disk cache, then the web.
    /// </summary>
    void _AddLoadRequest(CLoadReq loadReq) {
        if (loadReq == null) {
            return;
        }
        mLoadReqQueue.AddLast(loadReq);

        if (loadReq.mIsPreLoad) {
            if (FileInCache(loadReq)) {
                loadReq.LoadDone();
            } else {
                loadReq.mLoadState = ELoadState.WebInQueue;
                // The enum value is the queue index, so ELoadPriority values must fall inside the
                // three queues.
                int loadPriority = (int)loadReq.mPriority;
                mWebLoadQueues[loadPriority].AddLast(loadReq);

                Log(ELogLevel.Verbose, ELogTag.ResourceSys, "FromWeb: " + loadReq.mUrlPath);
            }
        } else {
            object obj = LoadResFromMemory(loadReq);
            if (obj != null) {
                loadReq.mObject = obj;
                loadReq.LoadDone();
            } else if (FileInCache(loadReq)) {
                loadReq.mLoadState = ELoadState.CacheLoading;

                // WWW-based types need a coroutine to read the cache file; every other type is
                // loaded synchronously before this method returns.
                if (IsReqWWWLoadType(loadReq.mLoadType)) {
                    StartCoroutine(LoadWWWFromCacheCo(loadReq));
                } else {
                    LoadFromCache(loadReq);
                }

                Log(ELogLevel.Verbose, ELogTag.ResourceSys, "FromCache: " + loadReq.mCachePath);
            } else {
                loadReq.mLoadState = ELoadState.WebInQueue;
                int loadPriority = (int)loadReq.mPriority;
                mWebLoadQueues[loadPriority].AddLast(loadReq);

                Log(ELogLevel.Verbose, ELogTag.ResourceSys, "FromWeb: " + loadReq.mUrlPath);
            }
        }
    }
    
    public void LoadExternalRes(ELoadType loadType, string path, string url, DResDoneCallBack callBack) {
        // Wraps the caller's callback so that it receives only the loaded object and the request
        // is released right after. Callers never see or keep the request itself.
        DLoadReqDoneCallBack loadReqDoneCallBack = delegate(CLoadReq loadReq1) {
            if (callBack != null) {
                callBack(loadReq1.mObject);
            }
            loadReq1.Release();
        };
        CLoadReq loadReq = CLoadReq.ForExternal(loadType, path, url, loadReqDoneCallBack);
        AddLoadRequest(loadReq);
    }

    public void LoadInternalRes(ELoadType loadType, string path, DResDoneCallBack callBack) {
        // Same wrapping as LoadExternalRes, but the request is built with CLoadReq.ForInternal
        // from the type and path alone, with no caller-given URL.
        DLoadReqDoneCallBack loadReqDoneCallBack = delegate(CLoadReq loadReq1) {
            if (callBack != null) {
                callBack(loadReq1.mObject);
            }
            loadReq1.Release();
        };
        CLoadReq loadReq = CLoadReq.ForInternal(loadType, path, loadReqDoneCallBack);
        AddLoadRequest(loadReq);
    }

    public void CancelLoadReqList(CLoadReqList loadReqList) {
        foreach (CLoadReq loadReq in loadReqList) {
            CancelLoadReq(loadReq);
        }
    }

    /// <summary>
    /// The effect depends on state. A queued request is pulled from its web queue and finished as
    /// UserCancel at once. A running download is only flagged, and LoadFromWebCo finishes it on its
    /// next frame. A cache load cannot be stopped. Idle or failed requests are finished as
    /// UserCancel, and Done or already cancelled ones are left alone with a warning.
    /// </summary>
    public void CancelLoadReq(CLoadReq loadReq) {
        if(loadReq == null) {
            Log(ELogLevel.Warning, ELogTag.ResourceSys, "CancelLoadReq null");
            return;
        }
        Log(ELogLevel.Verbose, ELogTag.ResourceSys, "CancelLoadReq state == " + loadReq.mLoadState.ToString());

        if (loadReq.mLoadState == ELoadState.Done) {
            Log(ELogLevel.Warning, ELogTag.ResourceSys, "CancelLoadReq state == Done");
        } else if(loadReq.mLoadState == ELoadState.UserCancel) {
            Log(ELogLevel.Warning, ELogTag.ResourceSys, "CancelLoadReq state == UserCancel");
        } else if(loadReq.mLoadState == ELoadState.CacheLoading) {
            // 不能cancel, 等待自动完成即可
        } else if (loadReq.mLoadState == ELoadState.WebInQueue) {
            // Removed before LoadDone so ScheduleLoadStream can no longer pick it up.
            mWebLoadQueues[(int)loadReq.mPriority].Remove(loadReq);

            loadReq.HaveError = true;
            loadReq.Error = ELoadReqError.UserCancel;
            loadReq.LoadDone();
        } else if(loadReq.mLoadState == ELoadState.WebLoading) {
            loadReq.mLoadState = ELoadState.UserCancel;
        } else if(loadReq.mLoadState == ELoadState.None || loadReq.mLoadState == ELoadState.WebDownLoadError || loadReq.mLoadState == ELoadState.WebLoadError 
            || loadReq.mLoadState == ELoadState.CacheLoadError) {
            loadReq.HaveError = true;
            loadReq.Error = ELoadReqError.UserCancel;
            loadReq.LoadDone();
        }
    }

    #endregion

    #region LoadSchedule
    
    /// <summary>
    /// Runs once per frame while mLoadStreamStop is false. It settles finished and failed requests
    /// first, then fills free download slots, so a download that failed this frame is requeued
    /// before scheduling and can restart in the same frame.
    /// </summary>
    IEnumerator StartLoadStreamCo() {
        mLoadStreamRuning = true;

        while (!mLoadStreamStop) {
            UpdateLoadState();
            ScheduleLoadStream();

            yield return null;
        }
        mLoadStreamRuning = false;
    }

    /// <summary>
    /// Makes a single pass over mLoadReqQueue. A failed cache load deletes the cache file, ignoring
    /// delete errors, and requeues the request for download without using a retry. A failed
    /// download is requeued while mLeftRetryTimes is above zero, decrementing it each time; at zero
    /// it finishes with OutOfTime. For example, with mLeftRetryTimes at 2 a request can fail three
    /// downloads before it completes with an error.
    /// </summary>
    void UpdateLoadState() {
        #region LoadReqDone

        // Load Req Manage
        for (var node = mLoadReqQueue.First; node != null; ) {
            CLoadReq loadReq = node.Value;

            if (loadReq.mLoadState == ELoadState.CacheLoadError) {
                try {
                    File.Delete(loadReq.mCachePath);
                } catch (Exception) {
                }

                loadReq.mLoadState = ELoadState.WebInQueue;
                mWebLoadQueues[(int)loadReq.mPriority].AddLast(loadReq);
            } else if (loadReq.mLoadState == ELoadState.WebDownLoadError || loadReq.mLoadState == ELoadState.WebLoadError) {
                if (loadReq.mLeftRetryTimes > 0) {
                    --loadReq.mLeftRetryTimes;
                    loadReq.mLoadState = ELoadState.WebInQueue;
                    mWebLoadQueues[(int)loadReq.mPriority].AddLast(loadReq);
                } else {
                    loadReq.HaveError = true;
                    loadReq.Error = ELoadReqError.OutOfTime;
                    loadReq.LoadDone();
                    Log(ELogLevel.Error, ELogTag.ResourceSys, string.Format("Load Res Error: {0}", loadReq.mUrlPath));
                }
            }

            // Next is read before any removal because removing the node unlinks it. Done requests
            // leave the queue here, including ones that finished a moment ago above.
            var next = node.Next;
            if (loadReq.mLoadState == ELoadState.Done) {
                mLoadReqQueue.Remove(node);
            }
            node = next;
        }
        #endregion

    }

    /// <summary>
    /// Starts downloads until two are running or every queue is empty, always taking the head of
    /// the lowest-index non-empty queue. The loop relies on StartCoroutine running LoadFromWebCo up
    /// to its first yield immediately; that enters CDownLoadCntHolder and raises mDownLoadingCnt
    /// before the next check.
    /// </summary>
    void ScheduleLoadStream() {
        while (mDownLoadingCnt < LOAD_STREAM_CNT) {
            int updatePri = 0;
            for (; updatePri < mWebLoadQueues.Length; ++updatePri) {
                if (mWebLoadQueues[updatePri].Count > 0) {
                    break;
                }
            }
            if (updatePri < mWebLoadQueues.Length) {
                // start web load
                mWebLoadQueues[updatePri].First.Value.mLoadState = ELoadState.WebLoading;
                StartCoroutine(LoadFromWebCo(mWebLoadQueues[updatePri].First.Value));
                mWebLoadQueues[updatePri].RemoveFirst();
            } else {
                break;
            }
        }
    }

    IEnumerator LoadWWWFromCacheCo(CLoadReq loadReq) {
        if (!IsReqWWWLoadType(loadReq.mLoadType)) {
            throw new Exception();
        }

        CLoadInfo loadInfo = new CLoadInfo();
        loadInfo.loadSuc = true;

        string url = "file://" + loadReq.mCachePath;
        loadReq.mWWW = new WWW(url);
        WWW www = loadReq.mWWW;

        while (!www.isDone && string.IsNullOrEmpty(www.error)) {
            yield return null;
        }

        if (!string.IsNullOrEmpty(www.error)) {
            loadInfo.loadSuc = false;
        } else if (loadReq.mLoadType == ELoadType.HeadIcon) {
            LoadObjImage(loadReq, loadInfo);
        } else if (loadReq.mLoadType == ELoadType.ExternalAudio) {
            LoadObjAudio(loadReq, loadInfo);
        } else if (loadReq.mLoadType == ELoadType.ExternalImage) {
            LoadObjImage(loadReq, loadInfo);
        } else if (loadReq.mLoadType == ELoadType.SongAudio) {
            LoadObjAudio(loadReq, loadInfo);
        } else {
            throw new NotImplementedException();
        }

        if (loadInfo.loadSuc) {
            loadReq.LoadDone();
            CacheResInMem(loadReq);
        } else {
            loadReq.mLoadState = ELoadState.CacheLoadError;
        }
    }

    /// <summary>
    /// Synchronous disk-cache load. Bundles are opened straight from the cache file. Other types
    /// are read whole, unpacked and CRC-checked by UnPackTools, then passed to the per-type
    /// builder. A read error or CRC failure sets CacheLoadError, so the file is deleted and
    /// downloaded again next frame. An empty cache path finishes the request at once with no
    /// object.
    /// </summary>
    void LoadFromCache(CLoadReq loadReq) {
        if (string.IsNullOrEmpty(loadReq.mCachePath)) {
            Log(ELogLevel.Warning, ELogTag.ResourceSys, "LoadFromCache mCachePath empty");
            loadReq.LoadDone();
            return;
        }

        CLoadInfo loadInfo = new CLoadInfo();
        loadInfo.loadSuc = true;
        if (IsAssetbundleType(loadReq.mLoadType)) {
            // Resources.LoadAsync 不能用来加载ab包, CParticleCfgDatabase中的ParticleCfgPath不能使用LoadAsync, 否则如果已经被LoadImmediate加载过了, 则返回来的将是已经被Unload掉了的ab包
            if (loadReq.mLoadType == ELoadType.Avatar) {
                LoadObjBundle(loadReq, loadInfo);
            } else if (loadReq.mLoadType == ELoadType.Icon) {
                LoadObjBundle(loadReq, loadInfo);
            }
        } else {
            if (IsReqWWWLoadType(loadReq.mLoadType)) {
                throw new Exception();
            } else {
                byte[] data = null;
                try {
                    using (FileStream fs = new FileStream(loadReq.mCachePath, FileMode.Open)) {
                        data = new byte[fs.Length];
                        fs.Read(data, 0, (int)fs.Length);
                    }
                } catch (Exception ex) {
                    Log(ELogLevel.Error, ELogTag.ResourceSys, "LoadFromCache ex: " + ex.ToString());
                    loadInfo.loadSuc = false;
                }

                if (loadInfo.loadSuc) {
                    // The returned flags pick the branch below: packed data supports only the
                    // byte-based types, while unpacked data also supports song audio and AAC.
                    loadInfo.oriData = UnPackTools.UnPackData(data, true, true, out loadInfo.isPackData, out loadInfo.crcSuccess);

                    if (!loadInfo.crcSuccess) {
                        loadInfo.loadSuc = false;
                        Log(ELogLevel.Warning, ELogTag.ResourceSys, "Cache File CRC error: ", loadReq.mCachePath);
                    } else if (loadInfo.isPackData) {
                        if (loadReq.mLoadType == ELoadType.SongText) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.Table) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.CfgFile) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.Animation) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else {
                            throw new NotImplementedException();
                        }
                    } else {
                        if (loadReq.mLoadType == ELoadType.SongAudio) {
                            LoadObjAudio(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.SongAudioAAC) {
                            LoadObjAudioAAC(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.SongText) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.Table) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.CfgFile) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else if (loadReq.mLoadType == ELoadType.Animation) {
                            LoadObjBytes(loadReq, loadInfo);
                        } else {
                            throw new NotImplementedException();
                        }
                    }
                }
            }
        }

        if (loadInfo.loadSuc) {
            loadReq.LoadDone();
            CacheResInMem(loadReq);
        } else {
            loadReq.mLoadState = ELoadState.CacheLoadError;
        }
    }

    /// <summary>
    /// Downloads one request while holding a download slot. The wait ends on completion, a WWW
    /// error, a user cancel, the request's own time limit, or no progress after
    /// cMaxDownloadConnectTime seconds. Timeouts and non-404 errors set WebDownLoadError and drop
    /// the WWW, leaving the retry to UpdateLoadState. A 404 finishes as NotFound without retry, and
    /// a cancel finishes as UserCancel.
    /// </summary>
    IEnumerator LoadFromWebCo(CLoadReq loadReq) {
        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("StartDownLoad: {0}", loadReq.mUrlPath));

        using (new CDownLoadCntHolder()) {
            string url = loadReq.mUrlPath;
            loadReq.mWWW = new WWW(url);
            WWW www = loadReq.mWWW;

            float limitTime = loadReq.GetDownLoadLimitTime();
            float beginTime = Time.time;
            bool outOfTime = false;

            while (!www.isDone && string.IsNullOrEmpty(www.error) && loadReq.mLoadState != ELoadState.UserCancel) {
                // Progress is sampled before the yield, so the zero-progress check below sees the
                // value from the previous frame.
                loadReq.mProgress = www.progress;

                yield return null;

                // Example: with a 15 s limit and no finish after 15 s, the download times out, and
                // since 15 is above cRetryLimitTime its retries are zeroed so UpdateLoadState
                // fails it next frame. With an 8 s limit it is retried while retries remain.
                if (Time.time - beginTime > limitTime) {
                    Log(ELogLevel.Warning, ELogTag.ResourceSys, string.Format("www out of time: {0}, {1}", loadReq.mUrlPath, limitTime));
                    outOfTime = true;
                    if(limitTime > cRetryLimitTime) {
                        loadReq.mLeftRetryTimes = 0;
                    }
                    break;
                }

                // 如果超过最大连接时间还没有一点进度, 则认为连接上有问题
                if(Time.time - beginTime > cMaxDownloadConnectTime && loadReq.mProgress <= 0.0f) {
                    Log(ELogLevel.Warning, ELogTag.ResourceSys, string.Format("www out of time 0 progress: {0}", loadReq.mUrlPath));
                    outOfTime = true;
                    break;
                }
            }

            if (loadReq.mLoadState == ELoadState.UserCancel) {
                Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("www userCancel: {0}", loadReq.mUrlPath));
                loadReq.HaveError = true;
                loadReq.Error = ELoadReqError.UserCancel;
                loadReq.LoadDone();
            } else if (outOfTime) {
                loadReq.mLoadState = ELoadState.WebDownLoadError;
                // The WWW is disposed and cleared so that a retry starts with a fresh one.
                loadReq.mWWW.Dispose();
                loadReq.mWWW = null;
            } else if (!string.IsNullOrEmpty(www.error)) {
                Log(ELogLevel.Warning, ELogTag.ResourceSys, string.Format("www.error: {0}, {1}", loadReq.mUrlPath, www.error));
                // 404说明资源本身就不存在，不需要retry，不需要重新生成版本配置文件
                if (www.error.StartsWith("404")) {
                    loadReq.HaveError = true;
                    loadReq.Error = ELoadReqError.NotFound;
                    loadReq.LoadDone();
                } else {
                    loadReq.mLoadState = ELoadState.WebDownLoadError;
                    loadReq.mWWW.Dispose();
                    loadReq.mWWW = null;
                }
            } else if (loadReq.mIsPreLoad) {
                // Preloads only need the file on disk, so no object is built or kept. Song audio,
                // AAC and bundles are stored as the bytes UnPackData returns; every other type is
                // stored exactly as downloaded.
                bool cacheOriData = loadReq.mLoadType == ELoadType.SongAudio 
                    || loadReq.mLoadType == ELoadType.SongAudioAAC 
                    || IsAssetbundleType(loadReq.mLoadType);

                bool isPackData;
                bool crcSuccess;
                byte[] oriData = UnPackTools.UnPackData(loadReq.mWWW.bytes, true, cacheOriData, out isPackData, out crcSuccess);
                byte[] cacheData = null;
                bool loadSuc = false;

                if (!crcSuccess) {
                    Log(ELogLevel.Warning, ELogTag.ResourceSys, "DownFile CRC error: ", loadReq.mUrlPath);
                    loadSuc = false;
                } else {
                    loadSuc = true;
                    if (cacheOriData) {
                        cacheData = oriData;
                    } else {
                        cacheData = loadReq.mWWW.bytes;
                    }
                }

                if (loadSuc) {
                    if (cacheData != null) {
                        CacheLocalFile(loadReq, cacheData);
                    }
                    loadReq.LoadDone();
                } else {
                    loadReq.mLoadState = ELoadState.WebLoadError;
                    loadReq.mWWW.Dispose();
                    loadReq.mWWW = null;
                }
            } else {
                // Normal download. Bundles are written to disk first because LoadObjBundle opens
                // them from the cache path. Other types are built from the unpacked bytes, and
                // whatever cacheData the builder chose is written afterwards.
                CLoadInfo loadInfo = new CLoadInfo();
                loadInfo.oriData = UnPackTools.UnPackData(loadReq.mWWW.bytes, true, true, out loadInfo.isPackData, out loadInfo.crcSuccess);
                loadInfo.loadSuc = false;

                if (!loadInfo.crcSuccess) {
                    Log(ELogLevel.Warning, ELogTag.ResourceSys, "DownFile CRC error: ", loadReq.mUrlPath);
                    loadInfo.loadSuc = false;
                } else if (IsAssetbundleType(loadReq.mLoadType)) {
                    CacheLocalFile(loadReq, loadInfo.oriData);
                    LoadObjBundle(loadReq, loadInfo);
                } else if (loadInfo.isPackData) {
                    if (loadReq.mLoadType == ELoadType.SongText) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.Table) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.CfgFile) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.SongAudio) {
                        StartCoroutine(LoadObjAudioInPack(loadReq, loadInfo));
                    } else if (loadReq.mLoadType == ELoadType.SongAudioAAC) {
                        LoadObjAudioAAC(loadReq, loadInfo);
                    } else {
                        throw new NotImplementedException();
                    }
                } else {
                    if (loadReq.mLoadType == ELoadType.HeadIcon) {
                        LoadObjImage(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.SongAudio) {
                        LoadObjAudio(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.SongAudioAAC) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.SongText) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.Table) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.CfgFile) {
                        LoadObjBytes(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.ExternalAudio) {
                        LoadObjAudio(loadReq, loadInfo);
                    } else if (loadReq.mLoadType == ELoadType.ExternalImage) {
                        LoadObjImage(loadReq, loadInfo);
                    } else {
                        throw new NotImplementedException();
                    }
                }

                if (loadInfo.loadSuc) {
                    if (loadInfo.cacheData != null) {
                        // The cache file is written before LoadDone, so by the time completion
                        // runs, a later request for the same resource finds it on disk.
                        CacheLocalFile(loadReq, loadInfo.cacheData);
                    }

                    CacheResInMem(loadReq);
                    loadReq.LoadDone();
                } else {
                    loadReq.mLoadState = ELoadState.WebLoadError;
                    loadReq.mWWW.Dispose();
                    loadReq.mWWW = null;
                }
            }
        }

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("EndDownLoad: {0}", loadReq.mUrlPath));
    }
    #endregion

    #region Utility

    /// <summary>
    /// Returns false only when the request or its WWW is missing. Otherwise it logs the Content-MD5
    /// header if one is present and returns true.
    /// </summary>
    bool CheckMd5(CLoadReq loadReq) {
        if (loadReq == null || loadReq.mWWW == null) {
            Log(ELogLevel.Error, ELogTag.ResourceSys, "CheckMd5 null");
            return false;
        }

        if (loadReq.mWWW.responseHeaders.ContainsKey("Content-MD5")) {
            Debug.Log(loadReq.mWWW.responseHeaders["Content-MD5"]);
        }

        return true;
    }

    /// <summary>
    /// The version is part of the cache path, so an existing file is the current version. Integrity
    /// is checked only later, when the file is read and unpacked.
    /// </summary>
    bool FileInCache(CLoadReq request) {
        if (string.IsNullOrEmpty(request.mCachePath)) {
            return false;
        }

        if (File.Exists(request.mCachePath)) {
            return true;
        } else {
            return false;
        }
    }
    
    /// <summary>
    /// Creates the cache directory on demand and overwrites any existing file; requests without a
    /// cache path are skipped. IO exceptions are not caught here.
    /// </summary>
    void CacheLocalFile(CLoadReq loadReq, byte[] data) {
        if (string.IsNullOrEmpty(loadReq.mCachePath)) {
            return;
        }

        string cacheFilePath = loadReq.mCachePath;

        string cacheDirPath = Path.GetDirectoryName(cacheFilePath);
        if (!Directory.Exists(cacheDirPath)) {
            Directory.CreateDirectory(cacheDirPath);
        }

        File.WriteAllBytes(cacheFilePath, data);
    }
    
    /// <summary>
    /// Only avatars are memory-cached. A hit counts as a new reference, so each avatar load that
    /// succeeds needs a matching UnloadRes.
    /// </summary>
    object LoadResFromMemory(CLoadReq loadReq) {
        if(loadReq.mLoadType == ELoadType.Avatar) {
            if(mAvatarMemCache.ContainsKey(loadReq.mPath)) {
                mAvatarMemCache[loadReq.mPath].mRefCnt += 1;
                return mAvatarMemCache[loadReq.mPath].mObj;
            } else {
                return null;
            }
        } else {
            return null;
        }
    }

    /// <summary>
    /// Releases one avatar reference. At zero or below, the entry is removed and
    /// Resources.UnloadUnusedAssets frees assets no longer referenced. Other types and unknown
    /// paths only produce a log line. Example: two loads of one avatar give a count of 2; the first
    /// UnloadRes leaves 1, and the second removes the entry.
    /// </summary>
    public void UnloadRes(ELoadType loadType, string path) {
        if (loadType == ELoadType.Avatar) {
            if (mAvatarMemCache.ContainsKey(path)) {
                CMemCacheObj obj = mAvatarMemCache[path];
                obj.mRefCnt -= 1;

                if (obj.mRefCnt <= 0) {
                    obj.mObj = null;
                    mAvatarMemCache.Remove(path);
                    Resources.UnloadUnusedAssets();
                }
                Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("UnLoadRes: {0}, {1}, {2}", loadType, path, obj.mRefCnt));
            } else {
                Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("UnLoadRes !Contain: {0}, {1}", loadType, path));
            }
        }
    }

    /// <summary>
    /// Called after a successful cache or web load. A new entry starts at 0 and then gets the
    /// increment below, so a fresh avatar holds one reference. If the path is already present, the
    /// existing object is kept and only its count grows.
    /// </summary>
    void CacheResInMem(CLoadReq loadReq) {
        if(loadReq.mLoadType == ELoadType.Avatar) {
            if(!mAvatarMemCache.ContainsKey(loadReq.mPath)) {
                CMemCacheObj memCacheObj = new CMemCacheObj();
                memCacheObj.mObj = loadReq.mObject;
                memCacheObj.mRefCnt = 0;
                mAvatarMemCache.Add(loadReq.mPath, memCacheObj);
            }
            mAvatarMemCache[loadReq.mPath].mRefCnt += 1;
        }
    }
    
    /// <summary>
    /// A pool hit calls back synchronously. A path that is already loading gets an extra callback
    /// on the existing request instead of a second download. That callback reads the texture from
    /// the pool, so it gets null unless the original request's callback stored the texture first.
    /// Otherwise a new Icon request is queued and recorded in the loading pool until its callback
    /// runs.
    /// </summary>
    public void LoadIcon(EIconPoolType poolType, string path, DIconDoneCallBack callBack) {
        if (mIconPool[(int)poolType] == null) {
            mIconPool[(int)poolType] = new Dictionary<string, Texture2D>();
        }
        if(mIconLoadingPool[(int)poolType] == null) {
            mIconLoadingPool[(int)poolType] = new Dictionary<string, CLoadReq>();
        }

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadIcon: {0}", path));
        var pool = mIconPool[(int)poolType];
        if (pool.ContainsKey(path)) {
            if (callBack != null) {
                Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadIcon CallBack From Pool: {0}", path));
                callBack(pool[path]);
            }
        } else {
            // 连续调用了两次, 两次的请求路径相同的情况下
            var loadingPool = mIconLoadingPool[(int)poolType];
            if (loadingPool.ContainsKey(path)) {
                loadingPool[path].AddCallBack((CLoadReq loadReq1) => {
                    if (loadingPool.ContainsKey(path)) {
                        loadingPool.Remove(path);
                    }
                    
                    Texture2D texture2d = null;
                    if (pool.ContainsKey(path)) {
                        texture2d = pool[path];
                    }

                    if (callBack != null) {
                        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadIcon CallBack From Same Path LoadReq: {0}", path));
                        callBack(texture2d);
                    }
                });
            } else {
                // Removes the loading entry, hands the texture to the caller, then stores it in
                // the pool, replacing any texture already under that path. A null texture is not
                // pooled.
                DLoadReqDoneCallBack loadReqDoneCallBack = (CLoadReq loadReq1) => {
                    if (loadingPool.ContainsKey(path)) {
                        loadingPool.Remove(path);
                    }

                    Texture2D texture2d = loadReq1.mObject as Texture2D;
                    if (callBack != null) {
                        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadIcon CallBack From LoadReq: {0}", path));
                        callBack(texture2d);
                    }

                    if (texture2d == null) {
                        return;
                    }

                    if (pool.ContainsKey(path)) {
                        pool[path] = texture2d;
                    } else {
                        pool.Add(path, texture2d);
                    }

                    loadReq1.Release();
                };
                CLoadReq loadReq = CLoadReq.ForInternal(ELoadType.Icon, path, loadReqDoneCallBack);
                _AddLoadRequest(loadReq);

                loadingPool.Add(path, loadReq);
            }
        }
    }

    /// <summary>
    /// Same flow as LoadIcon, but for a user's head image fetched from the given URL as an external
    /// HeadIcon request. The pool key and request path are built from the uid; for example, uid 42
    /// gives Profile/42.png.
    /// </summary>
    public void LoadHeadIcon(EIconPoolType poolType, UInt64 uid, string url, DIconDoneCallBack callBack) {
        if (mIconPool[(int)poolType] == null) {
            mIconPool[(int)poolType] = new Dictionary<string, Texture2D>();
        }
        if (mIconLoadingPool[(int)poolType] == null) {
            mIconLoadingPool[(int)poolType] = new Dictionary<string, CLoadReq>();
        }

        string path = string.Format("Profile/{0}.png", uid);
        var pool = mIconPool[(int)poolType];

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadHeadIcon: {0}", path));
        if (pool.ContainsKey(path)) {
            if (callBack != null) {
                Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadHeadIcon CallBack From Pool: {0}", path));
                callBack(pool[path]);
            }
        } else {
            var loadingPool = mIconLoadingPool[(int)poolType];
            if (loadingPool.ContainsKey(path)) {
                loadingPool[path].AddCallBack((CLoadReq loadReq1) => {
                    if(loadingPool.ContainsKey(path)) {
                        loadingPool.Remove(path);
                    }

                    Texture2D texture2d = null;
                    if (pool.ContainsKey(path)) {
                        texture2d = pool[path];
                    }

                    if (callBack != null) {
                        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadHeadIcon CallBack From Same Path LoadReq: {0}", path));
                        callBack(texture2d);
                    }
                    });
            } else {
                DLoadReqDoneCallBack loadReqDoneCallBack = (CLoadReq loadReq1) => {
                    if (loadingPool.ContainsKey(path)) {
                        loadingPool.Remove(path);
                    }

                    Texture2D texture2d = loadReq1.mObject as Texture2D;
                    if (callBack != null) {
                        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("LoadHeadIcon CallBack From LoadReq: {0}", path));
                        callBack(texture2d);
                    }

                    if (texture2d == null) {
                        return;
                    }

                    if (pool.ContainsKey(path)) {
                        pool[path] = texture2d;
                    } else {
                        pool.Add(path, texture2d);
                    }

                    loadReq1.Release();
                };
                CLoadReq loadReq = CLoadReq.ForExternal(ELoadType.HeadIcon, path, url, loadReqDoneCallBack);
                _AddLoadRequest(loadReq);

                loadingPool.Add(path, loadReq);
            }
        }
    }

    /// <summary>
    /// Unloads every pooled texture of one pool, then cancels that pool's in-flight requests.
    /// EIconPoolType.Count marks the end of the range rather than a pool, so it is rejected. The
    /// loading pool is not null-checked because it is always created together with the icon pool.
    /// </summary>
    public void UnLoadIconPool(EIconPoolType poolType) {
        if (poolType == EIconPoolType.Count) {
            return;
        }

        if (mIconPool[(int)poolType] == null) {
            return;
        }
        
        Log(ELogLevel.Verbose, ELogTag.ResourceSys, "UnLoadIconPool: " + poolType.ToString());
        var dic =  mIconPool[(int)poolType];
        foreach (string path in dic.Keys) { 
            Resources.UnloadAsset(dic[path]);
        }
        dic.Clear();

        // 取消当前的Icon的load请求
        var loadingDic = mIconLoadingPool[(int)poolType];
        // 要先复制一份keys, 不然在循环的时候会改这个dictionary, 会报错
        string[] loadingKeys = new string[loadingDic.Keys.Count];
        loadingDic.Keys.CopyTo(loadingKeys, 0);
        foreach (string path in loadingKeys) {
            // Only requests that are neither Done nor cancelled are cancelled; Clear then drops
            // every entry whatever its state.
            if(loadingDic[path] != null && loadingDic[path].mLoadState != ELoadState.Done 
                && loadingDic[path].mLoadState != ELoadState.UserCancel) {
                CancelLoadReq(loadingDic[path]);
            }
        }
        loadingDic.Clear();
    }

    /// <summary>
    /// Removes one texture from a pool and cancels any pending request for the same path; a path
    /// that is in neither dictionary only produces a log line.
    /// </summary>
    public void UnLoadIconFromPool(EIconPoolType poolType, string path) {
        if (poolType == EIconPoolType.Count) {
            return;
        }

        if (mIconPool[(int)poolType] == null) {
            return;
        }

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, string.Format("UnLoadIconFromPool: {0}, {1}", poolType.ToString(), path));
        var dic = mIconPool[(int)poolType];
        if(dic.ContainsKey(path)) {
            Resources.UnloadAsset(dic[path]);
            dic.Remove(path);
        }

        // 取消当前的Icon的load请求
        var loadingDic = mIconLoadingPool[(int)poolType];
        if (loadingDic.ContainsKey(path)) {
            CancelLoadReq(loadingDic[path]);
            if(loadingDic.ContainsKey(path)) {
                loadingDic.Remove(path);
            }
        }
        
    }
    #endregion

    #region PlatformRelated

    /// <summary>
    /// Always false here, so loads always go through memory, the disk cache or the web.
    /// </summary>
    public bool IsLoadFromEditor {
        get {
            return false;
        }
    }
    #endregion

    #region LoadConfig

    /// <summary>
    /// Runs the config chain in a fixed order: game config from Resources, root config from the
    /// web, then the table, resource and song version lists, each of which needs paths from the
    /// root config. Each step clears mCfgLoadSucess on failure, and the chain stops at the first
    /// failure.
    /// </summary>
    public IEnumerator LoadCfgCo() {
        // LoadGameCfgSuc 会作为CResourceSys的inited标记, 所以提前置true, 类似于之前在load rootcfg前置了true
        mCfgLoadSucess = true;
        LoadGameCfg();
        yield return StartCoroutine(LoadRootCfgCo());
        if (!mCfgLoadSucess) { yield break; }

        yield return StartCoroutine(LoadVerListCo(mRootCfg.mTableUrlCfgPath, mRootCfg.mTableCacheCfgPath, mTableVerList));
        if (!mCfgLoadSucess) { yield break; }

        yield return StartCoroutine(LoadVerListCo(mRootCfg.mResUrlCfgPath, mRootCfg.mResCacheCfgPath, mResVerList));
        if (!mCfgLoadSucess) { yield break; }

        yield return StartCoroutine(LoadVerListCo(mRootCfg.mSongUrlCfgPath, mRootCfg.mSongCacheCfgPath, mSongVerList));
        if (!mCfgLoadSucess) { yield break; }

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, "LoadCfg Done");
    }

    void LoadGameCfg() {
        // If the TextAsset is missing, txt is null and the next line throws.
        TextAsset txt = (TextAsset)Resources.Load(cGameCfgPath);
        using (MemoryStream ms = new MemoryStream(txt.bytes)) {
            mGameCfg = CGameCfg.Deserialize(ms);
        }
    }

    /// <summary>
    /// Builds the root config URL from the game config, using a hashed name plus .asset when
    /// DoPathHash is on. It adds a time-based query string so caches don't serve an old copy, then
    /// downloads the file at KeyPath priority. A download error or deserialize exception fails the
    /// chain; localCfg stays null, so only the web copy is combined.
    /// </summary>
    IEnumerator LoadRootCfgCo() {
        CRootCfg localCfg = null;
        CRootCfg webCfg = null;

        string rootCfgPath;
        if (mGameCfg.DoPathHash) {
            rootCfgPath = string.Format("{0}/{1}.asset", UrlBasePath, HashPath(mGameCfg.RootCfgPath));
        } else {
            rootCfgPath = string.Format("{0}/{1}", UrlBasePath, mGameCfg.RootCfgPath);
        }

        // 不再使用Http版本, 去掉问号传参, 添加随机问号传参
        System.DateTime now = System.DateTime.Now;
        // The query is ten digits, two each for month, day, hour, minute and second, written with
        // the 00 format.
        rootCfgPath = string.Format("{0}?{1:00}{2:00}{3:00}{4:00}{5:00}", rootCfgPath, now.Month, now.Day, now.Hour, now.Minute, now.Second);

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, "RootCfgPath: " + rootCfgPath);
        CLoadReq loadReq = new CLoadReq();
        loadReq.mUrlPath = rootCfgPath;
        loadReq.mLoadType = ELoadType.CfgFile;
        loadReq.mPriority = ELoadPriority.KeyPath;
        AddLoadRequest(loadReq);

        // IsDone is polled each frame. The request goes through the normal queue and scheduler, so
        // StartLoadStreamCo must already be running.
        while (!loadReq.IsDone) {
            yield return null;
        }

        try {
            if (loadReq.HaveError) {
                Log(ELogLevel.Error, ELogTag.ResourceSys, "LoadWeb RootCfg Error Using Local RootCfg, " + rootCfgPath);
                mCfgLoadSucess = false;
            } else {
                using (MemoryStream ms = new MemoryStream((byte[])loadReq.mObject)) {
                    webCfg = CRootCfg.Deserialize(ms);
                }
            }
            loadReq.Release();
        } catch (Exception ex) {
            Log(ELogLevel.Error, ELogTag.ResourceSys, "LoadWeb RootCfg Exception, " + ex.ToString());
            webCfg = null;
            mCfgLoadSucess = false;
        }

        if (!mCfgLoadSucess) {
            yield break;
        }

        mRootCfg = CRootCfg.CombineLocalAndWeb(localCfg, webCfg);

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, mRootCfg.ToString());
    }

    /// <summary>
    /// Refreshes one version list. The cached VerList.lst is loaded first to learn the local
    /// version. Then VerListVer.lst is downloaded and its first line parsed as the server version.
    /// Only when the two differ is VerList.lst.&lt;version&gt;.asset downloaded, loaded into the
    /// list, its preload diff appended to cPreLoadDiffFile, and its raw bytes saved as the new
    /// local copy. Example: local 12 and server 12 means no second download, while server 13
    /// fetches the .13.asset file.
    /// </summary>
    IEnumerator LoadVerListCo(string urlCfgPath, string cacheCfgPath, CVersionList versionList) {

        // Cleared first so entries from an earlier attempt don't survive when no local file
        // exists.
        versionList.Clear();

        string localCachePath = string.Format("{0}/{1}", cacheCfgPath, "VerList.lst");
        if (DoPathHash) {
            // The local name hashes the cache path, while the URL below hashes the url path, so
            // the two names differ.
            localCachePath = string.Format("{0}.asset", HashPath(localCachePath));
        }
        localCachePath = Path.Combine(CacheBasePath, localCachePath);
        if (File.Exists(localCachePath)) {
            using (FileStream fs = new FileStream(localCachePath, FileMode.Open))
            using (StreamReader sr = new StreamReader(fs)) {
                versionList.Load(sr, false);
            }
        }

        string verListVerPath = string.Format("{0}/{1}", urlCfgPath, "VerListVer.lst");
        if (mGameCfg.DoPathHash) {
            verListVerPath = string.Format("{0}/{1}.asset", UrlBasePath, HashPath(verListVerPath));
        } else {
            verListVerPath = string.Format("{0}/{1}", UrlBasePath, verListVerPath);
        }

        Log(ELogLevel.Verbose, ELogTag.ResourceSys, "VerListVerPath: " + verListVerPath);
        // 不再使用Http版本, 去掉问号传参, 添加随机问号传参
        System.DateTime now = System.DateTime.Now;
        verListVerPath = string.Format("{0}?{1:00}{2:00}{3:00}{4:00}{5:00}", verListVerPath, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        CLoadReq loadReq = new CLoadReq();
        loadReq.mUrlPath = verListVerPath;
        loadReq.mLoadType = ELoadType.CfgFile;
        loadReq.mPriority = ELoadPriority.KeyPath;
        AddLoadRequest(loadReq);

        while (!loadReq.IsDone) {
            yield return null;
        }

        if (loadReq.HaveError) {
            Log(ELogLevel.Error, ELogTag.ResourceSys, "DownLoad VerListVer Error: " + loadReq.mUrlPath);
            mCfgLoadSucess = false;
            yield break;
        }

        int newVersion = 0;
        using (MemoryStream ms = new MemoryStream((byte[])loadReq.mObject))
        using (StreamReader sr = new StreamReader(ms)) {
            // A parse failure clears the success flag, but the method continues with newVersion at
            // 0; LoadCfgCo checks the flag once this coroutine ends.
            if (!int.TryParse(sr.ReadLine(), out newVersion)) {
                Log(ELogLevel.Error, ELogTag.ResourceSys, "Parse VerListVer Error: " + loadReq.mUrlPath);
                mCfgLoadSucess = false;
            }
        }
        loadReq.Release();

        // mVer holds the version of the local copy loaded above, or whatever Clear leaves when
        // there is no local file.
        if (versionList == null || newVersion != versionList.mVer) {
            string verListPath = string.Format("{0}/{1}", urlCfgPath, "VerList.lst");
            if (mGameCfg.DoPathHash) {
                verListPath = string.Format("{0}/{1}.{2}.asset", UrlBasePath, HashPath(verListPath), newVersion);
            } else {
                verListPath = string.Format("{0}/{1}.{2}.asset", UrlBasePath, verListPath, newVersion);
            }

            Log(ELogLevel.Verbose, ELogTag.ResourceSys, "VerListPath: " + verListPath);

            CLoadReq loadReq2 = new CLoadReq();
            loadReq2.mUrlPath = verListPath;
            loadReq2.mLoadType = ELoadType.CfgFile;
            loadReq2.mPriority = ELoadPriority.KeyPath;
            AddLoadRequest(loadReq2);

            while (loadReq2.IsDone == false) {
                yield return null;
            }

            if (loadReq2.HaveError) {
                Log(ELogLevel.Error, ELogTag.ResourceSys, "DownLoad VerList Error: " + loadReq2.mUrlPath);
                mCfgLoadSucess = false;
                yield break;
            }

            using (MemoryStream ms = new MemoryStream((byte[])loadReq2.mObject))
            using (StreamReader sr = new StreamReader(ms)) {
                // Loaded with true, unlike the local load above with false; mPreLoadDiff is read
                // right after.
                versionList.Load(sr, true);
            }

            if(versionList.mPreLoadDiff.Count > 0) {
                Log(ELogLevel.Verbose, ELogTag.PreLoadSys, "Write PreLoad Diff File");
                // Opened in append mode, so diffs from all three lists and from several runs
                // accumulate in one file.
                using (FileStream fs = new FileStream(cPreLoadDiffFile, FileMode.Append)) {
                    using (StreamWriter sw = new StreamWriter(fs)) {
                        for (int i = 0; i < versionList.mPreLoadDiff.Count; ++i) {
                            SVerData verData = versionList.mPreLoadDiff[i];
                            sw.WriteLine(string.Format("{0}*{1}*{2}*{3}", verData.mPath, verData.mPreLoadType, verData.mFileSize, (byte)verData.mLoadType));
                        }
                    }
                }
            }

            string dir = Path.GetDirectoryName(localCachePath);
            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }
            // Saved only after the list has been parsed, so a list whose load throws is never
            // stored as the local copy.
            File.WriteAllBytes(localCachePath, (byte[])loadReq2.mObject);

            loadReq2.Release();
        }
    }

    #endregion

    #region CmnUtility

    string RootCfgPath {
        get {
            return mGameCfg.RootCfgPath;
        }
    }
    bool DoPathHash {
        get {
            return mGameCfg.DoPathHash;
        }
    }
    public CGameCfg GameCfg {
        get {
            return mGameCfg;
        }
    }

    public CRootCfg RootCfg {
        get {
            return mRootCfg;
        }
    }
    /// <summary>
    /// Read from mGameCfg, so valid only after LoadGameCfg has run.
    /// </summary>
    public string UrlBasePath { get { return mGameCfg.UrlBasePath; } }
    /// <summary>
    /// Static so that the static cPreLoadDiffFile can be built from it when the type is
    /// initialised.
    /// </summary>
    public static string CacheBasePath { get { return Application.persistentDataPath; } }
    /// <summary>
    /// Maps a load type and relative path to a download URL. Example with mResUrlCfgPath Res: Icon
    /// a.png gives Res/Icon/a.png, and its version comes from mResVerList, defaulting to 0. With
    /// version 3 the URL is UrlBasePath/Res/Icon/a.png.3.asset, or UrlBasePath plus the
    /// 16-character hash of Res/Icon/a.png plus .3.asset when hashing is on. HeadIcon and external
    /// types throw.
    /// </summary>
    public string GetUrlRealPath(ELoadType loadType, string path) {
        string SubPath;

        if (loadType == ELoadType.SongAudio || loadType == ELoadType.SongAudioAAC) {
            SubPath = "Song/" + path;
        } else if (loadType == ELoadType.SongText) {
            SubPath = "SongText/" + path;
        } else if (loadType == ELoadType.Table) {
            SubPath = path;
        } else if (loadType == ELoadType.Avatar) {
            SubPath = "AvatarA/" + path;
        } else if (loadType == ELoadType.Icon) {
            SubPath = "Icon/" + path;
        } else if(loadType == ELoadType.Animation) {
            SubPath = "Anim/" + path;
        } else {
            throw new NotImplementedException();
        }

        string urlPath;
        if (loadType == ELoadType.Table) {
            urlPath = string.Format("{0}/{1}", mRootCfg.mTableUrlCfgPath, SubPath);
        } else if (IsSongLoadType(loadType)) {
            urlPath = string.Format("{0}/{1}", mRootCfg.mSongUrlCfgPath, SubPath);
        } else {
            urlPath = string.Format("{0}/{1}", mRootCfg.mResUrlCfgPath, SubPath);
        }

        int ver = 0;
        // The key is the url path with no case change, so version-list keys must match it exactly.
        string lowerKeyPath = urlPath;
        if(loadType == ELoadType.Table) {
            if (mTableVerList.mMap.ContainsKey(lowerKeyPath)) {
                ver = mTableVerList.mMap[lowerKeyPath].mVer;
            }
        } else if(IsSongLoadType(loadType)) {
            if (mSongVerList.mMap.ContainsKey(lowerKeyPath)) {
                ver = mSongVerList.mMap[lowerKeyPath].mVer;
            }
        } else {
            if (mResVerList.mMap.ContainsKey(lowerKeyPath)) {
                ver = mResVerList.mMap[lowerKeyPath].mVer;
            }
        }
        

        string url;
        if(DoPathHash) {
            url = string.Format("{0}/{1}.{2}.asset", UrlBasePath, HashPath(urlPath), ver);
        } else {
            url = string.Format("{0}/{1}.{2}.asset", UrlBasePath, urlPath, ver);
        }

        return url;
    }

    /// <summary>
    /// Reverses the url-path part of GetUrlRealPath by stripping the config path and type folder;
    /// for example, Avatar with Res/AvatarA/hero gives hero. The input must be the unhashed path
    /// without version suffix. A path without the expected prefix logs an error and returns an
    /// empty string.
    /// </summary>
    public string GetPathFromUrlFullPath(ELoadType loadType, string urlFullPath) {
        string urlPath;
        if (loadType == ELoadType.Table) {
            urlPath = mRootCfg.mTableUrlCfgPath;
        } else if(IsSongLoadType(loadType)) {
            urlPath = mRootCfg.mSongUrlCfgPath;
        } else {
            urlPath = mRootCfg.mResUrlCfgPath;
        }

        switch(loadType) {
            case ELoadType.SongAudio:
            case ELoadType.SongAudioAAC:
                urlPath += "/Song/";
                break;
            case ELoadType.SongText:
                urlPath += "/SongText/";
                break;
            case ELoadType.Table:
                urlPath += "/";
                break;
            case ELoadType.Avatar:
                urlPath += "/AvatarA/";
                break;
            case ELoadType.Icon:
                urlPath += "/Icon/";
                break;
            case ELoadType.Animation:
                urlPath += "/Anim/";
                break;
            default:
                throw new NotImplementedException();
        }

        if(!urlFullPath.StartsWith(urlPath)) {
            Log(ELogLevel.Error, ELogTag.ResourceSys, string.Format("GetPathFromUrlFullPath Error. type {0}, path {1}", loadType, urlFullPath));
            return string.Empty;
        } else {
            return urlFullPath.Substring(urlPath.Length);
        }
    }

    /// <summary>
    /// Builds the local cache file path. The folder comes from the cache config path, but the
    /// version is looked up with the url path as key, as in GetUrlRealPath, so cache file names
    /// change whenever the server version changes. External types keep a plain name with no version
    /// suffix. Example: HeadIcon Profile/42.png with mResCacheCfgPath C gives
    /// persistentDataPath/C/HeadIcon/Profile/42.png, or the hash of C/HeadIcon/Profile/42.png in
    /// its place when hashing is on.
    /// </summary>
    public string GetCacheRealPath(ELoadType loadType, string path) {
        string SubPath;

        if (loadType == ELoadType.SongAudio || loadType == ELoadType.SongAudioAAC) {
            SubPath = "Song/" + path;
        } else if (loadType == ELoadType.SongText) {
            SubPath = "SongText/" + path;
        } else if (loadType == ELoadType.Table) {
            SubPath = path;
        } else if (loadType == ELoadType.Avatar) {
            SubPath = "AvatarA/" + path;
        } else if (loadType == ELoadType.HeadIcon) {
            SubPath = "HeadIcon/" + path;
        } else if (loadType == ELoadType.Icon) {
            SubPath = "Icon/" + path;
        } else if (loadType == ELoadType.Animation) {
            SubPath = "Anim/" + path;
        } else if (loadType == ELoadType.ExternalAudio) {
            SubPath = "ExternalSong/" + path;
        } else if (loadType == ELoadType.ExternalImage) {
            SubPath = "ExternalImage/" + path;
        } else {
            throw new NotImplementedException();
        }

        string SubPath2;
        if (loadType == ELoadType.Table) {
            SubPath2 = string.Format("{0}/{1}", mRootCfg.mTableCacheCfgPath, SubPath);
        } else if (IsSongLoadType(loadType)){
            SubPath2 = string.Format("{0}/{1}", mRootCfg.mSongCacheCfgPath, SubPath);
        } else {
            SubPath2 = string.Format("{0}/{1}", mRootCfg.mResCacheCfgPath, SubPath);
        }

        int ver = 0;

        string urlPath;
        if (loadType == ELoadType.Table) {
            urlPath = string.Format("{0}/{1}", mRootCfg.mTableUrlCfgPath, SubPath);
        } else if (IsSongLoadType(loadType)) {
            urlPath = string.Format("{0}/{1}", mRootCfg.mSongUrlCfgPath, SubPath);
        } else {
            urlPath = string.Format("{0}/{1}", mRootCfg.mResUrlCfgPath, SubPath);
        }
        string lowerKeyPath = null;
        lowerKeyPath = urlPath;
        if(loadType == ELoadType.Table) {
            if (mTableVerList.mMap.ContainsKey(lowerKeyPath)) {
                ver = mTableVerList.mMap[lowerKeyPath].mVer;
            }
        } else if(IsSongLoadType(loadType)) {
            if (mSongVerList.mMap.ContainsKey(lowerKeyPath)) {
                ver = mSongVerList.mMap[lowerKeyPath].mVer;
            }
        } else {
            if (mResVerList.mMap.ContainsKey(lowerKeyPath)) {
                ver = mResVerList.mMap[lowerKeyPath].mVer;
            }
        }

        

        if (DoPathHash) {
            SubPath2 = HashPath(SubPath2); // 对本地缓存还是使用hash取
        }

        string url;
        if (IsExternalLoadType(loadType)) {
            url = string.Format("{0}/{1}", CacheBasePath, SubPath2);
        } else {
            url = string.Format("{0}/{1}.{2}.asset", CacheBasePath, SubPath2, ver);
        }

        return url;
    }

    /// <summary>
    /// Maps types to folders under Assets/WebRes. Song text shares the Song folder here, whereas
    /// the web and cache paths use a separate SongText folder.
    /// </summary>
    string GetEditorPath(ELoadType loadType, string path) {
        switch (loadType) {
            case ELoadType.SongAudio:
            case ELoadType.SongAudioAAC:
            case ELoadType.SongText:
                return "Assets/WebRes/Song/" + path;

            case ELoadType.Table:
                return "Assets/WebRes/Table/" + path;

            case ELoadType.Avatar:
                return "Assets/WebRes/AvatarA/" + path;

            case ELoadType.Icon:
                return "Assets/WebRes/Icon/" + path;

            case ELoadType.Animation:
                return "Assets/WebRes/Anim/" + path;
        }
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// URL and cache names both come from this, so the same input always yields the same name;
    /// changing cHashNameLen renames every hashed file.
    /// </summary>
    public string HashPath(string path) {
        return CUtility.MD5HashString(path).Substring(0, cHashNameLen);
    }

    /// <summary>
    /// Unversioned resources sit under UnVerRes with no hashing and no version suffix.
    /// </summary>
    public string GetUnVerResPath(string path) {
        string url = string.Format("{0}/UnVerRes/{1}", UrlBasePath, path);
        return url;
    }
    #endregion

    #region Static Utility

    public static bool IsAssetbundleType(ELoadType loadType) {
        // These two types are stored as asset bundles and are opened from the cache file with
        // LoadObjBundle.
        return loadType == ELoadType.Avatar || loadType == ELoadType.Icon;
    }

    public static bool IsReqWWWLoadType(ELoadType loadType) {
        // Types that are read through WWW even from the disk cache, so they load asynchronously.
        // SongAudio is both a WWW type and a song type.
        return loadType == ELoadType.HeadIcon || loadType == ELoadType.ExternalAudio || loadType == ELoadType.SongAudio || loadType == ELoadType.ExternalImage;
    }

    public static bool IsExternalLoadType(ELoadType loadType) {
        // Types whose URL the caller supplies; their cache files carry no version suffix.
        return loadType == ELoadType.HeadIcon || loadType == ELoadType.ExternalAudio || loadType == ELoadType.ExternalImage;
    }

    bool IsSongLoadType(ELoadType loadType) {
        return loadType == ELoadType.SongAudio || loadType == ELoadType.SongAudioAAC || loadType == ELoadType.SongText;
    }
    #endregion

    /// <summary>
    /// Rebuilds materials at runtime from the data a CAvatarRefResMarker carries, for both skinned
    /// and plain mesh renderers. Each material gets a shader found by name, then its stored vector,
    /// float, color and texture values. Optional cube and noise textures are loaded by name from
    /// Resources/Avatar/avatarPubRes. The marker is destroyed afterwards, so a later call skips
    /// renderers it has already rebuilt.
    /// </summary>
    public static void UnpackAvatarMaterial(GameObject avatarObj) {
        SkinnedMeshRenderer[] renderers = avatarObj.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        foreach (SkinnedMeshRenderer renderer in renderers) {
            CAvatarRefResMarker marker = renderer.GetComponent<CAvatarRefResMarker>();
            if(marker == null) {
                continue;
            }
            // Material data is matched to slots by index, so a count mismatch skips the renderer
            // and leaves its materials unchanged.
            if (renderer.sharedMaterials.Length != marker.mMats.Length) {
                Log(ELogLevel.Error, ELogTag.ResourceSys, "UnpackAvatarMat renderer.sharedMaterials.Length != marker.mMats.Length");
                continue;
            }

            Material[] materials = new Material[renderer.sharedMaterials.Length];

            for(int i = 0; i < renderer.sharedMaterials.Length; ++i) {
                Shader shader = Shader.Find(marker.mMats[i].mShader);
                if (shader == null) {
                    Log(ELogLevel.Error, ELogTag.ResourceSys, "UnpackAvatarMat shader == null: " + marker.mMats[i].mShader);
                    // A missing shader leaves that slot null in the new array.
                    continue;
                }

                Material mat = new Material(shader);
                mat.name = marker.mMats[i].mMatName;
                // 最初的版本，RuntimeMaterial都会保存Properties，而且美术修改前该脚本就已经存在了，因此不能去判断count非0
                for(int j = 0; j < marker.mMats[i].mVectorPropertyNames.Length; ++j) {
                    mat.SetVector(marker.mMats[i].mVectorPropertyNames[j], marker.mMats[i].mVectors[j]);
                }

                for (int j = 0; j < marker.mMats[i].mFloatPropertyNames.Length; ++j) {
                    mat.SetFloat(marker.mMats[i].mFloatPropertyNames[j], marker.mMats[i].mFloats[j]);
                }

                for(int j = 0; j < marker.mMats[i].mColorPropertyNames.Length; ++j) {
                    mat.SetColor(marker.mMats[i].mColorPropertyNames[j], marker.mMats[i].mColors[j]);
                }

                for(int j = 0; j < marker.mMats[i].mTexPropertyNames.Length; ++j) {
                    mat.SetTexture(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTextures[j]);
                    mat.SetTextureOffset(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTexOffset[j]);
                    mat.SetTextureScale(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTexScales[j]); 
                }

                // The cube texture is applied only when the shader has _Cube and the named texture
                // loads; otherwise the property keeps its default.
                if (mat.HasProperty("_Cube")) {
                    Texture cubeTexture =(Texture) Resources.Load("Avatar/avatarPubRes/" + marker.mMats[i].mCubeTexName);
                    if(cubeTexture != null) {
                        mat.SetTexture("_Cube", cubeTexture);
                        mat.SetTextureOffset("_Cube", marker.mMats[i].mCubeOffset);
                        mat.SetTextureScale("_Cube", marker.mMats[i].mCubeScales);
                    }
                }

                if (mat.HasProperty("_NosieMap")) {
                    Texture noiseTexture = (Texture)Resources.Load("Avatar/avatarPubRes/" + marker.mMats[i].mNosieTexName);
                    if(noiseTexture != null) {
                        mat.SetTexture("_NosieMap", noiseTexture);
                        mat.SetTextureOffset("_NosieMap", marker.mMats[i].mNosieOffset);
                        mat.SetTextureScale("_NosieMap", marker.mMats[i].mNosieScales);
                    }
                }
                materials[i] = mat;
            }
            // Assigning the array replaces every slot at once, including any slot left null above.
            renderer.sharedMaterials = materials;

            UnityEngine.Object.Destroy(marker);
        }

        // Same rebuild for non-skinned MeshRenderers.
        MeshRenderer[] meshRenderers = avatarObj.GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer renderer in meshRenderers) {
            CAvatarRefResMarker marker = renderer.GetComponent<CAvatarRefResMarker>();
            if (marker == null) {
                continue;
            }
            if (renderer.sharedMaterials.Length != marker.mMats.Length) {
                Log(ELogLevel.Error, ELogTag.ResourceSys, "UnpackAvatarMat renderer.sharedMaterials.Length != marker.mMats.Length");
                continue;
            }

            Material[] materials = new Material[renderer.sharedMaterials.Length];

            for (int i = 0; i < renderer.sharedMaterials.Length; ++i) {
                Shader shader = Shader.Find(marker.mMats[i].mShader);
                if (shader == null) {
                    Log(ELogLevel.Error, ELogTag.ResourceSys, "UnpackAvatarMat shader == null: " + marker.mMats[i].mShader);
                    continue;
                }

                Material mat = new Material(shader);
                mat.name = marker.mMats[i].mMatName;
                // 最初的版本，RuntimeMaterial都会保存Properties，而且美术修改前该脚本就已经存在了，因此不能去判断count非0
                for (int j = 0; j < marker.mMats[i].mVectorPropertyNames.Length; ++j) {
                    mat.SetVector(marker.mMats[i].mVectorPropertyNames[j], marker.mMats[i].mVectors[j]);
                }

                for (int j = 0; j < marker.mMats[i].mFloatPropertyNames.Length; ++j) {
                    mat.SetFloat(marker.mMats[i].mFloatPropertyNames[j], marker.mMats[i].mFloats[j]);
                }

                for (int j = 0; j < marker.mMats[i].mColorPropertyNames.Length; ++j) {
                    mat.SetColor(marker.mMats[i].mColorPropertyNames[j], marker.mMats[i].mColors[j]);
                }

                for (int j = 0; j < marker.mMats[i].mTexPropertyNames.Length; ++j) {
                    mat.SetTexture(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTextures[j]);
                    mat.SetTextureOffset(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTexOffset[j]);
                    mat.SetTextureScale(marker.mMats[i].mTexPropertyNames[j], marker.mMats[i].mTexScales[j]);
                }

                if (mat.HasProperty("_Cube")) {
                    Texture cubeTexture = (Texture)Resources.Load("Avatar/avatarPubRes/" + marker.mMats[i].mCubeTexName);
                    if (cubeTexture != null) {
                        mat.SetTexture("_Cube", cubeTexture);
                        mat.SetTextureOffset("_Cube", marker.mMats[i].mCubeOffset);
                        mat.SetTextureScale("_Cube", marker.mMats[i].mCubeScales);
                    }
                }

                if (mat.HasProperty("_NosieMap")) {
                    Texture noiseTexture = (Texture)Resources.Load("Avatar/avatarPubRes/" + marker.mMats[i].mNosieTexName);
                    if (noiseTexture != null) {
                        mat.SetTexture("_NosieMap", noiseTexture);
                        mat.SetTextureOffset("_NosieMap", marker.mMats[i].mNosieOffset);
                        mat.SetTextureScale("_NosieMap", marker.mMats[i].mNosieScales);
                    }
                }
                materials[i] = mat;
            }
            renderer.sharedMaterials = materials;

            UnityEngine.Object.Destroy(marker);
        }
    }

    /// <summary>
    /// Looks up the download size recorded in the version list, using the same key as
    /// GetUrlRealPath. Types with no version entry, including HeadIcon and external types, return 0
    /// instead of throwing.
    /// </summary>
    public uint GetInternalDownLoadSize(ELoadType loadType, string path) {
        string SubPath;

        if (loadType == ELoadType.SongAudio || loadType == ELoadType.SongAudioAAC) {
            SubPath = "Song/" + path;
        } else if (loadType == ELoadType.SongText) {
            SubPath = "SongText/" + path;
        } else if (loadType == ELoadType.Table) {
            SubPath = path;
        } else if (loadType == ELoadType.Avatar) {
            SubPath = "AvatarA/" + path;
        } else if (loadType == ELoadType.Icon) {
            SubPath = "Icon/" + path;
        } else if (loadType == ELoadType.Animation) {
            SubPath = "Anim/" + path;
        } else {
            return 0;
        }

        string urlPath;
        if (loadType == ELoadType.Table) {
            urlPath = string.Format("{0}/{1}", mRootCfg.mTableUrlCfgPath, SubPath);
        } else if (IsSongLoadType(loadType)) {
            urlPath = string.Format("{0}/{1}", mRootCfg.mSongUrlCfgPath, SubPath);
        } else {
            urlPath = string.Format("{0}/{1}", mRootCfg.mResUrlCfgPath, SubPath);
        }

        string lowerKeyPath = null;
        lowerKeyPath = urlPath;

        uint size = 0;
        if (loadType == ELoadType.Table) {
            if (mTableVerList.mMap.ContainsKey(lowerKeyPath)) {
                size = mTableVerList.mMap[lowerKeyPath].mFileSize;
            }
        } else if (IsSongLoadType(loadType)) {
            if (mSongVerList.mMap.ContainsKey(lowerKeyPath)) {
                size = mSongVerList.mMap[lowerKeyPath].mFileSize;
            }
        } else {
            if (mResVerList.mMap.ContainsKey(lowerKeyPath)) {
                size = mResVerList.mMap[lowerKeyPath].mFileSize;
            }
        }

        return size;
    }
}
