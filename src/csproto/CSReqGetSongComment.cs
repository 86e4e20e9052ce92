/*
 * Packs and unpacks a request carrying a single 64-bit song ID. The byte-array wrappers check the
 * buffer and call the stream overloads, which clamp the version and then write or read only that
 * one field.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{

public class CSReqGetSongComment : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public ulong ullSongGID;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // Refuses a null or empty buffer, or a size larger than the array.
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        // The buffer and usedSize are returned only when the write succeeded.
        if ((TdrError.ErrorType.TDR_NO_ERROR == iRet))
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // Both version constants are 1, so every cutVer resolves to 1 here.
        if (((0 == cutVer) || (cutVer > CURRVERSION)))
        {
            cutVer = CURRVERSION;
        }
        if ((cutVer < BASEVERSION))
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeUInt64(this.ullSongGID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        return iRet;
    }
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        // usedSize is updated even on error, reflecting the bytes read before the failure.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if (((0 == cutVer) || (cutVer > CURRVERSION)))
        {
            cutVer = CURRVERSION;
        }
        if ((cutVer < BASEVERSION))
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readUInt64(ref this.ullSongGID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        return iRet;
    }
}  // end of class CSReqGetSongComment
}  // end of namespace csproto
