/// <summary>
/// Connection, login message and notice kinds, and a no-argument callback type; the main connection
/// is 0 and ConnectTypeEnd is 2, one past the last connection.
/// </summary>
public enum ENetConnectType
{
    ConnectTypeStart = 0,
    MainConnection = ConnectTypeStart,
    RoomConnection,
    ConnectTypeEnd,
}

public enum ELoginMsgType
{
    First = 0,
    RoleChange,
    Reconnet,
    AwakeFromPause,
    Login,
    UnlockNewSwitch,
}

public enum eMSG_NOTICETYPE
{
    eMSG_NOTICETYPE_ALERT = 0,
    eMSG_NOTICETYPE_SCROLL,
    eMSG_NOTICETYPE_ALL,
}

public delegate void WifiTestCallBack();
