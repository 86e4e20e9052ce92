/*
 * Groups resource requests: each added request also gets OnLoadReqDone as a callback, which counts
 * completions and records any error, and CheckAllDone raises the group's callback the first time
 * the count reaches the number of requests.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A group of requests that is done when every request is done. mHaveError tells whether any of
/// them failed; mCallback is called once, when the last one finishes.
/// </summary>
public class CLoadReqList : IEnumerable<CLoadReq>
{
    public string mName;
    public List<CLoadReq> mList = new List<CLoadReq>();
    public DLoadReqListDoneCallBack mCallback;
    public int mDoneCnt;
    public bool mHaveError;

    private bool mAllDone;

    public CLoadReqList()
    {
    }

    public CLoadReqList(string name)
    {
        mName = name;
    }

    public CLoadReqList(string name, DLoadReqListDoneCallBack callBack)
    {
        mName = name;
        mCallback = callBack;
    }

    public bool AllDone
    {
        get
        {
            return mAllDone;
        }
    }

    public void AddLoadRequest(CLoadReq loadReq)
    {
        mList.Add(loadReq);
        // Add requests before they finish: a request whose LoadDone has already run never calls
        // back, so mDoneCnt would stay below mList.Count.
        loadReq.AddCallBack(OnLoadReqDone);
    }

    void OnLoadReqDone(CLoadReq loadReq)
    {
        ++mDoneCnt;
        if (loadReq.HaveError)
        {
            mHaveError = true;
        }
        CheckAllDone();
    }

    public void CheckAllDone()
    {
        // mAllDone lets the callback fire at most once; with an empty list, a call here fires it
        // at once, since 0 >= 0.
        if (!mAllDone && mDoneCnt >= mList.Count)
        {
            mAllDone = true;
            if (mCallback != null)
            {
                mCallback(this);
            }
        }
    }

    public void Release()
    {
        for (int i = 0; i < mList.Count; ++i)
        {
            mList[i].Release();
        }
    }

    public IEnumerator<CLoadReq> GetEnumerator()
    {
        return mList.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return mList.GetEnumerator();
    }
}
