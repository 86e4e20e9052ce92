/*
 * Manages the game's network connections as a game system. It keeps one connection slot per
 * ENetConnectType in an array. The main connection sits in the ConnectTypeStart slot and is
 * created in SysEnter by a factory that UseTGCP steers. Connecting the main connection resolves
 * host and port either through the directory tree system in a coroutine or from root config values
 * copied by LoadServerInfo, picked by platform. Other slots are filled lazily by
 * ConnectionToServer, SysUpdate pumps every non-null slot, and a successful account login response
 * resets each connection's message sequence.
 */
using UnityEngine;
using csproto;

public class CNetSys : CGameSystem
{

    /// <summary>
    /// Host and port for one platform's server, filled from root config by LoadServerInfo.
    /// </summary>
    public class ServerInfo
    {
        public int port;
        public string host;
    }

    public class ServerInfoAll
    {
        /// <summary>
        /// Both entries are created here so LoadServerInfo can assign their fields directly.
        /// </summary>
        public ServerInfoAll()
        {
            mQQServer = new ServerInfo();
            mWXServer = new ServerInfo();
        }

        public ServerInfo mQQServer;
        public ServerInfo mWXServer;

        /// <summary>
        /// Copy of the root config TGCP flag, set together with the UseTGCP field.
        /// </summary>
        public bool mUseTGCP;

        /// <summary>
        /// 是否使用dir表
        /// </summary>
        public bool mUseTDir;

    }

    string m_ServetConfigPath_PC = "Config/Server_PC";    

    /// <summary>
    /// 创建连接管理
    /// </summary>
    NetConnectionBase m_MainConnection = null;

    /// <summary>
    /// Null until LoadServerInfo runs; ConnectServerFromConfig loads it on demand.
    /// </summary>
    public ServerInfoAll m_serverInfoAll = null; 

    /// <summary>
    /// Indexed by (int)ENetConnectType, and loops run up to ConnectTypeEnd. OnDestroy sets the
    /// array to null, which is why every per-type method checks it first.
    /// </summary>
    NetConnectionBase [] m_NetConnectionMap = new NetConnectionBase[2];

    /// <summary>
    /// Both defaults are overwritten from root config in LoadServerInfo. UseTGCP is passed to the
    /// connection factory, and UseTDir decides how ConnectServer finds the address.
    /// </summary>
    public bool UseTGCP = true;
    public bool UseTDir = true;

    /// <summary>
    /// 是否连接成功
    /// </summary>
    /// <returns></returns>
    public bool IsConnected()
    {
        // False before SysEnter and after SysLeave, since both leave the main connection null.
        if (this.m_MainConnection == null)
            return false;

        return this.m_MainConnection.IsConnected();
    }

    void OnDestroy()
    {
        // Disconnects and clears every slot, then drops the array so later per-type calls return
        // early.
        if (m_NetConnectionMap != null)
        {
            for (int i = 0; i < (int)ENetConnectType.ConnectTypeEnd; i++)
            {
                if (m_NetConnectionMap[i] != null)
                {
                    m_NetConnectionMap[i].Disconnect();
                }
                m_NetConnectionMap[i] = null;
            }
            m_NetConnectionMap = null;
        }

        // The main connection also lived in the ConnectTypeStart slot, so the loop above has
        // already disconnected it.
        m_MainConnection = null;
    }

    public override void SysInitial()
    {
        base.SysInitial();        
    }

    /// <summary>
    /// m_bWifiNotify stays true after the first non-Wi-Fi tip until LAN reachability returns, so
    /// the tip shows once per loss, not on every call.
    /// </summary>
    bool m_bWifiNotify = false;
    bool m_bWifi = false;
    /// <summary>
    /// Value stored by the last NotifyWifiEnv call; false until it has run.
    /// </summary>
    public bool CheckWifiEnv
    {
        get
        {
            return m_bWifi;
        }
    }

    public void NotifyWifiEnv()
    {
        bool bWifi = false;
        // Unity reports LAN reachability for any local-network link, and this code counts that as
        // Wi-Fi.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            bWifi = true;
            m_bWifiNotify = false;
        }
        else
        {
            bWifi = false;

            if (!m_bWifiNotify)
            {
                CUtility.ShowTips("当前无Wifi网络，请保持网络畅通。", null);                
                m_bWifiNotify = true;
            }
        }

