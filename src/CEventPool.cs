using System.Collections.Generic;

/// <summary>
/// Reuses CEvent objects handed out by CEvent.GetEvent2; CEventMgr returns them after dispatch.
/// </summary>
public static class CEventPool
{
    private static Stack<CEvent> mPool = new Stack<CEvent>();

    public static CEvent GetEvent()
    {
        lock (mPool)
        {
            if (mPool.Count > 0)
            {
                return mPool.Pop();
            }
        }
        return new CEvent(0);
    }

    public static void Recycle(CEvent evt)
    {
        evt.Set(0, null, null);
        lock (mPool)
        {
            mPool.Push(evt);
        }
    }
}
