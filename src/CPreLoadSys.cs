/*
 * Runs a start-up game state that downloads resources listed in a local diff file before handing
 * control to the Login state. SysEnter calls NeedPreLoadByVerListDiff to split the file's lines
 * into forced and optional lists with byte totals. It then either jumps straight to Login or
 * starts the PreLoadByDiffCo coroutine. The coroutine fetches forced entries in groups of four,
 * retrying a group until it succeeds. It may then offer the optional entries on a local-network
 * connection. Afterwards it rewrites the diff file with only the entries that were not downloaded,
 * so the next start sees the shorter list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class CPreLoadSys : CGameSystem
{
    /// <summary>
    /// Resources path of the prefab instantiated for the progress screen; the coroutine reads a
    /// PreLoadingUICtrl component from it straight away.
    /// </summary>
    private const string cUIPrefabPath = "UI/PreLoad/PreLoading";

    /// <summary>
    /// Progress screen created by PreLoadByDiffCo and destroyed in SysLeave.
    /// </summary>
    private PreLoadingUICtrl mUICtrl;
    /// <summary>
    /// Optional entries (preload type 1), with their byte total in mUnForceSize; filled by SysEnter
    /// and replaced in place as they download.
    /// </summary>
    List<SVerData> mUnForce;
    /// <summary>
    /// Forced entries (preload type 2), with their byte total in mForceSize; these are downloaded
    /// before Login is reached.
    /// </summary>
    List<SVerData> mForce;
    uint mUnForceSize;
    uint mForceSize;
    
    public override bool SysEnter()
    {
        // Fills the four fields from the diff file; a 0 result, from a missing file or from no
        // type 1 or 2 lines, skips the download screen entirely.
        byte needPreLoad = NeedPreLoadByVerListDiff(out mUnForce, out mForce, out mUnForceSize, out mForceSize);
        if (needPreLoad == 0)
        {
            CGameRoot.SwitchToState(EStateType.Login);
            return false;
        }
        // Both paths return false; the coroutine switches to Login itself when it finishes.
        StartCoroutine(PreLoadByDiffCo());

        return false;
    }
    private System.Collections.IEnumerator PreLoadByDiffCo()
    {
        GameObject uiObj = GameObject.Instantiate(Resources.Load(cUIPrefabPath)) as GameObject;
        mUICtrl = uiObj.GetComponent<PreLoadingUICtrl>();
        // The bars stay hidden until one of the two download phases starts.
        mUICtrl.proRoot.gameObject.SetActive(false);
        //have to load Preload res
        if (mForce.Count > 0)
        {
            mUICtrl.proRoot.gameObject.SetActive(true);
            mUICtrl.downLabel.text = "正在下载必要资源，请稍后";
            mUICtrl.progress.fillAmount = 0;
            mUICtrl.proLabel.text = "0%";
            mUICtrl.proLabelCur.text = string.Empty;
            mUICtrl.progressCur.fillAmount = 0;

            int doneCnt = 0;
            int totolCnt = mForce.Count;
            uint downLoadSize = 0;
            //each download 4 files
            int groupCnt = 4;
            int groupStartIdx = 0;
            bool selected;
            // Entries are taken in slices of groupCnt; with 10 entries the groups cover indices
            // 0-3, 4-7 and 8-9, the last one clamped by maxIdx.
            while (groupStartIdx < totolCnt)
            {
                bool haveError;
                CLoadReqList loadReqList;
                // A group is rebuilt and re-requested from scratch until one pass finishes with no
                // request reporting an error.
                do
                {
                    haveError = false;
                    loadReqList = new CLoadReqList();
                    int maxIdx = Mathf.Min(mForce.Count, groupStartIdx + groupCnt);
                    uint curTotalSize = 0;
                    for (int i = groupStartIdx; i < maxIdx; ++i)
                    {
                        CLoadReq loadReq = CLoadReq.ForInternal(mForce[i].mLoadType, ResourceSys.GetPathFromUrlFullPath(mForce[i].mLoadType, mForce[i].mPath));
                        loadReq.mIsPreLoad = true;
                        // curTotalSize is the byte size of this group alone and drives the lower
                        // per-group bar.
                        curTotalSize += loadReq.mFileSize;
                        if (loadReq != null) loadReqList.AddLoadRequest(loadReq);
                    }
                    ResourceSys.AddLoadRequestList(loadReqList);
                    int loadDoneCnt = 0;
                    // Polls once per frame until every request in the group is done.
                    while (!loadReqList.AllDone)
                    {
                        uint downCurSize = 0;
                        for (int i = 0; i < loadReqList.mList.Count; ++i)
                        {
                            var loadReq = loadReqList.mList[i];
                            // A finished request counts fully; an unfinished one counts its share,
                            // e.g. 2000 bytes at progress 0.5 adds 1000.
                            downCurSize += loadReq.IsDone ? loadReq.mFileSize : (uint)(loadReq.mFileSize * loadReq.mProgress);
                        }
                        mUICtrl.progressCur.fillAmount = (float)downCurSize / curTotalSize;
                        mUICtrl.proLabelCur.text = string.Format("{0}/{1}", GetFileSizeStr(downCurSize), GetFileSizeStr(curTotalSize));

                        if (loadReqList.mDoneCnt > loadDoneCnt)
                        {
                            // The overall bar only counts whole groups finished earlier, because
                            // downLoadSize grows after the group ends. The bar moves in steps. If
                            // mForceSize is 0, the divisor is taken as 1.
                            mUICtrl.proLabel.text = string.Format("{0}%", downLoadSize * 100 / Math.Max(mForceSize, 1U));
                            mUICtrl.progress.fillAmount = (float)downLoadSize / mForceSize;
                            loadDoneCnt = loadReqList.mDoneCnt;
                        }
                        yield return null;
                    }
                    //store downloaded res in path, update PreLoadDiffFile
                    for (int i = 0; i < loadReqList.mList.Count; ++i)
                    {
                        // Requests were added in entry order, so request i maps back to entry
                        // groupStartIdx + i.
                        int idx = groupStartIdx + i;
                        if (loadReqList.mList[i].HaveError)
                        {
                            haveError = true;
                            // The scan stops at the first failed request, so later entries in the
                            // group keep their old version.
                            break;
                        }
                        else
                        {
                            // Replacing the entry with version 1 marks it downloaded, so the diff
                            // file rewrite below leaves it out.
                            mForce[idx] = new SVerData(mForce[idx].mPath, (ushort)1, mForce[idx].mPreLoadType, mForce[idx].mFileSize, mForce[idx].mLoadType);
                            downLoadSize += mForce[idx].mFileSize;
                        }
                    }
                    loadReqList.Release();
                    if (haveError)
                    {
                        selected = false;
                        // The OK callback sets selected, and the loop below waits frame by frame
                        // for it before the do-while retries the same group.
                        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "下载资源异常，请您检查网络并重试", (btnType, hideByCode) => { selected = true; });
                        while (!selected)
                            yield return null;
                    }
                    else
                    {
                        doneCnt += maxIdx - groupStartIdx;
                        // After a clean group the overall bar catches up with the bytes just
                        // added.
                        mUICtrl.proLabel.text = string.Format("{0}%", downLoadSize * 100 / Math.Max(mForceSize, 1U));
                        mUICtrl.progress.fillAmount = (float)downLoadSize / mForceSize;
                    }
                    yield return null;
                }while (haveError);

                groupStartIdx += groupCnt;
            }
        }
        // The optional offer appears only when there were no forced entries and Unity reports a
        // local-area connection such as WiFi or cable rather than carrier data.
        if (mUnForce.Count > 0 && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork && mForce.Count == 0)
        {
            mUICtrl.proRoot.gameObject.SetActive(false);
            //msgbox to show downloading unForce reses
            bool select = false;
            bool doPreLoad = false;
            // The dialog shows the optional total through GetFileSizeStr; any button other than
            // Yes skips the download.
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", string.Format("检测到有新的预下载数据(大小{0})，可提前下载以节省网络流量，是否继续？", GetFileSizeStr(mUnForceSize)), (btnType, hideByCode) =>
            {
                select = true;
                doPreLoad = btnType == EMsgBoxBtnType.Yes;
            });
            while (!select) yield return null;
            if (doPreLoad)
            {
                mUICtrl.proRoot.gameObject.SetActive(true);
                mUICtrl.proLabel.text = "0%";
                mUICtrl.downLabel.text = "正在预下载资源，下载完成后游戏体验更顺畅，请稍后";
                mUICtrl.progress.fillAmount = 0;
                mUICtrl.proLabelCur.text = string.Empty;
                mUICtrl.progressCur.fillAmount = 0;

                int doneCnt = 0;
                int totolCnt = mUnForce.Count;
                uint downLoadSize = 0;
                int groupCnt = 4;
                int groupStartIdx = 0;
                // Each optional group is tried once with no retry, so entries that do not finish
                // keep version 0 and stay in the file for a later start.
                while (groupStartIdx < totolCnt)
                {
                    var loadReqList = new CLoadReqList();
                    int maxIdx = Mathf.Min(mUnForce.Count, groupStartIdx + groupCnt);
                    uint curTotalSize = 0;
                    for (int i = groupStartIdx; i < maxIdx; ++i)
                    {
                        CLoadReq loadReq = CLoadReq.ForInternal(mUnForce[i].mLoadType, ResourceSys.GetPathFromUrlFullPath(mUnForce[i].mLoadType, mUnForce[i].mPath));
                        loadReq.mIsPreLoad = true;
                        curTotalSize += loadReq.mFileSize;
                        if (loadReq != null) loadReqList.AddLoadRequest(loadReq);
                    }
                    ResourceSys.AddLoadRequestList(loadReqList);
                    int loadDoneCnt = 0;
                    while (!loadReqList.AllDone)
                    {
                        uint downCurSize = 0;
                        for (int i = 0; i < loadReqList.mList.Count; ++i)
                        {
                            var loadReq = loadReqList.mList[i];
                            downCurSize += loadReq.IsDone ? loadReq.mFileSize : (uint)(loadReq.mFileSize * loadReq.mProgress);
                        }
                        mUICtrl.progressCur.fillAmount = (float)downCurSize / curTotalSize;
                        mUICtrl.proLabelCur.text = string.Format("{0}/{1}", GetFileSizeStr(downCurSize), GetFileSizeStr(curTotalSize));

                        if (loadDoneCnt < loadReqList.mDoneCnt)
                        {
                            mUICtrl.proLabel.text = string.Format("{0}%", downLoadSize * 100 / Math.Max(mUnForceSize, 1U));
                            mUICtrl.progress.fillAmount = (float)downLoadSize / mUnForceSize;
                            loadDoneCnt = loadReqList.mDoneCnt;
                        }
                        yield return null;
                    }
                    //store downloaded res in path, update PreLoadDiffFile
                    for (int i = 0; i < loadReqList.mList.Count; ++i)
                    {
                        int idx = groupStartIdx + i;
                        // Only requests reporting IsDone get version 1 and add their size to
                        // downLoadSize.
                        if (loadReqList.mList[i].IsDone)
                        {
                            mUnForce[idx] = new SVerData(mUnForce[idx].mPath, (ushort)1, mUnForce[idx].mPreLoadType, mUnForce[idx].mFileSize, mUnForce[idx].mLoadType);

                            downLoadSize += mUnForce[idx].mFileSize;
                        }
                    }
                    loadReqList.Release();
                    doneCnt += maxIdx - groupStartIdx;

                    // If every optional entry had size 0, the divisor is taken as 1.
                    mUICtrl.proLabel.text = string.Format("{0}%", downLoadSize * 100 / Math.Max(mUnForceSize, 1U));
                    mUICtrl.progress.fillAmount = (float)downLoadSize / mUnForceSize;
                    yield return null;

                    groupStartIdx += groupCnt;
                }
            }
        }
        // FileMode.Create truncates the diff file, which then holds just the version-0 entries of
        // both lists in the star-separated format NeedPreLoadByVerListDiff reads; lines of other
        // preload types are not written back.
        using (FileStream fileStream = new FileStream(CResourceSys.cPreLoadDiffFile, FileMode.Create))
        {
            using (StreamWriter sw = new StreamWriter(fileStream))
            {
                for (int i = 0; i < mForce.Count; ++i)
                {
                    if (mForce[i].mVer == 0)
                    {
                        sw.WriteLine(string.Format("{0}*{1}*{2}*{3}", mForce[i].mPath, mForce[i].mPreLoadType, mForce[i].mFileSize, (byte)mForce[i].mLoadType));
                    }
                }
                for (int i = 0; i < mUnForce.Count; ++i)
                {
                    if (mUnForce[i].mVer == 0)
                    {
                        sw.WriteLine(string.Format("{0}*{1}*{2}*{3}", mUnForce[i].mPath, mUnForce[i].mPreLoadType, mUnForce[i].mFileSize, (byte)mUnForce[i].mLoadType));
                    }
                }
            }
        }
        // Login is reached here whether or not any optional download took place.
        CGameRoot.SwitchToState(EStateType.Login);
    }
    /// <summary>
    /// Reads the diff file line by line as path*preloadType, optionally followed by *fileSize and
    /// *loadType, and sorts each line into the forced or optional list.
    /// </summary>
    public static byte NeedPreLoadByVerListDiff(out List<SVerData> unForce, out List<SVerData> force, out uint unForceSize, out uint forceSize)
    {
        //0:no need preload,1:unForce 2:force(has priority)
        byte needPreLoad = 0;
        unForce = new List<SVerData>();
        force = new List<SVerData>();
        unForceSize = 0;
        forceSize = 0;
        // Without the file the lists stay empty, the sizes stay 0 and the result is 0.
        if (!File.Exists(CResourceSys.cPreLoadDiffFile)) return 0;
        using (FileStream fileStream = new FileStream(CResourceSys.cPreLoadDiffFile, FileMode.Open))
        {
            using (StreamReader sr = new StreamReader(fileStream))
            {
                string tmpStr = sr.ReadLine();
                while (tmpStr != null)
                {
                    var verData = tmpStr.Split('*');
                    SVerData verInfo = new SVerData();
                    verInfo.mPath = verData[0];
                    verInfo.mPreLoadType = byte.Parse(verData[1]);
                    // Size and load type are optional fields; when absent they keep the values
                    // left by new SVerData().
                    if (verData.Length > 2) verInfo.mFileSize = uint.Parse(verData[2]);
                    if (verData.Length > 3) verInfo.mLoadType = (ELoadType)byte.Parse(verData[3]);
                    // Lines with a preload type other than 1 or 2 are skipped and count toward
                    // nothing.
                    if (verInfo.mPreLoadType == 2)
                    {
                        forceSize += verInfo.mFileSize;
                        // Mathf.Max keeps the highest level seen, so a single forced line makes
                        // the result 2 even when optional lines come after it.
                        needPreLoad = (byte)Mathf.Max(2, needPreLoad);
                        force.Add(verInfo);
                    }
                    else if (verInfo.mPreLoadType == 1)
                    {
                        unForceSize += verInfo.mFileSize;
                        needPreLoad = (byte)Mathf.Max(1, needPreLoad);
                        unForce.Add(verInfo);
                    }
                    tmpStr = sr.ReadLine();
                }
            }
        }
        return needPreLoad;
    }

    /// <summary>
    /// Truncates with integer division: 1536 gives "1KB", 5000000 gives "4M", and anything under
    /// 1024 is shown in bytes.
    /// </summary>
    public static string GetFileSizeStr(uint sizeInbytes)
    {
        if (sizeInbytes < 1024U) return string.Format("{0}B", sizeInbytes);
        if (sizeInbytes < 1024U * 1024U) return string.Format("{0}KB", sizeInbytes / 1024U);
        return string.Format("{0}M", sizeInbytes / (1024U * 1024U));
    }
    /// <summary>
    /// Releases the progress screen's texture before destroying its object; the null check covers
    /// the path where SysEnter went straight to Login without creating it.
    /// </summary>
    public override void SysLeave()
    {
        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            GameObject.Destroy(mUICtrl.gameObject);
        }
        mUICtrl = null;
    }
}
