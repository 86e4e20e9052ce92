/*
 * Two client network connections sit behind NetConnectionBase, and a factory flag picks between
 * them. The socket variant uses a TcpClient with a sender thread and a receiver thread.
 * ConnectServer starts an asynchronous connect whose callback only writes NetState. The per-frame
 * Update then starts the threads, reports the result, and turns responses that the receiver queued
 * under a lock into CNetSysEvent events. Outgoing requests wait in the shared m_CSMsgCToSend list
 * until they are packed with CSMsgHead framing. The TGCP variant does all its work on Update's
 * thread: it pumps the API, reacts to its event bits, flushes the list and splits received buffers
 * into packets.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using csproto;
using tsf4g_tdr_csharp;
using UnityEngine;
using Apollo;

public class NetConnectionFactory
{
    /// <summary>
    /// Each call returns a new instance: the TGCP-backed connection when the flag is true,
    /// otherwise the socket connection.
    /// </summary>
    public static NetConnectionBase CreateConnection(bool bUseTGCP)
    {
        if(bUseTGCP)
        {
            return new NetConnectionTGCP();
        }
        else
        {
            return new NetConnectionCSharp();
        }
    }
}

public class NetConnectionCSharp : NetConnectionBase
{
    /// <summary>
    /// Gathers stream bytes in m_recBuf and cuts them into framed responses. m_recBufReal holds
    /// only the body of the packet being unpacked, so body decoding always starts at index 0.
    /// </summary>
    class ReceiverThread : NetThread
    {
        /// <summary>
        /// Also the upper bound ScanPackets accepts for dwPkgLength, so one whole packet always
        /// fits in m_recBuf.
        /// </summary>
        const uint MaxPacketSize = 0x400 * 0x100u; // 256k
        const uint MinPacketSize = 8u;
        byte[] m_recBufReal;
        byte[] m_recBuf;
        /// <summary>
        /// Count of valid bytes at the front of m_recBuf; the next Read appends at this index.
        /// </summary>
        int m_recBufOffset;
        NetConnectionCSharp m_NetConnection;
        /// <summary>
        /// Cached encoded header size; 0 means it has not been measured yet.
        /// </summary>
        int mHeadLen = 0;
        public ReceiverThread(NetworkStream stream, NetConnectionCSharp netSys)
            : base(stream)
        {
            m_recBufReal = new byte[MaxPacketSize];
            m_recBuf = new byte[MaxPacketSize];
            m_recBufOffset = 0;
            m_NetConnection = netSys;
        }

        public int GetHeadLen()
        {
            // Measures the header once by unpacking a default CSMsgHead from a 128-byte scratch
            // buffer and taking how many bytes the unpack consumed. This treats the header as
            // having a fixed encoded size.
            if(mHeadLen == 0)
            {
                byte[] pBuff = new byte[128];
		        TdrReadBuf TdrSWreadBuf = new TdrReadBuf(ref pBuff, 128);
		        CSMsgHead Head = new CSMsgHead();
		        Head.unpack(ref TdrSWreadBuf, 0u);
                mHeadLen = TdrSWreadBuf.getUsedSize();
            }
            return mHeadLen;
        }

        /// <summary>
        /// Each pass reads whatever is available, then tries to cut a packet, until the terminate
        /// flag is set.
        /// </summary>
        protected override void Main()
        {
            while (!IsTerminateFlagSet())
            {
                try
                {
                    ReadFromStream();
                }
                catch (ObjectDisposedException)
                {
                    // CloseConnect closed the stream under this thread; the thread ends with it.
                    break;
                }
                ScanPackets();
            }
        }

        protected void ReadFromStream()
        {
            // winsock doesn't know whether there is data in stream, we have to check it explictly to avoid
            // blocking connection
            if (NetStream.DataAvailable)
            {
                try
                {
                    // The read asks only for the free tail of the buffer (Length - offset), so
                    // m_recBufOffset never passes the buffer length. A read error is logged and
                    // the loop goes on.
                    m_recBufOffset += NetStream.Read(m_recBuf, m_recBufOffset, m_recBuf.Length - m_recBufOffset);
                }
                catch (Exception e)
                {
                    CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, e.ToString());
                }
            }
            else
            {
                // Keeps the idle loop from spinning when the stream has nothing to read.
                Thread.Sleep((int)16);
            }
        }

        /// <summary>
        /// Parses at most the packet at the front of m_recBuf and leaves partial data in place for
        /// the next call. Example: headLen 20, dwPkgLength 100 and 150 bytes buffered give an
        /// 80-byte body, a queued response, and the remaining 50 bytes shifted to index 0.
        /// </summary>
        protected void ScanPackets()
        {
            bool haveDataInBuf = false;
            do
            {
                haveDataInBuf = false;
                // Fewer than 8 bytes cannot start a frame, so it waits for more data.
                if (m_recBufOffset >= 8)
                {
                    int headLen = GetHeadLen();
                    // The header is still incomplete; nothing is consumed.
                    if (m_recBufOffset < headLen)
                    {
                        break;
                    }
                    // Copying the header into its own array gives unpack exactly headLen bytes to
                    // read.
                    byte[] head = new byte[headLen];
                    Array.Copy(m_recBuf, head, head.Length);
                    TdrReadBuf TdrSWreadBuf = new TdrReadBuf(ref head, head.Length);
                    CSMsgHead ResponseHead = new CSMsgHead();
                    TdrError.ErrorType iRet = ResponseHead.unpack(ref TdrSWreadBuf, 8u);
                    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        Debug.LogError("cmdid = " + ResponseHead.iCmdID);
                        Debug.LogError("CNetSysScan packet Head error: " + tsf4g_tdr_csharp.TdrError.getErrorString(iRet));
                    }

                    uint pkgLength = ResponseHead.dwPkgLength;
                    // A length below the header size or above MaxPacketSize cannot be a frame, and
                    // there is no way to resynchronise, so every buffered byte is thrown away.
                    if (pkgLength < headLen || pkgLength > MaxPacketSize)
                    {
                        Debug.LogError("CNetSysScan packet length error: " + pkgLength);
                        m_recBufOffset = 0;
                        break;
                    }
                    // The header is complete but the body has not fully arrived; it waits without
                    // consuming anything.
                    if (m_recBufOffset < (int)pkgLength)
                    {
                        break;
                    }

                    int bodyLen = (int)ResponseHead.dwPkgLength - headLen;
                    Array.Copy(m_recBuf, headLen, m_recBufReal, 0, bodyLen);
                    TdrReadBuf TdrSWreadBody = new TdrReadBuf(ref m_recBufReal, bodyLen);
                    CSMsgResBody ResponseBody = new CSMsgResBody();
                    // construct selects the body variant by command id, and unpack needs that
                    // choice to decode the body.
                    ResponseBody.construct(ResponseHead.iCmdID);
                    iRet = ResponseBody.unpack(ResponseHead.iCmdID, ref TdrSWreadBody, 8u);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        Debug.LogError("cmdid = " + ResponseHead.iCmdID);
                        Debug.LogError("CNetSys:scan packet body error:" + TdrError.getErrorString(iRet));
                    }
                    CSMsgResponse packet = new CSMsgResponse();
                    packet.stHead = ResponseHead;
                    packet.stBody = ResponseBody;
                    // Hands the packet to the main thread through the locked m_packetQueue, which
                    // TriggerEvent drains.
                    m_NetConnection.EnqueueRespondMsg(packet);

                    int pkgLen = (int)ResponseHead.dwPkgLength;
                    // Moves the bytes after this packet to the front, so the next frame starts at
                    // index 0.
                    if (m_recBufOffset > pkgLen)
                    {
                        int i = pkgLen, j = 0;
                        while (i < m_recBufOffset)
                        {
                            m_recBuf[j] = m_recBuf[i];
                            ++i;
                            ++j;
                        }
                        m_recBufOffset = m_recBufOffset - pkgLen;
                    }
                    else
                    {
                        // The buffer held exactly one packet, so it is now empty.
                        m_recBufOffset = 0;
                    }
                }
            } while (haveDataInBuf && !IsTerminateFlagSet());//continue to scan;
        }
    }

    /// <summary>
    /// Takes the oldest request from the shared list while holding the list's lock. Packing and
    /// writing happen outside the lock, so SendMsg is not blocked by network I/O.
    /// </summary>
    class SenderThread : NetThread
    {
        const Int32 MaxPacketSize = 0x400 * 0x100; // 256k
        /// <summary>
        /// Scratch buffer used only by this thread; it is reused for every message.
        /// </summary>
        byte[] buffer = new byte[MaxPacketSize];
        List<CSMsgRequest> m_msgToSend;
        TcpClient m_client;
        NetConnectionCSharp m_ConnectCSharp;
        public SenderThread(NetworkStream stream, List<CSMsgRequest> msgToSend, TcpClient client, NetConnectionCSharp netconnection)
            : base(stream)
        {
            m_msgToSend = msgToSend;
            m_client = client;
            m_ConnectCSharp = netconnection;
        }

        protected override void Main()
        {
            while (!IsTerminateFlagSet())
            {
                bool isSleep = false;
                CSMsgRequest sendMsg = null;
                // Locks the same list object that SendMsg locks when it adds a request.
                lock (m_msgToSend)
                {
                    if (m_msgToSend.Count > 0)
                    {
                        sendMsg = m_msgToSend[0];
                        m_msgToSend.RemoveAt(0);
                    }
                    else
                    {
                        isSleep = true;
                    }
                }
                if (sendMsg != null)
                {
                    // The sequence number is read from the connection at send time, not when
                    // SendMsg queued the message.
                    sendMsg.stHead.dwMsgSeq = m_ConnectCSharp.MsgSeq;
                    TdrWriteBuf TdrSWWriteBuf = new TdrWriteBuf(ref buffer, buffer.Length);
                    // The first pack only measures the encoded size, because dwPkgLength is not
                    // yet set.
                    TdrError.ErrorType iRet = sendMsg.pack(ref TdrSWWriteBuf, 8u);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        Debug.LogError("CNetSys:pack error : " + TdrError.getErrorString(iRet));
                        // The request was already removed from the list, so a message that fails
                        // to pack is dropped.
                        continue;
                    }
                    Int32 nLength = TdrSWWriteBuf.getUsedSize();
                    // Storing the measured size and packing again from the start of the buffer
                    // puts the true total length into the header on the wire. nLength from the
                    // first pass is the byte count written.
                    sendMsg.stHead.dwPkgLength = (uint)nLength;
                    TdrSWWriteBuf.set(ref buffer, buffer.Length); //恢复写位置
                    iRet = sendMsg.pack(ref TdrSWWriteBuf, 8u);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        Debug.LogError("CNetSys:pack error: \n" + TdrError.getErrorString(iRet));
                        continue;
                    }
                    // send packet
                    try
                    {
                        NetStream.Write(buffer, 0, nLength);
                        NetStream.Flush();
                    }
                    catch (System.IO.IOException exp)
                    {
                        Debug.LogError("CNetSys:SenderThread, Main: " + exp.Message);
                        Debug.LogError("CNetSys:SenderThread, Main: " + exp.StackTrace);
                        Debug.LogError("CNetSys:SenderThread, Main: " + exp.InnerException.Message);
                    }
                    catch (ObjectDisposedException)
                    {
                        // CloseConnect closed the stream under this thread; the thread ends with it.
                        break;
                    }
                }
                // It sleeps only when the list was empty, so queued messages go out back to back.
                if (isSleep)
                {
                    Thread.Sleep((int)15);
                }
            }
        }
    }

    /// <summary>
    /// Responses from the receiver thread; only TriggerEvent removes them, on the thread that calls
    /// Update.
    /// </summary>
    Queue<CSMsgResponse> m_packetQueue;
    private ConnectCallBack m_ConnetCallback;
    ReceiverThread m_receiver;
    SenderThread m_sender;
    TcpClient m_tcpClient;
    string m_NetIp = "10.12.17.143";
    int m_Port = 0;

    /// <summary>
    /// Reconnect attempts left for the ns_reTry state. ConnectServer sets it to 3.
    /// </summary>
    int m_ReTryTimes = 1;
    public NetConnectionCSharp()
    {
        m_packetQueue = new Queue<CSMsgResponse>();
    }

    /// <summary>
    /// Only queues the request. The sender thread fills in dwMsgSeq and dwPkgLength, so messages
    /// queued before the threads start wait in the list.
    /// </summary>
    public override void SendMsg(csproto.CSMsgReqBody msg, int iCmdId)
    {
        CSMsgRequest Packet = new CSMsgRequest();
        Packet.stHead.iCmdID = iCmdId;
        Packet.stBody = msg;
        lock (m_CSMsgCToSend)
        {
            m_CSMsgCToSend.Add(Packet);
        }
    }

    void TryReConnect()
    {
        CGameRoot.SwitchToState(EStateType.Login);
    }

    /// <summary>
    /// Called from the receiver thread, so it takes the same lock that TriggerEvent holds while it
    /// drains the queue.
    /// </summary>
    public void EnqueueRespondMsg(CSMsgResponse msg)
    {
        lock (m_packetQueue)
        {
            m_packetQueue.Enqueue(msg);
        }
    }
    public override bool IsConnected()
    {
        return m_tcpClient != null && m_tcpClient.Connected;
    }
    /// <summary>
    /// Reuses an existing client or creates one. BeginConnect returns at once, and the result
    /// arrives in CallBackMethod on another thread, which reports only through NetState.
    /// </summary>
    protected void _ConnectServer()
    {
        if (m_tcpClient == null)
        {
            m_tcpClient = new TcpClient();
        }
        // start connect
        m_tcpClient.BeginConnect(m_NetIp, m_Port, new AsyncCallback(CallBackMethod), this);
        NetState = NETSTATE.ns_Connecting;
    }

    /// <summary>
    /// Calls Disconnect first, which tears down any earlier client and raises NetDisconnected. It
    /// then stores the new endpoint and callback before the connect starts.
    /// </summary>
    public override void ConnectServer(string strIp, int nPort, ConnectCallBack ConnetCallback)
    {
        // close connect
        Disconnect();

        // connect server
        m_ConnetCallback = ConnetCallback;
        m_NetIp = strIp;
        m_Port = nPort;
        // UpdateNetState's ns_reTry branch uses these attempts up.
        m_ReTryTimes = 3;
        _ConnectServer();

		Debug.Log(string.Format("ConnectServer IP = {0}; Port ={1}",m_NetIp,m_Port));
    }

    /// <summary>
    /// Updating the state first means threads started this frame, and the connect callback, run
    /// before this frame's responses are dispatched.
    /// </summary>
    public override void Update()
    {
        UpdateNetState();
        TriggerEvent();
        SendHello(); // SendMsg in callback will be prior to SendHello in queue
    }

    /// <summary>
    /// Handlers run while m_packetQueue is locked, so the receiver thread blocks in
    /// EnqueueRespondMsg until dispatch ends. If no CEventMgr is found, the packets are dequeued
    /// and dropped.
    /// </summary>
    private void TriggerEvent()
    {
        lock (m_packetQueue)
        {
            while (m_packetQueue.Count > 0)
            {
                CSMsgResponse respondPacket = m_packetQueue.Dequeue();
                    CEventMgr eventSys = CGameRoot.GetGameSystem<CEventMgr>();
                    if (eventSys != null)
                    {
                        eventSys.TriggerEvent(new CNetSysEvent(respondPacket.stHead.iCmdID, respondPacket));
                    }
            }
        }
    }

    /// <summary>
    /// A state machine polled once per frame. Connecting plus a connected socket starts both
    /// threads, reports success and moves to ns_Connected. A connect error reports failure and
    /// closes. A connected state whose socket has dropped closes. ns_reTry reconnects while
    /// attempts remain and fails otherwise.
    /// </summary>
    void UpdateNetState()
    {
        if (m_tcpClient == null)
            return;
        if (NetState == NETSTATE.ns_Connecting &&
            m_tcpClient.Connected)
        {
            StartSendThread();
            StartReceiveThread();
            if (m_ConnetCallback != null)
            {
                m_ConnetCallback(true);
            }
            NetState = NETSTATE.ns_Connected;
        }
        else if (NetState == NETSTATE.ns_ConnectServerErro)
        {
            if (m_ConnetCallback != null)
            {
                m_ConnetCallback(false);
            }

            // CloseConnect also clears m_ConnetCallback, so a later state cannot call the callback
            // a second time.
            CloseConnect();
            NetState = NETSTATE.ns_DisConnected;
        }
        else if (NetState == NETSTATE.ns_Connected && !m_tcpClient.Connected)
        {
            CloseConnect();
            NetState = NETSTATE.ns_DisConnected;
        }
        else if (NetState == NETSTATE.ns_reTry)
        {
            if (m_ReTryTimes > 0)
            {
                _ConnectServer();
                // Starting from 3, attempts run at counts 3, 2 and 1; at 0 the failure path runs.
                m_ReTryTimes--;
            }
            else
            {
                // callback
                if (m_ConnetCallback != null)
                {
                    m_ConnetCallback(false);
                }

                CloseConnect();
                NetState = NETSTATE.ns_DisConnected;
            }
        }

    }

    //Handle Thread
    public void SetTerminateFlag()
    {
        // Null checks are needed because the threads exist only after a successful connect.
        if (m_sender != null) m_sender.SetTerminateFlag();
        if (m_receiver != null) m_receiver.SetTerminateFlag();
    }
    public void WaitTermination()
    {
        // Joins the sender first, then the receiver.
        if (m_sender != null) m_sender.WaitTermination();
        if (m_receiver != null) m_receiver.WaitTermination();
    }

    protected void StartReceiveThread()
    {
        if (m_tcpClient == null) return;
        // Both threads use the NetworkStream from the same client, one for reading and one for
        // writing.
        m_receiver = new ReceiverThread(m_tcpClient.GetStream(), this);
        m_receiver.Run();
    }
    protected void StartSendThread()
    {
        if (m_tcpClient == null) return;
        m_sender = new SenderThread(m_tcpClient.GetStream(), m_CSMsgCToSend, m_tcpClient, this);
        m_sender.Run();
    }


    /// <summary>
    /// NetDisconnected is raised whether or not a client existed.
    /// </summary>
    public override void Disconnect()
    {
        if (m_tcpClient != null)
            CloseConnect();

        CGameRoot.GetGameSystem<CEventMgr>().TriggerEvent(new CSystemEvent(ESysEvent.NetDisconnected, NetType, null));
    }
    protected void CloseConnect()
    {
        if (m_tcpClient == null)
            return;

        // The worker threads are flagged to stop but not joined. Their streams are closed
        // immediately afterwards; a thread that meets the closed stream ends there.
        SetTerminateFlag();
        // The stream and client are closed only while connected. In every case the reference is
        // dropped, so the next connect creates a new TcpClient.
        if (m_tcpClient.Connected)
        {
            m_tcpClient.GetStream().Close();
            m_tcpClient.Close();
        }
        m_tcpClient = null;
        m_ConnetCallback = null;
    }
    /// <summary>
    /// Runs on the thread that completes the asynchronous connect. It talks to the main thread only
    /// by setting NetState, which UpdateNetState reads.
    /// </summary>
    static void CallBackMethod(IAsyncResult asyncresult)
    {
        NetConnectionCSharp netObj = asyncresult.AsyncState as NetConnectionCSharp;
        TcpClient tcpCli = netObj.m_tcpClient;
        if (tcpCli.Client == null || !tcpCli.Connected)
        {
            netObj.NetState = NETSTATE.ns_ConnectServerErro;
        }
        else
        {
            // Despite its name, reuseAddress records whether the socket options were applied; if
            // it stays false, the connect is marked as failed.
            bool reuseAddress = false;
            try
            {
                tcpCli.NoDelay = true;
                tcpCli.ReceiveBufferSize = TcpClientReceiveBufferSize;
                tcpCli.ReceiveTimeout = TcpClientReceiveTimeout;
                tcpCli.SendBufferSize = TcpClientSendBufferSize;
                tcpCli.SendTimeout = TcpClientSendTimeout;
                reuseAddress = true;
            }
            catch (Exception e)
            {
                reuseAddress = false;
                if (e is SocketException)
                {
                    SocketException se = (SocketException)e;
                    // A socket error with this code while setting options is tolerated, and the
                    // connection is kept.
                    if (se.ErrorCode == 10055/*WSAENOBUFS*/)
                    {
                        reuseAddress = true;
                    }
                }
                Debug.Log("CNetSys:CallBackMethod: exception " + e.Message);
            }
            finally
            {
                if (!reuseAddress)
                {
                    netObj.NetState = NETSTATE.ns_ConnectServerErro;
                }
            }
        }

        try
        {
            // EndConnect completes the asynchronous call; any exception it throws, such as a
            // refused connection, marks the connect as failed.
            tcpCli.EndConnect(asyncresult);
        }
        catch (Exception e)
        {
            netObj.NetState = NETSTATE.ns_ConnectServerErro;
            Debug.Log("CNetSys:CallBackMethod: exception " + e.Message);
        }


    }
}

