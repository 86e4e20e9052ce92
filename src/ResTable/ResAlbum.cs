/*
 * Represents one album row: an unsigned ID, two 32-slot byte strings and two signed integers,
 * loaded in sequence from a binary buffer. The array-based load checks the input, wraps it in a
 * TdrReadBuf and then delegates to the reader-based load. That load reads each field in
 * declaration order and stops at the first error.
 */
using System;

namespace ResTable
{
public class ResAlbum : tsf4g_csharp_interface
{
    /// <summary>
    /// Allocates both strings at their LENGTH_ sizes up front, so load normally writes into the
    /// existing arrays.
    /// </summary>
    public ResAlbum ()
    {
        szAlbum = new byte[32];
        szAlbumPinyin = new byte[32];
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szAlbum = 32;
    public static readonly uint LENGTH_szAlbumPinyin = 32;
    public uint dwID;
    public byte[] szAlbum;
    public byte[] szAlbumPinyin;
    public Int32 iType;
    public Int32 iSubtype;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// usedSize is left unchanged when the buffer check fails, but it is set from the reader even
    /// if the inner load returns an error.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        if ((cutVer == 0) || (ResAlbum.CURRVERSION < cutVer))
        {
            cutVer = ResAlbum.CURRVERSION;
        }

        if (cutVer < ResAlbum.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // dwID is read as an unsigned 32-bit value, unlike the signed iType and iSubtype that are
        // read later.
        iRet = srcBuf.readUInt32(ref this.dwID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        {
        // Reallocates only when the current array is shorter than 32, so a shorter array assigned
        // by a caller is enlarged before the read.
        Int32 iMemNum = 32;
        if (this.szAlbum.GetLength(0) < iMemNum)
        {
            this.szAlbum = new byte[ResAlbum.LENGTH_szAlbum];
        }
        iRet = srcBuf.readCString(ref this.szAlbum, iMemNum);
        }

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        {
        // Applies the same rule to the second string, which also has 32 slots.
        Int32 iMemNum = 32;
        if (this.szAlbumPinyin.GetLength(0) < iMemNum)
        {
            this.szAlbumPinyin = new byte[ResAlbum.LENGTH_szAlbumPinyin];
        }
        iRet = srcBuf.readCString(ref this.szAlbumPinyin, iMemNum);
        }

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iType);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iSubtype);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // This line is reached only when all five fields were read without error.
        return iRet;
    }
}
}
