/*
 * Lists result codes in hex. Zero means success, 1 to 5 form one band, and further bands start at
 * 0x3E8 (1000) and 0x7D0 (2000), each counting up by one.
 */
using tdir_cs;

namespace tdir_cs
{
using tsf4g_tdr_csharp;


    public enum TDir_ERRCODE 
    {
        TDir_SUCCESS					= 0x00000000,
        TDir_FRAMEHEAD_UNPACK_FAIL		= 0x00000001,
        TDir_FRAMEHEAD_PACK_FAIL		= 0x00000002,
        TDir_TBUS_SEND_FAIL				= 0x00000003,
        TDir_MSG_INVALID				= 0x00000004,
        TDir_UNKNOWN_SERVICEID = 0x00000005,
        TDir_CS_UNPACK_FAIL				= 0x000003E8,
        TDir_CS_PACK_FAIL				= 0x000003E9,
        TDir_NODE_PACK_FAIL				= 0x000003EA,
        TDir_ROUTING_MSG_FAIL           = 0x000003EB,
        TDir_SS_UNPACK_FAIL				= 0x000007D0,
        TDir_SS_INVALID_REPORTID		= 0x000007D1,
        TDir_SS_INVALID_REPORTDATA		= 0x000007D2,
    };
}
