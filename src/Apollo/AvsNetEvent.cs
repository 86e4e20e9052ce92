/*
 * Gives names to the numeric codes of a socket connection layer: platform, encryption method,
 * key-making mode and event bits. Every member carries an explicit value, so reordering members
 * never renumbers them.
 */
namespace Apollo
{
    //----------------------------------------
    /// 原tgcp_def.h原C#枚举类型定义
    //----------------------------------------
    public enum ePlatformID
    {
        TGCP_PC = 0,
        TGCP_ANDROID = 101,
        TGCP_IOS = 102,
    }

    public enum eEncryptMethod
    {
        TGCP_ENCRYPT_METHOD_NONE = 0,       /* 无加密 */
        TGCP_ENCRYPT_METHOD_TEA = 1,        /* 标准tea加密 */
        TGCP_ENCRYPT_METHOD_QQ = 2,         /* qq tea加密 */
        TGCP_ENCRYPT_METHOD_AES = 3,        /* aes加密 */
        TGCP_ENCRYPT_METHOD_AES2 = 4,        /* aes加密,分块加密1M */
    };

    public enum eKeyMaking
    {
        TGCP_KEY_MAKING_NONE = 0,
        TGCP_KEY_MAKING_INAUTH = 1,
        TGCP_KEY_MAKING_INSVR = 2,
        TGCP_KEY_MAKING_RAW_DH = 3,
        TGCP_KEY_MAKING_ENC_DH = 4,
    };

    public enum eTGCPEvent
    {
        /// <summary>
        /// Event values are distinct powers of two, so one int can hold several: 4 | 8 = 12 carries
        /// DATA_IN and DATA_OUT, and 12 &amp; 4 != 0 finds DATA_IN.
        /// </summary>
        TGCP_EVENT_SSTOPED = 1,            /* Socket base内部事件退出 */
        TGCP_EVENT_WAITING = 2,            /* Socket进入Waiting状态 */
        TGCP_EVENT_DATA_IN = 4,            /* 有数据可读 */
        TGCP_EVENT_DATA_OUT = 8,           /* 数据已发送 */
        TGCP_EVENT_ATK = 16,
        TGCP_EVENT_SVR_IS_FULL = 32,/* 服务器达到满员状态 */
    }

 
}
