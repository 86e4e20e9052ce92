/*
 * Declares plain structs of unsigned counters, and enums for account format, account type, auth
 * type and compression, each numbered upward from 0.
 */
namespace Apollo
{
    public struct QueueNotify
    {
        public uint pos;
        public uint queue_len;
        public uint estimate_time;
    }

    public struct TGCPEvent
    {
        public uint event_num;
        public uint events;
    }

    public enum eAccountFormat
    {
        TGCP_ACCOUNT_FORMAT_QQ_32 = 0,
        TGCP_ACCOUNT_FORMAT_QQ_64,
        TGCP_ACCOUNT_FORMAT_STRING,
    }

    public enum eAccountType
    {
        TGCP_ACCOUNT_TYPE_NONE = 0,
        TGCP_ACCOUNT_TYPE_QQ_UIN,
        TGCP_ACCOUNT_TYPE_QQ_OPENID,
        TGCP_ACCOUNT_TYPE_WX_OPENID,
    }

    public enum eAuthType
    {
        TGCP_AUTH_NONE = 0,
        TGCP_AUTH_WX_O2_CODE,
        TGCP_AUTH_WX_O2_RTK,
        TGCP_AUTH_QQ_O2_ATK,
        /// <summary>
        /// The members before this run from 0 to 3; this one jumps to 0x7FFF, which is 32767, the
        /// largest positive 16-bit signed value.
        /// </summary>
        TGCP_AUTH_VER_2 = 0x7FFF,
    }

    public enum eCompressMethod
    {
        TGCP_COMPR_NONE = 0,
        TGCP_COMPR_LZ4,
    }
}
