// Stand-in for the gateway SDK's event bits and error codes (Apollo.TGCPEventType, Apollo.ETGCPError).
namespace Apollo
{
    public enum TGCPEventType
    {
        TGCP_EVENT_SSTOPED = 1,
        TGCP_EVENT_OPEN = 2,
        TGCP_EVENT_RECV = 4,
        TGCP_EVENT_SVR_IS_FULL = 32,
        TGCP_EVENT_QUEUE = 64,
    }

    public enum ETGCPError
    {
        TGCP_ERR_CONNECT_FAILED = -11,
        TGCP_ERR_AUTH_FAIL = -21,
        TGCP_ERR_TOKEN_INVALID = -22,
    }
}
