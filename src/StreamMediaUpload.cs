/*
 * Uploads a local file to an HTTP server on a background thread in blocks of 128 KiB. Each block
 * is sent as a POST whose body is a packed packet header, an upload record and the raw file bytes.
 * UploadFileToHttpSvr resets the state and starts the thread. ProcessUpload then loops over
 * NewUploadMsg, Send, Receive and ParseRecvBuf, moving mOffset to the offset the server reports
 * until the server flags completion. Pause and StopUpload both raise the locked terminate flag,
 * which the loop checks before each block. Pause ends the thread quietly, and Resume starts a new
 * one from the kept offset. StopUpload makes a running loop throw and end in EStateFailed.
 */
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;
using System.Threading;
using UnityEngine;
using IXLANEX;

/// <summary>
/// Thrown inside ProcessUpload for protocol errors and user stops; the catch there turns it into
/// EStateFailed.
/// </summary>
public class HttpUploadException : Exception
{
    public HttpUploadException(string message)
        : base(message)
    {

    }
}

public class StreamMediaUpload
{
    const string cStrHeadSplit = "\r\n\r\n";
    /// <summary>
    /// Bytes of file data per request (128 KiB). m_BuffToSend is twice this size, so the HTTP head,
    /// the 16-byte packet header and the 348-byte upload record fit beside a full block.
    /// </summary>
    public const uint cBlockSize = 131072;
    public byte[] mCheckKey = new byte[IXLANEX_PROTO.FTN_UPLOAD_KEY_LEN];
    public string mFilePath = string.Empty;
    public string mIp = string.Empty;
    public int mPort = 0;
    /// <summary>
    /// These defaults are used whenever UseProxy is true; SetProxy replaces all three values and
    /// turns the proxy on.
    /// </summary>
    string mProxyHost = "203.0.113.10";
    int mProxyPort = 8080;
    string mProxyAuthor = string.Empty;

    /// <summary>
    /// mOffset is the next byte to send and survives Pause and Resume; only Reset sets it back to
    /// 0. Both fields are written by the upload thread and read by GetUploadProgress on the
    /// caller's thread.
    /// </summary>
    public ulong mOffset = 0;
    public ulong mFileSize = 0;

    public EUploadState m_curState = EUploadState.EStateNone;

    bool mUseProxy = false;

    public bool UseProxy { get { return mUseProxy; } set { mUseProxy = value; } }
    public EUploadState CurState
    {
        get
        {
            return m_curState;
        }
    }
    private byte[] m_DataHeader;
    private byte[] m_DataBody;
    private byte[] m_BuffToSend;
    /// <summary>
    /// Each reply is read with a single Receive into this 1024-byte buffer, so ParseRecvBuf sees at
    /// most 1024 bytes of it.
    /// </summary>
    private byte[] m_recBuf;

    private byte[] fileSha;

    /// <summary>
    /// Only this flag is guarded by mTerminateMutex; it is how callers ask the upload loop to stop.
    /// </summary>
    private bool mTerminateFlag;
    private object mTerminateMutex;

    int cRecvTimeOut = 30000;
    int cSendTimeOut = 30000;

    public StreamMediaUpload()
    {
        mTerminateMutex = new object();
        m_DataHeader = new byte[512];
        m_DataBody = new byte[1024];
        m_BuffToSend = new byte[cBlockSize * 2];
        m_recBuf = new byte[1024];
    }

    public bool IsTerminate
    {
        set
        {
            lock (mTerminateMutex)
            {
                mTerminateFlag = value;
            }
        }

        get
        {
            lock (mTerminateMutex)
            {
                return mTerminateFlag;
            }
        }
    }