public class NetConnectionTGCP : NetConnectionBase
{
    /// <summary>
    /// These static settings are passed unchanged to Init and to the account, key and app-id
    /// setters in InitTGCP.
    /// </summary>
    static int servicd_id = 2;
    static eAuthType auth_type = eAuthType.TGCP_AUTH_QQ_O2_ATK;
    static eEncryptMethod enc_method = eEncryptMethod.TGCP_ENCRYPT_METHOD_AES;
    static eKeyMaking key_mode = eKeyMaking.TGCP_KEY_MAKING_INSVR;
    /// <summary>
    /// Passed as given to SetDHInfo.
    /// </summary>
    static string dh_p = "89C2EA4328D07E1E1639BDFC4808FB7CF07427E04483672F95A0F45ADBFA64826E6F81CFCEB2D3A3A0D2B3F4C021EBC93E2CBF7687AD5B012CA0A497FAF487AB";
    /// <summary>
    /// InitTGCP chooses this value or WX_APPID by loginSys.IsWeiXin and sends it as
    /// System.Text.Encoding.Default bytes.
    /// </summary>
    static string QQ_APPID = "YOUR_QQ_APP_ID";
    static string WX_APPID = "YOUR_WX_APP_ID";

    /// <summary>
    /// Sizes mBuff and mBodyBuff, and so bounds both outgoing packs and a single Recv.
    /// </summary>
    static int MaxPacketSize = 262144;
    static int MinPacketSize = 8;
    /// <summary>
    /// Seconds, compared against Time.time minus mStartConnectTime in Update.
    /// </summary>
    static float fConnectTimeOut = 10f;

