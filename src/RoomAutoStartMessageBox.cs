/*
 * A game system showing an invite-style message box with OK, Cancel and a ten-second countdown
 * that auto-confirms. Show hides any previous box, stores the callback and starts the
 * StartCountDown coroutine. Whichever of OK, Cancel or the end of the countdown comes first calls
 * the callback once (true for OK or timeout, false for Cancel) and then clears it, so later events
 * do nothing. The prefab instance is built once, reused, and destroyed in SysLeave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ResTable;

public class RoomAutoStartMessageBox : CGameSystem
{

    public const string cUIPerfabPath = "UI/MessageBox/MessageBoxForInvite";

    public delegate void DMsgBoxCallback(bool bAutoStart);

    private DMsgBoxCallback mCallBack;
    private MessageBoxForInviteController mUICtrl;
    public GameObject mUIObject = null;

    public RoomAutoStartMessageBox() { }

    public static RoomAutoStartMessageBox Instance
    {
        get
        {
            return CGameRoot.GetGameSystem<RoomAutoStartMessageBox>();
        }
    }

    public override void SysLeave()
    {
        GameObject.Destroy(mUIObject);
        base.SysLeave();
    }

    public void Show(string strCaption, DMsgBoxCallback callBack)
    {
        // Hide clears the old callback and stops a running countdown before the new one is stored,
        // so an earlier box's timer cannot fire the new callback.
        Hide();
        mCallBack = callBack;

        if (mUIObject == null)
        {
            GameObject perfabGo = UnityEngine.Resources.Load(cUIPerfabPath) as GameObject;
            mUIObject = UnityEngine.Object.Instantiate(perfabGo) as GameObject;
            mUICtrl = mUIObject.GetComponentInChildren<MessageBoxForInviteController>();
            if (mUICtrl == null)
            {
                Debug.LogError("MessageBoxForInviteController is not find");
                return;
            }
        }
        mUICtrl.label_Title.text = strCaption;
        EventDelegate.Add(mUICtrl.button_OK.onClick, () =>
        {
            if (mCallBack != null)
            {
                mCallBack(true);
                mCallBack = null;
                // The coroutine is stopped by name, which works because it was started by name in
                // Show.
                StopCoroutine("StartCountDown");
            }
            mUIObject.SetActive(false);
        });

        EventDelegate.Add(mUICtrl.button_Cancel.onClick, () =>
        {
            if (mCallBack != null)
            {
                mCallBack(false);
                mCallBack = null;
                StopCoroutine("StartCountDown");
            }
            mUIObject.SetActive(false);
        });
        mUIObject.SetActive(true);
        StartCoroutine("StartCountDown");
    }

    IEnumerator StartCountDown()
    {
        // The text shows 10 down to 1, one second each, so the auto-start callback fires about ten
        // seconds after Show unless OK or Cancel came first.
        int ntick = 10;
        while (ntick > 0)
        {
            mUICtrl.label_Content.text = string.Format("游戏将于{0}秒后自动开始\n如想取消自动开始请点击“取消”按钮。", ntick);
            ntick--;
            mUICtrl.labelTime.gameObject.SetActive(false);
            yield return new WaitForSeconds(1.0f);
        }

        // The null check makes the timeout a no-op when a button already answered and cleared the
        // callback.
        if (mCallBack != null)
        {
            mCallBack(true);
            mCallBack = null;
        }
        mUIObject.SetActive(false);
    }

    public void Hide()
    {
        mCallBack = null;
        if (mUIObject != null)
            mUIObject.SetActive(false);

        StopCoroutine("StartCountDown");
    }
}
