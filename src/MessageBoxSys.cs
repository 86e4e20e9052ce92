/*
 * Shows general message boxes through one persistent prefab, keeping requests in a list used as a
 * stack. Every Show call pushes a record with a new sequence number, displays it at once and
 * returns the number. Clicking a button pops the top box, redisplays the next one after 0.3
 * seconds, and then reports the button through CallBackCur. HideMsgBox(seq) removes a box from
 * code and reports Close with the code flag set. The OK-only layout uses a separate Sure button,
 * and there is no timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageBoxSys : CGameSystem
{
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

    public const string cUIPerfabPath = "UI/MessageBox/MessageBox";
    MessageBoxController mUICtrl;
    GameObject root;
    DMsgBoxCallback mCallBack;
    /// <summary>
    /// The last element is the box on screen, and those beneath wait to be redisplayed.
    /// </summary>
    List<CMsgBoxInfo> mStack = new List<CMsgBoxInfo>();
    /// <summary>
    /// Sequence number of the displayed box, or -1 when none is displayed.
    /// </summary>
    int mCurSeq = -1;
    /// <summary>
    /// Static counter. AddSeq hands out its current value and then increments it, starting at 0.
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
    /// Sure is wired to the same handler as OK, so both report Yes. Handlers are attached only
    /// after one frame's yield.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
        GameObject prefab = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
        root = GameObject.Instantiate(prefab) as GameObject;
        GameObject.DontDestroyOnLoad(root);
        mUICtrl = root.GetComponentInChildren<MessageBoxController>();
        root.SetActive(false);

        yield return null;

        EventDelegate.Add(mUICtrl.button_OK.onClick, OnClickYes);
        EventDelegate.Add(mUICtrl.button_Cancel.onClick, OnClickNo);
        EventDelegate.Add(mUICtrl.button_Sure.onClick, OnClickYes);
        mUICtrl.eventListener_Button_Close.onClick = OnClose;
    }

    /// <summary>
    /// Returns false, or -1 from getDepth, when the root or its UIPanel is missing.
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
        if (null != mUICtrl)
        {
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }
    }

    public void HideMsgBox(int seq)
    {
        // An empty stack or an unknown sequence number does nothing.
        if (mStack.Count == 0)
        {
            return;
        }

        // After the pop, mCallBack still holds the removed box's callback, because the next box is
        // redisplayed only after the delay. CallBackCur therefore reports Close to the right
        // caller.
        if (mStack[mStack.Count - 1].mSeq == seq)
        {
            HideMsgBox();
            CallBackCur(EMsgBoxBtnType.Close, true);
        }
        else
        {
            int idx = mStack.FindIndex((CMsgBoxInfo info) =>
            {
                return info.mSeq == seq;
            });
            if (idx >= 0 && idx < mStack.Count)
            {
                // The callback comes from the record itself, because mCallBack belongs to the box
                // on screen.
                DMsgBoxCallback cb = mStack[idx].mCallback;
                mStack.RemoveAt(idx);
                Log(ELogLevel.Verbose, ELogTag.MsgBox, "Remove " + idx);
                if (cb != null)
                {
                    cb(EMsgBoxBtnType.Close, true);
                }
            }
        }
    }

    /// <summary>
    /// Example: stack [2, 7] showing 7 becomes [2], and box 2 reappears after 0.3 seconds. On an
    /// empty stack or a mismatch, the UI hides but the stack is left as is.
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
    /// Uses whatever is on top when the delay ends.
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
    /// The OK type shows only Sure. The two other handled types show OK and Cancel, and only
    /// OKCancelClose adds the close button. Other types keep the previous layout.
    /// </summary>
    void Show(CMsgBoxInfo info)
    {
        Log(ELogLevel.Verbose, ELogTag.MsgBox, string.Format("Show {0}, {1}", info.mSeq, info.mContentTxt));
        mCurSeq = info.mSeq;
        if (mUICtrl == null)
        {
            return;
        }
        if (info.mType == EMsgBoxType.OK)
        {
            mUICtrl.button_Cancel.gameObject.SetActive(false);
            mUICtrl.button_OK.gameObject.SetActive(false);
            mUICtrl.button_Sure.gameObject.SetActive(true);
            NGUITools.SetActive(mUICtrl.goClose, false);
        }
        else if (info.mType == EMsgBoxType.OKCancel)
        {
            mUICtrl.button_Cancel.gameObject.SetActive(true);
            mUICtrl.button_OK.gameObject.SetActive(true);
            mUICtrl.button_Sure.gameObject.SetActive(false);
            NGUITools.SetActive(mUICtrl.goClose, false);
        }
        else if (info.mType == EMsgBoxType.OKCancelClose)
        {
            mUICtrl.button_Cancel.gameObject.SetActive(true);
            mUICtrl.button_OK.gameObject.SetActive(true);
            mUICtrl.button_Sure.gameObject.SetActive(false);
            NGUITools.SetActive(mUICtrl.goClose, true);
        }
        mUICtrl.label_OK.text = info.mOKTxt;
        mUICtrl.label_Cancle.text = info.mCancelTxt;
        mUICtrl.label_Content.text = info.mContentTxt;
        mUICtrl.label_Title.text = info.mTitleTxt;
        mCallBack = info.mCallback;
        mUICtrl.Show();
    }

    /// <summary>
    /// The callback is optional here, since CallBackCur skips a null one.
    /// </summary>
    public int ShowOK(string title, string content, DMsgBoxCallback callback = null)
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
    /// The box is popped before the callback, so a box the callback opens is pushed and shown on
    /// top of the remaining ones.
    /// </summary>
    void OnClickYes()
    {
        HideMsgBox();
        CallBackCur(EMsgBoxBtnType.Yes, false);
    }

    /// <summary>
    /// mCallBack is cleared before invoking. That way a box the callback opens keeps its own
    /// callback, and a repeated call reports nothing.
    /// </summary>
    void CallBackCur(EMsgBoxBtnType type, bool hideByCode)
    {
        DMsgBoxCallback cb = mCallBack;
        mCallBack = null;
        if (cb != null)
        {
            cb(type, hideByCode);
            Log(ELogLevel.Verbose, ELogTag.MsgBox, string.Format("CallBack {0} {1}", type, hideByCode));
        }
    }

    void OnClickNo()
    {
        HideMsgBox();
        CallBackCur(EMsgBoxBtnType.No, false);
    }

    /// <summary>
    /// Reports Close with hideByCode false, unlike the true flag sent by HideMsgBox(seq).
    /// </summary>
    void OnClose(GameObject go)
    {
        HideMsgBox();
        CallBackCur(EMsgBoxBtnType.Close, false);
    }
}
