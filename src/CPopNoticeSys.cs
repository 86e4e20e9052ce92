/*
 * Shows the pop-up notices from CNoticeDataSys one at a time in a single shared UI instance.
 * ShowLoginNotice shows the before-login list and yields until the UI is hidden.
 * ShowMainPageNotice shows the after-login list only when the last successful account login set
 * mCanShowNotice. ShowNextNotice steps through whichever list was loaded last; after the final
 * entry it destroys the UI and raises LoginNoticeOver through FinishNotice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CPopNoticeSys : CGameSystem
{
    /// <summary>
    /// This is the same list object CNoticeDataSys holds, so ShowNextNotice indexes into the live
    /// list.
    /// </summary>
    List<CNoticeDataSys.SysNoticeInfo> mNoticeList;
    int mCurNoticeIndex;
    /// <summary>
    /// True only after a successful login whose CurLoginMsgType is UnlockNewSwitch or RoleChange.
    /// ShowMainPageNotice clears it after showing, so the after-login notice appears once per such
    /// login.
    /// </summary>
    bool mCanShowNotice = false;
    private string strUIPrefab = "UI/NewNotice/PopNoticeUI";

    GameObject mUIObject = null;

    CNewPopNoticeUI mUICtrl = null;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
		{
            new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnAccountLogin),
		};
    }

    private bool OnAccountLogin(IEvent ievent)
    {
        CNetSysEvent evt = ievent as CNetSysEvent;
        if (evt != null)
        {
            csproto.CSMsgResponse rsp = evt.GetParam1() as csproto.CSMsgResponse;
            if (rsp.stBody.stAccLogin.dwResult == (uint)ErrorCode.ERR_SUCCESS)
            {
                CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
                mCanShowNotice = (loginSys.CurLoginMsgType == ELoginMsgType.UnlockNewSwitch ||
                loginSys.CurLoginMsgType == ELoginMsgType.RoleChange);
            }
        }
        return false;
    }

    public void ShowMainPageNotice()
    {
        mCurNoticeIndex = 0;
        CNoticeDataSys ndSys = CNoticeDataSys.Instance;
        mNoticeList = ndSys.GetNoticeList(CNoticeDataSys.cAfterLoginNoticeSceneID);
        if (mCanShowNotice && mNoticeList != null && mNoticeList.Count > 0)
        {
            // The prefab is instantiated only on first use. ShowNextNotice destroys it and nulls
            // both references, so the next show builds a fresh one.
            if (mUIObject == null)
            {
                var go = Resources.Load(strUIPrefab) as GameObject;
                mUIObject = Object.Instantiate(go) as GameObject;
                mUICtrl = mUIObject.GetComponent<CNewPopNoticeUI>();
            }
            CNoticeDataSys.SysNoticeInfo noticeInfo = mNoticeList[mCurNoticeIndex];
            this.InitUICtrl(noticeInfo);
            mCanShowNotice = false;
        }
        else
        {
            // Signals LoginNoticeOver right away when there is nothing to show, so the login flow is
            // not left waiting.
            FinishNotice();
        }
    }

    private void InitUICtrl(CNoticeDataSys.SysNoticeInfo noticeInfo)
    {
        System.Text.RegularExpressions.Regex reg
            = new System.Text.RegularExpressions.Regex("<image>.*</image>");
        // Content containing an <image>...</image> span is shown as a texture: both tags are
        // removed and the remaining text is passed to LoadTexture as its URL. Because "." does not
        // match a newline, a tag split across lines falls through to text mode.
        if (reg.IsMatch(noticeInfo.mNoticeContent))
        {
            string url = noticeInfo.mNoticeContent.Replace("<image>", string.Empty);
            url = url.Replace("</image>", string.Empty);
            this.mUICtrl.Show(false);
            this.mUICtrl.LoadTexture(url);
            return;
        }
        this.mUICtrl.Show(true);
        Debug.Log("Content=" + noticeInfo.mNoticeContent);
        // Both "<br>" and the literal "/n" become line breaks, so "A<br>B" is added as two items,
        // "A" and "B".
        string content = noticeInfo.mNoticeContent.Replace("<br>", "\n");
        content = content.Replace("/n", "\n");
        string[] lines = content.Split(new char[] { '\n' });
        foreach (string line in lines)
        {
            Debug.Log("line=" + line);
            if (this.mUICtrl != null)
            {
                this.mUICtrl.AddItem(line);
            }
        }
        this.mUICtrl.UpdateScrollBar();
    }

    private void FinishNotice()
    {
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.LoginNoticeOver));
    }

    public IEnumerator ShowLoginNotice()
    {
        mCurNoticeIndex = 0;
        CNoticeDataSys ndSys = CNoticeDataSys.Instance;
        mNoticeList = ndSys.GetNoticeList(CNoticeDataSys.cBeforLoginNoticeSceneID);
        if (mNoticeList != null && mNoticeList.Count > 0)
        {
            if (mUIObject == null)
            {
                var go = Resources.Load(strUIPrefab) as GameObject;
                mUIObject = Object.Instantiate(go) as GameObject;
                mUICtrl = mUIObject.GetComponent<CNewPopNoticeUI>();
            }
            CNoticeDataSys.SysNoticeInfo noticeInfo = mNoticeList[mCurNoticeIndex];
            this.InitUICtrl(noticeInfo);
        }
        // Waits while the pop-up is active; if mUICtrl is null because nothing was ever shown, the
        // coroutine ends at once.
        while (mUICtrl != null && mUICtrl.gameObject.activeSelf == true)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Advances through the list on each call; after the last notice the UI is destroyed and
    /// LoginNoticeOver is raised.
    /// </summary>
    public void ShowNextNotice()
    {
        // Example: with three notices, the first two calls move the index from 0 to 1 and then to
        // 2, and the third call finishes.
        if (mNoticeList != null && mCurNoticeIndex < mNoticeList.Count - 1)
        {
            mCurNoticeIndex++;
            CNoticeDataSys.SysNoticeInfo noticeInfo = mNoticeList[mCurNoticeIndex];
            this.InitUICtrl(noticeInfo);
        }
        else
        {
            GameObject.Destroy(mUIObject);
            mUIObject = null;
            mUICtrl = null;
            FinishNotice();
        }
    }
}
