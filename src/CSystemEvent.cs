/// <summary>
/// A built-in event keyed by ESysEvent.
/// </summary>
public class CSystemEvent : CEvent
{
    public CSystemEvent(ESysEvent key)
        : base((int)key)
    {
    }

    public CSystemEvent(ESysEvent key, object param1, object param2)
        : base((int)key, param1, param2)
    {
    }

    public CSystemEvent(int key, object param1, object param2)
        : base(key, param1, param2)
    {
    }
}
