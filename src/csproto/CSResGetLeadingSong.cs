/*
 * A response message holding a result code, a type byte, a count iPlayerNum and a variable-length
 * list of CSLeadingSongInfo records, converted to and from a TDR stream. Packing writes the three
 * scalars, then exactly iPlayerNum records from astLeadingSong. Unpacking reads the same sequence
 * and rebuilds the array at the count it read. The count and the array share a rule: iPlayerNum
 * must lie in 0..200 and must not exceed the array's length. Each record goes through its own
 * stream overload with the already-clamped cutver.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
    public class CSResGetLeadingSong : IPackable, IUnpackable, tsf4g_csharp_interface
    {
	    public int		iResult;
	    public sbyte		chType;
	    public int		iPlayerNum;
	    public CSLeadingSongInfo [] astLeadingSong;
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Preallocates all 200 slots, so a caller can fill entries by index and set iPlayerNum up
        /// to 200 before packing.
        /// </summary>
        public CSResGetLeadingSong()
        {
            astLeadingSong = new CSLeadingSongInfo[200];
            for (int i = 0; i < 200; ++i)
            {
                astLeadingSong[i] = new CSLeadingSongInfo();
            }
        }
	    public TdrError.ErrorType construct()
	    {
		    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
	    }

	    /// <summary>
	    /// Returns an error for a null or empty array or an oversized size. buffer and usedSize are
	    /// set only when the whole message, including every record, packs without error.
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

		    iRet = destBuf.writeInt32(iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeInt8(chType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeInt32(iPlayerNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            // These checks run after the count has been written. A negative count, or one above
            // 200, stops packing, and so does a count larger than the current array. For example,
            // after unpacking 3 records the array has length 3, so setting iPlayerNum to 5 and
            // packing returns TDR_ERR_VAR_ARRAY_CONFLICT.
            if (0 > iPlayerNum) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            if (200 < iPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            if (astLeadingSong.Length < iPlayerNum) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            // Only the first iPlayerNum entries are written; slots beyond the count are ignored.
            // The first failing record ends packing with its error.
            for (int i2=0; i2<iPlayerNum; ++i2)
            {
                iRet = astLeadingSong[i2].pack(ref destBuf, cutver);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            }

		    return iRet;
	    }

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

		    iRet = srcBuf.readInt32(ref iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readInt8(ref chType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readInt32(ref iPlayerNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            if (0 > iPlayerNum) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            if (200 < iPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // The array is replaced only after the count passes both range checks, so a rejected
            // count leaves the previous array in place. Afterwards the array's length equals the
            // count read, not 200.
            astLeadingSong = new CSLeadingSongInfo[iPlayerNum];
            for (int i7 = 0; i7 < iPlayerNum; ++i7)
            {
                astLeadingSong[i7] = new CSLeadingSongInfo();
            }
            // A failed record returns at once. Later entries stay as freshly constructed defaults,
            // while iPlayerNum already holds the full count that was read.
            for (int i2=0; i2<iPlayerNum; ++i2)
            {
                iRet = astLeadingSong[i2].unpack(ref srcBuf, cutver);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
            }

		    return iRet;
	    }
    }
}