    #region Member
    TGCPAPI mTGCPApi = null;
    TGCPEvent mTGCPEvent;
    /// <summary>
    /// True only after Start returned 0; Update and SendMsg do nothing while it is false.
    /// </summary>
    bool mInited = false;
    float mStartConnectTime;

    /// <summary>
    /// Used in turn by InnerSendMsg for packing and by ReceiveMsg for receiving; both run on
    /// Update's call path.
    /// </summary>
    byte[] mBuff;
    byte[] mBodyBuff;
    byte[] mHeadBuf;
    /// <summary>
    /// Reusable TDR cursors; set re-points them at a buffer before each use.
    /// </summary>
    TdrWriteBuf mtdrPackBuf;
    TdrReadBuf mtdrReadBuf;
    protected int mHeadLen = 0;
    ConnectCallBack mConnetCallback;
    #endregion


    public NetConnectionTGCP()
    {
        // The header size is measured first so that mHeadBuf holds exactly one header.
        int headLen = GetHeadLen();
        mHeadBuf = new byte[headLen];
        mBuff = new byte[MaxPacketSize];
        mBodyBuff = new byte[MaxPacketSize];
        mtdrPackBuf = new TdrWriteBuf(ref mBuff, mBuff.Length);
        mtdrReadBuf = new TdrReadBuf(ref mHeadBuf, mHeadBuf.Length);
    }

