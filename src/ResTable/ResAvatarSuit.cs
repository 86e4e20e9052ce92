/*
 * Models an avatar suit row as an ID, a 32-slot icon string and two fixed-count integer arrays of
 * 15 part IDs and 5 attributes. The reader-based load reads them in that order from a binary
 * buffer. The array-based load only checks the buffer and wraps it before calling the reader-based
 * load.
 */
using System;

namespace ResTable
{
public class ResAvatarSuit : tsf4g_csharp_interface
{
    /// <summary>
    /// These array sizes must stay at or above the loop counts in load (15 and 5), because those
    /// loops index the arrays directly and never resize them.
    /// </summary>
    public ResAvatarSuit ()
    {
        szIcon = new byte[32];
        PartID = new Int32[15];
        Attribute = new Int32[5];
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szIcon = 32;
    public Int32 iAvatarID;
    public byte[] szIcon;
    public Int32[] PartID;
    public Int32[] Attribute;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// Returns an invalid-buffer error for a null or empty array, or for a size past the array's
    /// end; usedSize then keeps its old value.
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

        if ((cutVer == 0) || (ResAvatarSuit.CURRVERSION < cutVer))
        {
            cutVer = ResAvatarSuit.CURRVERSION;
        }

        if (cutVer < ResAvatarSuit.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readInt32(ref this.iAvatarID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        {
        // Unlike the integer arrays, the icon string is grown to 32 slots if a shorter array was
        // assigned.
        Int32 iMemNum = 32;
        if (this.szIcon.GetLength(0) < iMemNum)
        {
            this.szIcon = new byte[ResAvatarSuit.LENGTH_szIcon];
        }
        iRet = srcBuf.readCString(ref this.szIcon, iMemNum);
        }

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // Reads 15 consecutive Int32 values. A failure at element i returns at once and leaves
        // only the elements before i updated.
        for (Int32 i = 0; i < 15; i++)
        {
            iRet = srcBuf.readInt32(ref this.PartID[i]);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        // The five attributes follow directly after the last part ID.
        for (Int32 i = 0; i < 5; i++)
        {
            iRet = srcBuf.readInt32(ref this.Attribute[i]);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        return iRet;
    }
}
}
