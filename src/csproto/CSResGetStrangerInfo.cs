/*
 * A response message listing up to 20 stranger snapshots (CSStrangerSanpInfo) behind a count
 * iPlayerNum, converted to and from a TDR stream. Packing writes the count and then the first
 * iPlayerNum entries of astStrangerSnap. Unpacking reads the count and allocates an array of
 * exactly that size before filling it. The count must stay within 0..20 and never exceed the
 * current array length. The byte-array overloads only validate and wrap the caller's array around
 * these stream overloads.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
    public class CSResGetStrangerInfo : IPackable, IUnpackable, tsf4g_csharp_interface
    {
	    public int		iPlayerNum;
	    public CSStrangerSanpInfo [] astStrangerSnap;
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Starts with 20 ready-made entries, so packing works for any count from 0 to 20 without
        /// first unpacking.
        /// </summary>
        public CSResGetStrangerInfo()
        {
            astStrangerSnap = new CSStrangerSanpInfo[20];
            for (int i = 0; i < 20; ++i)
            {
                astStrangerSnap[i] = new CSStrangerSanpInfo();
            }
        }
	    public TdrError.ErrorType construct()
	    {
		    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
	    }

	    /// <summary>
	    /// Returns an error for a null or empty array or a size past its end. On any error, buffer
	    /// and usedSize keep the caller's values.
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
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    iRet = destBuf.writeInt32(iPlayerNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            // The count has already been written when these checks run. For example, 21 gives
            // TDR_ERR_REFER_SURPASS_COUNT, and 4 after an unpack of 2 gives
            // TDR_ERR_VAR_ARRAY_CONFLICT, because the array then has length 2.
            if (0 > iPlayerNum) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            if (20 < iPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            if (astStrangerSnap.Length < iPlayerNum) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            // Each snapshot is packed with the clamped cutver; the first error ends packing.
            for (int i2=0; i2<iPlayerNum; ++i2)
            {
                iRet = astStrangerSnap[i2].pack(ref destBuf, cutver);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            }

		    return iRet;
	    }

	    /// <summary>
	    /// usedSize is taken from the reader even when unpacking fails part-way.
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

		    iRet = srcBuf.readInt32(ref iPlayerNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            if (0 > iPlayerNum) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            if (20 < iPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // Allocation waits until the count is in range, so a bad count leaves the old array
            // untouched. A successful read leaves an array sized to the count, for example length
            // 0 when iPlayerNum is 0.
            astStrangerSnap = new CSStrangerSanpInfo[iPlayerNum];
            for (int i8 = 0; i8 < iPlayerNum; ++i8)
            {
                astStrangerSnap[i8] = new CSStrangerSanpInfo();
            }
            // An error in one snapshot returns immediately. The remaining entries keep their
            // default values, and iPlayerNum still holds the count that was read.
            for (int i2=0; i2<iPlayerNum; ++i2)
            {
                iRet = astStrangerSnap[i2].unpack(ref srcBuf, cutver);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            }

		    return iRet;
	    }
    }
}
