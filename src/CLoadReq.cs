using UnityEngine;

/// <summary>
/// One resource request handled by CResourceSys: where it comes from (mUrlPath), where it is
/// cached (mCachePath), its state, and the object it produced. LoadDone fires the callbacks.
/// </summary>
public class CLoadReq
{
    /// <summary>
    /// Web retries after the first failed download.
    /// </summary>
    public const int cRetryTimes = 2;

    public ELoadType mLoadType;
    public ELoadPriority mPriority = ELoadPriority.Normal;
    public ELoadState mLoadState;
    public string mPath;
    public string mUrlPath;
    public string mCachePath;
    public uint mFileSize;
    public bool mIsPreLoad;
    public int mLeftRetryTimes = cRetryTimes;

    public WWW mWWW;
    public object mObject;
    public float mProgress;

    public bool HaveError;
    public ELoadReqError Error = ELoadReqError.None;

    private DLoadReqDoneCallBack mCallBack;

    public CLoadReq()
    {
    }

    /// <summary>
    /// A resource of the game's own server: url, cache path and size come from the version lists.
    /// </summary>
    public static CLoadReq ForInternal(ELoadType loadType, string path)
    {
        return ForInternal(loadType, path, null);
    }

    public static CLoadReq ForInternal(ELoadType loadType, string path, DLoadReqDoneCallBack callBack)
    {
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();

        CLoadReq loadReq = new CLoadReq();
        loadReq.mLoadType = loadType;
        loadReq.mPath = path;
        loadReq.mUrlPath = resourceSys.GetUrlRealPath(loadType, path);
        loadReq.mCachePath = resourceSys.GetCacheRealPath(loadType, path);
        loadReq.mFileSize = resourceSys.GetInternalDownLoadSize(loadType, path);
        loadReq.AddCallBack(callBack);
        return loadReq;
    }

    /// <summary>
    /// A resource at any url (head icons, web songs and images), cached under path without a
    /// version.
    /// </summary>
    public static CLoadReq ForExternal(ELoadType loadType, string path, string url)
    {
        return ForExternal(loadType, path, url, null);
    }

    public static CLoadReq ForExternal(ELoadType loadType, string path, string url, DLoadReqDoneCallBack callBack)
    {
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();

        CLoadReq loadReq = new CLoadReq();
        loadReq.mLoadType = loadType;
        loadReq.mPath = path;
        loadReq.mUrlPath = url;
        loadReq.mCachePath = resourceSys.GetCacheRealPath(loadType, path);
        loadReq.AddCallBack(callBack);
        return loadReq;
    }

    public string Path
    {
        get
        {
            return mPath;
        }
    }

    public bool IsDone
    {
        get
        {
            return mLoadState == ELoadState.Done;
        }
    }

    public void AddCallBack(DLoadReqDoneCallBack callBack)
    {
        if (callBack != null)
        {
            mCallBack += callBack;
        }
    }

    /// <summary>
    /// Marks the request done (with or without error) and calls the callbacks in the order they
    /// were added.
    /// </summary>
    public void LoadDone()
    {
        mLoadState = ELoadState.Done;
        mProgress = 1.0f;

        if (mCallBack != null)
        {
            mCallBack(this);
        }
    }

    /// <summary>
    /// Seconds a download may take: cRetryLimitTime plus the file size at the slowest speed
    /// (cMinDownloadSpeed2G KB/s). Unknown sizes get cRetryLimitTime.
    /// </summary>
    public float GetDownLoadLimitTime()
    {
        return CResourceSys.cRetryLimitTime + mFileSize / 1024.0f / CResourceSys.cMinDownloadSpeed2G;
    }

    /// <summary>
    /// Drops the loaded object, the download and the callbacks.
    /// </summary>
    public void Release()
    {
        if (mWWW != null)
        {
            mWWW.Dispose();
            mWWW = null;
        }
        mObject = null;
        mCallBack = null;
    }
}