    public int GetHeadLen()
    {
        // Same measurement as the receiver thread: the bytes consumed by unpacking a default
        // CSMsgHead from a 128-byte scratch buffer.
        if (mHeadLen == 0)
        {
            byte[] pBuff = new byte[128];
            TdrReadBuf TdrSWreadBuf = new TdrReadBuf(ref pBuff, 128);
            CSMsgHead Head = new CSMsgHead();
            Head.unpack(ref TdrSWreadBuf, 0u);
            mHeadLen = TdrSWreadBuf.getUsedSize();
        }
        return mHeadLen;
    }
    /// <summary>
    /// Builds the API in a fixed order: Create, Init, SetOpenIDAccount, SetDHInfo, SetAppID, then
    /// SetToken. The first non-zero return code stops it and returns false. The object it made
    /// stays in mTGCPApi for CleanTGCP to release. It needs CLoginSys for the account, id and
    /// token.
    /// </summary>
    bool InitTGCP()
    {
        ePlatformID platfrom = ePlatformID.TGCP_ANDROID;

        CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
        if(loginSys == null)
        {
            return false;
        }
        // init vars
        mTGCPApi = new TGCPAPI();
        mTGCPEvent = new TGCPEvent();
        int retCode = 0;

        // init TGCP
        retCode = mTGCPApi.Create();
        if (retCode != 0) return false;
        retCode = mTGCPApi.Init(servicd_id, platfrom,
            (UInt16)auth_type, enc_method, key_mode, NetConnectionBase.TcpClientReceiveBufferSize);
        if (retCode != 0) return false;


        eAccountType account = loginSys.IsWeiXin ? eAccountType.TGCP_ACCOUNT_TYPE_WX_OPENID : eAccountType.TGCP_ACCOUNT_TYPE_QQ_OPENID;
        retCode = mTGCPApi.SetOpenIDAccount(account, loginSys.OpenId);
        if (retCode != 0) return false;

        retCode = mTGCPApi.SetDHInfo(dh_p);
        if (retCode != 0) return false;

        Debug.Log(System.Text.Encoding.Default);
        string appID = loginSys.IsWeiXin ? WX_APPID : QQ_APPID;
        byte[] appIdBytes = System.Text.Encoding.Default.GetBytes(appID);
        retCode = mTGCPApi.SetAppID(appIdBytes, appIdBytes.Length);
        if (retCode != 0) return false;

        byte[] byteToken = System.Text.Encoding.Default.GetBytes(loginSys.Token);
        retCode = mTGCPApi.SetToken(byteToken, byteToken.Length);
        if (retCode != 0) return false;
        return true;
    }
    public override bool IsConnected()
    {
        // Depends only on NetState, which Update sets from TGCP events.
        return NetState == NETSTATE.ns_Connected;
    }

