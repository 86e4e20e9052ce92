/*
 * Drives the monthly-card popup: server notifications supply the card name and its begin, end and
 * last-rebate times, and CheckTimeState turns these into the button caption and tip text whenever
 * the popup exists. The buy button's action is chosen by comparing its caption text, so the
 * captions set in CheckTimeState and tested in BuyClick must stay identical. Claiming sends the
 * card name to the server. Buying hands off to BuyTokenSys and then watches diamond attribute
 * notifications for the 300-diamond credit.
 */
using System;
using UnityEngine;

public class SuperAwardSys : CGameSystem
{
    public const string cFistSaleTipsUI = "UI/FirstSaleUI/SuperAward";
    public GameObject root = null;

    public SuperAwardUICtrl m_UICtrl = null;
    public bool m_bShowSuperAwardIcon = false;
    private bool m_bShowDiamonTip = false;
    private int m_LastDiamond = 0;
    
    /// <summary>
    /// 1970-01-01 08:00 serves as the unset value. m_ZeroTime never changes, and CheckTimeState
    /// treats any begin time at or before it as meaning there is no card.
    /// </summary>
    DateTime m_BeginTime = new DateTime(1970, 1, 1, 8, 0, 0);
    DateTime m_EndTime = new DateTime(1970, 1, 1, 8, 0, 0);
    DateTime m_LastTime = new DateTime(1970, 1, 1, 8, 0, 0);
    DateTime m_ZeroTime = new DateTime(1970, 1, 1, 8, 0, 0);
    string m_CardName = string.Empty;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_MONTH_REBATE_INFO,NotifyMonthInfo),
            new SEventData(csproto.csprotoMacros.CS_RES_GET_MONTH_REBATE,SendBuyOK),
            new SEventData((int)ESysEvent.LoginOut,OnLogOut),
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_ATTR_VALUE,OnNetNotify_AttributeValue)
        };
    }

    private bool OnLogOut(IEvent evt)
    {
        // Only the times and the pending diamond tip are reset. m_CardName and
        // m_bShowSuperAwardIcon keep their values until the next notification.
        m_BeginTime = new DateTime(1970, 1, 1, 8, 0, 0);
        m_EndTime = new DateTime(1970, 1, 1, 8, 0, 0);
        m_LastTime = new DateTime(1970, 1, 1, 8, 0, 0);
        m_bShowDiamonTip = false;
        UpdateUI();
        return true;
    }
    bool NotifyMonthInfo(IEvent evt)
    {
        var eventData = evt as CNetSysEvent;
        if (eventData != null)
        {
            csproto.CSMsgResponse csmsgresp = evt.GetParam1() as csproto.CSMsgResponse;
            csproto.CSNotifyMonthRebateInfo stNotify = csmsgresp.stBody.stNotifyMonthRebateInfo;
            // Only the first card in the list is read. A count of zero hides the icon without
            // clearing the stored times.
            if (stNotify.iMonthRebateCount > 0)
            {
                m_CardName = CUtility.TdrBytesToString(stNotify.astMonthRebateCard[0].szCardName);
                m_BeginTime = CUtility.ServerTimeToLocalTime(stNotify.astMonthRebateCard[0].dwBaginTime);
                m_EndTime = CUtility.ServerTimeToLocalTime(stNotify.astMonthRebateCard[0].dwEndTime);
                m_LastTime = CUtility.ServerTimeToLocalTime(stNotify.astMonthRebateCard[0].dwLastRebateTime);
                m_bShowSuperAwardIcon = true;
            }
            else
            {
                m_bShowSuperAwardIcon = false;
            }
            UpdateUI();
        }
        return true;
    }
    public override bool SysEnter()
    {
        return true;
    }

    public void ShowMainUI()
    {
        // Does nothing unless a notification has reported a card. An open popup is destroyed
        // first, so only one instance exists.
        if(!m_bShowSuperAwardIcon) return;

        if (m_UICtrl != null) CloseMainUI();

        GameObject objPot = (GameObject)Resources.Load(cFistSaleTipsUI, typeof(GameObject));
        root = (GameObject)UnityEngine.Object.Instantiate(objPot);
        m_UICtrl = root.GetComponent<SuperAwardUICtrl>();
        m_UICtrl.m_BtnBuyClick.onClick = BuyClick;
        m_UICtrl.m_BtnCloseClick.onClick = CloseClick;
        UpdateUI();
    }
	
	void UpdateUI()
	{
        CheckTimeState();
	}
    
    bool IsInToday(DateTime inTime)
    {
        DateTime startDt = new DateTime(GameTime.Now.Year,GameTime.Now.Month,GameTime.Now.Day,0,0,0);
        DateTime endDt = new DateTime(GameTime.Now.Year,GameTime.Now.Month,GameTime.Now.Day,23,59,59);
        // The start bound is exclusive, so a last-rebate time of exactly 00:00:00 today does not
        // count as today.
        if (inTime>startDt&&inTime<=endDt)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// 更新购买状态
    /// </summary>
    void CheckTimeState()
    {
        if (null == m_UICtrl) return;

        m_UICtrl.m_Tips.text = string.Empty;
        // A begin time still at the unset value means no card is known, so the popup offers a
        // purchase.
        if (m_BeginTime <= m_ZeroTime)
        {
            m_UICtrl.m_BtnCaption.text = "立刻购买";
            m_UICtrl.m_Tips.text = "购买月卡获得贵族2特权并立返300钻，连续30天每日再返回88钻！";
            return;
        }
        TimeSpan cost = m_EndTime - GameTime.Now;
        bool bGetAward = IsInToday(m_LastTime);
        // With three or more days left, the caption is either claim or claimed-today. Below three
        // days, a card already claimed today offers renewal with the buy caption and an empty tip;
        // for example, 2.5 days left and a rebate earlier today gives '立刻购买'.
        if (cost.TotalDays >= 3)
        {
            m_UICtrl.m_BtnCaption.text = "领取钻石";
            if (bGetAward)
            {
                m_UICtrl.m_BtnCaption.text = "今日已领";
            }
            SetTipsText();
        }
        else
        {
            m_UICtrl.m_BtnCaption.text = "领取钻石";
            if (bGetAward)
            {
                m_UICtrl.m_BtnCaption.text = "立刻购买";
            }
            else
            {
                SetTipsText();
            }
        }
        
    }
    /// <summary>
    /// 设置提示词
    /// </summary>
    void SetTipsText()
    {
        TimeSpan cost = m_EndTime - GameTime.Now;
        // cost.Days counts whole days only, so 4 days 10 hours left shows 4 days and 4 × 88 = 352
        // diamonds.
        string temp ="超级月卡生效中，剩余[72ff00]"+cost.Days+"天[-]，你还可以领取[ffe013]"+(cost.Days*88)+"钻[-]";
        m_UICtrl.m_Tips.text = temp;
    }

    public void CloseMainUI()
    {
        if (m_UICtrl)
        {
            m_UICtrl.ReleaseTexture();
            UnityEngine.Object.Destroy(m_UICtrl.gameObject);
            m_UICtrl = null;
        }
    }

    #region MousePress 回调
    void BuyClick(GameObject go)
    {
        // Captions other than the two tested, such as the claimed-today one, just close the popup.
        if (m_UICtrl.m_BtnCaption.text == "领取钻石")
        {
            SendBuy();
        }
        else if (m_UICtrl.m_BtnCaption.text == "立刻购买")
        {
            // The current diamond count becomes the baseline that OnNetNotify_AttributeValue
            // compares against to detect the 300-diamond credit.
            m_LastDiamond = (int)CGameRoot.GetGameSystem<PlayerSys>().self.diamond;
            m_bShowDiamonTip = true;
            CGameRoot.GetGameSystem<BuyTokenSys>().BuyAMonth();
        }
        CloseMainUI();
    }
    private bool OnNetNotify_AttributeValue(IEvent evt)
    {
        if (m_bShowDiamonTip)
        {
            var eventData = evt as CNetSysEvent;
            var nameValue = eventData.mMsg.stBody.stAttrValue;
            if (nameValue.wAttrType == (ushort)csproto.csprotoMacros.CS_ATTR_TYPE_DIAMOND)
            {
                int currValue = nameValue.iAttrValue;
                // A rise of exactly 300 from the baseline shows the message once. Any other
                // diamond change moves the baseline, so a baseline of 1000, then 1050, then 1350
                // still triggers it.
                if ((currValue - m_LastDiamond) == 300)
                {
                    if (m_bShowDiamonTip)
                    {
                        m_bShowDiamonTip = false;
                        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "月卡奖励300钻已经到账", null);
                    }
                }
                else
                {
                    m_LastDiamond = currValue;
                }
            }
        }
        return true;
    }
    void CloseClick(GameObject go)
    {
        CloseMainUI();
    }
    /// <summary>
    /// 发送领取月卡奖励请求
    /// </summary>
    private void SendBuy()
    {
        csproto.CSMsgReqBody stReqBuy = new csproto.CSMsgReqBody();
        stReqBuy.construct(csproto.csprotoMacros.CS_REQ_GET_MONTH_REBATE);
        // The claim identifies the card by the name taken from the last month-rebate notification.
        CUtility.StringToTdrBytes(stReqBuy.stGetMonthRebate.szCardName, m_CardName);

        CGameSystem.NetSys.SendMsg(stReqBuy, csproto.csprotoMacros.CS_REQ_GET_MONTH_REBATE);
    }
    /// <summary>
    /// 领取月卡奖励应答
    /// </summary>
    bool SendBuyOK(IEvent evt)
    {
        var eventData = evt as CNetSysEvent;
        if (eventData != null)
        {
            csproto.CSMsgResponse csmsgresp = evt.GetParam1() as csproto.CSMsgResponse;
            csproto.CSResGetMonthRebate stRes = csmsgresp.stBody.stGetMonthRebate;
            // A zero result counts as success and stores the new last-rebate time, so the next
            // CheckTimeState treats today as claimed. Other results are only logged.
            if (stRes.iResult == 0)
            {
                m_LastTime = CUtility.ServerTimeToLocalTime(stRes.dwLastRebateTime);
                UpdateUI();
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "月卡今日奖励88钻已经到账", null);
            }
            else
            {
                Debug.LogError(stRes.iResult);
            }
        }
        return true;
    }
    #endregion
    public override void SysLeave()
    {
        
    }
}
