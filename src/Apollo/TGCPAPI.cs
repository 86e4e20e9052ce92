// Stand-in for the gateway SDK's TGCP client: no gateway on this device, so every call fails with a connect error.
namespace Apollo
{
    /// <summary>
    /// Every setup, start, send and receive call returns kNoService, so a caller that checks each
    /// result stops at its first step. The three teardown calls return 0 instead.
    /// </summary>
    public class TGCPAPI
    {
        /// <summary>
        /// This is the int value of ETGCPError.TGCP_ERR_CONNECT_FAILED, so callers comparing
        /// results against that enum member see a connect failure.
        /// </summary>
        const int kNoService = (int)ETGCPError.TGCP_ERR_CONNECT_FAILED;

        public int Create()
        {
            return kNoService;
        }

        public int Init(int serviceID, ePlatformID platformID, ushort authType, eEncryptMethod encMethod, eKeyMaking keyMode, int bufferSize)
        {
            return kNoService;
        }

        public int SetOpenIDAccount(eAccountType accountType, string openID)
        {
            return kNoService;
        }

        public int SetDHInfo(string dhP)
        {
            return kNoService;
        }

        public int SetAppID(byte[] appID, int len)
        {
            return kNoService;
        }

        public int SetToken(byte[] token, int len)
        {
            return kNoService;
        }

        public int Start(string url)
        {
            return kNoService;
        }

        public int Update(ref TGCPEvent tgcpEvent)
        {
            // Both fields are cleared so a caller that reads the event after Update finds nothing
            // to handle.
            tgcpEvent.event_num = 0;
            tgcpEvent.events = 0;
            return kNoService;
        }

        public QueueNotify GetQueue()
        {
            // A new default QueueNotify is built on each call, and nothing is kept between calls.
            return new QueueNotify();
        }

        public int Send(byte[] buf, int len, int timeout)
        {
            return kNoService;
        }

        public int Recv(byte[] buf, ref int len, int timeout)
        {
            // len is zeroed so a caller that reads len bytes from buf takes none.
            len = 0;
            return kNoService;
        }

        public int CloseConnection()
        {
            return 0;
        }

        public int Fini()
        {
            return 0;
        }

        public int Destroy()
        {
            return 0;
        }
    }
}
