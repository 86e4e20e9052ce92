/*
 * Numbers the message ids and declares a tsf4g_csharp_interface that is a separate type from the
 * csproto one of the same name. It lists the byte-array and buffer-object forms of pack and unpack
 * itself rather than inheriting IPackable and IUnpackable, and adds load, visualize and
 * getSizeInfo.
 */
using tdir_cs;

namespace tdir_cs
{
using tsf4g_tdr_csharp;


// TypeDefine


    public enum TDir_MSG_ID 
    {
        TDir_MSG_GetDirTree_Req = 6001,  //!< 请求获取目录树，CS：C->shell,TCommonRequestCSPkg
        /// <summary>
        /// The response id is the request id plus one.
        /// </summary>
        TDir_MSG_GetDirTree_Rsp = 6002,  //!< 返回目录树，CS：sell->C,TCommonResponseCSPkg
        TDir_MSG_Reserve 	           = 9999,  //!< 预留以后扩展

    };

    public interface tsf4g_csharp_interface 
    {
        TdrError.ErrorType construct();
        TdrError.ErrorType pack(ref byte[] buffer,int size, ref int usedSize, uint cutVer);
        TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer);
        TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, uint cutVer );	
        TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer);	
        TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer);
        TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer);	
        TdrError.ErrorType visualize(ref string buffer,int indent, char separator);
        TdrError.ErrorType visualize(ref TdrVisualBuf destBuf,int indent, char separator);
        /// <summary>
        /// Unlike every other member here, getSizeInfo takes its buffer by value, so it cannot
        /// reassign the caller's variable.
        /// </summary>
        TdrError.ErrorType getSizeInfo(byte[] buffer,int size,   ref uint sizeInfo);
        TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo);
    }
}
