/*
 * Serializes a write-comment request to and from TDR buffers. The fields go out in this order:
 * 64-bit song ID, two 64-bit IDs, a length-prefixed zero-terminated content string of at most 82
 * bytes, and an unsigned 32-bit song resource ID. The byte-array wrappers validate the caller's
 * array and create the read or write buffer. The stream overloads do the per-field work and return
 * early on the first error. Unpack refuses content whose prefix, terminator and first zero byte
 * disagree.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{

public class CSReqWriteSongComment : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public ulong ullSongGID;
    public ulong ullGIDA;
    public ulong ullGIDB;
    public byte[] szContent;
    public UInt32 dwSongResID;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Limit on szContent including its terminator, checked on both the pack and unpack paths.
    /// </summary>
    public static readonly uint LENGTH_szContent = 82;
    public CSReqWriteSongComment()
    {
        // Starts as 82 zero bytes, meaning an empty string until content is copied in.
        szContent = new byte[82];
    }
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // Size may equal the array length but may not exceed it.
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        // A failed pack leaves the caller's buffer and usedSize unchanged.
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
        // A cutVer of 0 or above CURRVERSION is treated as CURRVERSION, which is 1, so the
        // following lower-bound check does not fire with these constants.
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
        iRet = destBuf.writeUInt64(this.ullGIDA);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = destBuf.writeUInt64(this.ullGIDB);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The prefix slot is reserved first and back-filled after the string, because its value
        // depends on how many bytes the string takes.
        int destBuf_usedsize_pos_szContent_szLen = destBuf.getUsedSize();
        iRet = destBuf.reserve(sizeof(UInt32));
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        int destBuf_usedsize_pos_szContent = destBuf.getUsedSize();
        int szContent_count = TdrTypeUtil.cstrlen(this.szContent);
        // Exactly 81 characters is the longest accepted content, leaving byte 82 for the zero.
        if ((82 <= szContent_count))
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString(this.szContent,szContent_count);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = destBuf.writeUInt8(0);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The difference in used size covers the string plus its zero. For "abc" that is 4, which
        // is stored as the prefix.
        int destBuf_usedsize_total_szContent = destBuf.getUsedSize() - destBuf_usedsize_pos_szContent;
        iRet = destBuf.writeUInt32((UInt32)destBuf_usedsize_total_szContent,destBuf_usedsize_pos_szContent_szLen);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = destBuf.writeUInt32(this.dwSongResID);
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
        // Set on both success and failure.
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
        iRet = srcBuf.readUInt64(ref this.ullGIDA);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = srcBuf.readUInt64(ref this.ullGIDB);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        UInt32 szLen_szContent_szLen = 0;
        iRet = srcBuf.readUInt32(ref szLen_szContent_szLen);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The prefix must not exceed the unread bytes, which stops a corrupt length from driving
        // allocation or reading.
        if (((long)szLen_szContent_szLen > srcBuf.getLeftSize()))
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // The array is reallocated only when it is too short for the prefix, and only if the
        // prefix is at most 82.
        if (((int)szLen_szContent_szLen > this.szContent.GetLength(0)))
        {
            if ((szLen_szContent_szLen <= CSReqWriteSongComment.LENGTH_szContent))
            {
                szContent = new byte[szLen_szContent_szLen];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A prefix of 0 has no room for a terminator and would make prefix - 1 invalid below.
        if ((1 > szLen_szContent_szLen))
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        iRet = srcBuf.readCString(ref this.szContent, (int)szLen_szContent_szLen);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        if (0 != this.szContent[szLen_szContent_szLen - 1])
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // cstrlen + 1 equals the prefix only when the single zero is the last byte. An earlier
        // zero shortens the count and fails.
        int szLen_count_szContent = TdrTypeUtil.cstrlen(this.szContent) + 1;
        if (szLen_szContent_szLen != szLen_count_szContent)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        iRet = srcBuf.readUInt32(ref this.dwSongResID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        return iRet;
    }
}  // end of class CSReqWriteSongComment
}  // end of namespace csproto
