/*
 * Lists fixed codes for regions, network providers, a 0/1 boolean, package flags, server load
 * states in two encodings, child node kinds and a command id. It also declares IPackable and
 * IUnpackable, the byte-array pack and unpack contracts that the csproto interface inherits.
 */
namespace tdir_cs
{
using tsf4g_tdr_csharp;


// TypeDefine


    public enum PROVINCE_CODE 
    {
        /// <summary>
        /// NONE is 0, and the regions run from 1 to 34 without gaps.
        /// </summary>
        PROVINCE_NONE = 0,
        PROVINCE_HEILONGJIANG = 1,
        PROVINCE_JILIN = 2,
        PROVINCE_LIAONING = 3,
        PROVINCE_BEIJING = 4,
        PROVINCE_TIANJING = 5,
        PROVINCE_HEBEI = 6,
        PROVINCE_SHANDONG = 7,
        PROVINCE_SHANXI = 8,
        PROVINCE_HAINAN = 9,
        PROVINCE_SHANGXI = 10,
        PROVINCE_NEIMENGGU = 11,
        PROVINCE_NINGXIA = 12,
        PROVINCE_GANSU = 13,
        PROVINCE_QINGHAI = 14,
        PROVINCE_XINJIANG = 15,
        PROVINCE_XIZANG = 16,
        PROVINCE_SICHUAN = 17,
        PROVINCE_CHONGQING = 18,
        PROVINCE_HUBEI = 19,
        PROVINCE_HENAN = 20,
        PROVINCE_TAIWAN = 21,
        PROVINCE_ANHUI = 22,
        PROVINCE_JIANGSU = 23,
        PROVINCE_SHANGHAI = 24,
        PROVINCE_ZHEJIANG = 25,
        PROVINCE_HUNAN = 26,
        PROVINCE_JIANGXI = 27,
        PROVINCE_FUJIAN = 28,
        PROVINCE_GUIZHOU = 29,
        PROVINCE_YUNAN = 30,
        PROVINCE_GUANGDONG = 31,
        PROVINCE_GUANGXI = 32,
        PROVINCE_HONGKONG = 33,
        PROVINCE_MACAU = 34,
    };

    
    public enum ISP_CODE 
    {
        ISP_NONE = 0,
        ISP_CTC = 1,
        ISP_CNC = 2,
        ISP_CERNET = 3,
        ISP_BJDXT = 4,
        ISP_MOBILE = 5,
        ISP_TIETONG = 6,
        ISP_TOPWAY = 7,
        ISP_UNIVERSITY = 8,
        ISP_FOUNDERBN = 9,
        ISP_GWBN = 10,
        ISP_PCCW = 11,
        ISP_BGCTV = 12,
        ISP_CTM = 13,
        ISP_FTG = 14,
        ISP_SMARTONE = 15,
        ISP_OCN = 16,
        ISP_NEWWORLDTEL = 17,
        ISP_WHARFTT = 18,
        ISP_CITYTEL = 19,
        ISP_ICABLE = 20,
        ISP_CNLINK = 21,
        ISP_CITICPACIFIC = 22,
        ISP_HUTCHISONTEL = 23,
        ISP_CONSULTLINK = 24,
        ISP_NOVA = 25,
        ISP_PACNET = 26,
        ISP_NEWNETWORK = 27,
        ISP_DYX = 28,
        ISP_SUNNYVISION = 29,
        ISP_EVEROKGROUP = 30,
        ISP_SINGTEL = 31,
        /// <summary>
        /// Two members share this line. QVSP is 32 and INFOTECH is 33, which keeps the run from 0
        /// unbroken.
        /// </summary>
        ISP_QVSP = 32,        ISP_INFOTECH = 33,
        ISP_CHINATEL = 34,
    };

    public enum TDRNODE_BOOL 
    {
        TDRNODE_BOOL_FALSE= 0,
        TDRNODE_BOOL_TRUE= 1,
    };

    public enum TDIR_PACK_FLAG
    {
        /// <summary>
        /// Each flag is a single distinct bit (1, 2 and 128), so the flags can be ORed together and
        /// tested with AND without overlapping.
        /// </summary>
        TDIR_PACK_FLAG_FIRST_PACKAGE = 0x0001,
        TDIR_PACK_FLAG_COMPRESS_TREE = 0x0002,
        TDIR_PACK_FLAG_LAST_PACKAGE  = 0x0080

    };


    public enum GameSvr_Status 
    {
        /// <summary>
        /// These states are plain numbers from 0 to 3, while TDirFlagBitMap below encodes similar
        /// names as the bits 0x10 to 0x80. A value of one type is not a value of the other, so
        /// converting needs a mapping.
        /// </summary>
        UNAVAILABLE = 0x00,
        FINE =  0x00000001,
        HEAVY =  0x00000002,
        CROWDED =  0x00000003
    };


    public enum TDirChildType {
        ChildType_Category = 0,
        ChildType_Leaf = 1,
        /// <summary>
        /// ReservedID follows Leaf implicitly and is 2.
        /// </summary>
        ReservedID
    };

    public enum TDirFlagBitMap {
        Flag_Heavy = 0x10,
        Flag_Crowed = 0x20,
        Flag_Fine = 0x40,
        Flag_Unavailable = 0x80
    };

    public enum TPDU_CMD
    {
        TPDU_CMD_NONE = 0,
        TPDU_CMD_Dir = 100,
    };



}

namespace tsf4g_tdr_csharp 
{
    public interface IPackable 
    {
        /// <summary>
        /// The buffer and usedSize are both passed by ref, so an implementation can write values
        /// back into the caller's variables.
        /// </summary>
        TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer);
    }

    public interface IUnpackable 
    {
        TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer );
    }

}
