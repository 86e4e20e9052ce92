/*
 * Downloads one HTTP resource into a cache file over a raw TCP socket, on a background thread,
 * while the caller polls Flag, Progress and LastErroStr. Download resets state, parses the URI and
 * starts ThreadProc, which runs ProcessDownload. ProcessDownload repeats DoHttpDownload, which
 * sends the request text built by GetHttpHeader and reads the header from the first receive. That
 * method then writes the body to the file, switches mUri on a redirect so the loop reconnects, or
 * throws. Only the terminate flag is locked, and it is shared between the caller and the worker.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using UnityEngine;

/// <summary>
/// Thrown both for user cancellation and for status codes other than OK or redirect, and caught in
/// ProcessDownload.
/// </summary>
public class HTTPException : System.Exception
{
    public HTTPException(string message)
        : base(message)
    {

    }
}

public class CHttpDownload
{
    private const string cStrContentLen = "Content-Length";
    private const string cStrLocation = "Location";
    private const string cStrLineEnd = "\r\n";
    private const string cStrHeadSplit = cStrLineEnd + cStrLineEnd;
    private const int cDefaultPort = 80;
    private const int cSendTimeOut = 30 * 1000;
    private const int cRecvTimeOut = 30 * 1000;
    private const int cRecvBuffSize = 64 * 1024;
    private long mRecvSize = 0;
    private long mFileSize = 0;
    /// <summary>
    /// Header length including the blank line, which is also the offset where body bytes start in
    /// the first buffer.
    /// </summary>
    private long mHeadSize = 0;
    private float mProgress = 0.0f;
    private System.Uri mUri = null;
    private string mCacheFilePath;
    private bool mUseProxy = false;
    private string mProxyHost = "203.0.113.10";
    private int mProxyPort = 8080;
    private string mProxyAuthor = string.Empty;
    private bool mTerminateFlag = false;
    /// <summary>
    /// Lock object for mTerminateFlag, which the caller writes and the worker thread reads.
    /// </summary>
    private object mTerminateMutex;
    private Thread mDownloadThread = null;
    private EHttpDownloadFlag mFlag;

    public CHttpDownload()
    {
        mTerminateMutex = new object();
    }

    public bool UseProxy
    {
        set
        {
            mUseProxy = value;
        }
        get
        {
            return mUseProxy;
        }
    }

    public EHttpDownloadFlag Flag
    {
        get
        {
            return mFlag;
        }
    }

    public float Progress
    {
        get
        {
            return mProgress;
        }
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

    public string LastErroStr = string.Empty;
    /// <summary>
    /// author is the proxy's "user:password", given by the caller and sent as basic auth.
    /// </summary>
    public void SetProxy(string host, int port, string author)
    {
        mProxyHost = host;
        mProxyPort = port;
        mProxyAuthor = author;
        UseProxy = true;
    }

    public void Download(string strUri, string strCacheFilePath)
    {
        // The thread check also blocks a restart while an earlier worker is still running after
        // Clear reset the flag.
        if (mFlag == EHttpDownloadFlag.EFlag_Downloading)
        {
            return;
        }

        if ((mDownloadThread != null)&&mDownloadThread.IsAlive)
        {
            return;
        }

        // Clear sets IsTerminate to true, so it must be reset before the new thread starts;
        // otherwise the worker's first CheckTerminate would throw at once.
        Clear();
        IsTerminate = false;
        mUri = new System.Uri(strUri);
        mCacheFilePath = strCacheFilePath;
        mDownloadThread = new Thread(ThreadProc);
        mDownloadThread.Start(this);
        mFlag = EHttpDownloadFlag.EFlag_Downloading;
        Debug.Log(mUri);
    }

    /// <summary>
    /// Does not stop the thread itself; a running worker throws at its next CheckTerminate, and the
    /// thread reference is dropped.
    /// </summary>
    public void Clear()
    {
        IsTerminate = true;
        mUri = null;
        mFlag = EHttpDownloadFlag.EFlag_None;
        mDownloadThread = null;
        mRecvSize = 0;
        mFileSize = 0;
        mHeadSize = 0;
        mFlag = EHttpDownloadFlag.EFlag_None;
        LastErroStr = string.Empty;
    }

    protected string GetHost()
    {
        return UseProxy ? mProxyHost : mUri.Host;
    }

    protected int GetPort()
    {
        return UseProxy ? mProxyPort : (mUri.IsDefaultPort ? cDefaultPort : mUri.Port);
    }

    /// <summary>
    /// Never returns true, because a set flag throws instead, so `!CheckTerminate()` in loops
    /// either continues or unwinds to ProcessDownload's catch.
    /// </summary>
    bool CheckTerminate()
    {
        if (IsTerminate)
        {
           throw new HTTPException("download is terminated by user");
        }
        return IsTerminate;
    }

    bool DoHttpDownload()
    {
        //与服务器建立连接的套接字
        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
        {
            socket.ReceiveTimeout = cRecvTimeOut;
            socket.ReceiveBufferSize = cRecvBuffSize;
            socket.SendTimeout = cSendTimeOut;
            //连接服务器
            string strHost = GetHost();
            int nPort = GetPort();
            socket.Connect(strHost, nPort);

            // The target's own path and Host are sent even when the socket is connected to the
            // proxy.
            string strHeader = GetHttpHeader(mUri.PathAndQuery, mUri.Host);
            byte[] recvHeadBytes = new byte[socket.ReceiveBufferSize];
            byte[] sendbytes = Encoding.ASCII.GetBytes(strHeader);
            try
            {
                socket.Send(sendbytes);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.ToString());
                return false;
            }

            Debug.Log(mCacheFilePath);
            int nRecvSize = socket.Receive(recvHeadBytes);

            if (nRecvSize > 0)
            {
                string result = Encoding.ASCII.GetString(recvHeadBytes);
                // If the first receive holds no CRLFCRLF, nothing is written and the method
                // returns true, so ProcessDownload ends with Error from the size check.
                int nHeadEndIdx = result.IndexOf(cStrHeadSplit);
                if (nHeadEndIdx > 0)
                {
                    // For example, a header ending at index 120 gives mHeadSize 124, so the first
                    // buffer's body is nRecvSize - 124 bytes from offset 124.
                    mHeadSize = nHeadEndIdx + 4;
                    result = result.Substring(0, nHeadEndIdx);
                    HttpResponseHeader response = new HttpResponseHeader(result);

                    Debug.Log(result);

                    switch (response.Result)
                    {
                        case HttpCode.OK:
                            // A missing or unparsable Content-Length leaves 0, and ProcessDownload
                            // later replaces this message with its size message.
                            long.TryParse(response.Get(cStrContentLen), out mFileSize);
                            if (mFileSize == 0)
                            {
                                mFlag = EHttpDownloadFlag.EFlag_Error;
                                LastErroStr = "FileSize == 0";
                            }
                            else
                            {
                                using (FileStream fs = new FileStream(mCacheFilePath, FileMode.Create))
                                {
                                    fs.Write(recvHeadBytes, (int)mHeadSize, (int)(nRecvSize - mHeadSize));
                                    mRecvSize += (nRecvSize - mHeadSize);
                                	
                                	// Stops when the peer closes (0 bytes), when the byte count
                                	// reaches Content-Length, or by throwing on terminate; 32768
                                	// of 131072 bytes gives progress 0.25.
                                	do
                                    {
                                        nRecvSize = socket.Receive(recvHeadBytes);
                                        fs.Write(recvHeadBytes, 0, nRecvSize);
                                        mRecvSize += nRecvSize;
                                        mProgress = (float)mRecvSize / (float)mFileSize;
                                    } while (!CheckTerminate() && (nRecvSize != 0 && mRecvSize < mFileSize));
                                }
                            }
                            break;
                        case HttpCode.MOVED_PER:
                        case HttpCode.MOVED_TEMP:
                            // Returning false leaves ProcessDownload's retry at 1, so it
                            // reconnects to the new location, once for each redirect.
                            mUri = new System.Uri(response.Get(cStrLocation));
                            return false;
                        default:
                            throw new HTTPException("http response erro=" + response.Result.ToString());
                    }


                }
            }
        }
        return true;
    }

    protected void ProcessDownload()
    {
        try
        {
            // Only passes that return true consume this count; a send failure or a redirect
            // returns false and the loop runs again.
            int retry = 1;
            while (!CheckTerminate() && retry > 0)
            {
                //我们有自动重定向
                if(DoHttpDownload()){
                    --retry;
                }
                
            }

        }
        catch (System.Exception ex)
        {
            mFlag = EHttpDownloadFlag.EFlag_Error;
            LastErroStr = ex.ToString();
            Debug.Log(ex.ToString());
        }
        
        // The outcome comes from byte counts alone, so a caught exception stays an error only if
        // bytes are missing, and its message is then replaced by the count message.
        if (mFileSize != 0 && mRecvSize >= mFileSize)
        {
            mFlag = EHttpDownloadFlag.EFlag_Sucess;
        }
        else
        {
            mFlag = EHttpDownloadFlag.EFlag_Error;
            LastErroStr = string.Format("mRecvSize({0}) < mFileSize({1})", mRecvSize, mFileSize);
        }
    }

    /// <summary>
    /// Started with the instance as its argument by Download.
    /// </summary>
    protected static void ThreadProc(object obj)
    {
        CHttpDownload HttpGetClient = (CHttpDownload)obj;
        HttpGetClient.ProcessDownload();
    }

    /// <summary>
    /// nRange 0 omits the header, and DoHttpDownload never passes one; 5000 would give
    /// "bytes=5000-".
    /// </summary>
    string GetHttpHeader(string strUri, string strHost, int nRange = 0)
    {
        HttpRequestHeader request = new HttpRequestHeader();
        request.SetPathAndQuery(strUri);
        request.Set("Connection", "keep-alive");
        request.Set("Host", strHost);

        if (nRange != 0)
        {
            request.Set("Range", string.Format("bytes={0}-", nRange));
        }

        if (UseProxy)
        {
            // Sent as an Authorization header on every request while the proxy is on.
            String encoding = System.Convert.ToBase64String(Encoding.ASCII.GetBytes(mProxyAuthor));
            request.Set("Authorization", string.Format("Basic {0}", encoding));
        }
        return request.ToString();
    }
}
