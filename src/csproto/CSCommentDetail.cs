/*
 * Converts one comment record to and from bytes through the TDR buffer classes. The fields are two
 * 64-bit IDs, a 32-bit time, a length-prefixed zero-terminated content string of at most 82 bytes,
 * and a 32-bit index. Each direction has a byte-array wrapper that checks the buffer and creates a
 * TdrWriteBuf or TdrReadBuf, then calls a stream overload that handles the fields one by one and
 * stops at the first non-success code. A containing message calls the stream overloads to nest
 * this record in its own buffer, so pack and unpack must keep the same field order.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{

public class CSCommentDetail : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public ulong ullGIDA;
    public ulong ullGIDB;
    public UInt32 dwTime;
    public byte[] szContent;
    public UInt32 dwIndex;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Capacity of szContent including the terminator: pack rejects 82 or more characters, and
    /// unpack rejects a length prefix above 82.
    /// </summary>
    public static readonly uint LENGTH_szContent = 82;
    public CSCommentDetail()
    {
        // A new array is zero-filled, so a fresh object holds an empty string and packs a length
        // prefix of 1.
        szContent = new byte[82];
    }
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // A size larger than the array, a null array or an empty array is rejected before any
        // writer is created.
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        // On any failure, buffer and usedSize keep their old values; only a full success returns
        // the writer's buffer and byte count.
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
        // Both versions are 1, so a cutVer of 0, 1 or anything larger resolves to 1, and the check
        // below cannot fail with these values.
        if (((0 == cutVer) || (cutVer > CURRVERSION)))
        {
            cutVer = CURRVERSION;
        }
        if ((cutVer < BASEVERSION))
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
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
        iRet = destBuf.writeUInt32(this.dwTime);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The length prefix is only known after the string is written, so its offset is saved and
        // four bytes are reserved here, then filled in afterwards.
        int destBuf_usedsize_pos_szContent_szLen = destBuf.getUsedSize();
        iRet = destBuf.reserve(sizeof(UInt32));
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        int destBuf_usedsize_pos_szContent = destBuf.getUsedSize();
        int szContent_count = TdrTypeUtil.cstrlen(this.szContent);
        // With 82 or more characters there is no room left for the terminator in the 82-byte
        // field.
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
        // The prefix counts the string bytes plus the trailing zero. For content "hi", cstrlen
        // gives 2, three bytes are written, and 3 is stored at the reserved offset.
        int destBuf_usedsize_total_szContent = destBuf.getUsedSize() - destBuf_usedsize_pos_szContent;
        iRet = destBuf.writeUInt32((UInt32)destBuf_usedsize_total_szContent,destBuf_usedsize_pos_szContent_szLen);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = destBuf.writeUInt32(this.dwIndex);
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
        // usedSize is set even when unpacking fails, so it reports how far reading got before the
        // error.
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
        iRet = srcBuf.readUInt32(ref this.dwTime);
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
        // A prefix that claims more bytes than remain is refused before anything is allocated or
        // read.
        if (((long)szLen_szContent_szLen > srcBuf.getLeftSize()))
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // The array only grows and never shrinks. A prefix up to 82 that exceeds the current
        // length gets a new array of exactly that size, and a larger prefix fails.
        if (((int)szLen_szContent_szLen > this.szContent.GetLength(0)))
        {
            if ((szLen_szContent_szLen <= CSCommentDetail.LENGTH_szContent))
            {
                szContent = new byte[szLen_szContent_szLen];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A zero prefix is refused here, before szContent[prefix - 1] is indexed below.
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
        // This rejects an embedded zero. A prefix of 3 with bytes 'h', 0, 0 gives cstrlen 1 + 1 =
        // 2, which does not equal 3.
        int szLen_count_szContent = TdrTypeUtil.cstrlen(this.szContent) + 1;
        if (szLen_szContent_szLen != szLen_count_szContent)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        iRet = srcBuf.readUInt32(ref this.dwIndex);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        return iRet;
    }
}  // end of class CSCommentDetail
}  // end of namespace csproto
