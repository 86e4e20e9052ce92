using csproto;

/// <summary>
/// A received packet: the key is the command id in its head, GetParam1 and mMsg are the packet.
/// </summary>
public class CNetSysEvent : CEvent
{
    public CSMsgResponse mMsg;

    public CNetSysEvent(int cmdId, CSMsgResponse msg)
        : base(cmdId, msg)
    {
        mMsg = msg;
    }
}
