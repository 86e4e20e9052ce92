/*
 * Base for a worker thread over a NetworkStream. Run starts a thread that calls the virtual Main,
 * which subclasses override. Another thread requests a stop with SetTerminateFlag, which Main can
 * poll, and then waits with WaitTermination.
 */
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class NetThread
{
    Thread m_thread;
    bool m_terminateFlag = false;
    object m_terminateFlagMutex = null;
    NetworkStream m_netStream = null;

    public NetThread(NetworkStream stream)
    {
        m_netStream = stream;
        m_thread = new Thread(new ParameterizedThreadStart(ThreadProc));
        m_terminateFlag = false;
        m_terminateFlagMutex = new object();
    }

    public void Run()
    {
        // Passes this object as the thread argument so the static ThreadProc can call the
        // instance's Main.
        m_thread.Start(this);
    }

    protected static void ThreadProc(object obj)
    {
        NetThread netThread = (NetThread)obj;
        netThread.Main();
    }

    protected virtual void Main()
    {
    }

    public void WaitTermination()
    {
        m_thread.Join();
    }

    public void SetTerminateFlag()
    {
        // Reads and writes take the same lock, so the flag change is seen across threads.
        lock (m_terminateFlagMutex)
        {
            m_terminateFlag = true;
        }
    }

    protected bool IsTerminateFlagSet()
    {
        lock (m_terminateFlagMutex)
        {
            return m_terminateFlag;
        }
    }

    protected NetworkStream NetStream
    {
        get
        {
            return m_netStream;
        }
    }

}
