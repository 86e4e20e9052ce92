/*
 * Wraps request/response messaging in Unity coroutines and, when the connection is down or a reply
 * times out, runs one shared reconnect-and-login loop. SendGuaranteedMsg and Reconnect either
 * start ReconProcessCo themselves or, if one is already running (mReconRuning), poll each frame
 * until it ends and then read mReconResult. ReconProcessCo holds mReconRuning true for its whole
 * life, asks the player through a message box before each attempt except an optional first one,
 * reconnects on the platform the login system reports, and re-sends login until the account-login
 * reply arrives. A GamePause event stops every coroutine of this system and clears the running
 * flag. SendWaitReceiveMsg sends once with a timeout and only reports the outcome to its callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;

// 断线重连系统
public class CReConnectSys : CGameSystem
{
    /// <summary>
    /// True while a ReconProcessCo is active; other coroutines wait on it instead of starting a
    /// second reconnect.
    /// </summary>
    bool mReconRuning = false;
    /// <summary>
    /// Outcome of the most recently finished ReconProcessCo, read by waiters once mReconRuning
    /// drops back to false.
    /// </summary>
    bool mReconResult = true;

    public CReConnectSys() { }

    //! @brief 事件表
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData((int)ESysEvent.GamePause, new DGameEventHandle(OnGamePause)),
        };
    }

    //! @brief 暂停游戏
    private bool OnGamePause(IEvent evt)
    {
        // 终止所有重连, UI不会回调了
        base.StopAllCoroutines();
        // The flag is cleared here so the next caller starts a new ReconProcessCo rather than
        // polling a reconnect that was just stopped.
        mReconRuning = false;

        return false;
    }

    //! @brief 主动发送并等待接收消息, 不成功会自动重连.
    public void SendGuaranteedMsg(int sendMsgId, CSMsgReqBody sendMsg, int receiveMsgId, DMsgReceiveCallback callback)
    {
        // Fire-and-forget: the callback later receives (true, reply event) or (false, null) if
        // reconnecting fails.
        StartCoroutine(SendGuaranteedMsgCo(sendMsgId, sendMsg, receiveMsgId, callback));
    }
    IEnumerator SendGuaranteedMsgCo(int sendMsgId, CSMsgReqBody sendMsg, int receiveMsgId, DMsgReceiveCallback callback)
    {
        // Each pass sends the message once; after a successful reconnect control loops back and
        // re-sends the same message, so the loop ends only on a reply or a failed reconnect.
        while (true)
        {
            bool needRecon = false;

            // 先检查连通性
            bool isConnected = CGameSystem.NetSys.IsConnected();
            CEvtWaiter waitNet = null;
            if (isConnected)
            {
                CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, string.Format("SendMsg: {0}, WaitMsg: {1}", sendMsgId, receiveMsgId));
                // 发消息, 等回复
                CGameSystem.NetSys.SendMsg(ENetConnectType.ConnectTypeStart, sendMsg, sendMsgId);
                // Built without a timeout argument, so the waiter's own default applies, unlike
                // SendWaitReceiveMsgCo which passes one.
                waitNet = new CEvtWaiter(receiveMsgId);
                // The waiting mask stays up for the whole wait and is released by Dispose when the
                // block is left after the yield.
                using (new MaskHolder())
                {
                    yield return StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitNet));
                }
                // Any state other than OutOfTime counts as a received reply and falls through to
                // the callback below.
                if (waitNet.mState == EEvtWaiterState.OutOfTime)
                {
                    needRecon = true;
                    CGameSystem.Log(ELogLevel.Warning, ELogTag.Reconnect, string.Format("WaitMsg {0} OutOfTime", receiveMsgId));
                }
            }
            else
            {
                needRecon = true;
                CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "Is Not Connected, Connect");
            }
            // 先进行重连
            if (needRecon)
            {
                if (!mReconRuning)
                {
                    bool reconFinish = false;
                    bool reconSuccess = false;
                    // Passing !isConnected as firstNoNotify means a dropped socket reconnects at
                    // once without asking, while a timeout on a live connection (isConnected true,
                    // so false here) first shows the retry prompt.
                    StartCoroutine(ReconProcessCo(!isConnected, (bool success) => { reconFinish = true; reconSuccess = success; }));
                    // The lambda's captured flags are the only signal of completion, so this polls
                    // them once per frame.
                    while (!reconFinish)
                    {
                        yield return null;
                    }
                    if (!reconSuccess)
                    {
                        // 主动请求消息, 重连失败, 强制返回.
                        if (callback != null)
                        {
                            // On reconnect failure the request is abandoned: the callback gets
                            // (false, null) and the game is sent back to the Login state.
                            callback(false, null);
                        }
                        //强制返回登录界面
                        CGameRoot.SwitchToState(EStateType.Login);
                        yield break;
                    }
                }
                else
                {
                    // A reconnect started elsewhere is already running, so this waits for it and
                    // reuses its stored result instead of launching a second one.
                    while (mReconRuning)
                    {
                        yield return null;
                    }
                    if (!mReconResult)
                    {
                        // 主动请求消息, 重连失败, 强制返回.
                        if (callback != null)
                        {
                            callback(false, null);
                        }
                        //强制返回登录界面
                        CGameRoot.SwitchToState(EStateType.Login);
                        yield break;
                    }
                }
            }
            else
            {
                if (callback != null && waitNet != null)
                {
                    // The reply is the waiter's captured event; the as-cast yields null if that
                    // event is not a CNetSysEvent.
                    callback(true, waitNet.mEvt as CNetSysEvent);
                }
                break;
            }
        }
    }

    // 主动发送消息, 等待接收特定的消息（会自动触发网络断开后的重连）.
    public void SendWaitReceiveMsg(int sendMsgId, CSMsgReqBody sendMsg, int receiveMsgId, DMsgReceiveCallback callback)
	{
		// Uses a 10 second timeout.
		SendWaitReceiveMsg(sendMsgId, sendMsg, receiveMsgId, 10.0f, callback);
	}

	// 主动发送消息, 等待接收特定的消息（会自动触发网络断开后的重连）.
	// 可以自定义超时时长
    public void SendWaitReceiveMsg(int sendMsgId, CSMsgReqBody sendMsg, int receiveMsgId, float timeout, DMsgReceiveCallback callback)
    {
		StartCoroutine(SendWaitReceiveMsgCo(sendMsgId, sendMsg, receiveMsgId, timeout, callback));
    }
    // 主动发送消息, 等待接收特定的消息（会自动触发网络断开后的重连）.
    IEnumerator SendWaitReceiveMsgCo(int sendMsgId, CSMsgReqBody sendMsg, int receiveMsgId, float timeout, DMsgReceiveCallback callback)
    {
        // Sends at once without checking connectivity; this path never reconnects and a timeout is
        // reported to the callback as (false, null).
        CGameSystem.NetSys.SendMsg(ENetConnectType.ConnectTypeStart, sendMsg, sendMsgId);

        CEvtWaiter waitNet = new CEvtWaiter(receiveMsgId, timeout); // 超时时间
        using (new MaskHolder())
        {
            yield return StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitNet));
        }
        if (waitNet.mState == EEvtWaiterState.OutOfTime)
        {
            // 超时, 返回给外层, 直接退出.
            if (callback != null)
            {
                callback(false, null);
            }
        }
        else
        {
            // callback
            if (callback != null)
            {
                callback(true, waitNet.mEvt as CNetSysEvent);
            }
        }
    }

    // 未来可通过这个接口添加重连的Ui提示（目前变为Mask界面）
    public void Reconnect(DReconCallback callback)
    {
        // The callback receives true once a reconnect and login succeed, or false if the player
        // declines or login is rejected.
        StartCoroutine(ReconnectCo(callback));
    }
    IEnumerator ReconnectCo(DReconCallback callback)
    {
        if (!mReconRuning)
        {
            bool reconFinish = false;
            bool reconSuccess = false;
            // firstNoNotify is false here, so the player is always asked before the first attempt.
            StartCoroutine(ReconProcessCo(false, (bool success) => { reconFinish = true; reconSuccess = success; }));
            while (!reconFinish)
            {
                yield return null;
            }
            if (!reconSuccess)
            {
                if (callback != null)
                {
                    callback(false);
                }
                yield break;
            }
            if (callback != null)
            {
                callback(true);
            }
        }
        else
        {
            // Joins a reconnect already in progress and reports that run's stored result.
            while (mReconRuning)
            {
                yield return null;
            }
            if (!mReconResult)
            {
                if (callback != null)
                {
                    callback(false);
                }
                yield break;
            }
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    // 包含 断网时 登录服断线重连, 和场景服断线重连, 根据当前状态区分.
	IEnumerator ReconProcessCo(bool firstNoNotify, DReconCallback callback)
	{
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "ReconProcessCo Start");
        // CUsingHelper runs the first delegate now and the second on dispose, so mReconRuning
        // stays true through every retry and is cleared however the block is left, including the
        // yield breaks below.
        using (new CUsingHelper(
            delegate() { mReconRuning = true; },     // 标志 ReconProcess 正在运行.
            delegate() { mReconRuning = false;  }))  // 标志 ReconProcess 正在结束.
        {
            // Each pass is one attempt: continue retries from the prompt, yield break gives up,
            // and break leaves on a successful login.
            while (true)
            {
                bool select = false;
                bool doRecon = false;

                // Only the very first pass can skip the prompt; the flag is cleared so every retry
                // asks again.
                if (firstNoNotify)
                {
                    firstNoNotify = false;
                    doRecon = true;                                                                                 // 第一次不进行Notify.
                }
                else
                {
					firstNoNotify = false;
                    // The message box callback sets select and doRecon; any button other than Yes
                    // means quit.
                    CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "无法连接到服务器，是否尝试重新连接？", delegate(EMsgBoxBtnType btnType, bool hideByCode)
                    {
                        select = true;
                        doRecon = (btnType == EMsgBoxBtnType.Yes);                                                  // 选择了重连.
                        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "ReconProcessCo MsgBox Selected: "+doRecon);
                    });
                    CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "ReconProcessCo ShowMsgBox");
                    while (!select)
                    {
                        yield return null;                          
                    }
                }
                if (!doRecon)
                {
                    // 选择了退出.
                    if (callback != null)
                    {
                        callback(false);
                    }
                    // Set before the coroutine ends, so the result is already stored when the
                    // using block clears mReconRuning and waiting coroutines resume.
                    mReconResult = false;
                    CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "ReconProcessCo !doRecon");
                    yield break;
                }

                CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
                CNetSys netSys = CGameRoot.GetGameSystem<CNetSys>();
                CEventMgr eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
                // ReConnect and Login
                bool connectFinish = false;
                bool connected = false;
                CEvtWaiter waitLoginNet = null;
                using (new MaskHolder())
                {
                    // The connection platform is WeChat when the login system reports IsWeiXin,
                    // otherwise QQ.
                    if (loginSys.IsWeiXin)
                    {
                        netSys.ConnectServer(EPlatform.ePlatform_Weixin, delegate(bool bConnected) { connected = bConnected; connectFinish = true; CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "RCN: ConnectWXSvr callback"); });
                        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "RCN: ConnectWXSvr");
                    }
                    else
                    {
                        netSys.ConnectServer(EPlatform.ePlatform_QQ, delegate(bool bConnected) { connected = bConnected; connectFinish = true; CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "RCN: ConnectQQSvr callback"); });
                        CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "RCN: ConnectQQSvr");
                    }
                    while (!connectFinish)
                    {
                        yield return null;                          // wait until connected
                    }

                    if (!connected)
                    {
                        // 连接网络失败, 重试
                        CGameSystem.Log(ELogLevel.Warning, ELogTag.Reconnect, "RCN: connect failed");
                        // Leaving through continue disposes the mask and returns to the top, where
                        // the player is prompted again.
                        continue;
                    }
                    // Once the socket is up the login is re-sent with the reconnect type, and the
                    // account-login reply is awaited with the waiter's default timeout.
                    loginSys.SendLoginMsg(ELoginMsgType.Reconnet);                // 登陆服务器
                    CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "RCN: SendLoginMsg");
                    waitLoginNet = new CEvtWaiter(csprotoMacros.CS_RES_ACCOUNT_LOGIN);
                    yield return StartCoroutine(eventMgr.WaitEvent(waitLoginNet));
                }

                if (waitLoginNet.mState == EEvtWaiterState.OutOfTime)
                {
                    // 重连失败, 重试
                    CGameSystem.Log(ELogLevel.Warning, ELogTag.Reconnect, "RCN: CS_RES_ACCOUNT_LOGIN OutOfTime");
                    // A login timeout retries the same way as a failed connection.
                    continue;
                }
                CGameSystem.Log(ELogLevel.Verbose, ELogTag.Reconnect, "RCN: AwakeFromPauseCo CS_RES_ACCOUNT_LOGIN");
                CNetSysEvent loginNetEvt = waitLoginNet.mEvt as CNetSysEvent;

                // 检查登录结果
                CSResAccountLogin accLogin = loginNetEvt.mMsg.stBody.stAccLogin;
                // Result codes 0 and 100001 are both accepted; any other code is shown through
                // RemindNetResult and ends the process without another retry.
                if (accLogin.dwResult != 0 && accLogin.dwResult != 100001)
                {
                    // 登陆失败, 退出
                    CGameSystem.Log(ELogLevel.Warning, ELogTag.Reconnect, "RCN: CS_RES_ACCOUNT_LOGIN error: "+accLogin.dwResult);
                    CGameSystem.RemindNetResult((int)accLogin.dwResult);
                    if (callback != null)
                    {
                        callback(false);
                    }
                    mReconResult = false;
                    yield break;
                }
                // 登陆成功
                break;
            }

            // Reached only via break after an accepted login; the result is stored before the
            // using block clears the running flag.
            if (callback != null)
            {
                callback(true);
            }
            mReconResult = true;
        }
    }
}
