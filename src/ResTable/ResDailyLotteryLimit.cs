/*
 * Stores a daily lottery limit as a one-byte type followed by a 32-bit count. Both are read in
 * that order from a binary buffer, either from a raw array or from an existing TdrReadBuf.
 */
using System;

namespace ResTable
{
public class ResDailyLotteryLimit : tsf4g_csharp_interface
{
    public ResDailyLotteryLimit ()
    {
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public byte bLimitType;
    public Int32 iLimitLotteryCount;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// usedSize is updated from the reader even when the inner load fails, but not when the buffer
    /// check itself fails.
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

        if ((cutVer == 0) || (ResDailyLotteryLimit.CURRVERSION < cutVer))
        {
            cutVer = ResDailyLotteryLimit.CURRVERSION;
        }

        if (cutVer < ResDailyLotteryLimit.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The one-byte type comes first in the layout, and swapping these two reads would misalign
        // the count.
        iRet = srcBuf.readUInt8(ref this.bLimitType);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // If this read fails, bLimitType already holds the new value while the count keeps its old
        // one.
        iRet = srcBuf.readInt32(ref this.iLimitLotteryCount);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }
}
}
