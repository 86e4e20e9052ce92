/*
 * A request message with a single signed byte, chType, serialized through the TDR buffers. The
 * byte-array pack and unpack check the array and size, wrap the array in a TdrWriteBuf or
 * TdrReadBuf and delegate to the stream overloads. Those overloads normalise cutver and then write
 * or read the byte. construct has no fields to set up and returns TDR_NO_ERROR.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
    public class CSReqGetStrangerInfo : IPackable, IUnpackable, tsf4g_csharp_interface
    {
	    public sbyte		chType;
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;
	    public TdrError.ErrorType construct()
	    {
		    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
	    }

	    /// <summary>
	    /// Fails early for a null or empty array or a size past its end. The caller's buffer and
	    /// usedSize are replaced only when packing succeeds.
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
            // Zero means "current", and anything newer than CURRVERSION is lowered to it. With
            // both constants at 1, cutver 0 or 5 becomes 1 and is never below BASEVERSION.
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    iRet = destBuf.writeInt8(chType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }

	    /// <summary>
	    /// Sets usedSize from the reader on both success and failure, unlike pack.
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

		    // Mirrors pack's single writeInt8, so both sides read and write the same single byte.
		    iRet = srcBuf.readInt8(ref chType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }
    }
}
