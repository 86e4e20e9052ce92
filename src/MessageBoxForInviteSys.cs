/*
 * Shows invite message boxes through one prefab instance, keeping every request in a list used as
 * a stack. Each Show call pushes a record with a new sequence number, displays it at once and
 * returns that number for HideMsgBox(seq). Popping the top box hides the UI and, after 0.3
 * seconds, redisplays the box beneath. OK clears the whole stack, while No and Close pop only the
 * top. Each displayed box gets a 30-second countdown, shown on a label, that triggers No when it
 * runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxForInviteSys : CGameSystem
{
    /// <summary>
    /// One queued box: its sequence number, button layout, captions and callback.
    /// </summary>
    private class CMsgBoxInfo
    {
        public int mSeq;
        public EMsgBoxType mType;
        public string mOKTxt;
        public string mCancelTxt;
        public string mContentTxt;
        public string mTitleTxt;
        public DMsgBoxCallback mCallback;
    }

    public const string cUIPerfabPath = "UI/MessageBox/MessageBoxForInvite";
    MessageBoxForInviteController mUICtrl;
    GameObject root;
    DMsgBoxCallback mCallBack;
    /// <summary>
    /// The last element is the box on screen. Boxes beneath it wait to be shown again.
    /// </summary>
    List<CMsgBoxInfo> mStack = new List<CMsgBoxInfo>();
    /// <summary>
    /// Sequence number of the displayed box, or -1 when none is displayed.
    /// </summary>
    int mCurSeq = -1;
    /// <summary>
    /// Seconds left on the visible box's countdown. Show resets it to 30.
    /// </summary>
    private float mTime = 30f; 

    /// <summary>
    /// Static, so numbering continues across instances. AddSeq returns the value before
    /// incrementing, so the first box gets 0.
    /// </summary>
    static int mSeq = 0;

    public override bool SysEnter()
    {
        return true;
    }

    public bool IsShow()
    {
        if (null != mUICtrl)
        {
            return mUICtrl.gameObject.activeInHierarchy;
        }
        return false;
    }

    /// <summary>
    /// The prefab persists across scene loads and starts hidden. Button handlers are attached only
    /// after one frame's yield. Until mUICtrl is set, Show records mCurSeq but displays nothing.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
        GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        root = GameObject.Instantiate(prefab) as GameObject;
        GameObject.DontDestroyOnLoad(root);
        mUICtrl = root.GetComponentInChildren<MessageBoxForInviteController>();
        root.SetActive(false);

        yield return null;

        EventDelegate.Add(mUICtrl.button_OK.onClick, OnClickYes);
        EventDelegate.Add(mUICtrl.button_Cancel.onClick, OnClickNo);
        mUICtrl.eventListener_Button_Close.onClick = OnClose;
    }

    /// <summary>
    /// Returns false when the root or its UIPanel is missing. getDepth reports -1 in the same
    /// cases.
    /// </summary>
    public bool setDepth(int depth)
    {
        if (root == null) return false;
        var fp = root.GetComponent<UIPanel>();
        if (fp == null) return false;
        fp.depth = depth;

        return true;
    }

    public int getDepth()
    {
        if (root == null) return -1;
        var fp = root.GetComponent<UIPanel>();
        if (fp == null) return -1;

        return fp.depth;
    }

    public override void SysLeave()
    {
        // After this, IsShow returns false and SysUpdate stops counting.
        if (null != mUICtrl)
        {
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }
    }

    public void HideMsgBox(int seq)
    {
        // An unknown sequence number is ignored.
        if (mStack.Count == 0)
        {
            return;
        }

        // Hiding the top box goes through the full hide path, so the next box reappears. A box
        // lower down is removed silently, with no callback.
        if (mStack[mStack.Count - 1].mSeq == seq)
        {
            HideMsgBox();
        }
        else
        {
            int idx = mStack.FindIndex((CMsgBoxInfo info) =>
            {
                return info.mSeq == seq;
            });
            if (idx >= 0 && idx < mStack.Count)
            {
                mStack.RemoveAt(idx);
                Log(ELogLevel.Verbose, ELogTag.MsgBox, "Remove " + idx);
            }
        }
    }

    /// <summary>
    /// The UI is hidden before any check. The stack is cleared only when its top matches mCurSeq;
    /// on a mismatch the error is logged and the stack stays.
    /// </summary>
    void HideAllMsgBox()
    {
        mUICtrl.Hide();
        if (mStack.Count == 0)
        {
            Log(ELogLevel.Error, ELogTag.MsgBox, "HideMsgBox Stack Count == 0");
            return;
        }
        if (mStack[mStack.Count - 1].mSeq != mCurSeq)
        {
            Log(
                ELogLevel.Error,
                ELogTag.MsgBox,
                string.Format("HideMsgBox Stack Peek Seq != CurSeq, {0} {1}", mStack[mStack.Count - 1].mSeq, mCurSeq));
            return;
        }
        mStack.Clear();
        mCurSeq = -1;
    }

    /// <summary>
    /// Example: stack [3, 5] showing 5 becomes [3], mCurSeq becomes -1, and after 0.3 seconds box 3
    /// reappears with a fresh 30-second timer. On an empty stack or a mismatch, the UI still hides
    /// but nothing is removed.
    /// </summary>
    void HideMsgBox()
    {
        mUICtrl.Hide();
        if (mStack.Count == 0)
        {
            Log(ELogLevel.Error, ELogTag.MsgBox, "HideMsgBox Stack Count == 0");
            return;
        }
        if (mStack[mStack.Count - 1].mSeq != mCurSeq)
        {
            Log(
                ELogLevel.Error,
                ELogTag.MsgBox,
                string.Format("HideMsgBox Stack Peek Seq != CurSeq, {0} {1}", mStack[mStack.Count - 1].mSeq, mCurSeq));
            return;
        }
        mStack.RemoveAt(mStack.Count - 1);
        mCurSeq = -1;
        if (mStack.Count > 0)
        {
            StartCoroutine(ShowNextCo());
        }
    }

    /// <summary>
    /// Reads the top of the stack when the delay ends, not when it starts.
    /// </summary>
    IEnumerator ShowNextCo()
    {
        yield return new WaitForSeconds(0.3f);
        Show(mStack[mStack.Count - 1]);
    }

    int AddSeq()
    {
        return mSeq++;
    }

    /// <summary>
    /// mCurSeq is set before the null check, so the stack stays consistent even without UI. A type
    /// other than the three handled keeps the previous button visibility.
    /// </summary>
    void Show(CMsgBoxInfo info)
    {
        Log(ELogLevel.Verbose, ELogTag.MsgBox, string.Format("Show {0}, {1}", info.mSeq, info.mContentTxt));
        mCurSeq = info.mSeq;
        if (mUICtrl == null)
        {
            return;
        }
        // In this prefab the OK type shows only OK, hiding Cancel and the close button.
        if (info.mType == EMsgBoxType.OK)
        {
            mUICtrl.button_Cancel.gameObject.SetActive(false);
            mUICtrl.button_OK.gameObject.SetActive(true);
            NGUITools.SetActive(mUICtrl.goClose, false);
        }
        else if (info.mType == EMsgBoxType.OKCancel)
        {
            mUICtrl.button_Cancel.gameObject.SetActive(true);
            mUICtrl.button_OK.gameObject.SetActive(true);
            NGUITools.SetActive(mUICtrl.goClose, false);
        }
        else if (info.mType == EMsgBoxType.OKCancelClose)
        {
            mUICtrl.button_Cancel.gameObject.SetActive(true);
            mUICtrl.button_OK.gameObject.SetActive(true);
            NGUITools.SetActive(mUICtrl.goClose, true);
        }
        mUICtrl.label_OK.text = info.mOKTxt;
        mUICtrl.label_Cancle.text = info.mCancelTxt;
        mUICtrl.label_Content.text = info.mContentTxt;
        mUICtrl.label_Title.text = info.mTitleTxt;
        mCallBack = info.mCallback;
        mUICtrl.Show();
        // Every display, including a redisplay after a pop, restarts the countdown.
        mTime = 30f; 
    }

    /// <summary>
    /// The new box displays immediately over any earlier box, which stays on the stack beneath it.
    /// </summary>
    public int ShowOK(string title, string content, DMsgBoxCallback callback)
    {
        CMsgBoxInfo info = new CMsgBoxInfo();
        info.mSeq = AddSeq();
        info.mTitleTxt = title;
        info.mContentTxt = content;
        info.mOKTxt = "确定";
        info.mCancelTxt = string.Empty;
        info.mType = EMsgBoxType.OK;
        info.mCallback = callback;
        mStack.Add(info);
        Show(info);
        return info.mSeq;
    }

    public int Show(string title, string content, DMsgBoxCallback callback)
    {
        CMsgBoxInfo info = new CMsgBoxInfo();
        info.mSeq = AddSeq();
        info.mTitleTxt = title;
        info.mContentTxt = content;
        info.mOKTxt = "确定";
        info.mCancelTxt = "取消";
        info.mType = EMsgBoxType.OKCancel;
        info.mCallback = callback;
        mStack.Add(info);
        Show(info);
        return info.mSeq;
    }

    public int Show(string title, string content, string okCaption, string cancleCaption, DMsgBoxCallback callback)
    {
        CMsgBoxInfo info = new CMsgBoxInfo();
        info.mSeq = AddSeq();
        info.mTitleTxt = title;
        info.mContentTxt = content;
        info.mOKTxt = okCaption;
        info.mCancelTxt = cancleCaption;
        info.mType = EMsgBoxType.OKCancelClose;
        info.mCallback = callback;
        mStack.Add(info);
        Show(info);
        return info.mSeq;
    }

    public int Show(EMsgBoxType type, string title, string content, string okCaption, string cancleCaption, DMsgBoxCallback callback)
    {
        CMsgBoxInfo info = new CMsgBoxInfo();
        info.mSeq = AddSeq();
        info.mTitleTxt = title;
        info.mContentTxt = content;
        info.mOKTxt = okCaption;
        info.mCancelTxt = cancleCaption;
        info.mType = type;
        info.mCallback = callback;
        mStack.Add(info);
        Show(info);
        return info.mSeq;
    }

    /// <summary>
    /// The callback runs after hiding, so a box it opens stays. OK closes every queued box, while No
    /// and Close remove only the top.
    /// </summary>
    void OnClickYes()
    {
        // Clearing mCallBack before hiding means a second click can't invoke the same callback
        // again.
        DMsgBoxCallback cb = mCallBack;
        mCallBack = null;
        HideAllMsgBox();
        if (cb != null)
        {
            cb(EMsgBoxBtnType.Yes, false);
            Log(ELogLevel.Verbose, ELogTag.MsgBox, "CallBack Yes");
        }
    }

    void OnClickNo()
    {
        DMsgBoxCallback cb = mCallBack;
        mCallBack = null;
        HideMsgBox();
        if (cb != null)
        {
            cb(EMsgBoxBtnType.No, false);
            Log(ELogLevel.Verbose, ELogTag.MsgBox, "CallBack No");
        }
    }

    /// <summary>
    /// Reports No like the Cancel button, but the second argument is true so callers can tell the
    /// close button apart.
    /// </summary>
    void OnClose(GameObject go)
    {
        DMsgBoxCallback cb = mCallBack;
        mCallBack = null;
        HideMsgBox();
        if (cb != null)
        {
            cb(EMsgBoxBtnType.No, true);
            Log(ELogLevel.Verbose, ELogTag.MsgBox, "CallBack No");
        }
    }

    public override void SysUpdate()
    {
        // The timer runs only while the box is visible. When it reaches zero, OnClickNo pops the
        // box and reports No. The label shows whole seconds truncated, so 12.7 displays as 12.
        if (IsShow())
        {
            mTime -= Time.deltaTime;
            if (mTime <= 0)
            {
                OnClickNo();
            }
            mUICtrl.labelTime.text = ((int)mTime).ToString();
        }
    }
}
