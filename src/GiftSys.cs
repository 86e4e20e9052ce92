/*
 * Sends gifts to players and fetches the local player's gift counts through the network layer.
 * Both replies come through the event map. A send result is reported through two public delegates
 * that callers assign. A gift-list reply rebuilds PlayerSys.m_giftMap from scratch.
 */
using UnityEngine;
using ResTable;
using csproto;

public class GiftSys : CGameSystem
{
    public delegate void DelegateSendGiftSuccess();

    /// <summary>
    /// Holds a single callback that each assignment replaces. When it is null, success is silent.
    /// </summary>
    public DelegateSendGiftSuccess m_delegateSendGiftSuccess = null;

    public delegate void DelegateSendGiftFailure(string retCode);

    /// <summary>
    /// Receives the server result code as a string.
    /// </summary>
    public DelegateSendGiftFailure m_delegateSendGiftFailure = null;


    /// <summary>
    /// Both replies are handled here; NetRequest_SendGift passes a null callback, so its result
    /// arrives only through this map.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
		{
			new SEventData(csprotoMacros.CS_RES_GIVE_GIFTS, new DGameEventHandle(NetResponse_SendGift)),
            new SEventData(csprotoMacros.CS_RES_GET_PLAYER_GIFTS, new DGameEventHandle(NetResponse_GiftList)),
		};
    }

    void Start()
    {

    }

    public override bool SysEnter()
    {
        return true;
    }

    public override void SysLeave()
    {
    }

    public void NetRequest_SendGift(ulong playerID, int giftID)
    {
        var netMsgReq = new CSMsgReqBody();
        netMsgReq.construct(csprotoMacros.CS_REQ_GIVE_GIFTS);
        netMsgReq.stGetGiveGifts.ullPlayerGID = playerID;    // 玩家id
        netMsgReq.stGetGiveGifts.dwGiftID = (uint)giftID;         // 礼物id
        // Every request gives exactly one gift.
        netMsgReq.stGetGiveGifts.dwGiftNum = 1;

        //通过断线重连系统发出的消息，网络模块会保证这个命令发出去，也必然会有返回数据。  
        ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_GIVE_GIFTS, netMsgReq, csprotoMacros.CS_RES_GIVE_GIFTS, null); // 第四个参数是收到消息后的回调

        Debug.Log("NetRequest_SendGift");
    }

    private bool NetResponse_SendGift(IEvent evt)
    {
        CNetSysEvent kEvent = (evt as CNetSysEvent);
        if (kEvent != null)
        {
            Debug.Log("NetResponse_SendGift");

            // The reply is read from GetParam1, not from kEvent.
            CSMsgResponse response = (evt.GetParam1() as CSMsgResponse);
            int iRet = response.stBody.stGetGiveGifts.iResult;
            // A false result from RemindNetResult calls the success delegate, and any other result
            // calls the failure delegate with the code.
            if (!RemindNetResult(iRet))
            {
                if (m_delegateSendGiftSuccess != null)
                {
                    m_delegateSendGiftSuccess();
                }
            }
            else
            {
                if (m_delegateSendGiftFailure != null)
                {
                    m_delegateSendGiftFailure(iRet.ToString());
                }
            }
        }

        return false;
    }

    public void NetRequest_GiftList()
    {
        var netMsgReq = new CSMsgReqBody();
        netMsgReq.construct(csprotoMacros.CS_REQ_GET_PLAYER_GIFTS);
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        // If PlayerSys is missing, no request is sent.
        if (playerSys != null)
        {
            netMsgReq.stGetPlayerGifts.ullPlayerGID = playerSys.self.id;
            CNetSys netSys = CGameRoot.GetGameSystem<CNetSys>();
            netSys.SendMsg(netMsgReq, csprotoMacros.CS_REQ_GET_PLAYER_GIFTS);

            Debug.Log("NetRequest_GiftList");
        }
    }

    private bool NetResponse_GiftList(IEvent evt)
    {
        CNetSysEvent kEvent = (evt as CNetSysEvent);
        if (kEvent != null)
        {
            Debug.Log("NetResponse_GiftList");

            CSMsgResponse response = (evt.GetParam1() as CSMsgResponse);
            var giftList = response.stBody.stGetPlayerGifts;
            PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
            if (playerSys != null)
            {
                // Clearing first makes the map reflect only the latest reply. The first bCount
                // entries are added as gift ID to count.
                playerSys.m_giftMap.Clear();
                for (int i = 0; i < giftList.bCount; i++)
                {
                    playerSys.m_giftMap.Add((int)giftList.astGifts[i].dwGiftID, (int)giftList.astGifts[i].dwGiftNum);
                }
            }
        }

        // Returns false, as every handler in this file does.
        return false;
    }
}