    /// <summary>
    /// Closes, finalises and destroys the API object in that order, then empties the send list so
    /// requests do not carry over to the next connection.
    /// </summary>
    void CleanTGCP()
    {
        if (mTGCPApi != null)
        {
            mTGCPApi.CloseConnection();
            mTGCPApi.Fini();
            mTGCPApi.Destroy();
            mTGCPApi = null;
        }
        mInited = false;
        m_CSMsgCToSend.Clear();
    }
    /// <summary>
    /// NotifyConnection(false) does nothing if the callback was already used on success.
    /// </summary>
    public override void Disconnect()
    {
        CleanTGCP();
        NotifyConnection(false);
        NetState = NETSTATE.ns_DisConnected;

        Debug.Log("Disconnect");
        CGameRoot.GetGameSystem<CEventMgr>().TriggerEvent(new CSystemEvent(ESysEvent.NetDisconnected, NetType, null));
    }
    public override void ConnectServer(string strIp, int nPort, ConnectCallBack ConnetCallback)
    {
        // close connect
        CleanTGCP();

        // init and start
        if (InitTGCP())
        {
            String url = string.Format("tcp://{0}:{1}", strIp, nPort);
            // Start returning 0 is the only way mInited becomes true.
            mInited = this.mTGCPApi.Start(url) == 0;
            NetState = NETSTATE.ns_Connecting;
            // Stored after Start, so a Start failure below still reaches this callback through
            // NotifyConnection.
            mConnetCallback = ConnetCallback;
            mStartConnectTime = Time.time;
            if (!mInited)
            {
                NotifyConnection(false);
                NetState = NETSTATE.ns_DisConnected;
            }
		Debug.Log(url);
        }
        else
        {
            if (ConnetCallback != null)
            {
                ConnetCallback(false);
            }
        }
    }

