/*
 * Downloads one song's audio file: it asks the stream media system for a download URL when none is
 * cached, fetches the file over HTTP into the local song folder, and registers it as a local song
 * once it finishes. Download starts the work and adds the object to the stream media system's task
 * list. Update then checks for completion, and StopDownload ends the transfer. A static counter
 * shared by all instances caps how many downloads may run at once.
 */
using System;
using UnityEngine;
using csproto;
using System.Net;

public class WebSongInfo 
{
    public CSSongInfo songInfo;

    public string DownloadUrl;

    private static int nCurDownloadCount = 0;

    public CLoadReq mLoadReq;

    public CHttpDownload mMSDownLoad;

    /// <summary>
    /// True from sending the URL request until its reply has been handled, so the task already
    /// counts as downloading before any transfer starts.
    /// </summary>
    private bool mIsReqDownloadInfo = false;

    /// <summary>
    /// With the limit at 5, a Download call is refused while five tasks are counted.
    /// </summary>
    private static int nMaxDownloadCount = 5;

    public bool IsDownloading
    {
        get
        {
            if(mMSDownLoad != null)
            {
                return mIsReqDownloadInfo || mMSDownLoad.Flag == EHttpDownloadFlag.EFlag_Downloading;
            }

            return mIsReqDownloadInfo;
        }
    }

    public float progress
    {
        get
        {
            if (mMSDownLoad != null)
            {
                return mMSDownLoad.Progress;
            }
            return 0.0f;
        }
    }

    /// <summary>
    /// Logs the downloader's last error text as a side effect whenever the flag is not success.
    /// </summary>
    public bool IsDownloadSucess
    {
        get
        {
            if (mMSDownLoad != null)
            {
                if (mMSDownLoad.Flag != EHttpDownloadFlag.EFlag_Sucess)
                {
                    Debug.LogError(mMSDownLoad.LastErroStr);
                }
                return mMSDownLoad.Flag == EHttpDownloadFlag.EFlag_Sucess;
            }

            return false;
        }
    }

    /// <summary>
    /// Does nothing when bSucess is false, so a failed URL request adds no task and leaves the
    /// counter unchanged. The file is named from songInfo's GID, so GID 42 is saved as 42.mp3 under
    /// the local song path. ullSongGid is only logged.
    /// </summary>
    private void RealDownloadFile(bool bSucess,string strUrl,ulong ullSongGid)
    {
        if (bSucess)
        {
            string strFileName = string.Format("{0}.mp3", songInfo.ullSongGID.ToString());
            mIsReqDownloadInfo = false;
            UnityEngine.Debug.Log(ullSongGid.ToString());
            if (mMSDownLoad == null)
            {
                mMSDownLoad = new CHttpDownload();
            }
            mMSDownLoad.Download(strUrl, string.Format("{0}/{1}", CResPathMgr.GetLocalSongPath(), strFileName));
            CGameRoot.GetGameSystem<StreamMediaSys>().AddDownloadTask(this);
            nCurDownloadCount++;
        }
    }

    public bool Download()
    {
        // The shared count holds the tasks in the download list: it rises as a task is added and
        // falls as the list drops it.
        if (nCurDownloadCount >= nMaxDownloadCount)
        {
            CUtility.ShowTips("对不起，下载队列已经达到上限！", null);
            return false;
        }

        if (mMSDownLoad == null )
        {
            mMSDownLoad = new CHttpDownload();
        }
        else 
        {
            mMSDownLoad.Clear();
        }

        // Without a cached URL the transfer starts later, from the server reply, so returning true
        // means the attempt began, not that the file is queued.
        if (string.IsNullOrEmpty(DownloadUrl))
        {

            GetDownloadInfo((bool bSucess, string strUrl, ulong ullSongGid) =>
            {
                RealDownloadFile(bSucess, strUrl, ullSongGid);
            });
        }
        else
        {
            RealDownloadFile(true, DownloadUrl, songInfo.ullSongGID);

        }
        return true;
    
    }


    public void GetDownloadInfo(DownloadDelegate callBack)
    {
        if (string.IsNullOrEmpty(DownloadUrl))
        {
            string ipstr = Network.player.ipAddress;
            IPAddress _ip = IPAddress.Parse(ipstr);
            byte[] ipBytes = _ip.GetAddressBytes();
            int iIp = System.BitConverter.ToInt32(ipBytes, 0);
            var platform = CUtility.GetPlatform();
            mIsReqDownloadInfo = true;
            CGameRoot.GetGameSystem<StreamMediaSys>().ReqMediaDownLoad(songInfo.ullSongGID, songInfo.szFileID, iIp, platform, (bool bSucess, string strUrl, ulong ullSongGid) =>
            {
                // Caches the URL before invoking the callback, so later calls reuse it and skip
                // the request.
                this.DownloadUrl = strUrl;
                if (callBack != null)
                {
                    callBack(bSucess, strUrl, ullSongGid);
                }
                mIsReqDownloadInfo = false;
            });
        }
        else
        {
            if (callBack != null)
            {
                callBack(true, DownloadUrl, songInfo.ullSongGID);
            }
        }
    }

    public void Update()
    {
        // Expects mMSDownLoad to have been created by Download. A finished file is registered with
        // LocalSongSys and stamped with the current time in ticks.
        if (mMSDownLoad.Flag == EHttpDownloadFlag.EFlag_Sucess)
        {
            string strFileName = String.Format("{0}.mp3", songInfo.ullSongGID.ToString());
            CGameRoot.GetGameSystem<LocalSongSys>().AddLocalSong((uint)songInfo.iSongResID, songInfo.ullSongGID, songInfo.iScore, songInfo.iGrade, strFileName, DateTime.Now.Ticks, true);
        }
        // The list drops the task after this call once it is no longer downloading.
        if (!IsDownloading)
        {
            nCurDownloadCount--;
        }
    }

    public void StopDownload()
    {
        if (mMSDownLoad != null)
        {
            mMSDownLoad.IsTerminate = true;
            // Called for each task of the list just before the list is cleared.
            nCurDownloadCount--;
        }
    }
}
