/// <summary>
/// An event raised by game code, keyed by any int id.
/// </summary>
public class CGameEvent : CEvent
{
    public CGameEvent(int key)
        : base(key)
    {
    }

    public CGameEvent(int key, object param1)
        : base(key, param1)
    {
    }

    public CGameEvent(int key, object param1, object param2)
        : base(key, param1, param2)
    {
    }
}