    /// <summary>
    /// Requests are dropped with a log message if the API is not started or the connection is not
    /// up. Before login they are logged but still queued; InnerSendMsg decides whether they are
    /// sent.
    /// </summary>
    public override void SendMsg(CSMsgReqBody msg, int iCmdId)
    {
        if (!mInited)
        {
            Debug.Log(string.Format("Msg ={0}befor inited!", iCmdId));
            return;
        }

        // not connected send packet is not allowed
        if (!IsConnected())
        {
            Debug.Log("have no connection");
            return;
        }

        if (!CGameRoot.GetGameSystem<CLoginSys>().IsLogined)
        {
            Debug.Log("does not Logined iCmdid:" + iCmdId);
        }

        CSMsgRequest Packet = new CSMsgRequest();
        Packet.stHead.iCmdID = iCmdId;
        Packet.stBody = msg;
        //not on thread, no need for lock
        if (iCmdId != csprotoMacros.CS_REQ_ACCOUNT_LOGIN && iCmdId != csprotoMacros.CS_REQ_ACCOUNT_REGISTER)
        {
            m_CSMsgCToSend.Add(Packet);
        }
        else
        {
            // Login and register requests go to the front of the queue, so they are sent before
            // anything queued earlier.
            m_CSMsgCToSend.Insert(0,Packet);
        }
    }
    protected override void OnNotifyNewState()
    {
        // NotifyConnection clears the callback, so success is reported at most once per connect.
        if (NetState == NETSTATE.ns_Connected)
        {
            NotifyConnection(true);
        }
    }
    private void NotifyConnection(bool bSucess)
    {
        if (mConnetCallback != null) {
            mConnetCallback(bSucess);
            mConnetCallback = null;
        }
    }
    /// <summary>
    /// Logs the error, then logs the user out through MSDK for every error code, including unlisted
    /// ones.
    /// </summary>
    void ShowTGCPErro(ETGCPError erro)
    {
        switch (erro)
        {
            case ETGCPError.TGCP_ERR_AUTH_FAIL:
                CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "鉴权失败，请检查帐号");
                break;
            case ETGCPError.TGCP_ERR_CONNECT_FAILED:
                CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "登录服务器失败");
                break;
            case ETGCPError.TGCP_ERR_TOKEN_INVALID:
                CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "登录失败，需要重新鉴权");
                break;
            default:
                CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "net is DisConnect NetErrID = " + erro);
                break;
        }
        MSDK.Instance.Logout();
    }

    /// <summary>
    /// Per frame: pump the API, and on a non-zero result disconnect and report it. Then check the
    /// connect timeout, then test the event bits. Server-full, stopped and queue each end the frame
    /// early; receive and open can both run in one frame.
    /// </summary>
    public override void Update()
    {
        if (!mInited)
        {
            return;
        }

        int ret = mTGCPApi.Update(ref mTGCPEvent);
        if (ret != 0)
        {
            Disconnect();
            ShowTGCPErro((ETGCPError)ret);
            return;
        }

        // Example: Start at Time.time 5.0 with no connection by 15.0 gives 10 ≥ 10, so it
        // disconnects.
        if (NetState == NETSTATE.ns_Connecting && Time.time - mStartConnectTime >= fConnectTimeOut)
        {
            CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "Connect server timeout!");
            Disconnect();
            return;
        }

        if (mTGCPEvent.event_num > 0)
        {
            if ((mTGCPEvent.events & (UInt32)(TGCPEventType.TGCP_EVENT_SVR_IS_FULL)) > 0)
            {
                this.Disconnect();
                CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "event id = TGCP_EVENT_SVR_IS_FULL!");

                // Set after Disconnect, which had set ns_DisConnected, so callers see the
                // server-full state.
                NetState = NETSTATE.ns_SvrIsFull;
                return;
            }
            //服务器可能停服执行
            if ((mTGCPEvent.events & (UInt32)(TGCPEventType.TGCP_EVENT_SSTOPED)) > 0)
            {
                this.Disconnect();
                CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "event id = TGCP_EVENT_SSTOPED!");
                return;
            }

            if ((mTGCPEvent.events & (UInt32)(TGCPEventType.TGCP_EVENT_QUEUE)) > 0)
            { // 还在排队
                QueueNotify NoType = mTGCPApi.GetQueue();
                Debug.Log("in queue:" + NoType.pos);

                // Returning here skips receiving and sending for this frame while the client waits
                // in the queue.
                NetState = NETSTATE.ns_Waitting;
                return;
            }
            if ((mTGCPEvent.events & (UInt32)(TGCPEventType.TGCP_EVENT_RECV)) > 0)
            {
                // Receiving data implies the link is up, so the state becomes ns_Connected before
                // the buffer is parsed.
                NetState = NETSTATE.ns_Connected;
                ReceiveMsg();
            }
            if ((mTGCPEvent.events & (UInt32)(TGCPEventType.TGCP_EVENT_OPEN)) > 0)
            {
                NetState = NETSTATE.ns_Connected;
                // Queues the hello first, then flushes the whole send list, hello included.
                SendHello();//心跳检测包
                InnerSendMsg();
            }
        }
    }
    /// <summary>
    /// Drains the whole list on each call. Before login, only login and register requests are
    /// packed and sent; other requests are removed with an error log. Each request is packed twice
    /// so the header carries the final length, as in the socket sender.
    /// </summary>
    protected void InnerSendMsg()
    {
        CSMsgRequest sendMsg = null;

        while(m_CSMsgCToSend.Count>0)
        {
            sendMsg = m_CSMsgCToSend[0];

            if (CGameRoot.GetGameSystem<CLoginSys>().IsLogined || sendMsg.stHead.iCmdID == csprotoMacros.CS_REQ_ACCOUNT_LOGIN || sendMsg.stHead.iCmdID == csprotoMacros.CS_REQ_ACCOUNT_REGISTER)
            {
                if (sendMsg != null)
                {
                    sendMsg.stHead.dwMsgSeq = MsgSeq;
                    mtdrPackBuf.set(ref mBuff, mBuff.Length);
                    TdrError.ErrorType iRet = sendMsg.pack(ref mtdrPackBuf, 8u);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "NetConnectionTGCP:pack error : " + TdrError.getErrorString(iRet));
                    }
                    Int32 nLength = mtdrPackBuf.getUsedSize();
                    sendMsg.stHead.dwPkgLength = (uint)nLength;
                    mtdrPackBuf.set(ref mBuff, mBuff.Length); //恢复写位置
                    iRet = sendMsg.pack(ref mtdrPackBuf, 8u);
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "NetConnectionTGCP:pack error : " + TdrError.getErrorString(iRet));
                    }
                    // send packet
                    try
                    {
                        mTGCPApi.Send(mBuff, nLength, 10);
                        CLogSys.Log(ELogLevel.Verbose, ELogTag.NetSys, string.Format("SendMsg CmdId={0},Size={1}", sendMsg.stHead.iCmdID, nLength));
                    }
                    catch (System.IO.IOException exp)
                    {
                        CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "Send Msg Exception:" + exp.Message);
                    }
                    // The request is removed after the send attempt, whatever Send returned.
                    m_CSMsgCToSend.RemoveAt(0);
                }
            }
            else
            {
                m_CSMsgCToSend.RemoveAt(0);
                CGameSystem.Log(ELogLevel.Error, ELogTag.NetSys, "Msg Before Login: " + sendMsg.stHead.iCmdID);
            }
        }
    }

    private void ReceiveMsg()
    {
        int bufLen = mBuff.Length;
        // bufLen goes in as the capacity of mBuff and comes back as the number of bytes received;
        // they are parsed only when Recv returns 0.
        int ret = mTGCPApi.Recv(mBuff, ref bufLen, 10);
        if (ret == 0)
        {
            ScanPackets(mBuff, bufLen);
        }
    }
    /// <summary>
    /// Expects whole packets back to back in one received buffer, with no carry-over between calls.
    /// A short or malformed part abandons the rest of the buffer. Example: packets of 60 and 40
    /// bytes with buffLen 100 move offset from 0 to 60 to 100, and the loop ends.
    /// </summary>
    protected void ScanPackets(byte[] buff, int buffLen)
    {
        UInt32 offset = 0;
        do
        {
            if (buffLen - offset >= MinPacketSize)
            {
                int headLen = GetHeadLen();
                if (buffLen - offset < headLen)
                {
                    CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "Scan packet Head error: incomplete head");
                    return;
                }
                Array.Copy(buff, offset, mHeadBuf, 0, mHeadBuf.Length);
                mtdrReadBuf.set(ref mHeadBuf, mHeadBuf.Length);
                CSMsgHead ResponseHead = new CSMsgHead();
                TdrError.ErrorType iRet = ResponseHead.unpack(ref mtdrReadBuf, 8u);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, "Scan packet Head error: " + TdrError.getErrorString(iRet));
                    return;
                }

                // Casting to long keeps offset plus the length from wrapping in uint arithmetic.
                if (ResponseHead.dwPkgLength < headLen || (long)offset + ResponseHead.dwPkgLength > buffLen)
                {
                    CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, string.Format("Scan packet length error:{0};CmdId = {1}", ResponseHead.dwPkgLength, ResponseHead.iCmdID));
                    return;
                }

                int bodyLen = (int)ResponseHead.dwPkgLength - headLen;
                Array.Copy(buff, offset + headLen, mBodyBuff, 0, bodyLen);
                // The body is copied to the start of mBodyBuff so the read cursor decodes exactly
                // bodyLen bytes from index 0.
                mtdrReadBuf.set(ref mBodyBuff, bodyLen);
                CSMsgResBody ResponseBody = new CSMsgResBody();
                ResponseBody.construct(ResponseHead.iCmdID);
                iRet = ResponseBody.unpack((long)ResponseHead.iCmdID, ref mtdrReadBuf, 8u);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    CLogSys.Log(ELogLevel.Error, ELogTag.NetSys, string.Format("Scan packet body error:{0};CmdId = {1}",TdrError.getErrorString(iRet),ResponseHead.iCmdID));
                    return;
                }

                CSMsgResponse packet = new CSMsgResponse();
                packet.stHead = ResponseHead;
                packet.stBody = ResponseBody;
                CEventMgr eventSys = CGameRoot.GetGameSystem<CEventMgr>();
                if (eventSys != null)
                {
                    // QueueEvent, not TriggerEvent as in the socket path, is used here to deliver
                    // each response.
                    eventSys.QueueEvent(new CNetSysEvent(ResponseHead.iCmdID, packet));
                }

                CLogSys.Log(ELogLevel.Verbose, ELogTag.NetSys, "ReceiveMsg: " + ResponseHead.iCmdID);
                offset += ResponseHead.dwPkgLength;
            }
            else
            {
                break;
            }
        } while (offset < buffLen);
    }
}
/// <summary>
/// An exception that carries only a message string.
/// </summary>
public class EPlatformException : Exception
{
    public EPlatformException(string message)
        : base (message)
    {
    }
}
