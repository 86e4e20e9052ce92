/*
 * One stranger snapshot, the element type of CSResGetStrangerInfo's list, with seven fields of
 * mixed width: 64-bit IDs, 16-bit levels, a signed byte and 32-bit values. Packing writes them in
 * declaration order through TdrWriteBuf, and unpacking reads them back in the same order through
 * TdrReadBuf, stopping at the first error. The byte-array overloads validate the caller's array,
 * then delegate to these stream methods. Both sides must agree on each field's position and width,
 * or every later field decodes wrongly.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
    public class CSStrangerSanpInfo : IPackable, IUnpackable, tsf4g_csharp_interface
    {
	    public ulong		ullPlayerGID;
	    public ushort		wLevel;
	    public sbyte		chGender;
	    public ushort		wVipLevel;
	    public ulong		ullLeadingSongGID;
	    public uint		dwLeadingSongTime;
	    public uint		dwLeadingSongResID;
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;
	    public TdrError.ErrorType construct()
	    {
		    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
	    }

	    /// <summary>
	    /// Fails for a null or empty array, or a size that exceeds it. buffer and usedSize change
	    /// only if every field writes successfully.
	    /// </summary>
	    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutver)
	    {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf tmpWriteBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref tmpWriteBuf, cutver);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = tmpWriteBuf.getBeginPtr();
                usedSize = tmpWriteBuf.getUsedSize();
            }

            return iRet;
	    }

	    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutver)
	    {
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Normalises cutver: 0 or any value above CURRVERSION becomes CURRVERSION. With both
            // constants at 1, this yields 1.
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    iRet = destBuf.writeUInt64(ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt16(wLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    // chGender is a signed byte sitting between two 16-bit fields. Moving or resizing it
		    // shifts every field after it, so unpack must change in step.
		    iRet = destBuf.writeInt8(chGender);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt16(wVipLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt64(ullLeadingSongGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt32(dwLeadingSongTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt32(dwLeadingSongResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }

	    /// <summary>
	    /// Unlike pack, usedSize is assigned from the reader regardless of the result.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutver)
	    {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf tmpReadBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref tmpReadBuf, cutver);
            usedSize = tmpReadBuf.getUsedSize();

            return iRet;
	    }

	    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutver)
	    {
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    // Each read uses the same width and signedness as its write in pack. An error returns
		    // at once, leaving the later fields unchanged.
		    iRet = srcBuf.readUInt64(ref ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt16(ref wLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readInt8(ref chGender);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt16(ref wVipLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt64(ref ullLeadingSongGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt32(ref dwLeadingSongTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt32(ref dwLeadingSongResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }
    }
}