    /// <summary>
    /// Returns the HTTP status, or the packet header's cmd when there is a body and the status is
    /// not 200. The whole buffer, not just len bytes, is decoded as ASCII to find the blank line
    /// after the head. The packet header is read from the last Content-Length bytes received and
    /// the reply from the last body_len bytes, so the body must end the data. Without a blank line
    /// the method returns 0. With no body, or with body_len 0, retLen and Flag keep the caller's
    /// values.
    /// </summary>
    uint ParseRecvBuf(byte[] data, int len, ref ulong retLen, ref uint Flag)
    {
        uint nRetCode = 0;
        string strHead = System.Text.Encoding.ASCII.GetString(data);
        int nPos = strHead.IndexOf(cStrHeadSplit);
        if (nPos >= 0)
        {
            string strResHead = strHead.Substring(0, nPos);
            HttpResponseHeader responseHead = new HttpResponseHeader(strResHead);
            nRetCode = (uint)(responseHead.Result);
            nPos += cStrHeadSplit.Length;
            string strContentLen = responseHead.Get("Content-Length");
            int pkgContentLen = 0;
            int.TryParse(strContentLen, out pkgContentLen);
            if (pkgContentLen > 0)
            {
                if (pkgContentLen > len)
                {
                    throw new HttpUploadException("Content-Length erro:" + pkgContentLen);
                }
                byte[] pDataFdpBuf = new byte[pkgContentLen];
                Array.Copy(data, len - pkgContentLen, pDataFdpBuf, 0, pkgContentLen);
                IXLANEX_HTTP_HEADER fdp_http_header = new IXLANEX_HTTP_HEADER();
                fdp_http_header.UnPacked(pDataFdpBuf);
                //读取cmd
                uint cmd = fdp_http_header.cmd;

                if (fdp_http_header.body_len != 0)
                {
                    if (fdp_http_header.body_len > (uint)pkgContentLen)
                    {
                        throw new HttpUploadException("body_len erro:" + fdp_http_header.body_len);
                    }
                    byte[] pDataBuf = new byte[fdp_http_header.body_len];
                    Array.Copy(data, len - fdp_http_header.body_len, pDataBuf, 0, fdp_http_header.body_len);
                    FtnHttpSuper4GUploadRsp fileInfoRsp = new FtnHttpSuper4GUploadRsp();
                    fileInfoRsp.UnPacked(ref pDataBuf);
                    uint nextOffset = 0;
                    uint nextOffsetH = 0;
                    nextOffsetH = fileInfoRsp.next_offsetH;
                    nextOffset = fileInfoRsp.next_offset;
                    // Joins the halves into 64 bits: next_offsetH 1 and next_offset 5 give
                    // 4294967301.
                    retLen = nextOffsetH;
                    retLen = retLen << 32;
                    retLen = retLen + nextOffset;
					// flag is a char holding the raw byte, so it converts to its numeric value, 0
					// or 1, not a digit character.
					Flag = fileInfoRsp.flag;
                }

                if (nRetCode != 200)
                    nRetCode = cmd;
            }
        }
        return nRetCode;
    }

    string GetHost()
    {
        return mUseProxy ? mProxyHost : mIp;
    }

    /// <summary>
    /// Refuses to start while the state is EStateUploadIng or a previous thread is still alive, so
    /// Resume only works after the paused thread has left its loop. The state is set after Start,
    /// on the calling thread.
    /// </summary>
    void BeginUpload()
    {
        if (m_curState == EUploadState.EStateUploadIng)
        {
            Debug.LogError("upload thread is started");
            return;
        }
        if (mUploadThread != null && mUploadThread.IsAlive)
        {
            Debug.LogError("upload thread is started");
            return;
        }

        IsTerminate = false;
        mUploadThread = new Thread(ThreadProc);
        mUploadThread.Start(this);
        m_curState = EUploadState.EStateUploadIng;
    }

    int GetPort()
    {
        return mUseProxy ? mProxyPort : mPort;
    }

    /// <summary>
    /// strAuthor is the proxy's "user:password", given by the caller and sent as basic auth.
    /// </summary>
    public void SetProxy(string strHost, int port, string strAuthor)
    {
        mProxyHost = strHost;
        mProxyPort = port;
        mProxyAuthor = strAuthor;
        mUseProxy = true;
    }

    Thread mUploadThread;
    void ThreadProc(object obj)
    {
        StreamMediaUpload mediaUpload = (obj as StreamMediaUpload);
        mediaUpload.ProcessUpload();
    }

    /// <summary>
    /// Builds the POST head for /ftn_handler with Content-Length set to the binary body length.
    /// When a proxy is used, mProxyAuthor's ASCII bytes are Base64-encoded into a Basic
    /// Authorization header.
    /// </summary>
    string GetHttpHeader(int length)
    {
        HttpRequestHeader requestHead = new HttpRequestHeader();
        requestHead.Set("Content-Length", length.ToString());
        requestHead.SetMethod("POST");
        requestHead.SetPathAndQuery("/ftn_handler");
        if (UseProxy)
        {
            string base64Auth = Convert.ToBase64String(Encoding.ASCII.GetBytes(mProxyAuthor));
            requestHead.Set("Authorization", "Basic " + base64Auth);
        }
        return requestHead.ToString();
    }

