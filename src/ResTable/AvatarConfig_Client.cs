/*
 * Describes one fixed-layout avatar configuration record and fills it from a binary buffer. A
 * caller can pass a raw byte array to the four-argument load, which wraps the array in a
 * TdrReadBuf, runs the field-by-field load and reports how far reading got. A caller can also pass
 * an existing TdrReadBuf straight to the two-argument load when the record sits inside a larger
 * stream. Fields are read strictly in declaration order: integers, one-byte fields and two
 * fixed-width byte strings of 32 and 64 slots.
 */
using System;

namespace ResTable
{
public class AvatarConfig_Client : tsf4g_csharp_interface
{
    /// <summary>
    /// Pre-sizes both string buffers to their LENGTH_ values so the first load can fill them in
    /// place without reallocating; the numeric fields start at zero.
    /// </summary>
    public AvatarConfig_Client ()
    {
        szName = new byte[32];
        szEffectName = new byte[64];
    }

    /// <summary>
    /// BASEVERSION and CURRVERSION are both 1, so load clamps any requested cutVer to 1.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szName = 32;
    public static readonly uint LENGTH_szEffectName = 64;
    public Int32 iAvatarID;
    public byte bSex;
    public byte bPartType;
    public byte[] szName;
    public Int32 iResourceID;
    public Int32 iLinkID;
    public Int32 iMaterialID;
    public byte bCTop;
    public byte bCBottom;
    public byte bCHair;
    public byte bCHand;
    public byte bCBoot;
    public byte bCLeg;
    public byte bCFace;
    public byte bSkeleteonSelf;
    public byte[] szEffectName;

    /// <summary>
    /// Does no setup and always reports success; the record's state comes from the constructor and
    /// from load.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// Rejects a null or empty array, or a size larger than the array, before reading anything, and
    /// leaves usedSize untouched in that case. Otherwise usedSize is taken from the reader after
    /// the inner load, so it is set even when a later field fails and then shows how far reading
    /// got.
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

        // A cutVer of 0, or any value above CURRVERSION, selects the newest layout: 0 becomes 1, 5
        // becomes 1, and 1 stays 1.
        if ((cutVer == 0) || (AvatarConfig_Client.CURRVERSION < cutVer))
        {
            cutVer = AvatarConfig_Client.CURRVERSION;
        }

        if (cutVer < AvatarConfig_Client.BASEVERSION)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Each read is followed by an early return on error, so a failure leaves earlier fields
        // updated and later fields holding their previous values. The order of these reads is the
        // record layout and must match the data exactly.
        iRet = srcBuf.readInt32(ref this.iAvatarID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bSex);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bPartType);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        {
        // The count 32 matches LENGTH_szName. If the array was replaced with a shorter one, a full
        // 32-slot array is made before the read; a longer array is kept as it is.
        Int32 iMemNum = 32;
        if (this.szName.GetLength(0) < iMemNum)
        {
            this.szName = new byte[AvatarConfig_Client.LENGTH_szName];
        }
        iRet = srcBuf.readCString(ref this.szName, iMemNum);
        }

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iResourceID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iLinkID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iMaterialID);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCTop);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCBottom);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCHair);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCHand);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCBoot);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCLeg);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bCFace);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt8(ref this.bSkeleteonSelf);

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        {
        // Uses the same sizing rule as szName, with 64 slots to match LENGTH_szEffectName.
        Int32 iMemNum = 64;
        if (this.szEffectName.GetLength(0) < iMemNum)
        {
            this.szEffectName = new byte[AvatarConfig_Client.LENGTH_szEffectName];
        }
        iRet = srcBuf.readCString(ref this.szEffectName, iMemNum);
        }

        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // This line is reached only when every field read returned TDR_NO_ERROR, so the method
        // returns success.
        return iRet;
    }
}
}
