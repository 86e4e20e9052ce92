/*
 * Holds one lottery award row of six signed 32-bit fields followed by three one-byte fields, read
 * in declaration order from a binary buffer. The array-based load checks the input, builds a
 * TdrReadBuf from the array and size, and delegates to the reader-based load. It then passes the
 * reader's used size back through usedSize.
 */
using System;

namespace ResTable
{
public class ResLotteryAward : tsf4g_csharp_interface
{
    /// <summary>
    /// There are no arrays to set up, so all fields start at zero.
    /// </summary>
    public ResLotteryAward ()
    {
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int32 iID;
    public Int32 iAwardType;
    public Int32 iMaleAwardID;
    public Int32 iFemaleAwardID;
    public Int32 iAwardNum;
    public Int32 iDayLimit;
    public byte bIsNotice;
    public byte bAwardLevel;
    public byte bAwardUnit;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// The size check rejects a size larger than the array; a size smaller than the array is
    /// accepted.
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

        // cutVer is normalised to 1 here when it is 0 or any value above 1.
        if ((cutVer == 0) || (ResLotteryAward.CURRVERSION < cutVer))
        {
            cutVer = ResLotteryAward.CURRVERSION;
        }

        if (cutVer < ResLotteryAward.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The six Int32 reads come first. Each read stops the load on error, so earlier fields
        // keep their new values and later ones keep their old values.
        iRet = srcBuf.readInt32(ref this.iID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iAwardType);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iMaleAwardID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iFemaleAwardID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iAwardNum);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iDayLimit);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // The three single-byte fields end the record, and reordering them or the integers would
        // change the layout expected in the buffer.
        iRet = srcBuf.readUInt8(ref this.bIsNotice);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bAwardLevel);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bAwardUnit);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // Success is returned only after bAwardUnit has been read.
        return iRet;
    }
}
}