    /// <summary>
    /// Fills m_BuffToSend with one request for the block at mOffset and returns its length,
    /// reopening the file and refreshing mFileSize each time. For example, a 300000-byte file at
    /// offset 262144 sends 37856 bytes with Content-Length 16 + 348 + 37856 = 38220.
    /// </summary>
    int NewUploadMsg()
    {
        using (FileStream fs = new FileStream(mFilePath, FileMode.Open))
        {
            // The SHA-1 is computed once per upload and reused until Reset.
            if (fileSha == null)
            {
                SHA1 sha1 = new SHA1CryptoServiceProvider();
                fileSha = sha1.ComputeHash(fs);
                fs.Seek(0, SeekOrigin.Begin);
            }
            ulong offset = mOffset;
            this.mFileSize = (UInt64)fs.Length;

            int dataLen = 0;
            byte[] dataBuf = new byte[cBlockSize];
            Array.Clear(m_DataBody, 0, m_DataBody.Length);
            Array.Clear(m_DataHeader, 0, m_DataHeader.Length);
            //每次发送cBlockSize，如果不够则发完剩余的数据
            dataLen = (int)(Math.Min((UInt64)fs.Length - offset, cBlockSize));
            fs.Seek((long)offset, SeekOrigin.Begin);
            fs.Position = (long)offset;

            fs.Read(dataBuf, 0, dataLen);
            IXLANEX_HTTP_HEADER httpPkg = new IXLANEX_HTTP_HEADER();
            IXLANEX_HTTP_UPLOAD upload = new IXLANEX_HTTP_UPLOAD();

            upload.uFilekeyLen = 20;
            // The file key is the 20-byte SHA-1 of the whole file.
            Array.Copy(fileSha, upload.fileKey, upload.fileKey.Length);

            upload.uKeyLen = (ushort)IXLANEX_PROTO.FTN_UPLOAD_KEY_LEN;
            Array.Copy(mCheckKey, upload.cKey, IXLANEX_PROTO.FTN_UPLOAD_KEY_LEN);

            // Both values are split into halves: a 5368709120-byte file gives fileSizeH 1 and
            // fileSize 1073741824, and the offset is split the same way.
            upload.fileSizeH = (uint)(fs.Length >> 32);
            upload.fileSize = (uint)(fs.Length & 0xFFFFFFFF);

            upload.offSetH = (uint)(offset >> 32);
            upload.offset = (uint)(offset & 0xFFFFFFFF);
            upload.dataLen = (uint)dataLen;

            int tmpDataLen = upload.Pack(ref m_DataBody);

            httpPkg.magicNum = 3000;
            httpPkg.cmd = IXLANEX_PROTO.FTN_HTTP_CMD_UPLOAD_SUPER4G_FILE;
            httpPkg.body_len = (uint)(tmpDataLen + dataLen);
            httpPkg.reserved = (uint)0;
            int headerLen = httpPkg.Pack(ref m_DataHeader);

            string httpHeader = GetHttpHeader((int)(headerLen + tmpDataLen + dataLen));
            if (!UseProxy)
                Debug.Log(httpHeader);
            int nOffset = 0;
            byte[] httpHeaderBuf = System.Text.Encoding.ASCII.GetBytes(httpHeader);
            Array.Copy(httpHeaderBuf, m_BuffToSend, httpHeaderBuf.Length);
            // The head is ASCII, so its character count equals the number of bytes copied.
            nOffset += httpHeader.Length;

            Array.Copy(m_DataHeader, 0, m_BuffToSend, nOffset, headerLen);
            nOffset += headerLen;

            Array.Copy(m_DataBody, 0, m_BuffToSend, nOffset, tmpDataLen);
            nOffset += tmpDataLen;

            Array.Copy(dataBuf, 0, m_BuffToSend, nOffset, dataLen);
            nOffset += dataLen;

            return nOffset;
        }
    }

