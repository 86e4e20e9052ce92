/*
 * Fetches game server lists from directory servers for the ePlatform_QQ and ePlatform_Weixin
 * platforms and lets the client choose and switch servers. SysEnter fills a per-platform table
 * with directory hosts and ports. InitDirTree then starts a background thread that connects to
 * each directory over TCP, sends a packed TDR request, unpacks the reply's tree nodes into server
 * entries and sorts them. The thread sets m_bDirTreeInited once the loop over platforms completes,
 * and the GetServerInfo and GetServerList coroutines poll that flag each frame for up to ten
 * seconds before reading the lists. DirTreeIndex holds the chosen server and is shared by
 * SwitchToServer, GetServerInfo and GetCurDirNodeEntity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using tdir_cs;
using tsf4g_tdr_csharp;
using UnityEngine;

public class CTDirTreeSys : CGameSystem
{

    /// <summary>
    /// Shape of the XML config read in SysEnter.
    /// </summary>
    public class CTDirServerConfig
    {
        public int qqPort;
        public string qqHost;
        public int wxPort;
        public string wxHost;
    }

    private const string mConfigPath = "Config/tdirsvrConfig";

    /// <summary>
    /// Holds one platform's directory endpoint and the server list that the thread fills.
    /// </summary>
    public class CTDirTreeData
    {
        public string mHost = null;
        /// <summary>
        /// Default port until SysEnter assigns one from RootCfg.
        /// </summary>
        public int mPort = -1;
        public List<CDirNodeEntity> mTreeNodeList = null;

        public CTDirTreeData()
        {
            mTreeNodeList = new List<CDirNodeEntity>();
        }

        public int AutoSelecDir()
        {
            // Relies on the list being sorted so that servers of equal status sit together. It
            // counts the leading run that shares the first entry's status and returns a random
            // index within it. With statuses A, A, B it counts 2, and Random.Range(0, 2) returns 0
            // or 1, because the int overload excludes the upper bound. An empty list returns -1.
            if (mTreeNodeList.Count > 0)
            {
                int iCount = 1;
                tdir_cs.GameSvr_Status status = mTreeNodeList[0].mFlag;
                for (int i = 1; i < mTreeNodeList.Count; i++)
                {
                    if (status == mTreeNodeList[i].mFlag)
                    {
                        ++iCount;
                    }
                    else
                    {
                        break;
                    }
                }

                return UnityEngine.Random.Range(0, iCount);
            }

            return -1;
        }
    }

    public class CDirNodeEntity
    {
        public string mName;
        public string mHost;
        public int mPort;
        /// <summary>
        /// Status read from the leaf's dynamic info; the sort and AutoSelecDir group and order
        /// entries by it.
        /// </summary>
        public tdir_cs.GameSvr_Status mFlag;
    }

    public delegate void GetServerInfoCallBack(CDirNodeEntity serverInfo);
    public delegate void GetServerListCallBack(List<CDirNodeEntity> serverList);

    /// <summary>
    /// Keyed by platform; it stays empty when the XML config fails to load, in which case the
    /// thread loops over nothing and still marks the tree as loaded.
    /// </summary>
    private Dictionary<EPlatform, CTDirTreeData> mTreeDataDict = null;
    /// <summary>
    /// Socket timeouts in milliseconds, so ten seconds each.
    /// </summary>
    private int mRecvTimeOut = 10000;
    private int mSendTimeOut = 10000;

    Thread m_thread = null;

    /// <summary>
    /// Index into the current platform's server list, where -1 means none is chosen; a single index
    /// serves both platforms.
    /// </summary>
    private int m_DirTreeIndex = -1;
    public int DirTreeIndex
    {
        get
        {
            return m_DirTreeIndex;
        }
        set
        {
            m_DirTreeIndex = value;
        }
    }

    private bool m_terminateFlag = false;
    private object m_terminateFlagMutex = new object();
    /// <summary>
    /// The get and the set each take the same lock object.
    /// </summary>
    public bool Terminate
    {
        get
        {
            lock (m_terminateFlagMutex)
                return m_terminateFlag;
        }
        set
        {
            lock (m_terminateFlagMutex)
                m_terminateFlag = value;
        }
    }

    public override bool SysEnter()
    {
        mTreeDataDict = new Dictionary<EPlatform, CTDirTreeData>();
        // The config only decides whether the platform entries are created; their hosts and ports
        // come from RootCfg.
        CTDirServerConfig config = XMLHelper.DeSerializerObjectFromAssert(mConfigPath, typeof(CTDirServerConfig)) as CTDirServerConfig;
        if (config != null)
        {
            CRootCfg rootCfg = CGameSystem.ResourceSys.RootCfg;
            mTreeDataDict[EPlatform.ePlatform_QQ] = new CTDirTreeData()
            {
                mPort = rootCfg.mQQTDirServerPort,
                mHost = rootCfg.mQQTDirServerIp
            };

            mTreeDataDict[EPlatform.ePlatform_Weixin] = new CTDirTreeData()
            {
                mPort = rootCfg.mWXTDirServerPort,
                mHost = rootCfg.mWXTDirServerIp
            };
        }
        // Starts the background fetch as soon as the system enters.
        InitDirTree();
        return base.SysEnter();
    }

    /// <summary>
    /// Written by the directory thread and read by the polling coroutines. It becomes true only
    /// after the platform loop completes, and it is reset to false when the thread throws.
    /// </summary>
    private bool m_bDirTreeInited = false;
    //开始执行位置
    public void InitDirTree()
    {
        // Starts the fetch thread unless the lists are already loaded or an earlier thread is
        // still alive, so repeated calls from the coroutines do not start a second fetch.
        if (!m_bDirTreeInited)
        {
            if (m_thread != null && m_thread.IsAlive)
            {
                Debug.LogError("dir thread is running");
                return;
            }
            m_thread = new Thread(new ParameterizedThreadStart(ThreadProc));
            // The instance is passed as the thread argument and cast back in ThreadProc.
            m_thread.Start((object)this);
        }
    }
    //切换服务器，重新获取列表
    public void SwitchToServer(EPlatform platform, int index)
    {
        // Out-of-range indexes are ignored. A valid one becomes DirTreeIndex, and then the start
        // connection is dropped and a new one is opened under a mask.
        if (index >= 0 && index < mTreeDataDict[platform].mTreeNodeList.Count)
        {
            DirTreeIndex = index;
            //ConnectSvr
            CMaskSys mask = CGameRoot.GetGameSystem<CMaskSys>();
            mask.ShowMask(0);
            CGameSystem.NetSys.DisConnect(ENetConnectType.ConnectTypeStart);
            CGameSystem.NetSys.ConnectServer(platform, delegate(bool bConnected)
            {
                mask.HideMask();
                // Once connected, the login message is sent again as a reconnect.
                if (bConnected)
                {
                    CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
                    if (loginSys != null)
                        loginSys.SendLoginMsg(ELoginMsgType.Reconnet);
                }
                else
                {
                    // If the connection fails, Yes retries the same server and any other choice
                    // returns to the login state.
                    CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "连接服务器失败, 请检查网络状态并重试！", (EMsgBoxBtnType btnType, bool hideByCode) =>
                    {
                        if (btnType == EMsgBoxBtnType.Yes)
                        {
                            SwitchToServer(platform, index);
                        }
                        else
                        {
                            CGameRoot.SwitchToState(EStateType.Login);
                        }
                    });
                }
            });
        }
    }
    //获取dir服务器节点信息    
    public IEnumerator GetServerInfo(EPlatform ePlatform, GetServerInfoCallBack callBack)
    {
        // Starts the fetch if needed, then waits frame by frame for up to ten seconds of
        // Time.time; after a timeout it carries on with whatever lists exist.
        if (!m_bDirTreeInited)
        {
            InitDirTree();
        }
        float fStartTime = Time.time;
        while (!m_bDirTreeInited)
        {
            if (Time.time - fStartTime >= 10f)
            {
                Debug.LogError("init dirTree time out");
                break;
            }
            yield return null;
        }
        CDirNodeEntity nodeEntity = null;
        if (mTreeDataDict.ContainsKey(ePlatform))
        {
            // Picks a random server from the leading status group and stores it as the current
            // index; the callback gets null when the platform has no entry or its list is empty.
            DirTreeIndex = mTreeDataDict[ePlatform].AutoSelecDir();
            if (DirTreeIndex != -1)
            {
                nodeEntity = mTreeDataDict[ePlatform].mTreeNodeList[DirTreeIndex];
            }
        }

        if (callBack != null)
        {
            callBack(nodeEntity);
        }
    }

    /// <summary>
    /// 获取服务器列表接口
    /// </summary>    
    public IEnumerator GetServerList(EPlatform ePlatform, GetServerListCallBack callBack)
    {
        // Uses the same wait as GetServerInfo; the callback receives the platform's live list
        // object, or null if the platform has no entry.
        if (!m_bDirTreeInited)
        {
            InitDirTree();
        }
        float fStartTime = Time.time;
        while (!m_bDirTreeInited)
        {
            if (Time.time - fStartTime >= 10f)
            {
                Debug.LogError("init dirTree ServerLis time out");
                break;
            }
            yield return null;
        }
        List<CDirNodeEntity> nodeList = null;
        if (mTreeDataDict.ContainsKey(ePlatform))
        {
            nodeList = mTreeDataDict[ePlatform].mTreeNodeList;
        }

        if (callBack != null)
        {
            callBack(nodeList);
        }
    }

    /// <summary>
    /// Thread entry point; recovers the instance from the start argument.
    /// </summary>
    private static void ThreadProc(object obj)
    {
        CTDirTreeSys dirTreeSys = obj as CTDirTreeSys;
        dirTreeSys.ProcessGetDirTree();
    }

    private void ProcessGetDirTree()
    {
        try
        {
            // Platforms are handled one after another, each on its own socket. An early return or
            // an exception stops the loop, and m_bDirTreeInited stays false or is set to false.
            foreach (System.Collections.Generic.KeyValuePair<EPlatform, CTDirTreeData> item in mTreeDataDict)
            {
                using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    s.ReceiveTimeout = mRecvTimeOut;
                    s.SendTimeout = mSendTimeOut;
                    
                    Debug.Log(string.Format("host:{0};port:{1}", item.Value.mHost, item.Value.mPort));
                    s.Connect(item.Value.mHost, item.Value.mPort);

                    tdir_cs.CldMsgHead head = new tdir_cs.CldMsgHead();
                    // bHeadLen starts at a provisional 26; the first pack below serves to measure
                    // the real header size.
                    head.stBase.bHeadLen = (byte)26;
                    head.stBase.bMagic = 0xA;
                    head.stBase.bVersion = 0x7;
                    head.stBase.iServiceId = 2012;
                    head.stBase.bCmd = 0x64;
                    head.stExt.construct(100);
                    head.stExt.stDirHead.bIspCode = 0;
                    head.stExt.stDirHead.dwMsgID = 6001;
                    head.stExt.stDirHead.bProvinceCode = 0;
                    head.stExt.stDirHead.iErrorCode = 0;
                    head.stExt.stDirHead.iSeq = 11111;

                    byte[] headbuff = new byte[1024];
                    TdrWriteBuf headWriteBuf = new TdrWriteBuf(ref headbuff, headbuff.Length);
                    TdrError.ErrorType headError = head.pack(ref headWriteBuf, 0);
                    if (headError != 0)
                    {
                        Debug.Log(TdrError.getErrorString(headError));
                        return;
                    }
                    
                    // The header is packed a second time from the start of the buffer, so bHeadLen
                    // matches the bytes actually written.
                    head.stBase.bHeadLen = (byte)headWriteBuf.getUsedSize();
                    headWriteBuf.set(ref headbuff, headbuff.Length);
                    headError = head.pack(ref headWriteBuf, 0);
                    if (headError != 0)
                    {
                        Debug.Log(TdrError.getErrorString(headError));
                        return;
                    }
                    
                    Debug.Log("begin send data");
                    // Only the used part of the 1024-byte buffer is sent.
                    s.Send(headbuff, headWriteBuf.getUsedSize(), SocketFlags.None);

                    byte[] buff = new byte[1048576]; // 1024 * 1024
                    Debug.Log("begin recv data");
                    // Reads continue until the bytes received so far unpack as a whole response,
                    // within the 1 MiB buffer.
                    int nRecv = s.Receive(buff, SocketFlags.None);
                    Debug.Log(nRecv.ToString());

                    CldMsg rspCldMsg = new CldMsg();
                    // The body is constructed for the reply selector before unpacking, and again
                    // before each retry.
                    rspCldMsg.stBody.construct(6002);

                    TdrReadBuf readBuf = new TdrReadBuf(ref buff, nRecv);
                    headError = rspCldMsg.unpack(ref readBuf, 0);
                    while (headError != 0 && nRecv > 0 && nRecv < buff.Length)
                    {
                        // Appends at offset nRecv, then unpacks a fresh message object over the
                        // whole received prefix; a read of zero or less ends the wait.
                        int nMore = s.Receive(buff, nRecv, buff.Length - nRecv, SocketFlags.None);
                        if (nMore <= 0)
                        {
                            break;
                        }
                        nRecv += nMore;
                        rspCldMsg = new CldMsg();
                        rspCldMsg.stBody.construct(6002);
                        readBuf = new TdrReadBuf(ref buff, nRecv);
                        headError = rspCldMsg.unpack(ref readBuf, 0);
                    }
                    // If unpacking still fails after the reads stop, the thread ends without
                    // marking the tree as loaded.
                    if (headError != 0)
                    {
                        Debug.LogError("pack erro" + TdrError.getErrorString(headError));
                        return;
                    }

                    Debug.Log(rspCldMsg.stBody.stGetDirTreeRsp.wNodeCount);
                    // The 2 bit of chPackFlag is only logged; parsing carries on the same way.
                    if ((rspCldMsg.stBody.stGetDirTreeRsp.chPackFlag & 2) != 0)
                    {
                        Debug.LogError("compressed");
                    }
                    int i = System.Convert.ToInt32(rspCldMsg.stBody.stGetDirTreeRsp.chPackFlag);
                    Debug.Log(i);
                    // The platform's old list is replaced, not merged.
                    item.Value.mTreeNodeList.Clear();
                    int nSize = 0;
                    // Nodes lie back to back in szNodeData. nSize is the offset of the current
                    // node, and after each unpack it advances by the bytes that node consumed: if
                    // the first node uses 40 bytes, the second copy starts at index 40. Each copy
                    // is wDataLen bytes long.
                    for (int i1 = 0; i1 < rspCldMsg.stBody.stGetDirTreeRsp.wNodeCount; i1++)
                    {
                        byte[] content = new byte[rspCldMsg.stBody.stGetDirTreeRsp.wDataLen];
                        for (int i2 = 0; i2 < content.Length; i2++)
                        {
                            content[i2] = (byte)rspCldMsg.stBody.stGetDirTreeRsp.szNodeData[i2 + nSize];
                        }

                        // readBuf is reused over the copied bytes, so getUsedSize below gives this
                        // node's length.
                        readBuf.set(ref content, content.Length);
                        tdir_cs.TreeNodeEntry node = new tdir_cs.TreeNodeEntry();
                        headError = node.unpack(ref readBuf, 0);
                        // A failed node unpack is only logged, and the node's fields are still
                        // read.
                        if (headError != 0)
                        {
                            Debug.LogError("pack erro" + tsf4g_tdr_csharp.TdrError.getErrorString(headError));
                        }

                        // Type 0 nodes only have their category name logged; other node types are
                        // read as servers.
                        if (node.wNodeType == 0)
                        {
                            Debug.Log(System.Text.Encoding.UTF8.GetString(node.stNodeData.stCategory.stStaticInfo.szName));
                        }
                        else
                        {
                            String leafInfo = System.Text.Encoding.UTF8.GetString(node.stNodeData.stLeaf.stDynamicInfo.szConnectUrl);
                            Debug.Log(leafInfo);
                            // The connect URL is split on ':'. For example, "host:8000" gives host
                            // "host" and port 8000. A URL without ':' is skipped, and a port that
                            // fails to parse stays 0.
                            string[] serverinfo = leafInfo.Split(':');
                            if (serverinfo.Length >= 2)
                            {
                                CDirNodeEntity serverNode = new CDirNodeEntity();
                                serverNode.mHost = serverinfo[0];
                                serverNode.mFlag = (tdir_cs.GameSvr_Status)node.stNodeData.stLeaf.stDynamicInfo.chStatus;
                                serverNode.mName = System.Text.Encoding.UTF8.GetString(node.stNodeData.stLeaf.stStaticInfo.szName);
                                int.TryParse(serverinfo[1], out serverNode.mPort);
                                item.Value.mTreeNodeList.Add(serverNode);
                                Debug.Log(serverNode.mFlag);
                            }
                        }
                        nSize += readBuf.getUsedSize();
                    }

                    // Puts UNAVAILABLE servers last and orders the rest by status value, which
                    // gives AutoSelecDir its leading group of equal status.
                    item.Value.mTreeNodeList.Sort(delegate(CDirNodeEntity info1, CDirNodeEntity info2)
                    {
                        if (info1.mFlag == info2.mFlag)
                        {
                            return 0;
                        }
                        if (info1.mFlag == tdir_cs.GameSvr_Status.UNAVAILABLE)
                        {
                            return 1;
                        }
                        else if (info2.mFlag == tdir_cs.GameSvr_Status.UNAVAILABLE)
                        {
                            return -1;
                        }
                        return info1.mFlag.CompareTo(info2.mFlag);
                    });
                }
            }
            // Reached only after every platform has finished with no early return or exception.
            m_bDirTreeInited = true;
        }
        catch (Exception e)
        {
            m_bDirTreeInited = false;
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// 获取服务器及状态接口
    /// </summary>    
    public CDirNodeEntity GetCurDirNodeEntity()
    {
        // Chooses the platform from the login system's IsWeiXin flag and returns the entry at
        // DirTreeIndex, or null when the platform has no entry or the index is out of range.
        CLoginSys sys = CGameRoot.GetGameSystem<CLoginSys>();
        EPlatform ePlatform = sys.IsWeiXin ? EPlatform.ePlatform_Weixin : EPlatform.ePlatform_QQ;
        CTDirTreeData nodeList = mTreeDataDict.ContainsKey(ePlatform) ? mTreeDataDict[ePlatform] : null;
        if (nodeList == null)
        {
            return null;
        }
        if(DirTreeIndex >= 0 && DirTreeIndex < nodeList.mTreeNodeList.Count)
        {
            return nodeList.mTreeNodeList[DirTreeIndex];
        }
        return null;
    }
}
