/*
 * Builds, serializes and prints one client message of a directory protocol. CldMsg pairs a
 * CldMsgHead with a CldMsgBody, and the head's dwMsgID decides which body member is active. Each
 * class offers construct, pack, unpack, load and visualize over TDR buffers. CldMsg always handles
 * the head first, because the body's selector is read from stHead.stExt.stDirHead.dwMsgID only
 * after the head has been built, written or read. A cut version clamped to CURRVERSION decides
 * which members go on the wire. MetaLib returns fixed library metadata, and tdir_csMacros holds
 * the protocol's numeric constants.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdir_cs
{
/// <summary>
/// Static descriptors with no state: the constructor does nothing and every getter returns a fixed
/// literal.
/// </summary>
public class MetaLib {
    public  MetaLib(){
    }
    public static int getVersion()
    {
        // Equals the CURRVERSION of 7 used by CldMsgBody and CldMsg.
        return 7;
    }
    public static  string getName()
    {
        return "tdir_cs";
    }
    public static  string getMd5Sum()
    {
        return "cba5061e49b1bf9ffe9eafe9414d50f6";
    }
    public static  string getTdrVersion()
    {
        return "2.6.8, build at 20140425";
    }
}
/// <summary>
/// Works like a union: every method takes a selector, where 6002 picks stGetDirTreeRsp and 9999
/// picks stReserve, the same values as TDir_MSG_GetDirTree_Rsp and TDir_MSG_Reserve. For any other
/// selector, such as 6001, each method touches nothing and returns TDR_NO_ERROR.
/// </summary>
public class CldMsgBody {
    public GetDirTreeRsp stGetDirTreeRsp;
    public TreeNodeEntry stReserve;
    /// <summary>
    /// Both members start null. construct, unpack and load allocate the one the selector needs,
    /// while pack and visualize fail with TDR_ERR_ARG_IS_NULL while it is still null.
    /// </summary>
    public  CldMsgBody(){
        stGetDirTreeRsp = null;
        stReserve = null;
    }
    /// <summary>
    /// Cut versions are kept within BASEVERSION..CURRVERSION, and each VERSION_ constant is the
    /// lowest cut version that carries that member. For example, cutVer 5 carries stGetDirTreeRsp
    /// (from 3) but not stReserve (from 7).
    /// </summary>
    public static readonly  uint BASEVERSION = 1;
    public static readonly uint CURRVERSION=7;
    public static readonly  uint VERSION_stGetDirTreeRsp = 3;
    public static readonly  uint VERSION_stReserve = 7;
    /// <summary>
    /// Allocates the selected member if it is null and resets it through its own construct. The
    /// do/while(false) lets every break jump to the single return.
    /// </summary>
    public  TdrError.ErrorType construct(Int64 selector){
        TdrError.ErrorType ret =(TdrError.ErrorType)( TdrError.ErrorType.TDR_NO_ERROR);
        do
        {
            if (selector == 6002)
            {
                if(stGetDirTreeRsp == null) {
                     stGetDirTreeRsp = new GetDirTreeRsp();
                }
                ret = (TdrError.ErrorType)(stGetDirTreeRsp.construct() );
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    break;
                }
                 break;
            }
            if (selector == 9999)
            {
                if(stReserve == null) {
                     stReserve = new TreeNodeEntry();
                }
                ret = (TdrError.ErrorType)(stReserve.construct() );
                if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    break;
                }
                 break;
            }
        } while(false);
        return ret;
    }
    /// <summary>
    /// Rejects an empty array or a size larger than the array, then packs through a TdrWriteBuf
    /// over the first size bytes. On success it hands back the writer's buffer and the count of
    /// bytes written; on failure usedSize is left unchanged.
    /// </summary>
    public TdrError.ErrorType pack (Int64 selector, ref byte [] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize ();
        }
        return ret;
    }
    public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, uint cutVer)
    {
        // A cutVer of 0, or one above CURRVERSION, means newest, so both become 7. A caller
        // passing 9 gets the same output as one passing 7.
        if( (cutVer == 0) || ( CldMsgBody.CURRVERSION < cutVer ) ) {
            cutVer = CldMsgBody.CURRVERSION;
        }
        if( CldMsgBody.BASEVERSION > cutVer ) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        do
        {
            if (selector == 6002)
            {
                // When the cut version predates the member, nothing is written and the call still
                // succeeds, so the body takes zero bytes. For example, cutVer 2 with selector 6002
                // writes nothing.
                if (CldMsgBody.VERSION_stGetDirTreeRsp <= cutVer)
                {
                    // pack never allocates, so the caller must have set or constructed the member
                    // first.
                    if(this.stGetDirTreeRsp == null) {
                        return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
                    }
                    ret = (TdrError.ErrorType)(this.stGetDirTreeRsp.pack (ref destBuf,cutVer ));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                }
                break;
            }
            if (selector == 9999)
            {
                if (CldMsgBody.VERSION_stReserve <= cutVer)
                {
                    if(this.stReserve == null) {
                        return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
                    }
                    ret = (TdrError.ErrorType)(this.stReserve.pack (ref destBuf,cutVer ));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                }
                break;
            }
        } while(false);
        return ret;
    }
    /// <summary>
    /// Same buffer checks as pack, but usedSize is set even when unpacking fails, showing how far
    /// reading got.
    /// </summary>
    public TdrError.ErrorType unpack (Int64 selector, ref byte [] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize ();
        return ret;
    }
    /// <summary>
    /// Mirrors pack: it clamps the cut version the same way and reads the selected member from
    /// srcBuf. Unlike pack, it creates a missing member instead of failing.
    /// </summary>
    public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
    {
        if( (cutVer == 0) || ( CldMsgBody.CURRVERSION < cutVer ) ) {
            cutVer = CldMsgBody.CURRVERSION;
        }
        if( CldMsgBody.BASEVERSION > cutVer ) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        do
        {
            if (selector == 6002)
            {
                if (CldMsgBody.VERSION_stGetDirTreeRsp <= cutVer)
                {
                    // Reuses an existing member object and only allocates when the member is null.
                    if(this.stGetDirTreeRsp == null) {
                        this.stGetDirTreeRsp = new GetDirTreeRsp();
                    }
                    ret = (TdrError.ErrorType)(this.stGetDirTreeRsp.unpack(ref srcBuf,cutVer ));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                } else {
                    // The stream's version is older than the member, so no bytes are read. The
                    // member is reset to defaults with construct so it keeps no values from an
                    // earlier message.
                    if(this.stGetDirTreeRsp == null) {
                        this.stGetDirTreeRsp = new GetDirTreeRsp();
                    }
                    ret = (TdrError.ErrorType)(stGetDirTreeRsp.construct());
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                }
                break;
            }
            if (selector == 9999)
            {
                if (CldMsgBody.VERSION_stReserve <= cutVer)
                {
                    if(this.stReserve == null) {
                        this.stReserve = new TreeNodeEntry();
                    }
                    ret = (TdrError.ErrorType)(this.stReserve.unpack(ref srcBuf,cutVer ));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                } else {
                    // Same defaulting as for stGetDirTreeRsp: a stream below version 7 never
                    // contains stReserve.
                    if(this.stReserve == null) {
                        this.stReserve = new TreeNodeEntry();
                    }
                    ret = (TdrError.ErrorType)(stReserve.construct());
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                }
                break;
            }
        } while(false);
        return ret;
    }
    /// <summary>
    /// Same wrapper shape as unpack: buffer checks first, and usedSize is reported whatever the
    /// result.
    /// </summary>
    public TdrError.ErrorType load (Int64 selector, ref byte [] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = load(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize ();
        return ret;
    }
    public TdrError.ErrorType load(Int64 selector, ref TdrReadBuf srcBuf, uint cutVer)
    {
        // Differs from unpack only by calling disableEndian on the source before reading. Version
        // clamping, allocation and defaulting of older members follow unpack.
        srcBuf.disableEndian();
        if( (cutVer == 0) || ( CldMsgBody.CURRVERSION < cutVer ) ) {
            cutVer = CldMsgBody.CURRVERSION;
        }
        if( CldMsgBody.BASEVERSION > cutVer ) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        do
        {
            if (selector == 6002)
            {
                if (CldMsgBody.VERSION_stGetDirTreeRsp <= cutVer)
                {
                    if(this.stGetDirTreeRsp == null) {
                        this.stGetDirTreeRsp = new GetDirTreeRsp();
                    }
                    ret = (TdrError.ErrorType)(this.stGetDirTreeRsp.load(ref srcBuf,cutVer ));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                } else {
                    if(this.stGetDirTreeRsp == null) {
                        this.stGetDirTreeRsp = new GetDirTreeRsp();
                    }
                    ret = (TdrError.ErrorType)(stGetDirTreeRsp.construct());
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                }
                break;
            }
            if (selector == 9999)
            {
                if (CldMsgBody.VERSION_stReserve <= cutVer)
                {
                    if(this.stReserve == null) {
                        this.stReserve = new TreeNodeEntry();
                    }
                    ret = (TdrError.ErrorType)(this.stReserve.load(ref srcBuf,cutVer ));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                } else {
                    if(this.stReserve == null) {
                        this.stReserve = new TreeNodeEntry();
                    }
                    ret = (TdrError.ErrorType)(stReserve.construct());
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                }
                break;
            }
        } while(false);
        return ret;
    }
    /// <summary>
    /// Has no access modifier, so it is private to the class. It renders into a fresh TdrVisualBuf
    /// and returns the text through buffer even when an error occurred.
    /// </summary>
    TdrError.ErrorType visualize(Int64 selector, ref string buffer, int indent, char separator  )
    {
        TdrVisualBuf destBuf = new TdrVisualBuf(); 
        TdrError.ErrorType ret = visualize(selector, ref destBuf, indent, separator);
        buffer = destBuf.getVisualBuf();
        return ret;
    }
    public TdrError.ErrorType visualize(Int64 selector, ref TdrVisualBuf destBuf, int indent, char separator  )
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        do
        {
            if (selector == 6002)
            {
                // visualize does not allocate, so a null selected member is reported as an error
                // and nothing is printed for it.
                if (this.stGetDirTreeRsp == null)
                {
                    ret = TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
                    break;
                }
                // Prints a label line for the member before the member prints its own fields.
                ret = (TdrError.ErrorType)(TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stGetDirTreeRsp]", true ));
                if( ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    break;
                }
                // A negative indent is passed through unchanged, while a non-negative one grows by
                // one level for the nested fields; for example, 0 becomes 1.
                if( 0 > indent ) {
                    ret = (TdrError.ErrorType)(this.stGetDirTreeRsp.visualize(ref destBuf, indent, separator ));
                } else {
                    ret = (TdrError.ErrorType)(this.stGetDirTreeRsp.visualize(ref destBuf, indent + 1, separator ));
                }
                if( ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    break;
                }
                break;
            }
            if (selector == 9999)
            {
                if (this.stReserve == null)
                {
                    ret = TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
                    break;
                }
                ret = (TdrError.ErrorType)(TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stReserve]", true ));
                if( ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    break;
                }
                if( 0 > indent ) {
                    ret = (TdrError.ErrorType)(this.stReserve.visualize(ref destBuf, indent, separator ));
                } else {
                    ret = (TdrError.ErrorType)(this.stReserve.visualize(ref destBuf, indent + 1, separator ));
                }
                if( ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    break;
                }
                break;
            }
        } while(false);
        return ret;
    }
}
// macro for cs/ss protocol

public class tdir_csMacros {
    public const int TDIR_PLATFORM_MIN_VERSION_CS = 5;
    public const int TPDU_MAGIC_DIR = 10;
    public const int MAX_NODE_BUF_LEN = 64000;
    /// <summary>
    /// 524288 is 512 * 1024 bytes, compared with 64000 for MAX_NODE_BUF_LEN.
    /// </summary>
    public const int MAX_EXT_NODE_BUF_LEN = 524288;
// tpdu cmd for directory, only 1 cmd avail

    public const int TPDU_CMD_NONE = 0;
    public const int TPDU_CMD_Dir = 100;

// tpdu flag for directory pack

    public const int TDIR_PACK_FLAG_FIRST_PACKAGE = 0x1;
    /// <summary>
    /// The pack flags are distinct bits, so they can be combined. A single package that is both
    /// first and last carries 0x1 | 0x80 = 0x81, and adding tree compression gives 0x83.
    /// </summary>
    public const int TDIR_PACK_FLAG_COMPRESS_TREE = 0x2;
    public const int TDIR_PACK_FLAG_LAST_PACKAGE = 0x80;

// message id in cs protocol

    public const int TDir_MSG_GetDirTree_Req = 6001;
    /// <summary>
    /// 6002 and 9999 equal the selectors CldMsgBody tests, though CldMsgBody compares against
    /// literals, not these names. The request id 6001 has no branch there, so a body with that
    /// selector is empty.
    /// </summary>
    public const int TDir_MSG_GetDirTree_Rsp = 6002;
    public const int TDir_MSG_Reserve = 9999;

// defines for the operators of directory, 
// including China Telecom, China Netcom and Others.


    public const int ISP_NONE = 0;
    /// <summary>
    /// Operator codes run sequentially from 0 (none) to 34; they are plain values, not bit flags.
    /// </summary>
    public const int ISP_CTC= 1;
    public const int ISP_CNC= 2;
    public const int ISP_CERNET = 3;
    public const int ISP_BJDXT  = 4;
    public const int ISP_MOBILE = 5;
    public const int ISP_TIETONG= 6;
    public const int ISP_TOPWAY = 7;
    public const int ISP_UNIVERSITY = 8;
    public const int ISP_FOUNDERBN  = 9;
    public const int ISP_GWBN   = 10;
    public const int ISP_PCCW   = 11;
    public const int ISP_BGCTV  = 12;
    public const int ISP_CTM    = 13;
    public const int ISP_FTG    = 14;
    public const int ISP_SMARTONE   = 15;
    public const int ISP_OCN    = 16;
    public const int ISP_NEWWORLDTEL=17;
    public const int ISP_WHARFTT    = 18;
    public const int ISP_CITYTEL    = 19;
    public const int ISP_ICABLE = 20;
    public const int ISP_CNLINK = 21;
    public const int ISP_CITICPACIFIC = 22;
    public const int ISP_HUTCHISONTEL = 23;
    public const int ISP_CONSULTLINK = 24;
    public const int ISP_NOVA   = 25;
    public const int ISP_PACNET = 26;
    public const int ISP_NEWNETWORK = 27;
    public const int ISP_DYX    = 28;
    public const int ISP_SUNNYVISION    = 29;
    public const int ISP_EVEROKGROUP    = 30;
    public const int ISP_SINGTEL    = 31;
    public const int ISP_QVSP   = 32;
    public const int ISP_INFOTECH   = 33;
    public const int ISP_CHINATEL   = 34;

// defines for the provinces in china

    public const int PROVINCE_NONE = 0;
    /// <summary>
    /// Region codes run sequentially from 0 (none) to 34.
    /// </summary>
    public const int PROVINCE_HEILONGJIANG = 1;
    public const int PROVINCE_JILIN  = 2;
    public const int PROVINCE_LIAONING  = 3;
    public const int PROVINCE_BEIJING  = 4;
    public const int PROVINCE_TIANJING  = 5;
    public const int PROVINCE_HEBEI  = 6;
    public const int PROVINCE_SHANDONG  = 7;
    public const int PROVINCE_SHANXI  = 8;
    public const int PROVINCE_HAINAN  = 9;
    public const int PROVINCE_SHANGXI  = 10;
    public const int PROVINCE_NEIMENGGU  = 11;
    public const int PROVINCE_NINGXIA  = 12;
    public const int PROVINCE_GANSU  = 13;
    public const int PROVINCE_QINGHAI  = 14;
    public const int PROVINCE_XINJIANG  = 15;
    public const int PROVINCE_XIZANG  = 16;
    public const int PROVINCE_SICHUAN  = 17;
    public const int PROVINCE_CHONGQING  = 18;
    public const int PROVINCE_HUBEI  = 19;
    public const int PROVINCE_HENAN  = 20;
    public const int PROVINCE_TAIWAN  = 21;
    public const int PROVINCE_ANHUI  = 22;
    public const int PROVINCE_JIANGSU  = 23;
    public const int PROVINCE_SHANGHAI  = 24;
    public const int PROVINCE_ZHEJIANG  = 25;
    public const int PROVINCE_HUNAN  = 26;
    public const int PROVINCE_JIANGXI  = 27;
    public const int PROVINCE_FUJIAN  = 28;
    public const int PROVINCE_GUIZHOU  = 29;
    public const int PROVINCE_YUNAN  = 30;
    public const int PROVINCE_GUANGDONG  = 31;
    public const int PROVINCE_GUANGXI  = 32;
    public const int PROVINCE_HONGKONG  = 33;
    public const int PROVINCE_MACAU = 34;


    public const int MAX_URL_LENGTH = 512;
    public const int MAX_NAME_LEN = 64;
    public const int MAX_STRING_VERSION_LEN = 64;
    public const int MAX_STA_APPATTR_LEN = 256;
    public const int MAX_APPATTR_LEN = 1024;

// defines for the child type of node or leaf
    public const int ChildType_Category = 0;
    /// <summary>
    /// A child entry is either a category (0) or a leaf (1).
    /// </summary>
    public const int ChildType_Leaf = 1;

// defines for the used bit of node
    public const int ReservedID = 2;

// defines for the flag of node, which should be splitted by each other.
    public const int Flag_Heavy = 0x10;
    /// <summary>
    /// Node flags use separate bits from 0x10 to 0x80, so several fit in one byte. The status
    /// values below are sequential instead: OR-ing FINE (1) with HEAVY (2) gives 3, which is
    /// CROWDED.
    /// </summary>
    public const int Flag_Crowed = 0x20;
    public const int Flag_Fine = 0x40;
    public const int Flag_Unavailable = 0x80;



// defines for the status of each single node in tdir.
    public const int UNAVAILABLE = 0;
    public const int FINE = 1;
    public const int HEAVY = 2;
    public const int CROWDED = 3;

    public const int TDRNODE_BOOL_FALSE = 0;
    public const int TDRNODE_BOOL_TRUE = 1;


    public const int MAX_CON_URL_LEN = 512;


// errors for client-server protocol

    public const int TDir_SUCCESS = 0;
    /// <summary>
    /// Error codes are grouped by range: 0 to 5 for framing and transport, 1000 and up for the
    /// client-server protocol, 2000 and up for the server-server protocol.
    /// </summary>
    public const int TDir_FRAMEHEAD_UNPACK_FAIL = 1;
    public const int TDir_FRAMEHEAD_PACK_FAIL = 2;
    public const int TDir_TBUS_SEND_FAIL = 3;
    public const int TDir_MSG_INVALID = 4;
    public const int TDir_UNKNOWN_SERVICEID = 5;
    public const int TDir_CS_UNPACK_FAIL = 1000;
    public const int TDir_CS_PACK_FAIL = 1001;
    public const int TDir_NODE_PACK_FAIL = 1002;
    public const int TDir_ROUTING_MSG_FAIL = 1003;

// errors for server-server protocol

    public const int TDir_SS_UNPACK_FAIL = 2000;
    public const int TDir_SS_INVALID_REPORTID = 2001;
    public const int TDir_SS_INVALID_REPORTDATA = 2002;

}
/// <summary>
/// Whole client message: a head followed by a body whose layout is chosen by the head's dwMsgID.
/// The bytes at offsets 1, 3 and 4 from the message start hold the cut version, a one-byte head
/// length and a four-byte body length. pack back-fills them after writing the data, and unpack
/// reads them before the data.
/// </summary>
public class CldMsg : tsf4g_csharp_interface
 {
    public CldMsgHead stHead;
    public CldMsgBody stBody;
    /// <summary>
    /// Head and body objects are created up front, but the body's members stay null until
    /// construct, unpack or load selects one.
    /// </summary>
    public  CldMsg(){
        stHead = new CldMsgHead();
        stBody = new CldMsgBody();
    }
    public static readonly  uint BASEVERSION = 1;
    public static readonly uint CURRVERSION=7;
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret =(TdrError.ErrorType)( TdrError.ErrorType.TDR_NO_ERROR);
        ret = (TdrError.ErrorType)(stHead. construct());
        if (ret != TdrError.ErrorType.TDR_NO_ERROR) { return ret;}
        // The selector comes from the head just constructed, so the body member built is the one
        // matching the head's default message id.
        Int64 selector = stHead.stExt.stDirHead.dwMsgID;
        ret = (TdrError.ErrorType)(stBody.construct(selector));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR) { return ret;}
    return ret;
    }
    public TdrError.ErrorType pack (ref byte [] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( (buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize ();
        }
        return ret;
    }
    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
    TdrError.ErrorType ret =(TdrError.ErrorType)( TdrError.ErrorType.TDR_NO_ERROR);
    // Same clamping as CldMsgBody: 0 or anything above 7 becomes 7.
    if( (cutVer == 0) || (CldMsg.CURRVERSION < cutVer ) ) { cutVer = CldMsg.CURRVERSION; }
    if( CldMsg.BASEVERSION > cutVer )
     {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
     }
    // The cut version must also reach TPDUBase.BASEVERSION; otherwise the result is a version
    // conflict rather than a too-small version.
    if( TPDUBase.BASEVERSION > cutVer )
     {
        return TdrError.ErrorType.TDR_ERR_CUTVER_CONFILICT;
     }
        // Remembers where this message starts, because every back-filled field is addressed from
        // here. A message packed at offset 10 gets its version at 11, head length at 13 and body
        // length at 14 to 17.
        Int32 sizeInfoOldPosition = (int )(destBuf.getUsedSize());

        Int32 sizeInfoPosition = sizeInfoOldPosition + 3;


        Int32 curDataPosition = destBuf.getUsedSize();

        ret = (TdrError.ErrorType)(stHead.pack (ref destBuf, cutVer ));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR){ return ret;}

        // The head length is the growth of the used size across the head pack. The (byte) cast
        // keeps only the low 8 bits, so a 20-byte head stores 20.
        Int32 packedsize_8 = destBuf.getUsedSize() - curDataPosition;

        // Back-filled at start + 3 once the head's size is known, which is why the head must be
        // packed first.
        ret = (TdrError.ErrorType)(destBuf.writeUInt8((byte)packedsize_8, sizeInfoPosition));
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
         {
            return ret;
         }
        // Read after the head is packed, from the same head object, so the body written always
        // matches the id in the head.
        Int64 selector = stHead.stExt.stDirHead.dwMsgID;


        Int32 sizeInfoPosition_1 = sizeInfoOldPosition + 4;


        Int32 curDataPosition_1 = destBuf.getUsedSize();

        ret = (TdrError.ErrorType)(stBody.pack (selector, ref destBuf, cutVer ));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR){ return ret;}

        // Body length, for example 100 for a body that moved the used size from 20 to 120. It is
        // stored as a 32-bit value at start + 4.
        Int32 packedsize_8_1 = destBuf.getUsedSize() - curDataPosition_1;

        ret = (TdrError.ErrorType)(destBuf.writeUInt32((uint)packedsize_8_1, sizeInfoPosition_1));
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
         {
            return ret;
         }
        // The effective cut version is written last, at start + 1, where unpack and load look for
        // it before parsing anything.
        ret = (TdrError.ErrorType)(destBuf.writeUInt8((byte)cutVer, sizeInfoOldPosition + 1));
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
         {
            return ret;
         }
    return ret;
    }
    /// <summary>
    /// usedSize is reported whether or not unpacking succeeds.
    /// </summary>
    public TdrError.ErrorType unpack (ref byte [] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( (buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize ();
        return ret;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
    TdrError.ErrorType ret =(TdrError.ErrorType)( TdrError.ErrorType.TDR_NO_ERROR);
    Byte cutVer_ = 0;
    // Peeks at the version byte at the current position + 1 without consuming the message start.
    // The caller's cutVer is ignored and replaced by this stored byte.
    ret =(TdrError.ErrorType)( srcBuf.readUInt8(ref cutVer_, srcBuf.getUsedSize() + 1));
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
     {
        return ret;
     }
    // Unlike pack, an out-of-range version is rejected, not clamped: a stored byte of 0 or 8 gives
    // TDR_ERR_NET_CUTVER_INVALID.
    if( (CldMsg.BASEVERSION > cutVer_)  || (cutVer_ > CldMsg.CURRVERSION) )
     {
        return TdrError.ErrorType.TDR_ERR_NET_CUTVER_INVALID;
     }
    if( TPDUBase.BASEVERSION > cutVer_ )
     {
        return TdrError.ErrorType.TDR_ERR_CUTVER_CONFILICT;
     }

    cutVer = cutVer_;
        Int32 sizeInfoOldPosition = (int)(srcBuf.getUsedSize());

        Byte sizeInfo = 0;

        Int32 sizeInfoPosition = sizeInfoOldPosition + 3;

        // Reads the head length at start + 3. If it exceeds the bytes left, the buffer is too
        // short and nothing is parsed.
        ret = (TdrError.ErrorType)(srcBuf.readUInt8(ref sizeInfo, sizeInfoPosition));
        if(ret != TdrError.ErrorType.TDR_NO_ERROR)
         {
            return ret;
         }
        if( sizeInfo > srcBuf.getLeftSize() )
         {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

        ret = (TdrError.ErrorType)(stHead.unpack (ref srcBuf, cutVer ));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR){ return ret;}
        // The selector depends on the head just read, so the head must be unpacked before the
        // body.
        Int64 selector = stHead.stExt.stDirHead.dwMsgID;

        UInt32 sizeInfo_1 = 0;

        // The body length at start + 4 is read after the head was consumed, so it is compared with
        // what remains past the head.
        Int32 sizeInfoPosition_1 = sizeInfoOldPosition + 4;

        ret = (TdrError.ErrorType)(srcBuf.readUInt32(ref sizeInfo_1, sizeInfoPosition_1));
        if(ret != TdrError.ErrorType.TDR_NO_ERROR)
         {
            return ret;
         }
        if( (int)sizeInfo_1 > srcBuf.getLeftSize() )
         {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
         }

        ret = (TdrError.ErrorType)(stBody.unpack (selector, ref srcBuf, cutVer ));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR){ return ret;}
    return ret;
    }
    public TdrError.ErrorType load (ref byte [] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( (buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize ();
        return ret;
    }
    /// <summary>
    /// Checks the version byte the same way as unpack and keeps the head-then-body order, but reads
    /// no length fields before parsing.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();
    TdrError.ErrorType ret =(TdrError.ErrorType)( TdrError.ErrorType.TDR_NO_ERROR);
    Byte cutVer_ = 0;
    ret =(TdrError.ErrorType)( srcBuf.readUInt8(ref cutVer_, srcBuf.getUsedSize() + 1));
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
     {
        return ret;
     }
    if( (CldMsg.BASEVERSION > cutVer_)  || (cutVer_ > CldMsg.CURRVERSION) )
     {
        return TdrError.ErrorType.TDR_ERR_NET_CUTVER_INVALID;
     }
    if( TPDUBase.BASEVERSION > cutVer_ )
     {
        return TdrError.ErrorType.TDR_ERR_CUTVER_CONFILICT;
     }

    cutVer = cutVer_;
        ret = (TdrError.ErrorType)(stHead.load(ref srcBuf, cutVer ));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR){ return ret;}
        Int64 selector = stHead.stExt.stDirHead.dwMsgID;

        ret = (TdrError.ErrorType)(this.stBody.load(selector, ref srcBuf, cutVer ));
        if (ret != TdrError.ErrorType.TDR_NO_ERROR){ return ret;}
    return ret;
    }
    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator  )
    {
        TdrVisualBuf destBuf = new TdrVisualBuf(); 
        TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
        buffer = destBuf.getVisualBuf();
        return ret;
    }
    /// <summary>
    /// Prints a label and then the contents for the head, then the same for the body. A
    /// non-negative indent grows by one level for the nested parts.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator  )
    {
    TdrError.ErrorType ret =(TdrError.ErrorType)( TdrError.ErrorType.TDR_NO_ERROR);
        ret = (TdrError.ErrorType)(TdrBufUtil.printVariable(ref destBuf, indent, separator , "[stHead]", true));
        if( ret != TdrError.ErrorType.TDR_NO_ERROR) {
            return ret;
        }
        if( 0 > indent ) {
            ret = (TdrError.ErrorType)(this.stHead.visualize(ref destBuf, indent, separator));
        } else {
            ret = (TdrError.ErrorType)(this.stHead.visualize(ref destBuf, indent + 1, separator));
        }
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        ret = (TdrError.ErrorType)(TdrBufUtil.printVariable(ref destBuf, indent, separator , "[stBody]", true));
        if( ret != TdrError.ErrorType.TDR_NO_ERROR) {
            return ret;
        }
        // The body is printed using the head's message id; for an id with no branch, only the
        // [stBody] label appears.
        Int64 selector = stHead.stExt.stDirHead.dwMsgID;
        if( 0 > indent ) {
            ret = (TdrError.ErrorType)(this.stBody.visualize(selector, ref destBuf, indent, separator));
        } else {
            ret = (TdrError.ErrorType)(this.stBody.visualize(selector, ref destBuf, indent + 1, separator));
        }
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
    return ret;
    }
    /// <summary>
    /// Validates the array the same way as the other wrappers, then delegates to the TdrReadBuf
    /// overload.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] buffer, int size,ref uint sizeInfo)
    {
        if ( (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
        return ret;
    }

    /// <summary>
    /// Ignores the buffer, leaves sizeInfo unchanged and returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for
    /// any input.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf,ref uint sizeInfo)
    {
        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }

}
}