    /// <summary>
    /// Runs on the upload thread and keeps one TCP connection for all blocks, with one request and
    /// one reply at a time. A 200 reply with flag 0 moves mOffset to the offset the server reports,
    /// so the server decides what is sent next. A 200 reply without a body leaves that offset at 0.
    /// Flag 1 ends with EStateUploadedNotCheck. Any other status or flag, an empty receive, a
    /// timeout or a socket error lands in the catch as EStateFailed.
    /// </summary>
    void ProcessUpload()
    {
        try
        {
            using (Socket sScoket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                //超时设置
                sScoket.ReceiveTimeout = cRecvTimeOut;
                sScoket.ReceiveBufferSize = (int)cBlockSize;
                sScoket.SendTimeout = cSendTimeOut;

                string strHostIp = GetHost();
                int port = GetPort();
                Debug.Log(string.Format("host{0};port{1}", strHostIp, port));
                sScoket.Connect(strHostIp, port);
                while (true)
                {
                    // Stop requests are only seen here, between blocks, so a block already sent
                    // finishes its round trip first.
                    if (IsTerminate)
                    {
                        if (m_curState != EUploadState.EStatePause)
                            throw new HttpUploadException("upload is terminated by user");
                        else
                            break;
                    }

                    int lenToSend = NewUploadMsg();
                    sScoket.Send(m_BuffToSend, 0, lenToSend, SocketFlags.None);

                    int length = sScoket.Receive(m_recBuf, SocketFlags.None);
                    if (length == 0)
                    {
                        throw new HttpUploadException("Recv 0 size data!");
                    }

                    ulong nextOffset = 0;
                    uint flag = 0;
                    uint retCode = ParseRecvBuf(m_recBuf, length, ref nextOffset, ref flag);
                    if (retCode == (uint)(IXLANEX_PROTO.UPLOADFILE_SUCCESS))
                    {
						if(flag == 0)
						{
                        	mOffset = nextOffset;
						}
						else if(flag == 1)
						{
							mOffset = nextOffset;
							m_curState = EUploadState.EStateUploadedNotCheck;
							break;
						}
						else
						{
							throw new HttpUploadException("Flag erro:" + flag);
						}
                    }
                    else
                    {
                        throw new HttpUploadException("recv msg erro:" + retCode);
                    }
                }
            }
        }
        catch (Exception e)
        {
            //当前上传的状态是失败的
            m_curState = EUploadState.EStateFailed;
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Starts a fresh upload from offset 0, because Reset clears the offset, the cached SHA-1 and
    /// the state. sCheckKey must hold at least 304 bytes, since exactly that many are copied. The
    /// call is ignored while a previous upload thread is alive.
    /// </summary>
    public void UploadFileToHttpSvr(string sHttpSvrIp, int port, byte[] sCheckKey, string strFilePath)
    {
        if (mUploadThread != null && mUploadThread.IsAlive)
        {
            Debug.LogError("upload thread is started");
            return;
        }
        Reset();
        mIp = sHttpSvrIp;
        Array.Copy(sCheckKey, mCheckKey, IXLANEX_PROTO.FTN_UPLOAD_KEY_LEN);
        mFilePath = strFilePath;
        mPort = port;

        BeginUpload();
    }

    public void Reset()
    {
        mPort = 0;
        mIp = string.Empty;
        mOffset = 0;
        mFilePath = string.Empty;
        mFileSize = 0;
        fileSha = null;
        m_curState = EUploadState.EStateNone;
    }
    /// <summary>
    /// While the thread runs, the loop sees the flag with a state other than EStatePause and
    /// throws, so the state ends as EStateFailed rather than EStateNone.
    /// </summary>
    public void StopUpload()
    {
        m_curState = EUploadState.EStateNone;
        IsTerminate = true;
    }

    /// <summary>
    /// Percent of the file acknowledged by the server: mOffset 65536 of 262144 gives 25.
    /// </summary>
    public float GetUploadProgress()
    {
        if (mFileSize == 0)
        {
            return 0f;
        }
        else
        {
            return (float)mOffset * 100.0f / (float)mFileSize;
        }
    }

    public bool IsUploading()
    {
        return m_curState == EUploadState.EStateUploadIng || m_curState == EUploadState.EStatePause;
    }

    public void Pause()
    {
        if (m_curState == EUploadState.EStateUploadIng)
        {
            m_curState = EUploadState.EStatePause;
            IsTerminate = true;
        }
    }

    /// <summary>
    /// A pause only counts once the worker thread has ended, which is what BeginUpload needs before
    /// it starts a new thread.
    /// </summary>
    public bool IsPaused()
    {
        return m_curState == EUploadState.EStatePause && (mUploadThread == null || mUploadThread.IsAlive == false);
    }

    public void Resume()
    {
        if (IsPaused())
        {
            BeginUpload();
        }
    }
}
