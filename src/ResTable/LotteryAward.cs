/*
 * Holds one award entry made of two 32-bit integers and reads it from a binary buffer. The entry
 * can be read from a raw array through the four-argument load or from a TdrReadBuf shared with an
 * enclosing record. ResLotteryInfo loads forty of these back to back from one reader.
 */
using System;

namespace ResTable
{
public class LotteryAward : tsf4g_csharp_interface
{
    public LotteryAward ()
    {
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int32 iAwardID;
    public Int32 iAwardProb;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// An invalid array or size returns early without touching usedSize. Otherwise usedSize
    /// reflects how far the reader got, whether or not the load succeeded.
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

        // A cutVer of 0, or anything above 1, is clamped to CURRVERSION, which is 1.
        if ((cutVer == 0) || (LotteryAward.CURRVERSION < cutVer))
        {
            cutVer = LotteryAward.CURRVERSION;
        }

        if (cutVer < LotteryAward.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // iAwardID is read before iAwardProb, and this order is the record layout.
        iRet = srcBuf.readInt32(ref this.iAwardID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iAwardProb);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        return iRet;
    }
}
}
