/*
 * Sends a newly constructed query-diamond request through CNetSys when that system is found;
 * SysEnter returns true with no other setup.
 */
using csproto;
using UnityEngine;

public class PaySystem : CGameSystem
{
    public PaySystem()
    {
    }
    public override bool SysEnter()
    {
        return true;
    }

    public void ReqQueryDiamond()
    {
        CSReqQueryDiamond req = new CSReqQueryDiamond();

        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.stQueryDiamond = req;


        CNetSys netSys = CGameRoot.GetGameSystem<CNetSys>();
        if (netSys != null)
        {
            Debug.Log("ReqQueryDiamond");
            netSys.SendMsg(reqBody, csprotoMacros.CS_REQ_QUERY_DIAMOND);
        }
    }
}
