using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event dispatch for all systems. Keys are plain ints shared by ESysEvent values and network
/// command ids. Waiters get an event before the listeners; every listener gets it, whatever an
/// earlier one returned (login and logout handlers return true and others still need them).
/// </summary>
public class CEventMgr : CGameSystem
{
    private class CListener
    {
        public DGameEventHandle mHandle;
        public GameObject mOwner;
        public bool mHasOwner;
    }

    private Dictionary<int, List<CListener>> mListenerMap = new Dictionary<int, List<CListener>>();
    private List<CEvtWaiter> mWaiterList = new List<CEvtWaiter>();
    // Filled from network threads, dispatched in SysUpdate on the main thread.
    private Queue<IEvent> mEventQueue = new Queue<IEvent>();

    /// <summary>
    /// With an owner, the listener is dropped once the owner object is destroyed.
    /// </summary>
    public void AddListener(int key, DGameEventHandle handle, GameObject owner)
    {
        List<CListener> list;
        if (!mListenerMap.TryGetValue(key, out list))
        {
            list = new List<CListener>();
            mListenerMap.Add(key, list);
        }
        CListener listener = new CListener();
        listener.mHandle = handle;
        listener.mOwner = owner;
        listener.mHasOwner = !ReferenceEquals(owner, null);
        list.Add(listener);
    }

    public void DetachListener(int key, DGameEventHandle handle)
    {
        List<CListener> list;
        if (!mListenerMap.TryGetValue(key, out list))
        {
            return;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].mHandle == handle)
            {
                list.RemoveAt(i);
                return;
            }
        }
    }

    public void TriggerEvent(IEvent evt)
    {
        int key = evt.GetKey();

        for (int i = 0; i < mWaiterList.Count; ++i)
        {
            CEvtWaiter waiter = mWaiterList[i];
            if (waiter.mKey == key && waiter.mState == EEvtWaiterState.Waiting)
            {
                waiter.mEvt = evt;
                waiter.mState = EEvtWaiterState.Received;
            }
        }

        List<CListener> list;
        if (mListenerMap.TryGetValue(key, out list))
        {
            // Handlers may add or detach listeners, so the dispatch runs over a copy.
            CListener[] listeners = list.ToArray();
            foreach (CListener listener in listeners)
            {
                if (listener.mHasOwner && listener.mOwner == null)
                {
                    list.Remove(listener);
                    continue;
                }
                try
                {
                    listener.mHandle(evt);
                }
                catch (Exception e)
                {
                    Log(ELogLevel.Error, ELogTag.Event, "Event " + key + " handler error: ", e);
                }
            }
        }

        // Only pooled plain events go back to the pool.
        if (evt.GetType() == typeof(CEvent))
        {
            CEventPool.Recycle((CEvent)evt);
        }
    }

    /// <summary>
    /// May be called from any thread; the event is triggered on the next SysUpdate.
    /// </summary>
    public void QueueEvent(IEvent evt)
    {
        lock (mEventQueue)
        {
            mEventQueue.Enqueue(evt);
        }
    }

    /// <summary>
    /// Ends when the waiter's key is triggered (Received) or its time runs out (OutOfTime).
    /// </summary>
    public IEnumerator WaitEvent(CEvtWaiter waiter)
    {
        waiter.mEvt = null;
        waiter.mState = EEvtWaiterState.Waiting;
        mWaiterList.Add(waiter);
        float startTime = Time.realtimeSinceStartup;
        while (waiter.mState == EEvtWaiterState.Waiting)
        {
            if (Time.realtimeSinceStartup - startTime >= waiter.mTimeOut)
            {
                waiter.mState = EEvtWaiterState.OutOfTime;
                break;
            }
            yield return null;
        }
        mWaiterList.Remove(waiter);
    }

    public override void SysUpdate()
    {
        IEvent[] events;
        lock (mEventQueue)
        {
            if (mEventQueue.Count == 0)
            {
                return;
            }
            events = mEventQueue.ToArray();
            mEventQueue.Clear();
        }
        foreach (IEvent evt in events)
        {
            TriggerEvent(evt);
        }
    }
}