        m_bWifi = bWifi;
    }

    public override bool SysEnter()
    {
        // Config is loaded first so UseTGCP holds the root config value before the factory call.
        LoadServerInfo();

        m_MainConnection = NetConnectionFactory.CreateConnection(UseTGCP);
        m_MainConnection.NetType = ENetConnectType.ConnectTypeStart;

        // Registering the main connection in its slot lets SysUpdate pump it and lets the per-type
        // methods reach it.
        this.m_NetConnectionMap[(int)ENetConnectType.ConnectTypeStart] = m_MainConnection;

        return false;
    }

    public override void SysLeave()
    {
        if (!m_bWifiNotify)
        {
            CancelInvoke();
        }

        if (m_MainConnection != null)
        {
            m_MainConnection.Disconnect();
            m_MainConnection = null;
        }

        UnityEngine.Debug.Log("CNetSys::SysLeave()");
    }

    public void SendHeartBeat()
    {
        // A CS_REQ_HELLO request with its reserved byte set to zero; it is dropped if there is no
        // main connection.
        CSMsgReqBody CSReqMsg = new CSMsgReqBody();

        CSReqMsg.construct(csproto.csprotoMacros.CS_REQ_HELLO);
        CSReqMsg.stHello.chReserve = (sbyte)(0);

        SendMsg(CSReqMsg, csproto.csprotoMacros.CS_REQ_HELLO);
    }

    /// <summary>
    /// 心跳是否超时
    /// </summary>
    /// <returns></returns>
    public bool IsOutOfHeatBeatTime()
    {        
        if (m_MainConnection != null)
        {
            return m_MainConnection.IsOutOfHeatBeatTime();
        }

        // With no main connection, no timeout is reported.
        return false;
    }

    public override void SysUpdate()
    {
        if (m_bWifiNotify)
        {
            CancelInvoke();
        }

        // The array is null only after OnDestroy.
        if (this.m_NetConnectionMap == null)
            return;

        for (int i = 0; i < (int)ENetConnectType.ConnectTypeEnd; i++)
        {
            if (m_NetConnectionMap[i] != null)
            {
                m_NetConnectionMap[i].Update();
            }
        }        
    }

    void LoadServerInfo()
    {
        // Each call builds a fresh ServerInfoAll from the resource system's root config and
        // replaces the previous one.
        var mRootCfg = CGameSystem.ResourceSys.RootCfg;

        m_serverInfoAll = new ServerInfoAll();
        UseTDir = mRootCfg.mUseTDir;
        // The chained assignment writes the config flag to both ServerInfoAll.mUseTGCP and the
        // UseTGCP field.
        UseTGCP = m_serverInfoAll.mUseTGCP = mRootCfg.mUseTGCP;

        m_serverInfoAll.mQQServer.host = mRootCfg.mQQServerIp;
        m_serverInfoAll.mQQServer.port = mRootCfg.mQQServerPort;

        m_serverInfoAll.mWXServer.host = mRootCfg.mWXServerIp;
        m_serverInfoAll.mWXServer.port = mRootCfg.mWXServerPort;       
    }

    public void NetConnectCallBack(bool bConnected)
    {
        // On failure a message box is shown; only the Yes button switches back to the Login state.
        if(bConnected == true)
        {
            //进入连接成功
        }
        else
        {
			CGameRoot.GetGameSystem<MessageBoxSys>().Show("网络异常", "连接服务器失败！",
				(btnType, hideByCode) =>
			{
					if (btnType == EMsgBoxBtnType.Yes)
				{						
						CGameRoot.SwitchToState(EStateType.Login);
					}
				});
        }
    }

    void ConnectServerUseTDir(EPlatform ePlatform, ConnectCallBack callBack)
    {
		// GetServerInfo runs as a coroutine, so callBack fires later. If the directory tree system
		// is absent, this method neither connects nor calls callBack.
		CTDirTreeSys dirTreeSys = CGameRoot.GetGameSystem<CTDirTreeSys>();
        if (dirTreeSys != null)
        {            
            Log(ELogLevel.Verbose, ELogTag.NetSys, "begin GetServerInfo");
            StartCoroutine(dirTreeSys.GetServerInfo(ePlatform, delegate (CTDirTreeSys.CDirNodeEntity dirInfo)
                {
                    // The main connection is checked again because the coroutine can finish after
                    // SysLeave has nulled it; either a missing node or no connection reports
                    // false.
                    if(dirInfo != null && m_MainConnection != null)
                    {
                        Log(ELogLevel.Verbose, ELogTag.NetSys, "start ConnectServer from tdir");

                        string host = dirInfo.mHost;
                        int port = dirInfo.mPort;
                        m_MainConnection.ConnectServer(host, port, callBack);
                    }
                    else
                    {
                        callBack(false);
                    }
                }
                ));
        }
    }

    public void ConnectServerFromConfig(EPlatform ePlatform, ConnectCallBack callBack)
    {
        // Loads config on first use, so this path works even if SysEnter has not loaded it.
        if (this.m_serverInfoAll == null)
        {
            LoadServerInfo();
        }

        if (this.m_serverInfoAll.mWXServer == null || this.m_serverInfoAll.mQQServer == null)
        {
            Log(ELogLevel.Error, ELogTag.NetSys, "m_serverInfoAll.mQQServer == null");
            if (callBack != null)
            {
                callBack(false);
            }
            return;
        }

        // With no main connection, nothing connects and callBack is not called.
        if(m_MainConnection != null)
        {
            string host = "";
            int port = 0;
            // QQ and Weixin map to their config entries; any other platform throws
            // EPlatformException before any connect attempt.
            switch (ePlatform)
            {
                case EPlatform.ePlatform_QQ:
                    host = m_serverInfoAll.mQQServer.host;
                    port = m_serverInfoAll.mQQServer.port;
                    break;
                case EPlatform.ePlatform_Weixin:
                    host = m_serverInfoAll.mWXServer.host;
                    port = m_serverInfoAll.mWXServer.port;
                    break;
                default:
                    throw new EPlatformException("erro platform");
            }
            
            m_MainConnection.ConnectServer(host, port, callBack);
            Log(ELogLevel.Verbose, ELogTag.NetSys, string.Format("ConnectServer Platform={0};ip={1};port={2}", ePlatform.ToString(), host, port));
        }
    }

    public void ConnectServer(EPlatform ePlatform, ConnectCallBack callBack)
    {
        // UseTDir comes from root config via LoadServerInfo.
        if (this.UseTDir)
        {
            ConnectServerUseTDir(ePlatform, callBack);
        }
        else
        {
            ConnectServerFromConfig(ePlatform, callBack);
        }
    }

    public void SendMsg(CSMsgReqBody msg, int iCmdId)
    {        
        // Always goes to the main connection; with none, the message is dropped without logging.
        if (m_MainConnection != null)
        {
            m_MainConnection.SendMsg(msg, iCmdId);
            Log(ELogLevel.Verbose, ELogTag.NetSys, string.Format("SendMsg: {0}", iCmdId));
        }
    }

    /// <summary>
    /// Handles secondary connections only; the ConnectTypeStart slot belongs to the main connection
    /// and is refused here.
    /// </summary>
    public void ConnectionToServer(ENetConnectType eType, string StrIp, int nPort, ConnectCallBack ConnCallBack)
    {
        if (this.m_NetConnectionMap == null)
            return;

        if (eType == ENetConnectType.ConnectTypeStart)
        {
            return;
        }

        // An existing slot is reused with the new address. Otherwise a new connection is built
        // with the current UseTGCP and stored once its connect has started.
        if (this.m_NetConnectionMap[(int)eType] != null)
        {
            this.m_NetConnectionMap[(int)eType].ConnectServer(StrIp, nPort, ConnCallBack);
        }
        else
        {
            NetConnectionBase pConnection = NetConnectionFactory.CreateConnection(this.UseTGCP);
            pConnection.NetType = eType;            
            pConnection.ConnectServer(StrIp, nPort, ConnCallBack);

            this.m_NetConnectionMap[(int)eType] = pConnection;
        }

        Log(ELogLevel.Verbose, ELogTag.NetSys, string.Format("ConnectServer {0}:{1}:{2}", StrIp, nPort, eType));
    }

    /// <summary>
    /// Disconnects but leaves the object in its slot, so SysUpdate still updates it and
    /// ConnectionToServer reuses it.
    /// </summary>
    public void DisConnect(ENetConnectType eType)
    {
        if (this.m_NetConnectionMap == null)
            return;

        if (this.m_NetConnectionMap[(int)eType] != null)
        {
            this.m_NetConnectionMap[(int)eType].Disconnect();
        }
    }

    public void SendMsg(ENetConnectType eType, CSMsgReqBody msg, int iCmdId)
    {
        if (this.m_NetConnectionMap == null)
            return;

        // Sends nothing if the slot for that type is empty.
        if (this.m_NetConnectionMap[(int)eType] != null)
        {
            this.m_NetConnectionMap[(int)eType].SendMsg(msg, iCmdId);
            Log(ELogLevel.Verbose, ELogTag.NetSys, string.Format("SendMsg: {0}", iCmdId));
        }
    }

    public bool IsConnected(ENetConnectType eType)
    {
        if (this.m_NetConnectionMap == null)
            return false;

        // An empty slot reports false.
        if (this.m_NetConnectionMap[(int)eType] != null)
            return this.m_NetConnectionMap[(int)eType].IsConnected();

        return false;
    }

    public override SEventData[] GetEventMap()
    {
        // Routes the account login response to OnAccountLogin.
        return new SEventData[] { new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnAccountLogin) };                
    }

    /// <summary>
    /// Returns false on every path. Only a CNetSysEvent with a success result changes state: if the
    /// server reports dwCltMsgSeq 41, every existing connection's MsgSeq becomes 42.
    /// </summary>
    bool OnAccountLogin(IEvent evt)
    {
        CNetSysEvent loginEvent = evt as CNetSysEvent;
        if(loginEvent != null)
        {
            if(loginEvent.mMsg.stBody.stAccLogin.dwResult != (uint)ErrorCode.ERR_SUCCESS)
            {
                return false;
            }

            //更新显示消息序列号
            uint UpdataSeq = loginEvent.mMsg.stBody.stAccLogin.stDetail.stAccInfo.dwCltMsgSeq;
            if (this.m_NetConnectionMap != null)
            {
                for (int i = 0; i < (int)ENetConnectType.ConnectTypeEnd; i++)
                {
                    if (m_NetConnectionMap[i] != null)
                    {
                        // In an unchecked context, a sequence of uint.MaxValue wraps to 0 here.
                        m_NetConnectionMap[i].MsgSeq = UpdataSeq + 1;
                    }
                }
            }
        }

        return false;
    }
}
