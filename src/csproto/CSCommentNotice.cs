/*
 * Converts a comment notice to and from the TDR wire form. The notice carries the same two 64-bit
 * IDs, time, content string and index as a comment record, plus a 64-bit song ID and a signed
 * 32-bit song resource ID placed between the IDs and the time. The byte-array pack and unpack
 * wrappers check the caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the
 * stream overloads. The stream overloads write or read each field in a fixed order and return the
 * first error they hit. The content string is stored as a 32-bit length prefix followed by the
 * characters and a zero byte.
 */
using System;
using tsf4g_tdr_csharp;
namespace csproto
{

public class CSCommentNotice : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public ulong ullGIDA;
    public ulong ullGIDB;
    public ulong ullSongGID;
    public int iSongResID;
    public UInt32 dwTime;
    public byte[] szContent;
    public UInt32 dwIndex;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Size of the content field, terminator included. Both pack and unpack enforce it.
    /// </summary>
    public static readonly uint LENGTH_szContent = 82;
    public CSCommentNotice()
    {
        // Zero-filled at creation, so an untouched notice packs an empty string with a prefix of
        // 1.
        szContent = new byte[82];
    }
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        // The buffer must be non-null and non-empty, and size must not exceed its length.
        if ((((null == buffer) || (0 == buffer.GetLength(0))) || (size > buffer.GetLength(0))))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        // The caller's buffer and usedSize change only on success; after an error they hold what
        // they held before.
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
        // Any cutVer of 0 or above CURRVERSION becomes CURRVERSION, so with both constants at 1
        // the BASEVERSION check cannot trigger.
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
        iRet = destBuf.writeUInt64(this.ullSongGID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The song resource ID is written as a signed 32-bit value, matching readInt32 in unpack.
        iRet = destBuf.writeInt32(this.iSongResID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = destBuf.writeUInt32(this.dwTime);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The offset is remembered before reserving four bytes, so the true length can be written
        // back into that slot once the string is in place.
        int destBuf_usedsize_pos_szContent_szLen = destBuf.getUsedSize();
        iRet = destBuf.reserve(sizeof(UInt32));
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        int destBuf_usedsize_pos_szContent = destBuf.getUsedSize();
        int szContent_count = TdrTypeUtil.cstrlen(this.szContent);
        // cstrlen counts up to the first zero byte. Content of 82 or more characters cannot fit
        // the field with its terminator, so packing stops.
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
        // For "ok", two characters plus the zero written above make 3, which goes into the
        // reserved slot.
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
        // The consumed byte count is reported whether or not unpacking succeeded.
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
        iRet = srcBuf.readUInt64(ref this.ullSongGID);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        iRet = srcBuf.readInt32(ref this.iSongResID);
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
        // The prefix is widened to long so it can be compared with the remaining size without
        // overflowing.
        if (((long)szLen_szContent_szLen > srcBuf.getLeftSize()))
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // A prefix up to 82 that exceeds the current array length replaces the array with one of
        // exactly the prefix length. A longer prefix is refused.
        if (((int)szLen_szContent_szLen > this.szContent.GetLength(0)))
        {
            if ((szLen_szContent_szLen <= CSCommentNotice.LENGTH_szContent))
            {
                szContent = new byte[szLen_szContent_szLen];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // Checked before reading, because the terminator test below indexes prefix - 1.
        if ((1 > szLen_szContent_szLen))
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        iRet = srcBuf.readCString(ref this.szContent, (int)szLen_szContent_szLen);
        if ((iRet != TdrError.ErrorType.TDR_NO_ERROR))
        {
            return iRet;
        }
        // The last byte covered by the prefix must be the zero byte that pack appends.
        if (0 != this.szContent[szLen_szContent_szLen - 1])
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // The first zero must sit exactly at the end. A prefix of 4 over 'a', 0, 'b', 0 gives 1 +
        // 1 = 2 and fails.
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
}  // end of class CSCommentNotice
}  // end of namespace csproto
