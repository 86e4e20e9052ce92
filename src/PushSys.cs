/*
 * Shares to a game friend on behalf of a player, first fetching the player's open ID from the
 * server when it is not yet known. The Push coroutine sends the request, then polls every three
 * seconds until the response handler stores the ID on the same player object. Only then does it
 * call the share with the share image path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushSys : CGameSystem
{
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
        {
            new SEventData(csproto.csprotoMacros.CS_RES_GET_ACCOUNT_OPENID,OnNetResponse_GetAccountOpenId),
        };
    }

    public IEnumerator Push(ulong id, EShareTag tag, string gameTag)
    {
        var player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(id);
        if (string.IsNullOrEmpty(player.openID))
        {
            SendRequest_GetAccountOpenID(player.id);
        }

        while (string.IsNullOrEmpty(player.openID))
        {
            yield return new WaitForSeconds(3.0f);
        }

        MSDK.Instance.SendToGameFriend(player.openID, tag, gameTag, CGameRoot.GetGameSystem<CResourceSys>().GetUnVerResPath("voc_Share.jpg"));
    }

    private void SendRequest_GetAccountOpenID(ulong id)
    {
        var req = new csproto.CSMsgReqBody();
        req.construct(csproto.csprotoMacros.CS_REQ_GET_ACCOUNT_OPENID);
        req.stGetAccountOpenID.ullPlayerGID = id;

        CGameSystem.NetSys.SendMsg(req, csproto.csprotoMacros.CS_REQ_GET_ACCOUNT_OPENID);
    }

    private bool OnNetResponse_GetAccountOpenId(IEvent evt)
    {
        var eventData = evt as CNetSysEvent;
        var player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(eventData.mMsg.stBody.stGetAccountOpenID.ullPlayerGID);
        player.openID = CUtility.TdrBytesToString(eventData.mMsg.stBody.stGetAccountOpenID.szOpenID);
        // Setting openID here is what releases the wait loop in Push. A request for a player that
        // never gets a reply leaves that coroutine waiting.
        return false;
    }

}
