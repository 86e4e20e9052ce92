/*
 * Gets the local player into a party room or out of one, according to mEnterType, which must be
 * set before SysEnter. Create and Goto each send a request on the start connection and wait for
 * the reply. They then connect to the room server address in that reply, log in with its verify
 * number, and switch to the RealTimeParty state. A timeout, an error result or a failed connection
 * ends the coroutine without changing state. TestRoomServer switches state directly. LeaveRoom
 * sends a logout for mPartyID, then disconnects and returns to MainPage whether or not a valid
 * reply arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Invaild is the default value, and SysEnter throws on it, so callers must choose a type first.
/// </summary>
public enum EPartyEnterType
{
    Invaild,
    Create,
    Goto,
    TestRoomServer,
}

public class CPartyEnterSys : CGameSystem
{
    public EPartyEnterType mEnterType;
    public ulong mPartyID;
    /// <summary>
    /// Copied into the goto request; join type 1 also makes the request carry a zero party id.
    /// </summary>
    public int mJoinType;


    public override bool SysEnter()
    {
        if(mEnterType == EPartyEnterType.Invaild)
        {
            throw new System.Exception();
        }
        if(mEnterType == EPartyEnterType.Create)
        {
            base.StartCoroutine(CreateRoomCo());
        }
        else if(mEnterType == EPartyEnterType.Goto)
        {
            base.StartCoroutine(GotoRoomCo());
        }
        else if(mEnterType == EPartyEnterType.TestRoomServer)
        {
            CGameRoot.SwitchToState(EStateType.RealTimeParty);
        }


        return false;
    }

    public static ulong SelfID
    {
        get
        {
            return 1234563;
        }
    }

    IEnumerator GotoRoomCo()
    {
        csproto.CSMsgReqBody gotoMsg = new csproto.CSMsgReqBody();
        gotoMsg.construct(csproto.csprotoMacros.CS_REQ_ROOM_GOTO_PARTY);
        gotoMsg.stGotoParty.iJoinType = mJoinType;
        // With join type 1 the request names no party (id 0); any other join type asks for
        // mPartyID.
        gotoMsg.stGotoParty.ullPartyID = mJoinType == 1 ? 0 : mPartyID;
        CGameSystem.NetSys.SendMsg(ENetConnectType.ConnectTypeStart, gotoMsg, csproto.csprotoMacros.CS_REQ_ROOM_GOTO_PARTY);
        CEvtWaiter waitGoto = new CEvtWaiter(csproto.csprotoMacros.CS_RES_ROOM_GOTO_PARTY);
        // The nested coroutine waits for the matching reply; mState tells whether the reply came
        // or the wait ran out of time.
        yield return base.StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitGoto));
        if(waitGoto.mState == EEvtWaiterState.OutOfTime)
        {
            yield break;
        }
        CNetSysEvent gotoEvt = (CNetSysEvent)waitGoto.mEvt;
        // A true return from RemindNetResult ends the flow here.
        if(CGameSystem.RemindNetResult(gotoEvt.mMsg.stBody.stGotoParty.bResult))
        {
            yield break;
        }
        // mPartyID is overwritten from the reply, so a join-type-1 entry learns its party id here;
        // LeaveRoomCo later sends this id.
        mPartyID = gotoEvt.mMsg.stBody.stGotoParty.ullPartyID;
        int verifyNum = gotoEvt.mMsg.stBody.stGotoParty.iVerifyNum;
        string roomSerAdd = CUtility.TdrBytesToString(gotoEvt.mMsg.stBody.stGotoParty.szRoomSvrUrl);
        int port = gotoEvt.mMsg.stBody.stGotoParty.wRoomSvrPort;
        // login room server
        bool roomConnectFinish = false;
        bool connectSucc = false;
        // The callback sets the two locals and the loop polls once per frame. The loop has no
        // timeout of its own and ends only when the callback runs.
        CGameSystem.NetSys.ConnectionToServer(ENetConnectType.RoomConnection, roomSerAdd, port, delegate(bool bConnected) {
            roomConnectFinish = true;
            connectSucc = bConnected;
        });
        while(!roomConnectFinish)
        {
            yield return null;
        }
        if(!connectSucc)
        {
            yield break;
        }

        csproto.CSMsgReqBody loginMsg = new csproto.CSMsgReqBody();
        loginMsg.construct(csproto.csprotoMacros.CS_REQ_ROOM_LOGIN_SVR);
        // The verify number from the goto reply is sent back to the room server in the login
        // request.
        loginMsg.stLoginRoomSvr.iVerifyNum = verifyNum;
        CGameSystem.NetSys.SendMsg(ENetConnectType.RoomConnection, loginMsg, csproto.csprotoMacros.CS_REQ_ROOM_LOGIN_SVR);
        CEvtWaiter waitLogin = new CEvtWaiter(csproto.csprotoMacros.CS_RES_ROOM_LOGIN_SVR);
        yield return base.StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitLogin));
        if(waitLogin.mState == EEvtWaiterState.OutOfTime)
        {
            yield break;
        }
        CNetSysEvent loginEvt = (CNetSysEvent)waitLogin.mEvt;
        if(CGameSystem.RemindNetResult(loginEvt.mMsg.stBody.stLoginRoomSvr.iResult))
        {
            yield break;
        }
        // Reached only after goto, connection and login have all succeeded.
        CGameRoot.SwitchToState(EStateType.RealTimeParty);
    }

    IEnumerator CreateRoomCo()
    {
        csproto.CSMsgReqBody createMsg = new csproto.CSMsgReqBody();
        createMsg.construct(csproto.csprotoMacros.CS_REQ_ROOM_CREATE_PARTY);
        createMsg.stCreateParty.bType = 0;
        CGameSystem.NetSys.SendMsg(ENetConnectType.ConnectTypeStart, createMsg, csproto.csprotoMacros.CS_REQ_ROOM_CREATE_PARTY);

        CEvtWaiter waitCreate = new CEvtWaiter(csproto.csprotoMacros.CS_RES_ROOM_CREATE_PARTY);
        yield return base.StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitCreate));
        if(waitCreate.mState == EEvtWaiterState.OutOfTime)
        {
            yield break;
        }
        CNetSysEvent createEvt = (CNetSysEvent)waitCreate.mEvt;
        if(CGameSystem.RemindNetResult(createEvt.mMsg.stBody.stCreateParty.bResult))
        {
            yield break;
        }

        // From here the flow matches GotoRoomCo: party id, verify number and room server address
        // come from the create reply.
        mPartyID = createEvt.mMsg.stBody.stCreateParty.ullPartyID;
        int verifyNum = createEvt.mMsg.stBody.stCreateParty.iVerifyNum;
        string roomSerAdd = CUtility.TdrBytesToString(createEvt.mMsg.stBody.stCreateParty.szRoomSvrUrl);
        int port = createEvt.mMsg.stBody.stCreateParty.wRoomSvrPort;

        // login room server
        bool roomConnectFinish = false;
        bool connectSucc = false;
        CGameSystem.NetSys.ConnectionToServer(ENetConnectType.RoomConnection, roomSerAdd, port, delegate(bool bConnected) {
            roomConnectFinish = true;
            connectSucc = bConnected;
        });
        while(!roomConnectFinish)
        {
            yield return null;
        }
        if(!connectSucc)
        {
            yield break;
        }

        csproto.CSMsgReqBody loginMsg = new csproto.CSMsgReqBody();
        loginMsg.construct(csproto.csprotoMacros.CS_REQ_ROOM_LOGIN_SVR);
        // Same room-server login as in GotoRoomCo, using the verify number from the create reply.
        loginMsg.stLoginRoomSvr.iVerifyNum = verifyNum;
        CGameSystem.NetSys.SendMsg(ENetConnectType.RoomConnection, loginMsg, csproto.csprotoMacros.CS_REQ_ROOM_LOGIN_SVR);
        CEvtWaiter waitLogin = new CEvtWaiter(csproto.csprotoMacros.CS_RES_ROOM_LOGIN_SVR);
        yield return base.StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitLogin));
        if(waitLogin.mState == EEvtWaiterState.OutOfTime)
        {
            yield break;
        }
        CNetSysEvent loginEvt = (CNetSysEvent)waitLogin.mEvt;
        if(CGameSystem.RemindNetResult(loginEvt.mMsg.stBody.stLoginRoomSvr.iResult))
        {
            yield break;
        }

        CGameRoot.SwitchToState(EStateType.RealTimeParty);
    }

    public void LeaveRoom()
    {
        // Started as a coroutine so the caller does not wait for the logout reply.
        base.StartCoroutine(LeaveRoomCo());
    }

    IEnumerator LeaveRoomCo()
    {
        csproto.CSMsgReqBody loginMsg = new csproto.CSMsgReqBody();
        loginMsg.construct(csproto.csprotoMacros.CS_REQ_ROOM_LOGOUT_SVR);
        // Logs out of the party id stored by the last create or goto.
        loginMsg.stLogoutRoomSvr.ullPartyID = mPartyID;
        CGameSystem.NetSys.SendMsg(ENetConnectType.RoomConnection, loginMsg, csproto.csprotoMacros.CS_REQ_ROOM_LOGOUT_SVR);
        CEvtWaiter waitLogout = new CEvtWaiter(csproto.csprotoMacros.CS_RES_ROOM_LOGOUT_SVR);
        yield return base.StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitLogout));
        // On timeout the room connection is still closed and the game still returns to MainPage.
        if(waitLogout.mState == EEvtWaiterState.OutOfTime)
        {
            CGameSystem.NetSys.DisConnect(ENetConnectType.RoomConnection);
            CGameRoot.SwitchToState(EStateType.MainPage);
            Debug.Log("LeaveRoomCo Logout event out of time");
            yield break;
        }
        CNetSysEvent logioutEvt = (CNetSysEvent)waitLogout.mEvt;
        // The result is shown through RemindNetResult, but its outcome does not change what
        // follows: the disconnect and return to MainPage happen either way.
        if(CGameSystem.RemindNetResult(logioutEvt.mMsg.stBody.stLogoutRoomSvr.iResult))
        {
        }
        CGameSystem.NetSys.DisConnect(ENetConnectType.RoomConnection);
        CGameRoot.SwitchToState(EStateType.MainPage);
        Debug.Log("LeaveRoomCo");
    }
}
