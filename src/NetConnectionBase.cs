using System.Collections.Generic;
using csproto;
using UnityEngine;

/// <summary>
/// Common part of the plain TCP and the gateway connections: state, the queue of requests to
/// send, the sequence number and the heartbeat.
/// </summary>
public class NetConnectionBase
{
    public const int TcpClientReceiveBufferSize = 0x400 * 0x100;
    public const int TcpClientSendBufferSize = 0x400 * 0x100;
    public const int TcpClientReceiveTimeout = 10000;   // ms
    public const int TcpClientSendTimeout = 10000;      // ms

    /// <summary>
    /// Seconds between two heartbeats (CS_REQ_HELLO).
    /// </summary>
    const float cHeartBeatInterval = 30.0f;

    public ENetConnectType NetType;

    /// <summary>
    /// Requests waiting to be sent, oldest first. The TCP sender thread takes from the front under
    /// a lock on this list.
    /// </summary>
    protected List<CSMsgRequest> m_CSMsgCToSend = new List<CSMsgRequest>();

    NETSTATE mNetState = NETSTATE.ns_DisConnected;
    uint mMsgSeq = 0;
    float mLastHelloTime;

    /// <summary>
    /// Setting a different state calls OnNotifyNewState.
    /// </summary>
    protected NETSTATE NetState
    {
        get
        {
            return mNetState;
        }
        set
        {
            if (mNetState != value)
            {
                mNetState = value;
                OnNotifyNewState();
            }
        }
    }

    /// <summary>
    /// Read once per request when it is sent: each read hands out the current number and moves on
    /// by one. After login CNetSys sets it to the server's client sequence plus one.
    /// </summary>
    public uint MsgSeq
    {
        get
        {
            return mMsgSeq++;
        }
        set
        {
            mMsgSeq = value;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void ConnectServer(string strIp, int nPort, ConnectCallBack ConnetCallback)
    {
    }

    public virtual void Disconnect()
    {
    }

    public virtual bool IsConnected()
    {
        return false;
    }

    public virtual void SendMsg(CSMsgReqBody msg, int iCmdId)
    {
    }

    protected virtual void OnNotifyNewState()
    {
    }

    /// <summary>
    /// True once cHeartBeatInterval seconds have passed since the last heartbeat was sent.
    /// </summary>
    public bool IsOutOfHeatBeatTime()
    {
        return Time.realtimeSinceStartup - mLastHelloTime >= cHeartBeatInterval;
    }

    /// <summary>
    /// Queues a heartbeat when connected and the interval has passed.
    /// </summary>
    protected void SendHello()
    {
        if (!IsConnected() || !IsOutOfHeatBeatTime())
        {
            return;
        }
        mLastHelloTime = Time.realtimeSinceStartup;

        CSMsgReqBody body = new CSMsgReqBody();
        body.construct(csprotoMacros.CS_REQ_HELLO);
        body.stHello.chReserve = 0;
        SendMsg(body, csprotoMacros.CS_REQ_HELLO);
    }
}
