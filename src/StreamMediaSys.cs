/*
 * Sends the server the stream-media requests for upload info, download info, file deletion and
 * upload completion checks, and hands each reply to a LocalSongInfo or a stored callback. It also
 * owns the lists of download and upload tasks. SysUpdate calls each task's Update every frame and
 * drops tasks that no longer report running. Uploads are stopped when the game pauses, and both
 * lists are stopped and cleared when the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using csproto;
using UnityEngine;
using System;
using System.Net.Sockets;
using IXLANEX;

public class StreamMediaSys : CGameSystem
{
    /// <summary>
    /// There is one callback slot for each kind of request. A new DeleteFile or ReqMediaDownLoad
    /// call replaces the slot, and any reply still pending then reports to the newer callback.
    /// </summary>
    DeleteDelegate m_OnDeleteCallBack;
    DownloadDelegate m_OnDownloadCallBack;
    List<WebSongInfo> mDownloadFileList = new List<WebSongInfo>();
    List<LocalSongInfo> m_UploadTaskList = new List<LocalSongInfo>();

    /// <summary>
    /// Only the GamePause system event is subscribed, routed to OnGamePause.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[] 
        { 
            new SEventData((int)ESysEvent.GamePause, OnGamePause)
        };
    }
    /// <summary>
    /// Stops every upload task on a game pause without removing it from the list; UpdateUploadList
    /// drops it later once it no longer reports uploading.
    /// </summary>
    bool OnGamePause(IEvent evt)
    {
        Debug.Log("OnGamePause");
        foreach (var uploadTask in m_UploadTaskList)
        {
            uploadTask.StopUpload(false);
        }
        return false;
    }

    /// <summary>
    /// Waits for the check-complete reply through CEventMgr. A timeout reports EStateCheckOutOfTime
    /// with 99 instead of a result; otherwise the reply goes to OnResMediaCheckComplete.
    /// </summary>
    IEnumerator WaitingForCheckCompleteCo(LocalSongInfo songInfo)
    {
        CEvtWaiter evtWaiter = new CEvtWaiter(csprotoMacros.CS_RES_MEDIA_CHECK_COMPLETE);
        yield return this.StartCoroutine(CGameRoot.GetGameSystem<CEventMgr>().WaitEvent(evtWaiter));

        if (evtWaiter.mState == EEvtWaiterState.OutOfTime)
        {
            songInfo.NotifyUploadState(EUploadState.EStateCheckOutOfTime, 99f);
            yield break;
        }

        OnResMediaCheckComplete(evtWaiter.mEvt, songInfo);
    }

    /// <summary>
    /// Maps bResult 0 to EStateSucess with 100 and any other value to EStateFailed with 0. An event
    /// that is not a CNetSysEvent, or that has no check-complete body, changes nothing. The method
    /// always returns true.
    /// </summary>
    bool OnResMediaCheckComplete(IEvent evt,LocalSongInfo songInfo)
    {
        var netEvt = evt as CNetSysEvent;
        if (netEvt != null)
        {
            var msg = netEvt.GetParam1() as CSMsgResponse;
            if (null != msg.stBody.stMediaCheckComplete)
            {
                var resCheckComplete = msg.stBody.stMediaCheckComplete;
                if (resCheckComplete.bResult == 0)
                {
                    songInfo.NotifyUploadState(EUploadState.EStateSucess, 100f);
                }
                else
                {
                    songInfo.NotifyUploadState(EUploadState.EStateFailed, 0f);
                }
            }
            
        }
        return true;
    }

    /// <summary>
    /// 发送文件上传完成校验
    /// </summary>
    /// <param name="songInfo">已上传的本地歌曲</param>
    public void ReqCheckComplete(LocalSongInfo songInfo)
    {
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_MEDIA_CHECK_COMPLETE);
        body.stMediaCheckComplete.ullFileGID = songInfo.SongGID;
        body.stMediaCheckComplete.iSongResID = (int)songInfo.SongId;
        body.stMediaCheckComplete.iGrade = songInfo.nGrade;
        body.stMediaCheckComplete.iScore = songInfo.nScore;

        if (songInfo.FriendGIDList != null)
        {
            // At most two partners are sent: a list of three puts the first two in PartnerGID and
            // sets iPartnerNum to 2.
            int numPartners = Math.Min(songInfo.FriendGIDList.Length, 2);
            for (int i = 0; i < numPartners; i++)
            {
                body.stMediaCheckComplete.PartnerGID[i] = songInfo.FriendGIDList[i];
            }
            body.stMediaCheckComplete.iPartnerNum = numPartners;
        }
        else
        {
            body.stMediaCheckComplete.iPartnerNum = 0;
        }
        // This request goes through NetSys.SendMsg, not the guaranteed path the other requests
        // use, and the wait coroutine starts right after to catch the reply.
        NetSys.SendMsg(body, csprotoMacros.CS_REQ_MEDIA_CHECK_COMPLETE);
        StartCoroutine(WaitingForCheckCompleteCo(songInfo));
    }

    /// <summary>
    /// 发送请求文件上传信息
    /// </summary>
    //Request  51001
    //Response 51002
    public void ReqMediaUploadInfo(uint SongId,int ip, int fileSize, byte[] fileSha, byte[] fileMd5,
        ulong[] PartnerGIDs,LocalSongInfo localSongInfo)
    {
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_MEDIA_UPLOAD_INFO);
        // The file type is fixed to "mp3"; SHA and MD5 are copied whole, so each must fit its
        // target array.
        string fileType = "mp3";
        byte[] fileTypeBytes = System.Text.Encoding.UTF8.GetBytes(fileType);
        Array.Copy(fileTypeBytes, body.stMediaGetUploadInfo.szFileType, fileTypeBytes.Length);

        body.stMediaGetUploadInfo.iUserIP = ip;
        body.stMediaGetUploadInfo.iFileSize = fileSize;
        Array.Copy(fileSha, body.stMediaGetUploadInfo.szFileSha, fileSha.Length);

        Array.Copy(fileMd5, body.stMediaGetUploadInfo.szFileMd5, fileMd5.Length);

        // When the reply arrives with iResult 0, the song gets its GID and NotifyUploadInfo
        // receives the upload server name, port and check key. A non-zero iResult reports
        // EStateFailed, and a failed send reports nothing.
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_MEDIA_UPLOAD_INFO, body, csprotoMacros.CS_RES_MEDIA_UPLOAD_INFO,
        (success, netEvt) =>
        {
            if (success)
            {
                CSMsgResponse recvMsg = netEvt.GetParam1() as CSMsgResponse;
                if (null != recvMsg.stBody.stMediaGetUploadInfo)
                {
                    CSResMediaUploadInfo resMsg = recvMsg.stBody.stMediaGetUploadInfo;
                    if (resMsg.iResult == 0)
                    {
                        string ip0Str = CUtility.TdrBytesToString(resMsg.stResInfo.stUploadInfo.szServerName);
                        int port0 = resMsg.stResInfo.stUploadInfo.iPort;
                        localSongInfo.SongGID = resMsg.stResInfo.stUploadInfo.ullFileGID;
                        localSongInfo.NotifyUploadInfo(ip0Str, port0, resMsg.stResInfo.stUploadInfo.szCheckKey);
                    }
                    else
                    {
                        if (localSongInfo != null)
                            localSongInfo.NotifyUploadState(EUploadState.EStateFailed, 0f);
                    }

                    
                }
            }
         }
         );
    }

    /// <summary>
    /// 发送请求文件下载信息
    /// </summary>
    //Request  51003
    //Response 51004
    public void ReqMediaDownLoad(ulong uSongGid,byte[] FileId, int userIp, int platform, DownloadDelegate downloadCallback)
    {
        m_OnDownloadCallBack = downloadCallback;
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_MEDIA_DOWNLOAD_INFO);
        Array.Copy(FileId, body.stMediaGetDownloadInfo.szFileID, FileId.Length);
        body.stMediaGetDownloadInfo.iUserIP = userIp;
        body.stMediaGetDownloadInfo.iPlatform = platform;
        body.stMediaGetDownloadInfo.ullFileGID = uSongGid;
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_MEDIA_DOWNLOAD_INFO, body, csprotoMacros.CS_RES_MEDIA_DOWNLOAD_INFO,
            (success, netEvt) =>
            {
                // The callback runs for every reply, successful or not; a failure passes false and
                // an empty string.
                string StrDownload = string.Empty;
                bool bResult = false;
                if(success)
                {
                    CSMsgResponse recvMsg = netEvt.GetParam1() as CSMsgResponse;
                    CSResMediaDownloadInfo resMsg = recvMsg.stBody.stMediaGetDownloadInfo;

                    if (null != resMsg && resMsg.iResult == 0)
                    {
                        string strUrl = CUtility.TdrBytesToString(resMsg.stResInfo.stDownloadInfo.szUrl);
                        string strFileName = CUtility.TdrBytesToString(resMsg.stResInfo.stDownloadInfo.szFileName);
                        string strVKey = CUtility.TdrBytesToString(resMsg.stResInfo.stDownloadInfo.szFileVKey);
                        string strSha = CUtility.TdrBytesToString(resMsg.stResInfo.stDownloadInfo.szFileSha);
                        // The pieces are joined directly: URL "U/", name "a.mp3", vkey "K" and sha
                        // "S" give "U/a.mp3?vkey=K&sha=S".
                        StrDownload = string.Concat(strUrl, strFileName, "?vkey=" + strVKey, "&sha=" + strSha);
                        bResult = true;
                        Debug.Log("strDownLoad=" + StrDownload);
                    }
                    else
                    {
                        Debug.LogError(resMsg != null ? resMsg.iResult.ToString() : "no download info");
                    }
                }
                if (m_OnDownloadCallBack != null)
                {
                    m_OnDownloadCallBack(bResult, StrDownload, uSongGid);
                }
            });
        Debug.Log("ReqMediaDownLoad");
    }

    /// <summary>
    /// 发送请求删除文件
    /// </summary>
    //Request  51007
    //Response 51008
    public void ReqDelFile(ulong ufileGId)
    {
        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_MEDIA_DEL_FILE);
        body.stMediaDelFile.ullFileGID = ufileGId;

        // A reply calls the delete callback with true when bResult is 0, along with the GID the
        // server returned; a failed send calls nothing.
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_MEDIA_DEL_FILE,body, csprotoMacros.CS_RES_MEDIA_DEL_FILE,
            (sucess, netEvt) =>
            {
                if (sucess)
                {
                    CSMsgResponse recvMsg = netEvt.GetParam1() as CSMsgResponse;
                    CSResDelFile ResDelFile = recvMsg.stBody.stMediaDelFile;
                    if(ResDelFile != null && m_OnDeleteCallBack != null)
                    {
                        m_OnDeleteCallBack(ResDelFile.bResult == 0, ResDelFile.ullFileGID);
                    }
                }
			});
    }
    /// <summary>
    /// 删除指定文件
    /// </summary>
    /// <param name="ullGID">具体的文件ID</param>
    public void DeleteFile(ulong ullGID, DeleteDelegate deleteCallBack)
    {
        // Stores the callback that ReqDelFile's reply handler reads.
        m_OnDeleteCallBack = deleteCallBack;
        ReqDelFile(ullGID);
    }

    /// <summary>
    /// Runs every frame, advancing each task and removing finished ones.
    /// </summary>
    public override void SysUpdate()
    {
        UpdateDownloadList();
        UpdateUploadList();
    }

    /// <summary>
    /// Destroying the system stops and clears both lists, downloads first.
    /// </summary>
    void OnDestroy()
    {
        StopAllDownloadTask();
        StopAllUploadTask();
    }

    public void AddDownloadTask(WebSongInfo fileInfo)
    {
        if (mDownloadFileList != null)
        {
            mDownloadFileList.Add(fileInfo);
        }
    }

    public void UpdateDownloadList()
    {
        // Walking backwards lets a finished task be removed without skipping the next one.
        for (int i = mDownloadFileList.Count - 1; i >= 0; i--)
        {
            WebSongInfo tmpFileInfo = mDownloadFileList[i];
            tmpFileInfo.Update();
            if (tmpFileInfo.IsDownloading == false)
            {
                mDownloadFileList.Remove(tmpFileInfo);
            }
        }
    }

    public void StopAllDownloadTask()
    {
        foreach (var webFileInfo in mDownloadFileList)
        {
            webFileInfo.StopDownload();
        }
        // Tasks are stopped first and then forgotten, so they are not updated again.
        mDownloadFileList.Clear();
    }

    public void AddUploadTask(LocalSongInfo fileInfo)
    {
        if (m_UploadTaskList != null)
        {
            m_UploadTaskList.Add(fileInfo);
        }
    }

    public void UpdateUploadList()
    {
        for (int i = m_UploadTaskList.Count - 1; i >= 0; i--)
        {
            LocalSongInfo tmpFileInfo = m_UploadTaskList[i];
            tmpFileInfo.Update();
            if (tmpFileInfo.IsUploading == false)
            {
                m_UploadTaskList.Remove(tmpFileInfo);
            }
        }
    }

    public void StopAllUploadTask()
    {
        foreach (var uploadTask in m_UploadTaskList)
        {
            uploadTask.StopUpload(false);
        }
        // Uploads are stopped with false, as on a game pause, before the list is emptied.
        m_UploadTaskList.Clear();
    }
}
