/*
 * Describes one lottery definition and loads it from a binary buffer, including a fixed block of
 * forty nested LotteryAward entries. The reader-based load first reads the scalar header fields
 * and a 32-slot tab name in order. It then hands the same TdrReadBuf to each award's own load, so
 * the entries are read back to back after the header. The array-based load checks the buffer first
 * and returns the total bytes used through usedSize.
 */
using System;

namespace ResTable
{
public class ResLotteryInfo : tsf4g_csharp_interface
{
    /// <summary>
    /// Creates all forty award objects up front, because load calls into each element and creates
    /// new ones only when the whole array is shorter than forty.
    /// </summary>
    public ResLotteryInfo ()
    {
        szTabName = new byte[32];
        astAwardList = new LotteryAward[40];
                for (int a=0; a<40; a++) {
                    astAwardList[a] = new LotteryAward();
                }
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szTabName = 32;
    public Int32 iID;
    public byte bType;
    public byte bLimitType;
    public byte[] szTabName;
    public Int32 iCosumeID;
    public Int32 iCosumeCount;
    public Int32 iLotteryCount;
    public Int32 iLowestAwardLevel;
    public UInt64 tBegainTime;
    public UInt64 tEndTime;
    public byte bAwardCount;
    public byte bCharacter;
    public byte bHaveFirstDoubleLuckValue;
    public Int32 iMaxLuckValue;
    public LotteryAward[] astAwardList;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// usedSize covers the header and every award read so far, since the nested loads read from the
    /// same reader.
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

        if ((cutVer == 0) || (ResLotteryInfo.CURRVERSION < cutVer))
        {
            cutVer = ResLotteryInfo.CURRVERSION;
        }

        if (cutVer < ResLotteryInfo.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readInt32(ref this.iID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bType);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bLimitType);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        {
        // Grows the tab name to 32 slots only if a shorter array was assigned; a longer array is
        // kept.
        Int32 iMemNum = 32;
        if (this.szTabName.GetLength(0) < iMemNum)
        {
            this.szTabName = new byte[ResLotteryInfo.LENGTH_szTabName];
        }
        iRet = srcBuf.readCString(ref this.szTabName, iMemNum);
        }

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iCosumeID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iCosumeCount);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iLotteryCount);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iLowestAwardLevel);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // Both time fields are unsigned 64-bit values and are stored as read, with no conversion.
        iRet = srcBuf.readUInt64(ref this.tBegainTime);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt64(ref this.tEndTime);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // bAwardCount is stored but does not limit the award loop below, which always reads forty
        // entries.
        iRet = srcBuf.readUInt8(ref this.bAwardCount);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCharacter);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bHaveFirstDoubleLuckValue);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iMaxLuckValue);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // If the list was replaced by a shorter array, it is rebuilt with forty fresh entries. A
        // longer array is kept, and only its first forty elements are loaded.
        if(this.astAwardList.Length < 40)
        {
            this.astAwardList = new LotteryAward[40];
            for (int i=0; i < 40; i++)
            {
             this.astAwardList[i] = new LotteryAward();
            }
        }

        // Each award calls disableEndian and clamps cutVer on its own. Because all entries share
        // the one reader, entry i+1 starts where entry i stopped, and an error in entry i leaves
        // the entries after it unchanged.
        for (Int32 i = 0; i < 40; i++)
        {
            iRet = astAwardList[i].load(ref srcBuf, cutVer);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        // Returns success only after all forty awards have loaded.
        return iRet;
    }
}
}
