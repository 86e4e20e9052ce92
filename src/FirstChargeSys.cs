/*
 * Tracks the player's first-recharge state from server messages and decides when to show the
 * first-sale tips window. A login response with one particular result code marks a newly created
 * player. The recharge-info notification then records whether rewards were collected and whether a
 * recharge was made. For a new player with uncollected rewards, it starts a coroutine that waits
 * for other popups and the first guide before showing the window. The window's button either
 * requests the reward or opens the diamond purchase page, and a successful reward response hides
 * the main-page button. Logging out resets the session flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstChargeSys : CGameSystem
{
    public const string cFistSaleTipsUI = "UI/FirstSaleUI/FirstSaleTipsUI";

    public GameObject root;

    /// <summary>
    /// True once the server reports the reward as collected, or a reward request succeeds. While
    /// true, the main-page first-charge button stays hidden and the tips window is not shown.
    /// </summary>
    public bool m_bShowFirstbIsGetRewards = false;

    /// <summary>
    /// Mirrors the server's recharge flag. It picks the window state (0 or 1) and decides whether
    /// the window button requests the reward or opens the purchase page.
    /// </summary>
    private bool m_bShowFirstIsRecharge = false;

    /// <summary>
    /// The tips window currently open, or null. ShowLoginFirstSaleUI replaces it and
    /// CloseLoginFirstSaleUI destroys it.
    /// </summary>
    private FirstSaleTipsUICtrl m_FirstSaleTipUICtrl = null;

    /// <summary>
    /// Set only by the login handler's result-code check and cleared on logout. It gates the
    /// automatic popup.
    /// </summary>
    private bool m_bFirstCreatePlayer = false;

    /// <summary>
    /// Cleared after the coroutine has shown the window, so later notifications in the same session
    /// don't start the popup again. Logout sets it back to true.
    /// </summary>
    private bool m_bShowFirstSaleUI = true;

    /// <summary>
    /// Routes the recharge-info notification, the reward response, the account-login response and
    /// the logout event to their handlers.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_FIRST_RECHARGE_INFO, NetResponse_FirstRechargeInfo),
            new SEventData(csproto.csprotoMacros.CS_RES_GET_RECHARGE_REWARDS, NetResponse_GetRechargeRewards),
            new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnAccountLogin),
            new SEventData((int)ESysEvent.LoginOut, OnLogOut)
        };
    }

    public override bool SysEnter()
    {
        return true;
    }

    public override void SysLeave()
    {
    }

    bool OnAccountLogin(IEvent evt)
    {
        CNetSysEvent data = evt as CNetSysEvent;
        if (data != null)
        {
            csproto.CSMsgResponse rsp = data.GetParam1() as csproto.CSMsgResponse;
            // Only this exact result code sets the flag. Other results leave it as it was, so it
            // stays true until logout.
            if (rsp.stBody.stAccLogin.dwResult == 100001)
            {
                m_bFirstCreatePlayer = true;
            }
        }

        return true;
    }

    bool OnLogOut(IEvent evt)
    {
        m_bFirstCreatePlayer = false;
        m_bShowFirstSaleUI = true;
        return true;
    }

    bool NetResponse_FirstRechargeInfo(IEvent evt)
    {
        Debug.LogError("net to 每日首充");

        CNetSysEvent data = evt as CNetSysEvent;
        if (data != null)
        {
            csproto.CSMsgResponse rsp = evt.GetParam1() as csproto.CSMsgResponse;
            csproto.CSNotifyFirstRechargeInfo stData = rsp.stBody.stNotifyFirstRechargeInfo;

            //领取
            if (stData.bIsGetRewards == 0)
            {
                m_bShowFirstbIsGetRewards = false;
            }
            else
            {
                m_bShowFirstbIsGetRewards = true;
            }

            if (stData.bIsRecharge == 0)
            {
                m_bShowFirstIsRecharge = false;
            }
            else
            {
                m_bShowFirstIsRecharge = true;
            }

            // The automatic popup needs a popup still pending this session, a newly created player
            // and an uncollected reward.
            if (m_bShowFirstSaleUI && m_bFirstCreatePlayer)
            {
                if (!m_bShowFirstbIsGetRewards)
                {
                    Debug.LogError("net to 每日首充");
                    StartCoroutine(RealShowFirstSaleUI());
                }
            }
            // Button visibility is refreshed on every notification, visible while the reward is
            // uncollected. It is skipped when the main page UI does not exist yet.
            if (CGameRoot.GetGameSystem<CMainPageSys>().mUICtrl != null)
            {
                CGameRoot.GetGameSystem<CMainPageSys>().mUICtrl.button_FirstCharge.gameObject.SetActive(!m_bShowFirstbIsGetRewards);
            }
        }
        
        return true;
    }

    /// <summary>
    /// Polls once per frame until the popup list is empty and the first guide has ended. If
    /// GuiderSys is absent, the guide counts as ended. For example, with two popups open it keeps
    /// yielding until both are gone, then shows the window and clears m_bShowFirstSaleUI.
    /// </summary>
    public IEnumerator RealShowFirstSaleUI()
    {
        Debug.LogError("BeginShowFirstCharge");
        PopupMenuListSys popupSys = CGameRoot.GetGameSystem<PopupMenuListSys>();

        int nCount = popupSys.m_popupMenuList.Count;
        bool bFirstGuiderEnd = true;
        GuiderSys guidersys = CGameRoot.GetGameSystem<GuiderSys>();
        if (null != guidersys )
        {
            bFirstGuiderEnd = guidersys.IsFirstGuiderEnd;
        }
        while (nCount > 0 || !bFirstGuiderEnd)
        {
            if (null != guidersys)
            {
                bFirstGuiderEnd = guidersys.IsFirstGuiderEnd;
            }
            nCount = popupSys.m_popupMenuList.Count;
            yield return null;
        }

        ShowLoginFirstSaleUI();

        m_bShowFirstSaleUI = false;
    }

    private void CloseLoginFirstSaleUI()
    {
        // Unity's overloaded bool test treats an already destroyed controller as absent. The
        // texture is released before the object is destroyed.
        if (m_FirstSaleTipUICtrl && m_FirstSaleTipUICtrl.gameObject)
        {
            m_FirstSaleTipUICtrl.ReleaseTexture();
            GameObject.DestroyImmediate(m_FirstSaleTipUICtrl.gameObject);
            m_FirstSaleTipUICtrl = null;
        }
    }

    bool NetResponse_GetRechargeRewards(IEvent evt)
    {
        CNetSysEvent data = evt as CNetSysEvent;
        if (data != null)
        {
            csproto.CSMsgResponse rsp = evt.GetParam1() as csproto.CSMsgResponse;
            csproto.CSResGetRechargeRewards stData = rsp.stBody.stGetRechargeRewards;
            // A zero result means success: the reward is marked collected, the button is hidden
            // and the award prefab is spawned. Any other result changes nothing.
            if (stData.bResult == 0)
            {
                m_bShowFirstbIsGetRewards = true;

                if (CGameRoot.GetGameSystem<CMainPageSys>().mUICtrl != null)
                {
                    CGameRoot.GetGameSystem<CMainPageSys>().mUICtrl.button_FirstCharge.gameObject.SetActive(false);
                }
                ShowFirstSaleAwadeUI();
            }
        }

        return true;
    }

    private void ShowFirstSaleAwadeUI()
    {
        // The award object is instantiated with no reference kept, so this system never closes it.
        GameObject uiObj = GameObject.Instantiate(Resources.Load("UI/FirstSaleUI/FirstSaleAward")) as GameObject;
    }

    public void ShowLoginFirstSaleUI()
    {
        Debug.LogError("ShowFirstCharge1");

        // A collected reward only hides the main-page button, and no window is created.
        if (m_bShowFirstbIsGetRewards)
        {
            if (CGameRoot.GetGameSystem<CMainPageSys>().mUICtrl != null)
            {
                CGameRoot.GetGameSystem<CMainPageSys>().mUICtrl.button_FirstCharge.gameObject.SetActive(false);
            }
            return;
        }
        Debug.LogError("ShowFirstCharge2");

        // Any earlier window is destroyed first, so the field tracks a single instance.
        if ((m_FirstSaleTipUICtrl != null) && (m_FirstSaleTipUICtrl.gameObject != null))
        {
            GameObject.DestroyImmediate(m_FirstSaleTipUICtrl.gameObject);
            m_FirstSaleTipUICtrl = null;
        }
        GameObject uiObj = GameObject.Instantiate(Resources.Load(cFistSaleTipsUI)) as GameObject;
        if (uiObj != null)
        {
            m_FirstSaleTipUICtrl = uiObj.GetComponent<FirstSaleTipsUICtrl>();
            //初始化界面
            if (m_bShowFirstIsRecharge == false)
            {
                m_FirstSaleTipUICtrl.m_CurState = 0;
            }
            else
            {
                m_FirstSaleTipUICtrl.m_CurState = 1;
            }
            //设置按钮文字
            m_FirstSaleTipUICtrl.SetBtnCaption();
            //关闭
            m_FirstSaleTipUICtrl.m_CloseClick.onClick = CloseFirstSaleUIClick;
            //按钮事件
            m_FirstSaleTipUICtrl.m_BtnClick.onClick = SendBtnFirstSaleUIClick;
        }
    }

    //发送点击事件
    private void SendBtnFirstSaleUIClick(GameObject go)
    {
        // A recharged player sends the reward request, whose reply arrives in
        // NetResponse_GetRechargeRewards. Otherwise the diamond purchase page opens. Both paths
        // close the window at once.
        if (m_bShowFirstIsRecharge)
        {
            //领取钻石
            csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
            reqBody.construct(csproto.csprotoMacros.CS_REQ_GET_RECHARGE_REWARDS);
            CGameRoot.GetGameSystem<CNetSys>().SendMsg(reqBody, csproto.csprotoMacros.CS_REQ_GET_RECHARGE_REWARDS);

            CloseLoginFirstSaleUI();

        }
        else
        {
            //显示充值页面
            CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyDiamond);

            CloseLoginFirstSaleUI();
        }
    }

    //关闭按钮
    private void CloseFirstSaleUIClick(GameObject go)
    {
        // Closing leaves every flag untouched, so the main-page button stays visible while the
        // reward is uncollected.
        CloseLoginFirstSaleUI();
    }
}
