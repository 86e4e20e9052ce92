/// <summary>
/// A one-shot wait for an event key, run by CEventMgr.WaitEvent.
/// </summary>
public class CEvtWaiter
{
    public const float cDefaultTimeOut = 10.0f;

    public int mKey;
    public float mTimeOut;
    public EEvtWaiterState mState = EEvtWaiterState.Waiting;
    public IEvent mEvt = null;

    public CEvtWaiter(int key)
        : this(key, cDefaultTimeOut)
    {
    }

    public CEvtWaiter(int key, float timeOut)
    {
        mKey = key;
        mTimeOut = timeOut;
    }
}
