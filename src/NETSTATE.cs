/// <summary>
/// Connection state of a NetConnectionBase. ns_reTry asks the plain TCP connection to connect
/// again; ns_SvrIsFull and ns_Waitting come from the gateway's queue events.
/// </summary>
public enum NETSTATE
{
    ns_DisConnected = 0,
    ns_Connecting,
    ns_Connected,
    ns_ConnectServerErro,
    ns_reTry,
    ns_Waitting,
    ns_SvrIsFull,
}
