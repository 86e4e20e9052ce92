/*
 * A confirmation popup for sending one gift to m_playerId. OnBtnSendClick sends the gift at once
 * when the bag holds the gift's cost item. Otherwise, if the player can pay the shown price in the
 * shown currency, it buys one cost item and sends the gift after a good purchase response. Send
 * results come back through callbacks registered on GiftSys. Both results end in OnBtnCloseClick,
 * which unhooks those callbacks, runs closeDelegate once and destroys the popup.
 */
using UnityEngine;

public class GiftPopupUICtrl : MonoBehaviour
{
    public UITexture m_textureIcon;
    public UILabel m_labelName;
    public GameObject m_spriteGold;
    public GameObject m_spriteDiamond;
    public UILabel m_labelPrice;
    public UILabel m_addTreasure;
    public UILabel m_lablePop;
    public UILabel m_lableTips;
    public UISprite m_iconBG;

    [System.NonSerialized]
    public ulong m_playerId;
    [System.NonSerialized]
    public int m_giftId;
    [System.NonSerialized]
    public int m_popValue;
    [System.NonSerialized]
    public int m_weekScore;
    /// <summary>
    /// GiftItem sets this to refresh the card's item count. It runs at most once, because
    /// OnBtnCloseClick clears it after the call.
    /// </summary>
    [System.NonSerialized]
    public VoidDelegate closeDelegate = null;

    #region 生命周期
    // Use this for initialization
    void Start()
    {
    }
    #endregion

    private void sendGiveGiftMessage()
    {
        GiftSys sys = CGameRoot.GetGameSystem<GiftSys>();
        if (sys == null)
            return;
        // The hooks are set just before the request and keep pointing at this popup until
        // OnBtnCloseClick clears them.
        sys.m_delegateSendGiftSuccess = OnSendGiftSuccess;
        sys.m_delegateSendGiftFailure = OnSendGiftFailure;
        sys.NetRequest_SendGift(m_playerId, m_giftId);
    }

    /// <summary>
    /// propsID is looked up as a gift id. The request buys count units of that gift's cost item at
    /// the mart sale id from CShopSys, or at -1 when that system is absent. A missing gift record
    /// ends the call without sending anything.
    /// </summary>
    public void NetRequest_BuyGiftProps(int propsID, int count)
    {
        csproto.CSMsgReqBody msgBody = new csproto.CSMsgReqBody();
        msgBody.construct(csproto.csprotoMacros.CS_REQ_MART_BUY_PROPS);

        ResTable.ResGift giftRes = CGameSystem.RecordSys.GetRecord<ResTable.ResGift>(CRecordMgrSys.cIdxGift, propsID); ;
        if (giftRes == null)
        {
            return;
        }

        CShopSys shopSys = CGameRoot.GetGameSystem<CShopSys>();
        int MartID = -1;
        if (shopSys != null)
        {
            MartID = shopSys.GetPropMartID(giftRes.iCostItem);
        }
        msgBody.stMartBuyProps.iMartSaleID = MartID;
        msgBody.stMartBuyProps.iPropsCount = count;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_MART_BUY_PROPS,
                                                    msgBody,
                                                    csproto.csprotoMacros.CS_RES_MART_BUY_PROPS,
                                                    new DMsgReceiveCallback(NetResponse_BuyGiftProps));
    }

    public void NetResponse_BuyGiftProps(bool seccuss, CNetSysEvent netEvt)
    {
        if (!seccuss)
        {
            Debug.Log("[GIft] NetResponse_BuyGiftProps return false");
            return;
        }
        int iRet = netEvt.mMsg.stBody.stMartBuyProps.iResult;
        // The gift is sent only when RemindNetResult returns false for the purchase result code. A
        // failed transport only logs.
        if (!CGameSystem.RemindNetResult(iRet))
        {
            sendGiveGiftMessage();
        }
    }

    #region 点击函数
    public void OnBtnSendClick()
    {
        CBagSys bagSys = CGameRoot.GetGameSystem<CBagSys>();
        if (bagSys == null)
        {
            return;
        }
        ResTable.ResGift giftRes = CGameSystem.RecordSys.GetRecord<ResTable.ResGift>(CRecordMgrSys.cIdxGift, m_giftId); ;
        if (giftRes == null)
        {
            return;
        }

        // Owning any of the cost item skips the purchase path.
        ulong count = bagSys.PropCount(giftRes.iCostItem);
        if (count > 0)
        {
            sendGiveGiftMessage();
            return;
        }

        bool hasEnoughTreasure = false;
        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
        if (sys != null)
        {
            if(m_spriteGold.activeSelf)
            {
                if(BuyTokenSys.CheckEnoughGold(int.Parse(m_labelPrice.text)))
                    hasEnoughTreasure = true;
            }
            else
            {
                if(BuyTokenSys.CheckEnoughDiamond(int.Parse(m_labelPrice.text)))
                    hasEnoughTreasure = true;
            }
        }
        // Each click buys at most one cost item. When the currency check fails or PlayerSys is
        // missing, the click does nothing more here.
        if(hasEnoughTreasure)
            NetRequest_BuyGiftProps(m_giftId, 1); 
    }

    public void OnSendGiftSuccess()
    {
        if (CGameRoot.GetGameSystem<CPlayerInfoSys>().CurPlayer != null)
        {
            Populartiy popularity = CGameRoot.GetGameSystem<CPlayerInfoSys>().CurPlayer.pop;
            // After a successful send, the gift's popularity value is added to the current player
            // locally.
            popularity.value = (TssSdtInt)(popularity.value + m_popValue);
        }
        CUtility.ShowTips("成功送出!", null);
        OnBtnCloseClick();
    }

    public void OnSendGiftFailure(string retCode)
    {
        OnBtnCloseClick();
    }

    public void OnBtnCloseClick()
    {
        // Clearing the hooks stops GiftSys from calling into this popup after it is destroyed.
        GiftSys sys = CGameRoot.GetGameSystem<GiftSys>();
        if (sys != null)
        {
            sys.m_delegateSendGiftSuccess = null;
            sys.m_delegateSendGiftFailure = null;
        }
        if (closeDelegate != null)
        {
            closeDelegate();
            closeDelegate = null;
        }

        Object.Destroy(this.gameObject);
    }
    #endregion
}
